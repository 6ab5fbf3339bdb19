// 战斗事件面板: 列出战斗事件的时间与说明
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class WarsBattleEventPanel : BaseUIClass
{
    public enum BattleEventStatus
    {
        None,
        Readed,
        UnRead,
    }

    public GameObject CloseBtn;
    public Text EventText;

    /// <summary>
    /// Showing rebuilds the event list from config each time; hiding only deactivates the object.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);
        if (isVisible)
        {
            _showEvents();
        }
    }

    void Awake()
    {
        // Assigning onClick replaces any other click handler on the close button; OnDestroy clears
        // it again.
        UGUIListener.Get(CloseBtn).onClick = _onClose;
    }

    void OnDestroy()
    {
        UGUIListener.Get(CloseBtn).onClick = null;
    }

    void _onClose(GameObject obj)
    {
        SetVisible(false);
    }

    void _showEvents()
    {
        StringBuilder text = new StringBuilder();
        // One line per config entry, in the dictionary's enumeration order; an empty table leaves
        // the text empty.
        foreach (WarsBattleEventCfg cfg in Singleton<CfgMgr>.Instance.GetUniqueDic<WarsBattleEventCfg>(CfgType.WarsBattleEvent).Values)
        {
            text.AppendLine(cfg.BeginTime + " - " + cfg.EndTime + "  " + cfg.Desc);
        }
        EventText.text = text.ToString();
    }
}
