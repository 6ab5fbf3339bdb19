/*
 * Asks for confirmation before appointing an officer, showing the officer, a skillful warning, the
 * cost and a keep-skillful checkbox. The caller registers an AboardConfirmDel. Confirm passes the
 * checkbox state to it and hides the panel; cancel, close and the backdrop hide the panel without
 * calling it. Hiding clears the handler, so it must be registered again for each opening, and
 * showing resets the checkbox to unchecked.
 */
using UnityEngine;
using MsgClass;
using NorneDor;
using UnityEngine.UI;

/// <summary>
/// 任命前 任命警告 Panel
/// </summary>
public class SkillfulWarningPanel : MonoBehaviour
{
    public const int CancelMsg = 2023;
    public const int SKWarningMsg = 2087;
    public const int KeepSKMsg = 2088;
    public const int ConfirmMsg = 2106;
    public const int CostMsg = 5614;

    public OfficerIcon Icon;

    public GameObject BlackBG;
    public GameObject ConfirmBtn;
    public GameObject CloseBtn;
    public GameObject CancelBtn;

    public CheckBox KeepSkillfulBox;

    public Text Description;
    public Text KeepText;
    public Text CostText;
    public Text CostValue;
    public Text ConfirmText;
    public Text CancelText;

    /// <summary>
    /// Receives true when the keep-skillful box is checked at the moment of confirming.
    /// </summary>
    public delegate void AboardConfirmDel(bool isKeep);

    private AboardConfirmDel _confirmHandler;

    private bool _iskeepSkillful = false;

    /// <summary>
    /// API-用來初始化用
    /// </summary>
    public void Init()
    {
        // The flag and the checkbox visual are reset together so they start in step.
        _iskeepSkillful = false;
        KeepSkillfulBox.SetEnable(false);
    }

    /// <summary>
    /// 設定顯示與否
    /// </summary>
    public void SetVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);

        if (isVisible)
        {
            Init();
        }
        else
        {
            // Hiding drops the registered handler and clears the flag.
            Reset();
        }
    }

    /// <summary>
    /// reset function
    /// </summary>
    public void Reset()
    {
        _confirmHandler = null;
        _iskeepSkillful = false;
    }

    /// <summary>
    /// function register
    /// </summary>
    /// <param name="func"></param>
    public void RegistAboardCallback( AboardConfirmDel func )
    {
        // Replaces any earlier handler, since only one is held.
        _confirmHandler = func;
    }

    public void SetOfficerInfo( WarsOfficerInfo info, int cost )
    {
        Icon.SetItem( info );
        // The warning template receives three values in order: the officer name, the current
        // skillful value and the literal "10".
        string tString = GamePlayUtility.StringReplaceString( SKWarningMsg, new string[]{ info.OfficerName, info.Skillful.ToString(), "10" }  );
        Description.text = tString;

        CostValue.text = cost.ToString();
    }

    private void _addNetworkEvent()
    {

    }

    private void _removeNetworkEvent()
    {

    }

    /// <summary>
    /// 加入delegate
    /// </summary>
    private void _addDelegate()
    {
        UGUIListener.Get(ConfirmBtn).onClick = _onConfirm;

        UGUIListener.Get(CancelBtn).onClick = _onClose;
        UGUIListener.Get(BlackBG).onClick = _onClose;
        UGUIListener.Get(CloseBtn).onClick = _onClose;

        UGUIListener.Get(KeepSkillfulBox.gameObject).onClick = _onClickCheckbox;
    }

    /// <summary>
    /// 移除delegate
    /// </summary>
    private void _removeDelegate()
    {
        UGUIListener.Get(ConfirmBtn).onClick = null;

        UGUIListener.Get(CancelBtn).onClick = null;
        UGUIListener.Get(BlackBG).onClick = null;
        UGUIListener.Get(CloseBtn).onClick = null;

        UGUIListener.Get(KeepSkillfulBox.gameObject).onClick = null;
    }

    /// <summary>
    /// open register fucntion onclick
    /// </summary>
    private void _onConfirm(GameObject obj)
    {
        // The handler runs before SetVisible(false), because hiding calls Reset, which clears it.
        if (_confirmHandler != null)
            _confirmHandler(_iskeepSkillful);

        SetVisible(false);
    }

    /// <summary>
    /// close panel icon onclick
    /// </summary>
    private void _onClose(GameObject obj)
    {
        SetVisible(false);
    }

    /// <summary>
    /// checkbox onclick
    /// </summary>
    private void _onClickCheckbox(GameObject obj)
    {
        // The flag holds the state and the checkbox only mirrors it; both flip together on each
        // click.
        _iskeepSkillful = !_iskeepSkillful;
        KeepSkillfulBox.SetEnable( _iskeepSkillful );
    }

    void Awake()
    {
        string tString;
        Wars_Values.stringsDic.TryGetValue(KeepSKMsg, out tString);
        KeepText.text = tString;

        Wars_Values.stringsDic.TryGetValue(CostMsg, out tString);
        // The trailing space separates the cost label from CostValue.
        CostText.text = tString + " ";

        Wars_Values.stringsDic.TryGetValue(ConfirmMsg, out tString);
        ConfirmText.text = tString;

        Wars_Values.stringsDic.TryGetValue(CancelMsg, out tString);
        CancelText.text = tString;

        _addNetworkEvent();
        _addDelegate();
    }

    void OnDestroy()
    {
        _removeDelegate();
        _removeNetworkEvent();
    }
}
