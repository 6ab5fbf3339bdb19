/*
 * Routes server-to-client messages to subscribers. Callbacks are registered per SToCEventCode in
 * one of two static tables, normal and error. TriggerEvent or TriggerErrorEvent then invokes every
 * delegate combined under that code with the given SessionData. The int overloads cast the raw
 * code and forward to the same methods, so both forms share the tables. The public static delegate
 * fields are plain multicast hooks that other classes subscribe to and invoke directly. They start
 * null, so an invoker must check first, as HideChangeScenePanel does with OnChangeScene.
 */
using System.Collections.Generic;
using UnityEngine;


public class EventClass
{
    /// <summary>
    /// Maps each code to a multicast delegate; an entry stays in the table after its last callback
    /// is removed, holding null.
    /// </summary>
    private static Dictionary<SToCEventCode, DelegateSessionData> _eventDic = new Dictionary<SToCEventCode, DelegateSessionData>();
    /// <summary>
    /// Kept separate from _eventDic so error responses for a code reach only listeners added
    /// through AddErrorListener.
    /// </summary>
    private static Dictionary<SToCEventCode, DelegateSessionData> _errorEventDic = new Dictionary<SToCEventCode, DelegateSessionData>();

    ///UNSDK调用LoginSuccess传来的事件   
    public static DelegateVoid OnSdkLogin;
    public static DelegateVoid OnSdkLoginError;
    public static DelegateVoid OnSdkLoginCancel;

    ///UNSDK调用SwitchCountSuccess传来的事件   
    public static DelegateVoid OnSdkSwitchCount;
    public static DelegateVoid OnSdkSwitchCountError;
    public static DelegateVoid OnSdkSwitchCountCancel;

    ///UNSDK调用PaySuccess传来的事件   
    public static DelegatePay OnSdkPay;
    public static DelegatePay OnSdkPayError;
    public static DelegatePay OnSdkPayCancel;

    /// <summary>
    /// 在加载新场景之前发送此事件
    /// </summary>
    public static DelegateVoid OnChangeScene;

    /// <summary>
    /// 输入框任意字符发生变化时触发,用于解析GM字符串
    /// </summary>
    public static DelegateInt OnInputChange;

    public static DelegateVoid OnBundlesLoaded;

    public static DelegateFloat OnSliderValueChange;
    public static DelegateFloat OnDragUIPosChange;

    /// <summary>
    /// 新手任务关闭DestinationPanel面板时发送此事件
    /// </summary>
    public static DelegateVoid OnTutorialFinished;

    public static DelegateInt OnMusicSwitchChange;
    public static DelegateInt OnAudioSwitchChange;
    public static DelegateInt OnQualityChange;
    public static DelegateVoid OnTeamShipChanged;
    public static DelegateVoid OnTeamChanged;
    public static DelegateInt OnChangeTeamLeader;

    public static DelegateInt OnMenuChatSwitchChange;
    public static DelegateInt OnBattleChatSwitchChange;

    public static DelegateInt OnClickedTechTreeShipItem;
    public static DelegateTrans OnClickedTechTreeShipItemTrans;
    public static DelegateVoid OnAircraftCarrierGettedData;//航母战获取到数据,告知：BattleCtrl
    public static DelegateBool OnBattleAircraftPanelOpen;//执行航母战功能（即：BattleCurAircraftPanel.IsShowing属性发生改变时，告知：AircraftPanel）
    public static DelegateInt2 OnPlaneCountCallback;

    public static void AddListener(SToCEventCode type, DelegateSessionData callback)
    {
        if (_eventDic.ContainsKey(type))
        {
            // Combining onto an entry left null by earlier removals still works, since += on a
            // null delegate yields just the new callback.
            _eventDic[type] += callback;
        }
        else
        {
            _eventDic.Add(type, callback);
        }
    }

    public static void RemoveListener(SToCEventCode type, DelegateSessionData callback)
    {
        if (_eventDic.ContainsKey(type))
        {
            // Subtracting removes the last matching occurrence, or changes nothing if none
            // matches; removing the only callback leaves null rather than deleting the key.
            _eventDic[type] -= callback;
        }
        else
        {
            Debug.LogWarning("There is no callback: " + callback + " to remove!!");
        }
    }

    public static void AddErrorListener(SToCEventCode type, DelegateSessionData callback)
    {
        if (_errorEventDic.ContainsKey(type))
        {
            _errorEventDic[type] += callback;
        }
        else
        {
            _errorEventDic.Add(type, callback);
        }
    }

    public static void RemoveErrorListener(SToCEventCode type, DelegateSessionData callback)
    {
        if (_errorEventDic.ContainsKey(type))
        {
            _errorEventDic[type] -= callback;
        }
        else
        {
            Debug.LogWarning("There is no callback: " + callback + " to remove!!");
        }
    }

    public static void TriggerEvent(SToCEventCode type, SessionData sd)
    {
        // The null check covers keys whose callbacks were all removed; an exception thrown by one
        // callback stops the rest of the chain.
        if (_eventDic.ContainsKey(type) && _eventDic[type] != null)
        {
            _eventDic[type](sd);
        }
    }

    public static void TriggerErrorEvent(SToCEventCode type, SessionData sd)
    {
        if (_errorEventDic.ContainsKey(type) && _errorEventDic[type] != null)
        {
            _errorEventDic[type](sd);
        }
    }

    /// <summary>
    /// The int is cast without a range check, so an unknown number simply becomes its own key.
    /// </summary>
    public static void AddListener(int type, DelegateSessionData callback)
    {
        AddListener((SToCEventCode)type, callback);
    }

    public static void RemoveListener(int type, DelegateSessionData callback)
    {
        RemoveListener((SToCEventCode)type, callback);
    }

    public static void TriggerEvent(int type, SessionData sd)
    {
        TriggerEvent((SToCEventCode)type, sd);
    }

    public static void TriggerErrorEvent(int type, SessionData sd)
    {
        TriggerErrorEvent((SToCEventCode)type, sd);
    }
}
