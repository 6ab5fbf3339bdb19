/*
 * Draws one minimap icon for one ship. SetShipTag picks a sprite by ship type and a colour by
 * side, then places and rotates the icon from the ship's world transform, projected through the
 * minimap camera. Update keeps the icon on the ship every frame and hides it once the ship has
 * sunk. Only the player's own icon shows the sight ring, which SetSightRange sizes and which is
 * resized whenever the minimap zoom changes. SetShipTag must run before Update, because Update
 * reads the ship and camera that SetShipTag stores.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 地图上船舰标签
/// </summary>
public class MinimapShipTag : MonoBehaviour {

    public Image ShipTag;

    private Camera miniCamera;

    private Wars_ShipLocalValue shipValue;

    public Color EnemyColor;
    public Color FriendColor;
    public Color SelfColor;
    public Color TeamColor;

    public RectTransform SightRange;
    public RectTransform StartPointer;
    public RectTransform EndPointer;

    public List<Sprite> ShipTypeList = new List<Sprite>();

    public void SetShipTag(Wars_ShipLocalValue shipLocalValue, Camera minimapCamera)
    {

        // The icon's active state follows the ship's: it is hidden while the ship object is
        // inactive and shown otherwise.
        if (shipLocalValue.gameObject.activeSelf)
        {
            if (!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }

        miniCamera = minimapCamera;
        shipValue = shipLocalValue;

        OceanShipType type = (OceanShipType)shipLocalValue.shipData.type;
        // Ship types are numbered from 1, so type 1 uses element 0, and the list needs an entry
        // for every type value.
        ShipTag.sprite = ShipTypeList[(int)type - 1];

        if (shipLocalValue.isPlayer) //自己
        {
            ShipTag.color = SelfColor;
            SetSightRange();
        }
        else if (NFLSceneManager.player.playerTeam == shipLocalValue.playerTeam) //友军
        {
            // A same-side ship gets the team colour only when both ships share a positive
            // originTeamID; a zero or negative ID always falls back to the friend colour.
            if (shipLocalValue.originTeamID <= 0 || shipLocalValue.originTeamID != NFLSceneManager.player.originTeamID)
            {
                ShipTag.color = FriendColor;
            }
            else
            {
                ShipTag.color = TeamColor;
            }
        }
        else
        {
            ShipTag.color = EnemyColor;
        }

        Vector3 targetPos = miniCamera.WorldToScreenPoint(shipValue.gameObject.transform.position);
        this.gameObject.GetComponent<RectTransform>().position = new Vector3(targetPos.x, targetPos.y, 0);
        // The y rotation is negated because a positive Unity yaw turns clockwise seen from above,
        // while a positive z rotation turns a UI element counterclockwise.
        this.gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, -shipValue.gameObject.transform.eulerAngles.y);
    }

    /// <summary>
    /// 设置视野范围
    /// </summary>
    private void SetSightRange()
    {
        StartPointer.position = miniCamera.WorldToScreenPoint(shipValue.gameObject.transform.position);
        StartPointer.position = new Vector3(StartPointer.position.x, StartPointer.position.y, 0);
        Vector2 start;
        start.x = StartPointer.localPosition.x;
        start.y = StartPointer.localPosition.y;

        // Projects a second point EffectiveSightRange*DistanceRate away along world x and measures
        // both points in local space. A 50-unit gap gives a 100 by 100 ring, since sizeDelta is a
        // diameter.
        EndPointer.position = miniCamera.WorldToScreenPoint(new Vector3(shipValue.gameObject.transform.position.x + shipValue.EffectiveSightRange * Wars_Values.DistanceRate, shipValue.gameObject.transform.position.y, shipValue.gameObject.transform.position.z));
        EndPointer.position = new Vector3(EndPointer.position.x, EndPointer.position.y, 0);

        Vector2 end;
        end.x = EndPointer.localPosition.x;
        end.y = EndPointer.localPosition.y;

        float disctance = Vector2.Distance(start, end);
        SightRange.transform.gameObject.SetActive(true);
        SightRange.sizeDelta = new Vector2(disctance * 2, disctance * 2);
    }

    void Awake()
    {
        // The ring stays hidden until SetSightRange runs, and that only happens for the player's
        // ship, so other icons never show it.
        SightRange.transform.gameObject.SetActive(false);
    }

    void Start()
    {
        if (MinimapCameraManager.ins != null)
        {
            // Zooming changes how much screen space the sight range covers, so the ring is resized
            // on each zoom change.
            MinimapCameraManager.ins.zoomValueChanged += UpdatePlaerSight;
        }
    }

    private void OnDestroy()
    {
        if (MinimapCameraManager._instance != null)
        {
            // Removes the handler so the zoom event stops calling into a destroyed tag.
            MinimapCameraManager._instance.zoomValueChanged -= UpdatePlaerSight;
        }
    }

    private void UpdatePlaerSight()
    {
        if (shipValue.isPlayer)
        {
            SetSightRange();
        }
    }

    void Update()
    {
        // Sunk ships drop their icon here, even between the panel's one-second rebuilds.
        if (!shipValue.sunk)
        {
            Vector3 targetPos = miniCamera.WorldToScreenPoint(shipValue.gameObject.transform.position);
            this.gameObject.GetComponent<RectTransform>().position = new Vector3(targetPos.x, targetPos.y, 0);
            this.gameObject.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, -shipValue.gameObject.transform.eulerAngles.y);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

}
