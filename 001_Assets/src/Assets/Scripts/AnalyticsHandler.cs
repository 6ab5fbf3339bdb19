/*
 * Sends Unity Analytics custom events for main-UI clicks, battle-mode choices, player level and
 * newbie-guide progress, but only when GameSetting.ins.isAllowedAnalytics is true. Each public
 * method looks up a name for an enum value in a list filled in the inspector. It hands that name
 * to the private SetEvent, which sends a one-entry parameter dictionary under a category event
 * name. The component registers itself as the static ins in Awake and survives scene loads, so
 * callers reach it through ins once that Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke most recently; it is null before any Awake runs.
    /// </summary>
    public static AnalyticsHandler ins = null;

    [System.Serializable]
    public class MainUIClickInfo
    {
        public MainUIClickEnum smallItemEnum;
        public string smallItemName;
    }

    [System.Serializable]
    public class BattleModeSelectInfo
    {
        public BattleModeEnum smallItemEnum;
        public string smallItemName;
    }

    [System.Serializable]
    public class NewbieGuideInfo
    {
        public NewbieGuideEnum newbieGuide;
        public string guideName;
    }

    public enum BattleModeEnum
    {
        Mission,
        PVP,
    }

    public enum MainUIClickEnum
    {
        Weapon,
        Armor,
        TechTree,
        Battle,
        ShipPart,
        ShipBag,
        Activity,
        Mail,
        Task,
        Team,
        Store,
        Setting,
        PlayerInfo,
        Chat,
        coating,
    }

    public enum NewbieGuideEnum
    {
        /// <summary>
        /// Values are explicit and start at 3, so reordering the members does not change their
        /// numbers; lookups compare enum values, not list positions.
        /// </summary>
        PVEGuide1 = 3,
        WeaponGuide = 4,
        PVEGuide2 = 5,
        ArmorGuide = 6,
        MissionGuide = 7,
        TechTreeGuide = 8,
        PVPGuide = 9,
        UnlockDestroyer = 10,
        PartGuide = 11,
        UnlockBattleship = 12,
        TeamGuide = 13,
        WipeOut = 14
    }

    /// <summary>
    /// Each list is filled in the inspector and pairs an enum value with the name that is sent.
    /// List.Find returns the first matching entry, so later duplicates are ignored.
    /// </summary>
    public List<MainUIClickInfo> MainUIClickInfoList;
    public List<BattleModeSelectInfo> BattleModeSelectInfoList;
    public List<NewbieGuideInfo> NewbieGuideInfoList;

    void Awake()
    {
        ins = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
    }

    public void SetEventMainUIClick(MainUIClickEnum which)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            MainUIClickInfo info = MainUIClickInfoList.Find(t => t.smallItemEnum == which);
            SetEvent("MainUIClick", info.smallItemName, info.smallItemName);
        }
    }

    public void SetEventBattleModeSelect(BattleModeEnum which)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            BattleModeSelectInfo info = BattleModeSelectInfoList.Find(t => t.smallItemEnum == which);
            SetEvent("BattleModeSelect", info.smallItemName, info.smallItemName);
        }
    }

    public void SetUserLevel(int level)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            // The level is sent as text, so level 7 produces event "Level" with the parameter
            // {"7": "7"}.
            SetEvent("Level", level.ToString(), level.ToString());
        }
    }

    public void SetEventGuideProgress(NewbieGuideEnum which)
    {
        if (GameSetting.ins.isAllowedAnalytics == true)
        {
            NewbieGuideInfo info = NewbieGuideInfoList.Find(t => t.newbieGuide == which);
            SetEvent("NewbieGuide", info.guideName, info.guideName);
            DebugHandler.Log("新手引导：" + info.guideName);
        }
    }

    private void SetEvent(string bigItemName, string samllItemTitle, object smallItemName)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // The title becomes the single key and smallItemName becomes its value; every public
        // caller here passes the same string for both.
        parameters.Add(samllItemTitle, smallItemName);
        Analytics.CustomEvent(bigItemName, parameters);
    }
}
