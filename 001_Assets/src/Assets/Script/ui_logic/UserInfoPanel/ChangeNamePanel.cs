/*
 * Lets the player rename themselves for a gold cost. Each show or hide resets the field to the
 * current name and records that name for comparison. The random button fills the field from name
 * configs, and OK runs a chain of checks before sending the new name to the server. The name sent
 * is kept in the static curPlayerName; the success handler copies it into the player data and
 * returns to the user info panel, while the error handler keeps this panel shown.
 */
using UnityEngine;


using MsgClass;
using NorneDor;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChangeNamePanel : BaseUIClass
{
    public static string curPlayerName = null;

    // 消耗的金币数量
    public int GoldCount = 750;

    public GameObject CloseBut;

    public InputField NameInputField;

    public GameObject RandNameBut;

    public Text GoldNum;

    public GameObject CancelBut;

    public GameObject OkBut;

    // 由多少个由2个汉字组成的随机名
    private int m_SecondNameAmount = 1;


    /// <summary>
    /// Holds the name recorded at the last reset; OK compares against it to reject an unchanged
    /// name.
    /// </summary>
    private string player_lastName;


    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            Reset();
            gameObject.SetActive(true);
        }
        else
        {
            Reset();
            gameObject.SetActive(false);
        }
    }

    private void Reset()
    {
        this.GoldNum.text = this.GoldCount.ToString();
        this.NameInputField.text = Wars_Values.p_data.playerName;
        this.player_lastName = Wars_Values.p_data.playerName;
    }

    private void Awake()
    {
        UGUIListener.Get(CloseBut).onClick = this.OnCloseButClick;
        UGUIListener.Get(RandNameBut).onClick = this.OnRandNameButClick;
        UGUIListener.Get(CancelBut).onClick = this.OnCancelButClick;
        UGUIListener.Get(OkBut).onClick = this.OnOkButClick;

    }

    void Start()
    {
        this.NameInputField.contentType = InputField.ContentType.Custom;
        this.NameInputField.onValidateInput = _createNameValidateCallback;

    }

    private void OnDestroy()
    {

        UGUIListener.Get(CloseBut).onClick = null;
        UGUIListener.Get(RandNameBut).onClick = null;
        UGUIListener.Get(CancelBut).onClick = null;
        UGUIListener.Get(OkBut).onClick = null;

    }

    #region  callback
    private void _receiveCreateNameSuccess2(SessionData sd)
    {
        Wars_Values.p_data.playerName = curPlayerName;

        UIManager.ins.GetCompByName<UserInfoPanel>("UserInfoPanel").SetVisible(true);
        this.SetVisible(false);
    }

    private void _receiveCreateNameError2(SessionData sd)
    {
        this.SetVisible(true);
    }
    #endregion

    #region OnButClick

    private void OnCloseButClick(GameObject ob)
    {
        this.SetVisible(false);
    }


    private void OnRandNameButClick(GameObject ob)
    {
        Dictionary<int, FirstNameCfg> dict = Singleton<NorneDor.CfgMgr>.Instance.GetUniqueDic<NorneDor.FirstNameCfg>(NorneDor.CfgType.FirstName);
        // Integer Random.Range excludes its upper bound, so this picks an ID from 1 to Count and
        // expects keys numbered from 1. For example, 40 entries give IDs 1 through 40. A missing
        // key returns and leaves the field as it was.
        int firstId = UnityEngine.Random.Range(1, dict.Count + 1);
        string newName = string.Empty;
        if (dict.ContainsKey(firstId))
        {
            newName = dict[firstId].FirstName;
            dict = null;
        }
        else
        {
            dict = null;
            return;
        }

        // Appends m_SecondNameAmount second-name pieces; with the default of 1, a name is one
        // first name plus one second name.
        for (int i = 0; i < m_SecondNameAmount; i++)
        {
            newName += RandomSecondName();
        }

        NameInputField.text = newName;
    }

    /// <summary>
    /// An ID absent from the SecondName dictionary adds an empty string instead of failing.
    /// </summary>
    private string RandomSecondName()
    {
        Dictionary<int, SecondNameCfg> dict = Singleton<NorneDor.CfgMgr>.Instance.GetUniqueDic<NorneDor.SecondNameCfg>(NorneDor.CfgType.SecondName);
        int firstId = UnityEngine.Random.Range(1, dict.Count + 1);
        string newName = string.Empty;
        if (dict.ContainsKey(firstId))
        {
            newName = dict[firstId].SecondName;
            dict = null;
            return newName;
        }

        dict = null;
        return string.Empty;
    }

    private void OnCancelButClick(GameObject ob)
    {
        this.SetVisible(false);
    }

    /// <summary>
    /// Checks run in order and stop at the first failure: empty name, whitespace at either end,
    /// unchanged name, too little gold, then the bad-word filter, which also clears the field. Only
    /// a name that passes all five checks is sent.
    /// </summary>
    private void OnOkButClick(GameObject ob)
    {

        curPlayerName = NameInputField.text;



        if (curPlayerName.Equals(string.Empty))
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5616);
            return;
        }

        // Trim shortens the string only when whitespace sits at either end. The message text comes
        // from the CommonErrCode config entry, if that entry exists.
        if (curPlayerName.Trim().Length != curPlayerName.Length)
        {
           CommonErrCodeCfg _cce_cfg =  Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<CommonErrCodeCfg>(CfgType.CommonErrCode, -102012);
           if (_cce_cfg != null)
           {
               MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(_cce_cfg.Value);
           }
            return;
        }

        if (curPlayerName.Equals(this.player_lastName))
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5617);
            return;
        }

        if (Wars_Values.p_data.p_moneyG < this.GoldCount)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5618);
            return;
        }

        // 当名称存在屏蔽词时的处理
        string propName = null;
        if (!GamePlayUtility.BadWorldsFilter(curPlayerName, out propName))
        {
            NameInputField.text = string.Empty;
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5619);
            return;
        }

        _updatePlayerName(curPlayerName);
    }
    #endregion OnButClick

    #region public method
    private bool ShowChangeNamePanel()
    {
        this.SetVisible(true);
        return true;
    }

    #endregion public mothod

    #region private method
    private void _updatePlayerName(string name)
    {
        Req_UpdatePlayerName req = new Req_UpdatePlayerName();
        req.playerName = name;
        try
        {
            NetManager.Send(req, CToSEventCode.updatePlayerName);
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// Returning '\0' tells the InputField to drop the typed character, so a space never enters the
    /// name while typing.
    /// </summary>
    private char _createNameValidateCallback(string text, int charIndex, char addedChar)
    {
        if (addedChar == ' ')
        {
            return '\0';
        }
        return addedChar;
    }
    #endregion
}
