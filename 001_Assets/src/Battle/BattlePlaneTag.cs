/*
 * Places and orients a minimap marker for one plane squad. Show binds the squad, picks the
 * weapon-type sprite and a side colour, then positions the marker; Update repeats the positioning
 * every frame and hides the marker once the squad is eliminated or out of fuel. World positions
 * are projected through the minimap camera and their depth is dropped so the marker stays on the
 * UI plane. For the local player's squads that BattleAircraftPanel lists as selected, a circle
 * sized to the squad's sight range is drawn too.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattlePlaneTag : MonoBehaviour
{
    public bool IsUsed;
    public RectTransform m_RectTrans;
    public RectTransform m_PlaneImageTrans;
    public Image m_PlaneImage;
    public Image m_WeaponImage;
    /// <summary>
    /// Indexed by PlaneWeaponType value.
    /// </summary>
    public Sprite[] m_PlaneTypeList;
    /// <summary>
    /// Scratch transform used only to turn screen points into anchored coordinates for the heading.
    /// </summary>
    public RectTransform m_TempTrans;

    public Color EnemyColor;
    public Color FriendColor;
    public Color TeamColor;
    public Color SelfColor;

    public RectTransform m_SightRangeTrans;
    public RectTransform StartPointer;
    public RectTransform EndPointer;

    private NFL_PlaneSquad m_PlaneSquad;
    private bool m_IsSelf = false;

    public void Show(NFL_PlaneSquad planeSquad, bool isEnemy, bool isSelf, bool isTeam)
    {
        m_PlaneSquad = planeSquad;

        m_IsSelf = isSelf;

        this.gameObject.SetActive(true);

        // A squad without weapon data is drawn with the Fighter sprite.
        PlaneWeaponType type = planeSquad.WeaponData == null ? PlaneWeaponType.Fighter : planeSquad.WeaponData.WeaponType;
        m_WeaponImage.sprite = m_PlaneTypeList[(int)type];

        // Colour priority is self first, then enemy, then team versus other friend.
        if (isSelf)
        {
            m_PlaneImage.color = SelfColor;
            m_WeaponImage.color = SelfColor;
        }
        else if(isEnemy)
        {
            m_PlaneImage.color = EnemyColor;
            m_WeaponImage.color = EnemyColor;
        }
        else
        {
            m_PlaneImage.color = isTeam ? TeamColor : FriendColor;
            m_WeaponImage.color = isTeam ? TeamColor : FriendColor;
        }

        Vector3 uiBottomPos = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(m_PlaneSquad.transform.position);
        m_RectTrans.position = new Vector3(uiBottomPos.x, uiBottomPos.y, 0);
        // Keeps the outer marker upright; only m_PlaneImageTrans turns with the heading.
        m_RectTrans.eulerAngles = Vector3.zero;

        SetPlaneImageRotation();

        if (m_IsSelf == true)
        {
            if (BattleAircraftPanel.IsInSelectList(m_PlaneSquad) == true)
            {
                SetSightRange();
            }
            else
            {
                m_SightRangeTrans.gameObject.SetActive(false);
            }
        }
        else
        {
            m_SightRangeTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Projects the squad's position and a point 5 units ahead along its forward axis, reads both
    /// back as anchored positions through m_TempTrans, and rotates the plane image so its up axis
    /// points from the first to the second; only the direction between them is used, not the
    /// distance.
    /// </summary>
    private void SetPlaneImageRotation()
    {
        Vector3 worldPos1 = m_PlaneSquad.transform.position;
        Vector3 uiBottomPos = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(worldPos1);
        m_TempTrans.position = new Vector3(uiBottomPos.x, uiBottomPos.y, 0);
        Vector3 pos1 = m_TempTrans.anchoredPosition3D;

        Vector3 worldPos2 = m_PlaneSquad.transform.position + 5f * m_PlaneSquad.transform.forward.normalized;
        Vector3 uiTopPos = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(worldPos2);
        m_TempTrans.position = new Vector3(uiTopPos.x, uiTopPos.y, 0);
        Vector3 pos2 = m_TempTrans.anchoredPosition3D;
        Vector3 originDir = new Vector3(0, 1, 0);
        Vector3 curDir = pos2 - pos1;
        curDir = new Vector3(curDir.x, curDir.y, 0); ;
        curDir = curDir.normalized;

        this.m_PlaneImageTrans.rotation = Quaternion.FromToRotation(originDir, curDir);
    }

    void Update()
    {
        if (m_PlaneSquad != null)
        {
            // A lost squad's marker is deactivated; Unity stops calling Update on an inactive
            // object, so it stays hidden until Show runs again.
            if (m_PlaneSquad.m_CurrentMoveType == NFL_PlaneSquad.MoveType.Elimated || m_PlaneSquad.m_CurrentMoveType == NFL_PlaneSquad.MoveType.OutOfFuel)
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                Vector3 uiBottomPos = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(m_PlaneSquad.transform.position);
                m_RectTrans.position = new Vector3(uiBottomPos.x, uiBottomPos.y, 0);

                SetPlaneImageRotation();

                // Non-self markers need no check here, because Show already hid their sight
                // circle.
                if (m_IsSelf == true)
                {
                    if (BattleAircraftPanel.IsInSelectList(m_PlaneSquad) == true)
                    {
                        SetSightRange();
                    }
                    else
                    {
                        m_SightRangeTrans.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Measures the sight radius on screen: the squad's centre and a point SightRange *
    /// DistanceRate further along world x are projected, and their local-space distance gives the
    /// radius, so a radius of 40 local units sets the circle to 80 by 80. The length is taken along
    /// x only and used for both width and height.
    /// </summary>
    private void SetSightRange()
    {
        if (!m_SightRangeTrans.gameObject.activeSelf)
        {
            m_SightRangeTrans.gameObject.SetActive(true);
        }

        StartPointer.position = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(m_PlaneSquad.transform.position);
        StartPointer.position = new Vector3(StartPointer.position.x, StartPointer.position.y, 0);
        Vector2 v2_s = new Vector2();
        v2_s.x = StartPointer.localPosition.x;
        v2_s.y = StartPointer.localPosition.y;

        EndPointer.position = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(new Vector3(m_PlaneSquad.transform.position.x + m_PlaneSquad.SightRange * Wars_Values.DistanceRate,
                                                                                        m_PlaneSquad.transform.position.y,
                                                                                        m_PlaneSquad.transform.position.z));
        EndPointer.position = new Vector3(EndPointer.position.x, EndPointer.position.y, 0);
        Vector2 v2_e = new Vector2();
        v2_e.x = EndPointer.localPosition.x;
        v2_e.y = EndPointer.localPosition.y;

        float sightR = Vector2.Distance(v2_s, v2_e);

        m_SightRangeTrans.transform.gameObject.SetActive(true);
        m_SightRangeTrans.sizeDelta = new Vector2(sightR * 2f, sightR * 2f);
    }
}
