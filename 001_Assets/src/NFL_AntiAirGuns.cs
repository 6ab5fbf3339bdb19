/*
 * Aims and animates a ship-mounted anti-air gun. Each frame it picks a render mode from ship and
 * LOD visibility. While a fire order is live, it turns the gun toward a limited target yaw and
 * plays effects. SetOpenFireToTarget arms a one-second window that Update counts down, and
 * CalculateRotation turns the requested world yaw into one within MaxRotY of the mount's rest
 * direction. Initialization must run first, since it records the parents and poses that
 * SetDisplayMode restores.
 */
using UnityEngine;


using Debug = UnityEngine.Debug;

public class NFL_AntiAirGuns : MonoBehaviour
{

    public Renderer ParentLodObject;


    public Transform Barrels;
    public Transform[] Recoilers;

    public ParticleSystem[] BulletEffects;
    public ParticleSystem BasicEffect;

    public Renderer[] AllRenderObjects;

    public float RotationSpeed = 15;
    public float MaxRotY = 30;
    public float MaxRotX = 85;

    private Wars_ShipLocalValue shipValue;
    private Transform m_originalParent;
    private Vector3 m_originalPos;
    private Vector3 m_originalRot;
    private Transform[] r_originalParent;
    private Vector3[] r_originalPos;
    private Vector3[] r_originalRot;

    private float _targetRotX;
    private float _targetRotY;

    /// <summary>
    /// Mount yaw relative to the ship root, in degrees from -180 to 180.
    /// </summary>
    private float _localRot;

    private Vector3 m_rot;
    private Vector3 m_rotLocal;
    private float m_anBX;
    private bool _init = false;
    private bool _openFire = false;
    private bool _isFiring = false;
    private float _firingTimer = 0;

    private float t_endRotY;

    private AAgunRenderStage _displayMode = AAgunRenderStage.FullDisplay;

    public void Initialization(Wars_ShipLocalValue ship)
    {
        //如果沒有Lod0object , 此物件將被刪除 ( 防止標準操船模式下生成防空炮 , 導致效能持續變差的問題)
        if(ParentLodObject == null)
        {
            // Returning leaves _init false, so Update and SetOpenFireToTarget ignore this gun.
            Debug.LogWarning("防空炮 : " + gameObject.name + " 沒有Lod0object , 即將被銷毀。");
            Destroy(gameObject);
            return;
        }


        // Example: gun yaw 350 and root yaw 10 give 340, which wraps to -20.
        _localRot = this.transform.eulerAngles.y - this.transform.root.eulerAngles.y;

        if(_localRot > 180)
        {
            _localRot = _localRot - 360f;
        }
        else if(_localRot < -180)
        {
            _localRot = _localRot + 360f;
        }

        r_originalParent = new Transform[AllRenderObjects.Length];
        r_originalPos = new Vector3[AllRenderObjects.Length];
        r_originalRot = new Vector3[AllRenderObjects.Length];

        for(int i = 0 ; i < AllRenderObjects.Length; i++)
        {
            r_originalParent[i] = AllRenderObjects[i].transform.parent;
            r_originalPos[i] = AllRenderObjects[i].transform.localPosition; 
            r_originalRot[i] = AllRenderObjects[i].transform.localEulerAngles;
        }

        m_originalParent = transform.parent;
        m_originalPos = transform.localPosition;
        m_originalRot = transform.localEulerAngles;

        shipValue = ship;
        _init = true;
        
    }

    private void Update()
    {
        if (!_init)
            return;

        // Mode is re-evaluated every frame even when idle. A hidden ship parks the whole gun, a
        // visible LOD renderer keeps full detail, and otherwise only the renderers are parked.
        if(!shipValue.isShipVisible)
        {
            SetDisplayMode(AAgunRenderStage.None);
        }
        else  if (ParentLodObject.isVisible)
        {
            SetDisplayMode(AAgunRenderStage.FullDisplay);
        }
        else
        {
            SetDisplayMode(AAgunRenderStage.HalfDisplay);
        }

        // Captured before this frame's turning; CalculateRotation reads it as the current yaw.
        m_rot = transform.eulerAngles;

        if (_openFire && !shipValue.sunk && !shipValue.diving)
        {
            CalculateRotation();

            //FullDisplay
            if (_displayMode == AAgunRenderStage.FullDisplay)
            {

                //移動底座
                transform.localEulerAngles = new Vector3(0, Mathf.MoveTowardsAngle(transform.localEulerAngles.y, t_endRotY - transform.root.eulerAngles.y, RotationSpeed * Time.deltaTime) , 0);

                //移動砲頭
                if (Barrels != null)
                {
                    Barrels.localEulerAngles = new Vector3(Mathf.MoveTowardsAngle(Barrels.localEulerAngles.x, _targetRotX, RotationSpeed * Time.deltaTime), 180, 0);
                }

                m_rotLocal = transform.localEulerAngles;
                if (Barrels != null)
                    m_anBX = Barrels.localEulerAngles.x;

                //開火
                if (Mathf.Abs(Mathf.DeltaAngle(_targetRotY , transform.eulerAngles.y)) < 10)
                {
                    SetFiringFull();
                }
            }
            else if(_displayMode == AAgunRenderStage.HalfDisplay)
            {
                //移動底座
                transform.localEulerAngles = new Vector3(_targetRotX,t_endRotY - transform.root.eulerAngles.y , 0);
                //開火
                SetFiringHalf();
            }

            //計時
            _firingTimer -= Time.deltaTime;

            // Unless SetOpenFireToTarget is called again within the window, the order lapses; only
            // the flags are cleared and playing effects are not stopped.
            if(_firingTimer <= 0)
            {
                ResetFiringState();
            }

        }
    }
    /// <summary>
    /// Pitch is clamped to 0..MaxRotX, so 100 becomes 85 with MaxRotX 85. Yaw is a world angle,
    /// limited later in CalculateRotation. Each call rearms the one-second timer.
    /// </summary>
    public void SetOpenFireToTarget(float anX , float rotY) {

        if (!_init)
            return;

        _targetRotX = Mathf.Clamp(anX , 0 , MaxRotX);
        _targetRotY = rotY;
        _firingTimer = 1;
        _openFire = true;
    }

