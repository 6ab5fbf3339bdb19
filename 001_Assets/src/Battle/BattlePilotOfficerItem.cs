/*
 * Drives one squad's row in the battle aircraft list: a pilot icon, plane and weapon counts, a
 * countdown, a take-off button and a set of state markers of which at most one shows. InitShow
 * binds the row to a flying squad by index, registers two callbacks on that squad and replays its
 * current move type, so the row matches the squad at once. Later state and count changes arrive
 * through those callbacks, while Update polls the squad every frame for preparation and flight
 * times. State changes are also passed on to the owning BattleAircraftPanel, and clicks go back to
 * that panel or to the squad's take-off call.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using MsgClass;
using NorneDor;

public class BattlePilotOfficerItem : MonoBehaviour
{
    public GameObject m_TimeObj;
    public Text m_Time;
    public RawImage m_Icon;
    public GameObject m_StateObj;
    public GameObject m_CountObj;
    public Text m_PlaneCountText;
    public Image m_PlaneImage;
    public Text m_WeaponCountText;
    public RectTransform m_WeaponCountTextTrans;
    public Image m_WeaponImage;
    public GameObject m_ClickBk;
    /// <summary>
    /// Sprite sources indexed by PlaneWeaponType value; slot 0 also serves as the icon for a squad
    /// whose weapon index is negative.
    /// </summary>
    public Image[] m_WeaponIcons;
    public Image m_FlyBtnImage;
    /// <summary>
    /// Only the sprites of these two images are used, as the bright (clickable) and gray looks of
    /// the fly button; OnClickFlyBtn compares against the bright one.
    /// </summary>
    public Image m_BrightBtn;
    public Image m_GrayBtn;

    public GameObject m_CenterObj;
    public GameObject m_ClickTagObj;
    public GameObject m_SelectBkObj;

    /// <summary>
    /// Values 0 to 5 double as indexes into m_OfficerStates, so that array's order must follow this
    /// enum; None hides every marker.
    /// </summary>
    public enum OfficerState
    {
        None = -1,
        Rotate = 0,
        Up,
        Down,
        Dead,
        UpTwinkle,
        DownTwinkle,
    }

    public GameObject[] m_OfficerStates;

    /// <summary>
    /// Index into NFLSceneManager.player.FlyingSquads; it stays 0 until InitShow sets it, yet
    /// Update reads it every frame.
    /// </summary>
    private int m_SquadIndex;

    private NFL_PlaneSquad m_CurPlaneSquad = null;

    /// <summary>
    /// Must be assigned before InitShow runs, because the state replay at the end of InitShow calls
    /// into it without a null check.
    /// </summary>
    public BattleAircraftPanel m_BattleAircraftPanel = null;

    // Use this for initialization
    void Start()
    {
        AddDelegate();
    }

    /// <summary>
    /// Registers the row's two click handlers; RemoveDelegate clears the same two when the row is
    /// destroyed.
    /// </summary>
    private void AddDelegate()
    {
        UGUIListener.Get(m_ClickBk).onClick = OnClickBK;
        UGUIListener.Get(m_FlyBtnImage.gameObject).onClick = OnClickFlyBtn;
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(m_ClickBk).onClick = null;
        UGUIListener.Get(m_FlyBtnImage.gameObject).onClick = null;
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }

    /// <summary>
    /// officerDataId is the per-battle data ID, not the officer ID; a negative value falls back to
    /// config entry 0 for the icon.
    /// </summary>
    public void InitShow(int squadIndex, int officerDataId)
    {
        // Both fields must be set before the callbacks below are registered, since the handlers
        // read them.
        m_SquadIndex = squadIndex;
        m_CurPlaneSquad = NFLSceneManager.player.FlyingSquads[squadIndex];
        //pilotIcon
        if (officerDataId >= 0)
        {
            int officerID = GetOfficerID(officerDataId);
            string iconID = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsOfficerCfg>(CfgType.WarsOfficer, officerID).OfficerData.MiniIconID;
            m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconID) as Texture;
        }
        else
        {
            string iconID = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsOfficerCfg>(CfgType.WarsOfficer, 0).OfficerData.MiniIconID;
            m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconID) as Texture;
        }

        // Clear the time, the state markers and the fly button first; the replay at the end turns
        // on whatever the current move type needs.
        m_TimeObj.SetActive(false);

        UpdateState(OfficerState.None);

        m_FlyBtnImage.gameObject.SetActive(false);

        m_CurPlaneSquad.SetFlyingSqaudActionCallback(_receiveStateChange);
        m_CurPlaneSquad.RemainCountChangeCallback(_receivePlaneWeaponCountChange);
        // Squads that are waiting, eliminated or out of fuel show no counts.
        if (m_CurPlaneSquad.m_CurrentMoveType == NFL_PlaneSquad.MoveType.WaitForTakeOff || m_CurPlaneSquad.m_CurrentMoveType == NFL_PlaneSquad.MoveType.Elimated || m_CurPlaneSquad.m_CurrentMoveType == NFL_PlaneSquad.MoveType.OutOfFuel)
        {
            m_CountObj.SetActive(false);
        }
        else
        {
            m_CountObj.SetActive(true);
        }

        // Replays the present move type once, so a row created mid-flight shows the right markers
        // without waiting for the next change.
        _receiveStateChange(squadIndex, m_CurPlaneSquad.m_CurrentMoveType);
    }

    static System.Predicate<MsgClass.Ans_PlayerBattleInfo> pr;
    /// <summary>
    /// Finds the local player's entry in the current battle's start info, then the officer whose
    /// dataID matches; returns -1 when either lookup finds nothing.
    /// </summary>
    private int GetOfficerID(int officerDataID)
    {
        Ans_PlayerBattleInfo info = ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList.Find(t => t.playerID == Wars_Values.p_data.id);
        if (info == null)
        {
            DebugHandler.LogError("错误");
            return -1;
        }

        PlayerOfficerInfo officerInfo = info.officerInfo.Find(t => t.dataID == officerDataID);
        if (officerInfo == null)
        {
            DebugHandler.LogError("错误");
            return -1;
        }

        return officerInfo.officerID;

    }

    /// <summary>
    /// Callback for move-type changes. Counts are shown and refreshed for every type except
    /// WaitForTakeOff, Elimated and OutOfFuel; the switch then picks the state marker, and the
    /// change is always forwarded to m_BattleAircraftPanel last.
    /// </summary>
    private void _receiveStateChange(int flyingSquadID, NFL_PlaneSquad.MoveType curType)
    {
        DebugHandler.Log(curType.ToString());
        if (curType != NFL_PlaneSquad.MoveType.WaitForTakeOff && curType != NFL_PlaneSquad.MoveType.Elimated && curType != NFL_PlaneSquad.MoveType.OutOfFuel)
        {
            if (!m_CountObj.activeSelf)
            {
                m_CountObj.SetActive(true);
            }
            _receivePlaneWeaponCountChange(m_SquadIndex, m_CurPlaneSquad.RemainPlanes, m_CurPlaneSquad.RemainWeapons);
        }
        else
        {
            m_TimeObj.SetActive(false);
            m_CountObj.SetActive(false);
        }

        switch (curType)
        {
            case NFL_PlaneSquad.MoveType.WaitForTakeOff:
                // Looks the panel up by name through UIManager rather than using
                // m_BattleAircraftPanel.
                UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel")._receiveArmorWaitSuccess();
                break;
            case NFL_PlaneSquad.MoveType.Elimated:
            case NFL_PlaneSquad.MoveType.OutOfFuel:
                UpdateState(OfficerState.Dead);
                break;
            case NFL_PlaneSquad.MoveType.MainPlaneTakeoff:
                // Hides the fly button but keeps whichever state marker is already showing.
                m_FlyBtnImage.gameObject.SetActive(false);
                break;
            case NFL_PlaneSquad.MoveType.Takeoff:
                UpdateState(OfficerState.Up);
                break;
            case NFL_PlaneSquad.MoveType.ReadyToTakeoff:
                UpdateState(OfficerState.UpTwinkle);
                // Bright means clickable: OnClickFlyBtn only starts take-off while this sprite is
                // set.
                SetFlyBtn(true);
                break;
            case NFL_PlaneSquad.MoveType.ReturningToBase:
                UpdateState(OfficerState.DownTwinkle);
                break;
            case NFL_PlaneSquad.MoveType.Landing:
                UpdateState(OfficerState.Down);
                break;
            case NFL_PlaneSquad.MoveType.FinishLanding:
            case NFL_PlaneSquad.MoveType.MainPlaneLanding:
                ResetShowAfterLanding();
                break;
            // Any other move type, such as the patrol and attack types, clears every state marker.
            default:
                UpdateState(OfficerState.None);
                break;
        }
        m_BattleAircraftPanel._receiveStateChange(flyingSquadID, curType);
    }

    /// <summary>
    /// Returns the row to its idle look once the squad is back on deck: no time, markers, button or
    /// counts.
    /// </summary>
    private void ResetShowAfterLanding()
    {
        m_TimeObj.SetActive(false);
        UpdateState(OfficerState.None);
        m_FlyBtnImage.gameObject.SetActive(false);
        m_CountObj.SetActive(false);
    }

    /// <summary>
    /// Callback for remaining plane and weapon counts; flyingSquadID is only logged, and the weapon
    /// data comes from m_CurPlaneSquad.
    /// </summary>
    private void _receivePlaneWeaponCountChange(int flyingSquadID, int planeCount, int weaponCount)
    {
        DebugHandler.Log("_receivePlaneWeaponCountChange");
        DebugHandler.Log("flyingSquadID:" + flyingSquadID);
        DebugHandler.Log("planeCount:" + planeCount);
        DebugHandler.Log("weaponCount:" + weaponCount);
        m_PlaneCountText.text = planeCount.ToString();
        // A negative weapon index shows slot 0's icon and an infinity sign, drawn with a larger
        // font and a higher anchor than a numeric count.
        if (m_CurPlaneSquad.SquadInfo.shipPlaneWeaponIndex < 0)
        {
            m_WeaponImage.sprite = m_WeaponIcons[0].sprite;
            m_WeaponCountText.fontSize = 45;
            m_WeaponCountTextTrans.anchoredPosition = new Vector2(104.6f, -6.1f);
            m_WeaponCountText.text = "∞";
        }
        else
        {
            // The carried weapon's type, cast to int, picks the icon slot; a type with value 2
            // uses m_WeaponIcons[2].
            int weaponID = NFLSceneManager.player.CarriedPlaneWeaponData[m_CurPlaneSquad.SquadInfo.shipPlaneWeaponIndex].PlaneWeaponID;
            PlaneWeaponType type = Wars_Values.PlaneWeaponInfo(weaponID).WeaponType;
            m_WeaponImage.sprite = m_WeaponIcons[(int)type].sprite;
            m_WeaponCountText.fontSize = 28;
            m_WeaponCountTextTrans.anchoredPosition = new Vector2(104.6f, -15.27f);
            m_WeaponCountText.text = weaponCount.ToString();
        }
    }

    /// <summary>
    /// Replaces the countdown with the fly button; the sprite choice alone decides whether clicks
    /// take effect.
    /// </summary>
    private void SetFlyBtn(bool isBright)
    {
        m_TimeObj.SetActive(false);
        m_FlyBtnImage.gameObject.SetActive(true);
        m_FlyBtnImage.sprite = isBright ? m_BrightBtn.sprite : m_GrayBtn.sprite;
    }

    /// <summary>
    /// Formats whole seconds as minutes and zero-padded seconds: 125 gives second 5 and (125 - 5) /
    /// 60 = 2, so "2:05"; minutes are not capped, so 3600 gives "60:00".
    /// </summary>
    private string GetTimeStr(int totalSeconds)
    {
        string timeStr = string.Empty;
        int second = totalSeconds % 60;
        timeStr = (totalSeconds - second) / 60 + ":" + second.ToString("D2");
        return timeStr;
    }

    /// <summary>
    /// Shows at most one marker, the array entry whose index equals the enum value; if the array is
    /// shorter than that value, nothing shows.
    /// </summary>
    public void UpdateState(OfficerState state)
    {
        for (int i = 0; i < m_OfficerStates.Length; i++)
        {
            if (state != OfficerState.None)
            {
                m_OfficerStates[i].SetActive(i == (int)state);
            }
            else
            {
                m_OfficerStates[i].SetActive(false);
            }
        }
    }

    public void OnClickBK(GameObject obj)
    {
        // Reports this row's squad index to the panel.
        m_BattleAircraftPanel.OnClickOfficerItem(m_SquadIndex);
    }

    private void OnClickFlyBtn(GameObject obj)
    {
        // Sprite identity tells the two looks apart; the gray button shown after preparation
        // ignores clicks.
        if (m_FlyBtnImage.sprite == m_BrightBtn.sprite)
        {
            // Uses the scene's squad list at m_SquadIndex, the same entry InitShow stored in
            // m_CurPlaneSquad.
            NFLSceneManager.player.FlyingSquads[m_SquadIndex].FlightDeckSquadTakeoff();
        }
    }

    public void SetIsSelect(bool isSelect)
    {
        m_SelectBkObj.SetActive(isSelect);
    }

    public void SetIsClick(bool isClick)
    {
        m_ClickTagObj.SetActive(isClick);
    }

    /// <summary>
    /// While the squad waits for take-off, the countdown shows the preparation time until it drops
    /// below 0.001 s, then the gray fly button replaces it; during flight states the same text
    /// shows the remaining flight time.
    /// </summary>
    void Update()
    {
        if (NFLSceneManager.player.FlyingSquads[m_SquadIndex].m_CurrentMoveType == NFL_PlaneSquad.MoveType.WaitForTakeOff)
        {
            if (NFLSceneManager.player.FlyingSquads[m_SquadIndex].RemainPrepareTime < 0.001f)
            {
                // Runs only on the first frame the button is hidden, so the switch from countdown
                // to gray button happens once.
                if (!m_FlyBtnImage.gameObject.activeSelf)
                {
                    m_TimeObj.SetActive(false);
                    m_FlyBtnImage.gameObject.SetActive(true);
                    SetFlyBtn(false);
                }
            }
            else
            {
                if (!m_TimeObj.activeSelf)
                {
                    m_TimeObj.SetActive(true);
                }
                // Truncated to whole seconds, so 59.9 shows as "0:59".
                int restTime = (int)NFLSceneManager.player.FlyingSquads[m_SquadIndex].RemainPrepareTime;
                m_Time.text = GetTimeStr(restTime);
            }
        }

        // WaitForTakeOff returns false here, so the two blocks never both write m_Time in one
        // frame.
        if (IsNeedShowRemainFlightTime(NFLSceneManager.player.FlyingSquads[m_SquadIndex].m_CurrentMoveType) == true)
        {
            if (!m_TimeObj.activeSelf)
            {
                m_TimeObj.SetActive(true);
            }
            m_Time.text = GetTimeStr((int)NFLSceneManager.player.FlyingSquads[m_SquadIndex].RemainFlightTime);
        }
    }

    /// <summary>
    /// True only for the airborne states from Circling through Landing; ground, take-off, loss and
    /// sync states return false.
    /// </summary>
    private bool IsNeedShowRemainFlightTime(NFL_PlaneSquad.MoveType type)
    {
        switch (type)
        {
            case NFL_PlaneSquad.MoveType.FinishLanding:
            case NFL_PlaneSquad.MoveType.WaitForTakeOff:
            case NFL_PlaneSquad.MoveType.ReadyToTakeoff:
            case NFL_PlaneSquad.MoveType.MainPlaneTakeoff:
            case NFL_PlaneSquad.MoveType.Takeoff:
                return false;
            case NFL_PlaneSquad.MoveType.Circling:
            case NFL_PlaneSquad.MoveType.MoveToPosition:
            case NFL_PlaneSquad.MoveType.EscortTarget:
            case NFL_PlaneSquad.MoveType.BombingPosition:
            case NFL_PlaneSquad.MoveType.BombingTarget:
            case NFL_PlaneSquad.MoveType.TorpedoPosition:
            case NFL_PlaneSquad.MoveType.TorpedoTarget:
            case NFL_PlaneSquad.MoveType.AirToAirAttack:
            case NFL_PlaneSquad.MoveType.ReturningToBase:
            case NFL_PlaneSquad.MoveType.Landing:
                return true;
            case NFL_PlaneSquad.MoveType.MainPlaneLanding:
            case NFL_PlaneSquad.MoveType.RequestLanded:
            case NFL_PlaneSquad.MoveType.Elimated:
            case NFL_PlaneSquad.MoveType.OutOfFuel:
            case NFL_PlaneSquad.MoveType.SyncObject:
                return false;
            default:
                return false;
        }
    }
}
