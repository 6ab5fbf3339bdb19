/*
 * Holds the settings for one MessageBox popup. These cover which parts to show, text given as
 * literal strings or string-table ids, input-field limits, and the callbacks for OK, cancel, typed
 * characters and value changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MessageBox信息类
/// </summary>
public class MessageBoxInfo
{
    public MessageBoxType type = MessageBoxType.None;
    public string titleStr;
    /// <summary>
    /// The title id defaults to 2, while the content and input-tip ids default to -1.
    /// </summary>
    public int titleStrId = 2;
    public string contentStr;
    public int contentStrId = -1;
    public bool isShowContent = true;
    public bool isShowTitle;
    public bool isShowWarning;

    public string okStr;
    public bool isShowOk = true;
    public bool isShowCancel;
    public string cancelStr;
    public bool isShowInput;
    public bool isShowInputDefaultStr;
    public bool isShowInputplaceholder;
    public string InputDefaultStr;

    public bool isShowInputTips = true;
    public string inputTipsStr;
    public int inputTipsStrId = -1;
    public int inputLengthLimit;
    public CreateNameType randomNameType;
    public bool isShowRandomBtn;
    public InputField.ContentType inputContentType;

    public VoidDelegate okDelegate;
    public VoidDelegate cancelDelegate;

    //输入指定字符时触发的回调
    public InputField.OnValidateInput validateInputCallback;

    public MessageBox.InputValueChanged valueChangedCallBack;

    public bool IsBigWin = false;
}
