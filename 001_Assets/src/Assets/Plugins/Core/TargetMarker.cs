/*
 * Draws a screen-space marker over one ship, with its hull icon, name, distance and HP fill.
 * SetTargetMarker must run first: it stores the ship and the targeting system, picks colours by
 * team, squad and fleet, and chooses which widgets show. Each LateUpdate then decides visibility
 * from the ship's visibility, its sunk state, range and sight rules, and the blocked flags. Every
 * show or hide goes through SetMarkerableByPlayer, which also writes the ship's
 * IsMarkerableByPlayer. ShowTargetDetails swaps the HP bar and the sign, and its flag feeds the
 * visibility test for enemies.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetMarker : MonoBehaviour
{
    public static bool DISPLAY_HP_BAR = true;
    public Wars_ShipLocalValue targetShip;
    public Text Distance;
    public Text PlayerName;
    public RectTransform MarkerObject;
    public Image HullType;
    public Image Sign;
    public Image Sunk;
    public Image HP;
    public Image HPBAR;
    public Color GreenName = new Color32(22, 227, 45, 255);
    public Color GreenHp = new Color32(29, 152, 20, 255);

    public Color EnemyColor;
    public Color EnemyTextColor;
    public Color FriendlyColor;
    public Color FriendlyTextColor;
    public Color SquadColor;
    public Color SquadTextColor;
    public Color FleetColor;
    public Color FleetTextColor;

    public TargetingSystem _targetSystem;

    /// <summary>
    /// Last HP written to the fill, so HP.fillAmount is recomputed only when the ship's hp changes.
    /// </summary>
    private int _lastHP;
    /// <summary>
    /// Static and shared by all markers; filled in Awake from string-table key 128 and appended
    /// after the distance number.
    /// </summary>
    public static string UnitCountWord;
    private bool _showingThisShip = false;
    /// <summary>
    /// Set in SetTargetMarker; teammates skip the range and sight test in LateUpdate.
    /// </summary>
    private bool _isPlayerTeam = false;

    //血条上增加遮挡判断
    public bool IsBlockByMountin = false;
    public bool IsBlockSmoke = false;
    /// <summary>
    /// 是否在簇内
    /// </summary>
    public bool IsInStrongPoint = false;

	//检测被山体山体的频率间隔
	float _checkLockerTime = 0;

    void Awake()
    {
        // Falls back to an empty string when key 128 is absent.
        if (Wars_Values.stringsDic.ContainsKey(128))
        {
            UnitCountWord = Wars_Values.stringsDic[128];
        }
        else
        {
            UnitCountWord = string.Empty;
        }
    }

    void Start()
    {
    }

    void OnDestroy()
    {

    }

    public void UnRegisterClickEvent()
    {

    }
    public void RegisterClickEvent()
    {
    }

    public GameObject GetMarker()
    {
        return Sign.gameObject;
    }

    Vector3 screenPos;
    RaycastHit hit = new RaycastHit();

    void LateUpdate()
    {
        if (targetShip != null && NFLSceneManager.player != null)
        {
            if (targetShip.isShipVisible && !targetShip.sunk)
            {
                // Teammates always pass. Other ships must be inside the effective range and also
                // be either under full sight or shown through ShowTargetDetails.
                if (_isPlayerTeam || (TargetingSystem.CheckInsideEffectiveRange(targetShip) && (TargetingSystem.FULL_SIGHT || _showingThisShip)))
                {
                    if (BattleCamera._ins.IsAutoToShowMakerHp || BattleCamera._ins.IsAutoAim || !TargetingSystem.SelfLock)
                    {
                        // The blocking check runs only for enemy ships and only under the camera
                        // or lock conditions above.
                        if (targetShip.playerTeam != NFLSceneManager.player.playerTeam)
                        {
                            _checkLockerTime += Time.deltaTime;
                            // Throttles the check to once per 0.5 s of summed frame time, so at 60
                            // fps it runs about every 30 frames.
                            if (_checkLockerTime >= 0.5f)
                            {
                                _checkLockerTime = 0;
                                TargetingSystem.CheckShipIsBlockByMountin(targetShip);
                            }
                        }
                    }

                    // The marker is shown only if the ship's own GameObject is active; otherwise
                    // it keeps its current state.
                    if (!IsBlockByMountin && !IsBlockSmoke)
                    {
                        if (targetShip.gameObject.activeSelf)
                        {
                            SetMarkerableByPlayer(true);
                        }
                    }
                    else
                    {
                        if (MarkerObject.gameObject.activeSelf)
                        {
                            SetMarkerableByPlayer(false);
                        }
                    }
                    // A visible, unsunk ship never shows the sunk icon.
                    if (Sunk.gameObject.activeSelf) Sunk.gameObject.SetActive(false);
                    if (_lastHP != targetShip.hp)
                    {
						// The float casts avoid integer division; hp 750 of MaxHP 1000 gives a
						// fill of 0.75 rather than 0.
						HP.fillAmount = ((float)targetShip.hp /(float)targetShip.MaxHP);
                        _lastHP = targetShip.hp;
                    }
                    if (MarkerObject.gameObject.activeSelf)
                    {
                        // Projects a point raised from the ship's position by half the click box
                        // height plus its bounds centre y, so the marker sits near the top of the
                        // hull.
                        screenPos = Camera.main.WorldToScreenPoint(targetShip.transform.position + Vector3.up * (targetShip.shipElements.clickBox.bounds.size.y / 2 + targetShip.shipElements.clickBox.bounds.center.y));
                        // A negative z means the point is behind the camera. Off-screen or behind,
                        // the marker is hidden rather than clamped to the edge.
                        if (screenPos.z >= 0 && screenPos.x >= 0 && screenPos.x <= Screen.width && screenPos.y >= 0 && screenPos.y <= Screen.height)
                        {
                            // Lifts the marker 15 pixels above the projected point.
                            screenPos.y += 15;
                            MarkerObject.position = new Vector3(screenPos.x, screenPos.y, 0);
                        }
                        else
                        {
                            SetMarkerableByPlayer(false);
                        }
                    }
                    if (PlayerName.gameObject.activeInHierarchy && NFLSceneManager.player.playerTeam != targetShip.playerTeam)
                    {
						// Two decimals, so a distance of 123.456 shows as "123.46" followed by the
						// unit word.
						Distance.text = targetShip.CameraDistance.ToString("F2") + " " + UnitCountWord;
                    }
                }
                else if (MarkerObject.gameObject.activeSelf)
                {
                    SetMarkerableByPlayer(false);
                }
            }
            else if (MarkerObject.gameObject.activeSelf)
            {
                SetMarkerableByPlayer(false);
            }
        }
    }

    /// <summary>
    /// Does nothing if no local player exists, so the marker then keeps its previous ship and
    /// colours.
    /// </summary>
    public void SetTargetMarker(Wars_ShipLocalValue targetShip, TargetingSystem TargetSystem, Sprite hullUse)
    {
        if (NFLSceneManager.player != null)
        {
            this._targetSystem = TargetSystem;
            this.targetShip = targetShip;

            // The sign and the hull icon share one sprite.
            Sign.sprite = HullType.sprite = hullUse;

            if (targetShip.playerTeam != NFLSceneManager.player.playerTeam)
            {
                _isPlayerTeam = false;
                SetColor(EnemyColor, EnemyTextColor);
                Distance.text = string.Empty;
                PlayerName.text = string.Empty;
                if (!string.IsNullOrEmpty(targetShip.fleetTag))
                {
                    PlayerName.text += ("[" + targetShip.fleetTag + "]");
                }
                PlayerName.text += targetShip.gameObject.name;
                // Enemies start with the sign shown and the HP bar hidden until ShowTargetDetails
                // switches them.
                HPBAR.gameObject.SetActive(false);
            }
            else
            {
                _isPlayerTeam = true;
                Distance.text = string.Empty;
                PlayerName.text = string.Empty;
                if (!string.IsNullOrEmpty(targetShip.fleetTag))
                {
                    PlayerName.text += ("[" + targetShip.fleetTag + "]");
                }
                if (targetShip.squadID > 0 && targetShip.squadID == NFLSceneManager.player.squadID)
                {
                    SetColor(SquadColor, SquadTextColor);
                }
                else if (!string.IsNullOrEmpty(targetShip.fleetTag) && targetShip.fleetTag == NFLSceneManager.player.fleetTag)
                {
                    SetColor(FleetColor, FleetTextColor);
                }
                else
                {
                    SetColor(FriendlyColor, FriendlyTextColor);
                }

                //比赛结束绿色队友 队友获取原始入队ID不一致的情况
                if (NFLSceneManager.player.originTeamID != -1 && NFLSceneManager.player.seatID != targetShip.seatID)
                {
                    if (NFLSceneManager.player.originTeamID == targetShip.originTeamID)
                    {
                        PlayerName.color = GreenName;
                        HP.color = GreenHp;
                        HullType.color = GreenName;
                    }
                }

                Distance.gameObject.SetActive(false);
                PlayerName.text += targetShip.gameObject.name;
                // Distance is hidden for teammates, so the name's parent is moved to the distance
                // label's height.
                PlayerName.rectTransform.parent.transform.localPosition = new Vector3(PlayerName.rectTransform.parent.transform.localPosition.x, Distance.rectTransform.transform.localPosition.y, 0);

                HPBAR.gameObject.SetActive(true);

                Sign.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With a local player, only enemy ships can be locked. With no player, any ship is locked.
    /// </summary>
    public void TargetClicked(GameObject button)
    {
        if (NFLSceneManager.player != null)
        {
            if (targetShip.playerTeam != NFLSceneManager.player.playerTeam)
            {
                _targetSystem.SetLockedTarget(targetShip);
            }
        }
        else
        {
            _targetSystem.SetLockedTarget(targetShip);
        }
    }

    public void ShowTargetDetails(bool show)
    {
        // Also read by LateUpdate, where it lets an enemy marker show without full sight.
        _showingThisShip = show;
        if (show)
        {
            HPBAR.gameObject.SetActive(true);
            Sign.gameObject.SetActive(false);
        }
        else
        {
            HPBAR.gameObject.SetActive(false);
            Sign.gameObject.SetActive(true);
        }
    }
    private void SetColor(Color color, Color textColor)
    {
        Distance.color = textColor;
        Sign.color = color;
        PlayerName.color = textColor;
        HP.color = color;
        HullType.color = color;
    }

    /// <summary>
    /// Writes the ship's flag first, then mirrors it onto the marker object.
    /// </summary>
    public void SetMarkerableByPlayer(bool isMarkerable)
    {
        targetShip.IsMarkerableByPlayer = isMarkerable;
        // The observer's own ship is never marked: its marker is hidden and its flag forced false
        // whatever is passed in.
        if (NFLSceneManager.observer != null && targetShip == NFLSceneManager.observer)
        {
            if (MarkerObject.gameObject.activeSelf)
            {
                MarkerObject.gameObject.SetActive(false);
            }
            targetShip.IsMarkerableByPlayer = false;
        }
        else
        {
            MarkerObject.gameObject.SetActive(isMarkerable);
        }
    }


}