    private void ResetFiringState()
    {
        _firingTimer = 0;
        _openFire = false;
    }

    private void SetDisplayMode(AAgunRenderStage mode)
    {
        // The switch runs only when the mode changes, so objects are moved once per change.
        if (_displayMode != mode)
        {
            switch(mode)
            {
                case AAgunRenderStage.FullDisplay:
                    for(int i = 0 ; i < AllRenderObjects.Length; i++)
                    {
                        AllRenderObjects[i].transform.SetParent(r_originalParent[i]);
                        AllRenderObjects[i].transform.localPosition = r_originalPos[i];
                        AllRenderObjects[i].transform.localEulerAngles = r_originalRot[i];
                    }
                 
                    break;
                case AAgunRenderStage.HalfDisplay:
                    for (int i = 0; i < AllRenderObjects.Length; i++)
                    {
                        // Renderers are detached and parked far below the scene rather than
                        // disabled.
                        AllRenderObjects[i].transform.SetParent(null);
                        AllRenderObjects[i].transform.position = new Vector3(0,-10000,0);
                    }
                    break;
                case AAgunRenderStage.None:
                    // The gun stays active while parked, so Update keeps checking visibility.
                    transform.SetParent(null);
                    transform.position = new Vector3(0, -10000, 0);
                    break;
            }
        }

        // Reattaches a gun parked by None at its recorded local pose once the mode becomes Full or
        // Half.
        if(mode != AAgunRenderStage.None && transform.parent == null)
        {
            transform.SetParent(m_originalParent);
            transform.localPosition = m_originalPos;
            transform.localEulerAngles = m_originalRot;
        }

        _displayMode = mode;
    }

    private void SetFiringFull()
    {
        // Only the first effect is checked, so BulletEffects needs at least one element, and all
        // effects start together.
        if(!BulletEffects[0].isPlaying)
        {
            for(int i = 0 ; i < BulletEffects.Length; i++)
            {
                BulletEffects[i].Play();
            }
        }
    }

    private void SetFiringHalf()
    {
        if(!BasicEffect.isPlaying)
        {
            BasicEffect.Play();
        }
    }

    public void CalculateRotation()
    {
        // C# % keeps the sign, so -370 becomes -10 before wrapping into -180..180.
        float curY = m_rot.y - shipValue.ShipRot.y - _localRot;

        curY = curY % 360;
        if (curY > 180)
        {
            curY -= 360;
        }
        else if (curY < -180)
        {
            curY += 360;
        }

        float refY = _targetRotY - shipValue.ShipRot.y - _localRot;

        refY = refY % 360;

        if (refY > 180)
        {
            refY -= 360;
        }
        else if (refY < -180)
        {
            refY += 360;
        }


        // Example with ship yaw 90, _localRot 0 and MaxRotY 60: a target of 200 gives refY 110,
        // which is clamped to 60, so t_endRotY is 150.
        if (refY <= -MaxRotY)
        {
            refY = -MaxRotY;
        }
        else if (refY >= MaxRotY)
        {
            refY = MaxRotY;
        }
        // When target and current yaw are 180 degrees or more apart, the gun aims at its rest
        // direction instead.
        if (Mathf.Abs(refY - curY) >= 180)
        {
            refY = 0;
        }

        refY = refY + _localRot + shipValue.ShipRot.y;

        t_endRotY = refY;
    }
    /// <summary>
    /// Full keeps renderers in place, Half parks only the renderers, and None parks the whole gun.
    /// </summary>
    enum AAgunRenderStage
    {
        FullDisplay,
        HalfDisplay,
        None
    }
}
