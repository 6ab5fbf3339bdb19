/*
 * Keeps a screen-space marker over a plane squad, coloured by the squad owner's relation to the
 * local player. SetTargetMarker binds the squad, subscribes to its remaining-count callback so the
 * name label shows the plane count, and picks the colours. LateUpdate then projects the squad each
 * frame, shows or hides the marker, swaps the weapon icon when the weapon changes and writes
 * IsVisiableByPlayer back to the squad.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlaneTargetMarker : MonoBehaviour
{
    public RectTransform MarkerObject;
    public Image PlaneType; //舰载机类型显示

    public Image WeaponType;//当前搭载的武器类型

    public Text PlaneName;
    public Text PlayerName;

    public Color SelfColor;
    public Color SelfTextColor;
    public Color EnemyColor;
    public Color EnemyTextColor;
    public Color FriendlyColor;
    public Color FriendlyTextColor;
    public Color SquadColor;
    public Color SquadTextColor;
    public Color FleetColor;
    public Color FleetTextColor;

    public Sprite[] PlaneWeaponTypes;

    /// <summary>
    /// Starting at -1 means the first visible frame with any valid weapon index assigns the sprite.
    /// </summary>
    private int _weaponType=-1;

    public TargetingSystem _targetSystem;
    public NFL_PlaneSquad m_planeSquad;


    public bool _isPlayerTeam;

    
	void Start ()
	{
    }

    public void SetTargetMarker(NFL_PlaneSquad targetPlaneSquad,TargetingSystem TargetSystem)
    {
        PlaneName.text = string.Empty;
        // The player label shows the owning ship's GameObject name.
        PlayerName.text = targetPlaneSquad.shipValue.gameObject.name;


        // The callback is registered before the player check, so the name label updates even when
        // the other fields stay unset.
        targetPlaneSquad.RemainCountChangeCallback(PlanesWeaponChanged);
        // With no player yet, m_planeSquad stays null and LateUpdate does nothing for this marker.
        if (NFLSceneManager.player != null)
        {
            _targetSystem = TargetSystem;

            m_planeSquad = targetPlaneSquad;
            // Colours are chosen in order: enemy, then the player's own ship, then same squad,
            // then same fleet, else friendly. A squadID of 0 or less and an empty fleetTag never
            // count as a match.
            if (targetPlaneSquad.shipValue.playerTeam != NFLSceneManager.player.playerTeam)
            {
                _isPlayerTeam = false;
                SetColor(EnemyColor, EnemyTextColor);
            }
            else
            {
                _isPlayerTeam = true;
                if (targetPlaneSquad.shipValue == NFLSceneManager.player)
                {
                    SetColor(SelfColor,SelfTextColor);
                }
                else if (targetPlaneSquad.shipValue.squadID > 0 && targetPlaneSquad.shipValue.squadID == NFLSceneManager.player.squadID)
                {
                    SetColor(SquadColor,SquadTextColor);
                }
                else if (!string.IsNullOrEmpty(targetPlaneSquad.shipValue.fleetTag) && targetPlaneSquad.shipValue.fleetTag == NFLSceneManager.player.fleetTag)
                {
                    SetColor(FleetColor,FleetTextColor);
                }
                else
                {
                    SetColor(FriendlyColor,FriendlyTextColor);
                }
            }
        }
    }

    private Vector3 screenPos;
    void LateUpdate()
    {
        if (m_planeSquad != null && NFLSceneManager.player != null)
        {
            // Squads on the player's team show whenever they fly. Enemy squads show only inside
            // aerial sight range and only while the static FULL_SIGHT flag is true.
            if (m_planeSquad.IsFlying &&
                (_isPlayerTeam || (TargetingSystem.CheckPlaneInsideAerialSightRange(m_planeSquad) && TargetingSystem.FULL_SIGHT)))
            {
                if (!MarkerObject.gameObject.activeSelf)
                {
                    MarkerObject.gameObject.SetActive(true);
                   
                }

                screenPos = Camera.main.WorldToScreenPoint(m_planeSquad.transform.position + Vector3.up * 2f);

                // z below 0 means the point is behind the camera. Any point behind or off screen
                // hides the marker. The next frame turns it on again and tests again.
                if (screenPos.z >= 0 && screenPos.x >= 0 && screenPos.x <= Screen.width &&
                    screenPos.y >= 0 && screenPos.y <= Screen.height)
                {
                    // Lifts the marker 15 pixels above the projected point, which is already 2
                    // units above the squad.
                    screenPos.y += 15;
                    MarkerObject.position = new Vector3(screenPos.x, screenPos.y, 0);
                }
                else
                {
                    MarkerObject.gameObject.SetActive(false);
                }
                // WeaponTypeUsing is used directly as an index into PlaneWeaponTypes, so it must
                // stay within that array.
                if (m_planeSquad.WeaponTypeUsing != _weaponType)
                {
                    _weaponType = m_planeSquad.WeaponTypeUsing;
                    WeaponType.sprite = PlaneWeaponTypes[_weaponType];
                }
                // Set even when the marker is off screen, as long as the squad is flying and
                // passes the sight test.
                m_planeSquad.IsVisiableByPlayer = true;
            }
            else
            {
                if (MarkerObject.gameObject.activeSelf)
                {
                    MarkerObject.gameObject.SetActive(false);
                }
                m_planeSquad.IsVisiableByPlayer = false;
            }
        }
    }

    /// <summary>
    /// Labels take the text colour and the two icons take the main colour.
    /// </summary>
    private void SetColor(Color color,Color textColor)
    {
        PlayerName.color = textColor;
        PlaneName.color =textColor;
        PlaneType.color = color;
        WeaponType.color =color;
    }

    public void PlanesWeaponChanged(int FlyingSquadID, int planeCount, int weaponCount)
    {
        if (m_planeSquad == null)
            return;
        if (m_planeSquad.PlaneData == null)
            return;
        // Only planeCount is used, for example a count of 3 gives the code name followed by " x
        // 3". The squad and weapon counts are ignored.
        PlaneName.text = m_planeSquad.PlaneData.CodeName + " x " + planeCount.ToString();
    }
}
