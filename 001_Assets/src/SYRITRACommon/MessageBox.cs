/*
 * Drives one persistent modal dialog that shows queued requests one at a time. The static Show and
 * ShowUnlimit append a MessageBoxInfo to a shared list, and the instance renders whichever entry
 * is at index 0. ShowBox lays out the title, content, buttons, input field and random-name button
 * from that entry. The OK, Cancel and timeout paths all end in a GotoNext overload, which drops
 * entries and either renders the new head or hides the dialog via ResetState. Boxes without
 * buttons get a per-type countdown that Update ticks down and replaces with a timeout notice, and
 * a lost server connection clears everything at once.
 */
using NorneDor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
	public delegate void InputValueChanged();

	public static MessageBox ins = null;

	/// <summary>
	/// Pending dialogs in arrival order; index 0 is the one on screen whenever the dialog is
	/// visible, and every display and removal path reads or edits this list.
	/// </summary>
	private static List<MessageBoxInfo> m_BoxInfoList = new List<MessageBoxInfo>();

	/// <summary>
	/// Seconds left per type for button-less boxes. Because it is keyed by type, only one countdown
	/// per type can exist; a second Show of the same type still queues the box but logs an error
	/// and gets no timer.
	/// </summary>
	private static Dictionary<MessageBoxType, float> m_BoxInfoTimerDic = new Dictionary<MessageBoxType, float>();

	private const float _maxShowTime = 10f;

	private const int _timeOutMsg = 2168;

	public GameObject m_RootObj;

	public RectTransform m_ContentTrans;

	public Text m_ContentText;

	public RectTransform m_OkBtn;

	public Text m_OkText;

	public RectTransform m_CancelBtn;

	public Text m_CancelText;

	public RectTransform m_InputFieldTrans;

	public InputField m_InputField;

	public Text m_InputTips;

	public GameObject m_RandomObj;

	public GameObject m_RandomBtn;

	public GameObject m_WarningIcon;

	/// <summary>
	/// Callbacks of the current head, copied in ShowBox so the click handlers need not re-read the
	/// list; ResetState clears the OK and Cancel ones.
	/// </summary>
	private static VoidDelegate m_CurOkDelegate;

	private static VoidDelegate m_CurCancelDelegate;

	private static InputValueChanged m_CurValueChangedDelegate;

	public Text m_TitleText;

	public Transform m_ScaleTrans;

	/// <summary>
	/// Set while an entry is on screen; together with m_RootObj's active state it keeps Show and
	/// ShowUnlimit from re-rendering over a visible box.
	/// </summary>
	public bool m_IsShowing;

	public string m_MessageTypeString = string.Empty;

	private ScrollRect m_ScrollRect;

	public GameObject m_ExitGameObj;

	public GameObject m_ConfirmExitBtn;

	public GameObject m_CancelExitBtn;

	/// <summary>
	/// Layout presets; ShowBox picks the Big or Small set from the head's IsBigWin flag.
	/// </summary>
	private Vector2 SmallSize = new Vector2(717f, 450f);

	private Vector2 BigSize = new Vector2(960f, 630f);

	private Vector2 BigCacelBtnpos = new Vector2(-210f, -260f);

	private Vector2 SmallCacelBtnpos = new Vector2(-165f, -168f);

	private Vector2 BigOkBtnpos = new Vector2(210f, -260f);

	private Vector2 SmallOkBtnpos = new Vector2(165f, -168f);

	private Vector2 BigInputBtnpos = new Vector2(0f, -60f);

	private Vector2 BigInputSize = new Vector2(750f, 77f);

	private Vector2 SmallInputSize = new Vector2(626f, 77f);

	private Vector2 BigInputImageSize = new Vector2(758f, 233f);

	private Vector2 SmallInputImageSize = new Vector2(618f, 90f);

	private Vector2 BigInputTipSize = new Vector2(750f, 51f);

	private Vector2 SmallInputTipSize = new Vector2(598f, 51f);

	private Vector2 BigInputImagePos = new Vector2(0f, 150f);

	private Vector2 SmallInputImagePos = new Vector2(0f, 78f);

	/// <summary>
	/// Number of second-name parts appended after the first name when a random player name is
	/// built.
	/// </summary>
	private int m_SecondNameAmount = 1;

	/// <summary>
	/// Ship-name table, loaded on the first RandomShipName call and kept in this static field
	/// afterwards.
	/// </summary>
	private static Dictionary<int, RandomShipNameCfg> WarsDefaultNameDic = null;

	/// <summary>
	/// Makes this the shared instance and keeps it across scene loads. OK, Cancel and random
	/// handlers are added with +=, but the exit-panel buttons are assigned with =, which replaces
	/// any other click handler on them.
	/// </summary>
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		ins = this;
		UGUIListener.Get(this.m_OkBtn.gameObject).onClick += new UGUIListener.VoidDelegate(this.OnClickOk);
		UGUIListener.Get(this.m_CancelBtn.gameObject).onClick += new UGUIListener.VoidDelegate(this.OnClickCancel);
		UGUIListener.Get(this.m_RandomBtn.gameObject).onClick += new UGUIListener.VoidDelegate(this.OnClickRandomBtn);
		UGUIListener.Get(this.m_ConfirmExitBtn).onClick = new UGUIListener.VoidDelegate(this.OnClickConfirmExit);
		UGUIListener.Get(this.m_CancelExitBtn).onClick = new UGUIListener.VoidDelegate(this.OnClickCancelExit);
		NetManager.AddServerLostCallback(new NetManager.OnServerLostDel(this._onServerLost));
	}

	/// <summary>
	/// Unhooks what Awake registered; -= with fresh delegate instances works because delegates
	/// compare equal by target and method.
	/// </summary>
	private void OnDestroy()
	{
		UGUIListener.Get(this.m_OkBtn.gameObject).onClick -= new UGUIListener.VoidDelegate(this.OnClickOk);
		UGUIListener.Get(this.m_CancelBtn.gameObject).onClick -= new UGUIListener.VoidDelegate(this.OnClickCancel);
		UGUIListener.Get(this.m_RandomBtn.gameObject).onClick -= new UGUIListener.VoidDelegate(this.OnClickRandomBtn);
		UGUIListener.Get(this.m_ConfirmExitBtn).onClick = null;
		UGUIListener.Get(this.m_CancelExitBtn).onClick = null;
		NetManager.RemoveServerLostCallback(new NetManager.OnServerLostDel(this._onServerLost));
	}

	/// <summary>
	/// Queues a box and renders it at once only if nothing is visible; otherwise it waits until
	/// GotoNext reaches it. Only a box with neither OK nor Cancel and a type other than None gets
	/// the 10-second auto-close.
	/// </summary>
	public static void Show(MessageBoxInfo msgInfo)
	{
		MessageBox.m_BoxInfoList.Add(msgInfo);
		if (!msgInfo.isShowOk && !msgInfo.isShowCancel && msgInfo.type != MessageBoxType.None)
		{
			if (!MessageBox.m_BoxInfoTimerDic.ContainsKey(msgInfo.type))
			{
				MessageBox.m_BoxInfoTimerDic.Add(msgInfo.type, _maxShowTime);
			}
			else
			{
				Debug.LogError("m_BoxInfoTimerDic add error!! Type: " + msgInfo.type);
			}
		}
		if (MessageBox.ins != null && !MessageBox.ins.m_RootObj.activeSelf && !MessageBox.ins.m_IsShowing)
		{
			MessageBox.ins.ShowBox(false);
		}
	}

	/// <summary>
	/// Same queueing as Show but never starts a countdown, so a button-less box queued here stays
	/// until a GotoNext call removes it.
	/// </summary>
	public static void ShowUnlimit(MessageBoxInfo msgInfo)
	{
		MessageBox.m_BoxInfoList.Add(msgInfo);
		if (MessageBox.ins != null && !MessageBox.ins.m_RootObj.activeSelf && !MessageBox.ins.m_IsShowing)
		{
			MessageBox.ins.ShowBox(false);
		}
	}

	/// <summary>
	/// Waits one frame so the new text has been laid out, then sets the vertical scrollbar value to
	/// 1, so the previous box's scroll position is not carried over.
	/// </summary>
	private IEnumerator SetScrollRect()
	{
		yield return 1;
		this.m_ScrollRect.verticalScrollbar.value = 1f;
		yield break;
	}

	/// <summary>
	/// Renders the head entry. The open tween plays only for a fresh show; when GotoNext swaps in
	/// the next entry, the dialog is already up and only its contents change.
	/// </summary>
	private void ShowBox(bool isFromGotoNext)
	{
		this.m_IsShowing = true;
		this.m_RootObj.SetActive(true);
		if (!isFromGotoNext)
		{
			UITween.ins.UnscaledTimeScaleA(this.m_ScaleTrans, 0f, 1f, 0.1f);
		}
		MessageBox.m_CurOkDelegate = MessageBox.m_BoxInfoList[0].okDelegate;
		MessageBox.m_CurCancelDelegate = MessageBox.m_BoxInfoList[0].cancelDelegate;
		this.m_TitleText.gameObject.SetActive(MessageBox.m_BoxInfoList[0].isShowTitle);
		this.m_WarningIcon.SetActive(MessageBox.m_BoxInfoList[0].isShowWarning);
		if (MessageBox.m_BoxInfoList[0].isShowContent)
		{
			// A non-null contentStr takes precedence; otherwise contentStrId is looked up in the
			// string table.
			string text = (MessageBox.m_BoxInfoList[0].contentStr != null) ? MessageBox.m_BoxInfoList[0].contentStr : Wars_Values.stringsDic[MessageBox.m_BoxInfoList[0].contentStrId];
			// Text may carry a literal backslash-n pair, which is turned into a real line break
			// here.
			if (text.Contains("\\n"))
			{
				text = text.Replace("\\n", "\n");
			}
			this.m_ContentText.text = text;
			// The ScrollRect is found two levels above the text, and m_ScrollRect is reused for
			// the input tips below.
			this.m_ScrollRect = this.m_ContentText.transform.parent.parent.GetComponent<ScrollRect>();
			if (this.m_ScrollRect != null && this.m_ScrollRect.gameObject.activeSelf)
			{
				this.m_ContentText.StartCoroutine(this.SetScrollRect());
			}
		}
		this.m_ContentTrans.gameObject.SetActive(MessageBox.m_BoxInfoList[0].isShowContent);
		if (!MessageBox.m_BoxInfoList[0].isShowCancel && !MessageBox.m_BoxInfoList[0].isShowOk)
		{
			this.m_ContentTrans.anchoredPosition = new Vector2(this.m_ContentTrans.anchoredPosition.x, 7.6f);
		}
		else
		{
			this.m_ContentTrans.anchoredPosition = new Vector2(this.m_ContentTrans.anchoredPosition.x, 24.3f);
		}
		this.m_OkBtn.gameObject.SetActive(MessageBox.m_BoxInfoList[0].isShowOk);
		if (MessageBox.m_BoxInfoList[0].isShowOk)
		{
			// A null okStr falls back to a fixed string-table entry; Cancel follows the same
			// pattern below.
			if (MessageBox.m_BoxInfoList[0].okStr == null)
			{
				this.m_OkText.text = Wars_Values.stringsDic[34];
			}
			else
			{
				this.m_OkText.text = MessageBox.m_BoxInfoList[0].okStr;
			}
		}
		this.m_CancelBtn.gameObject.SetActive(MessageBox.m_BoxInfoList[0].isShowCancel);
		if (MessageBox.m_BoxInfoList[0].isShowCancel)
		{
			if (MessageBox.m_BoxInfoList[0].cancelStr == null)
			{
				this.m_CancelText.text = Wars_Values.stringsDic[102];
			}
			else
			{
				this.m_CancelText.text = MessageBox.m_BoxInfoList[0].cancelStr;
			}
		}
		this.m_InputField.gameObject.SetActive(MessageBox.m_BoxInfoList[0].isShowInput);
		this.m_InputField.contentType = MessageBox.m_BoxInfoList[0].inputContentType;
		this.m_InputField.characterLimit = MessageBox.m_BoxInfoList[0].inputLengthLimit;
		// This call sets contentType to Custom itself, so the value assigned just above does not
		// remain.
		this.RegistValidateInputCallback(MessageBox.m_BoxInfoList[0].validateInputCallback);
		MessageBox.m_CurValueChangedDelegate = MessageBox.m_BoxInfoList[0].valueChangedCallBack;
		// Listeners are cleared first, so only one forwarder exists however many boxes have been
		// shown; it calls whichever valueChangedCallBack the current head supplied.
		this.m_InputField.onValueChanged.RemoveAllListeners();
		this.m_InputField.onValueChanged.AddListener(delegate(string a)
		{
			this.ValueChangeCheck();
		});
		if (MessageBox.m_BoxInfoList[0].isShowInput)
		{
			// Without a default string the field is cleared, so text typed into an earlier box
			// does not carry over; InputDefaultStr can still serve as the placeholder below.
			if (!MessageBox.m_BoxInfoList[0].isShowInputDefaultStr)
			{
				this.m_InputField.text = string.Empty;
			}
			else
			{
				MessageBox.SetInputStr(MessageBox.m_BoxInfoList[0].InputDefaultStr);
			}
			MessageBox.SetInputPlaceholder(MessageBox.m_BoxInfoList[0].InputDefaultStr, MessageBox.m_BoxInfoList[0].isShowInputplaceholder);
			if (MessageBox.m_BoxInfoList[0].isShowInputTips)
			{
				string text2 = (MessageBox.m_BoxInfoList[0].inputTipsStr != null) ? MessageBox.m_BoxInfoList[0].inputTipsStr : Wars_Values.stringsDic[MessageBox.m_BoxInfoList[0].inputTipsStrId];
				if (text2.Contains("\\n"))
				{
					text2 = text2.Replace("\\n", "\n");
				}
				this.m_InputTips.text = text2;
				this.m_ScrollRect = this.m_InputTips.transform.parent.parent.GetComponent<ScrollRect>();
				if (this.m_ScrollRect != null && this.m_ScrollRect.gameObject.activeSelf)
				{
					this.m_InputTips.StartCoroutine(this.SetScrollRect());
				}
			}
			this.m_InputTips.gameObject.SetActive(MessageBox.m_BoxInfoList[0].isShowInputTips);
			// The big and small layouts resize the window, input field and tips area together; the
			// big one also turns off best-fit and fixes the tips font at 40.
			if (MessageBox.m_BoxInfoList[0].IsBigWin)
			{
				this.m_ScaleTrans.GetComponent<RectTransform>().sizeDelta = this.BigSize;
				this.m_OkBtn.anchoredPosition = this.BigOkBtnpos;
				this.m_CancelBtn.anchoredPosition = this.BigCacelBtnpos;
				this.m_InputField.GetComponent<RectTransform>().anchoredPosition = this.BigInputBtnpos;
				this.m_InputField.GetComponent<RectTransform>().sizeDelta = this.BigInputSize;
				this.m_InputTips.rectTransform.parent.GetComponent<RectTransform>().sizeDelta = this.BigInputImageSize;
				this.m_InputTips.rectTransform.parent.GetComponent<RectTransform>().anchoredPosition = this.BigInputImagePos;
				this.m_InputTips.rectTransform.sizeDelta = this.BigInputTipSize;
				this.m_InputTips.rectTransform.pivot = new Vector2(0f, 0.5f);
				this.m_InputTips.fontSize = 40;
				this.m_InputTips.resizeTextForBestFit = false;
			}
			else
			{
				this.m_ScaleTrans.GetComponent<RectTransform>().sizeDelta = this.SmallSize;
				this.m_OkBtn.anchoredPosition = this.SmallOkBtnpos;
				this.m_CancelBtn.anchoredPosition = this.SmallCacelBtnpos;
				this.m_InputField.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				this.m_InputField.GetComponent<RectTransform>().sizeDelta = this.SmallInputSize;
				this.m_InputTips.rectTransform.parent.GetComponent<RectTransform>().sizeDelta = this.SmallInputImageSize;
				this.m_InputTips.rectTransform.parent.GetComponent<RectTransform>().anchoredPosition = this.SmallInputImagePos;
				this.m_InputTips.rectTransform.sizeDelta = this.SmallInputTipSize;
				this.m_InputTips.rectTransform.pivot = new Vector2(0f, 0f);
				this.m_InputTips.fontSize = 30;
				this.m_InputTips.resizeTextForBestFit = true;
			}
		}
		this.m_RandomObj.SetActive(MessageBox.m_BoxInfoList[0].isShowRandomBtn);
		if (MessageBox.m_BoxInfoList[0].isShowRandomBtn)
		{
			// A box that shows the random button opens with the input already filled with a random
			// name.
			this.OnClickRandomBtn(this.m_RandomBtn);
		}
		// Button x positions depend on which buttons are visible: a lone button is centred at x
		// 4.9, and a pair is spread to 158.8 and -163.5, all on the small layout's button row.
		if (MessageBox.m_BoxInfoList[0].isShowOk && !MessageBox.m_BoxInfoList[0].isShowCancel)
		{
			this.m_OkBtn.anchoredPosition = new Vector2(4.9f, this.SmallCacelBtnpos.y);
		}
		else if (MessageBox.m_BoxInfoList[0].isShowCancel && !MessageBox.m_BoxInfoList[0].isShowOk)
		{
			this.m_CancelBtn.anchoredPosition = new Vector2(4.9f, this.SmallCacelBtnpos.y);
		}
		else if (MessageBox.m_BoxInfoList[0].isShowOk && MessageBox.m_BoxInfoList[0].isShowCancel)
		{
			this.m_OkBtn.anchoredPosition = new Vector2(158.8f, this.SmallCacelBtnpos.y);
			this.m_CancelBtn.anchoredPosition = new Vector2(-163.5f, this.SmallCacelBtnpos.y);
		}
		// Runs after the placement above, so a big window always ends with the fixed big button
		// positions, whichever buttons are shown.
		if (MessageBox.m_BoxInfoList[0].IsBigWin)
		{
			this.m_ScaleTrans.GetComponent<RectTransform>().sizeDelta = this.BigSize;
			this.m_OkBtn.anchoredPosition = this.BigOkBtnpos;
			this.m_CancelBtn.anchoredPosition = this.BigCacelBtnpos;
		}
		else
		{
			this.m_ScaleTrans.GetComponent<RectTransform>().sizeDelta = this.SmallSize;
		}
		// Stores the head's type name in a public field; nothing in this class reads it back.
		this.m_MessageTypeString = MessageBox.m_BoxInfoList[0].type.ToString();
	}

	private void ValueChangeCheck()
	{
		if (MessageBox.m_CurValueChangedDelegate != null)
		{
			MessageBox.m_CurValueChangedDelegate();
		}
	}

	/// <summary>
	/// With an input field, the OK delegate acts as a validator: only a true result advances the
	/// queue, and a null delegate makes OK do nothing. Without input, the return value is ignored
	/// and the box always closes.
	/// </summary>
	private void OnClickOk(GameObject obj)
	{
		if (MessageBox.m_BoxInfoList[0].isShowInput)
		{
			if (MessageBox.m_CurOkDelegate != null && MessageBox.m_CurOkDelegate())
			{
				this.m_IsShowing = false;
				MessageBox.GotoNext();
			}
		}
		else
		{
			if (MessageBox.m_CurOkDelegate != null)
			{
				MessageBox.m_CurOkDelegate();
			}
			this.m_IsShowing = false;
			MessageBox.GotoNext();
		}
	}

	/// <summary>
	/// Cancel always closes the current box, after running its callback if one was given.
	/// </summary>
	private void OnClickCancel(GameObject obj)
	{
		if (MessageBox.m_CurCancelDelegate != null)
		{
			MessageBox.m_CurCancelDelegate();
		}
		this.m_IsShowing = false;
		MessageBox.GotoNext();
	}

	/// <summary>
	/// Drops every queued box of boxType, not only the head. The dialog is redrawn only if the head
	/// itself was of that type. Example: for the queue [A, B, A, C], GotoNext(A) leaves [B, C] and
	/// shows B; for [C, A] it leaves C on screen untouched.
	/// </summary>
	public static void GotoNext(MessageBoxType boxType)
	{
		bool flag = false;
		if (MessageBox.m_BoxInfoList.Count > 0 && MessageBox.m_BoxInfoList[0].type == boxType)
		{
			MessageBox.ins.m_IsShowing = false;
			flag = true;
		}
		MessageBox.m_BoxInfoList.RemoveAll((MessageBoxInfo t) => t.type == boxType);
		if (MessageBox.m_BoxInfoTimerDic.ContainsKey(boxType))
		{
			MessageBox.m_BoxInfoTimerDic.Remove(boxType);
		}
		if (MessageBox.m_BoxInfoList.Count > 0)
		{
			if (flag)
			{
				MessageBox.ins.ShowBox(true);
			}
		}
		else
		{
			MessageBox.ins.ResetState();
		}
	}

	/// <summary>
	/// Closes the head by removing its countdown, if any, and shifting the queue. The next entry is
	/// shown without the open tween, or the dialog is hidden when none remain; on an empty queue
	/// this just hides the dialog.
	/// </summary>
	public static void GotoNext()
	{
		if (MessageBox.m_BoxInfoList.Count > 0)
		{
			if (MessageBox.m_BoxInfoTimerDic.ContainsKey(MessageBox.m_BoxInfoList[0].type))
			{
				MessageBox.m_BoxInfoTimerDic.Remove(MessageBox.m_BoxInfoList[0].type);
			}
			MessageBox.m_BoxInfoList.RemoveAt(0);
		}
		if (MessageBox.m_BoxInfoList.Count > 0)
		{
			MessageBox.ins.ShowBox(true);
		}
		else
		{
			MessageBox.ins.ResetState();
		}
	}

	/// <summary>
	/// Hides the dialog and clears the content text and the OK and Cancel callbacks; the queue
	/// itself is left untouched.
	/// </summary>
	private void ResetState()
	{
		this.m_IsShowing = false;
		this.m_ContentText.text = string.Empty;
		MessageBox.m_CurOkDelegate = null;
		MessageBox.m_CurCancelDelegate = null;
		this.m_RootObj.SetActive(false);
	}

	/// <summary>
	/// Reads the live field through ins, so an OK delegate can read the typed text before GotoNext
	/// moves on.
	/// </summary>
	public static string GetInputStr()
	{
		return MessageBox.ins.m_InputField.text;
	}

	public static void SetInputStr(string defaultName)
	{
		MessageBox.ins.m_InputField.text = defaultName;
	}

	/// <summary>
	/// The placeholder shows defaultName only when Ishow is true; otherwise it is blanked so an
	/// earlier box's hint does not remain.
	/// </summary>
	public static void SetInputPlaceholder(string defaultName, bool Ishow = false)
	{
		if (Ishow)
		{
			MessageBox.ins.m_InputField.placeholder.GetComponent<Text>().text = defaultName;
		}
		else
		{
			MessageBox.ins.m_InputField.placeholder.GetComponent<Text>().text = string.Empty;
		}
	}

	/// <summary>
	/// Sets contentType to Custom and installs func as onValidateInput; a null func removes any
	/// earlier validator.
	/// </summary>
	public void RegistValidateInputCallback(InputField.OnValidateInput func)
	{
		this.m_InputField.contentType = InputField.ContentType.Custom;
		this.m_InputField.onValidateInput = func;
	}

	public GameObject GetConfirmButton()
	{
		return this.m_OkBtn.gameObject;
	}

	/// <summary>
	/// Fills the input from the config tables according to the head's randomNameType; any other
	/// type leaves the field unchanged.
	/// </summary>
	private void OnClickRandomBtn(GameObject obj)
	{
		switch (MessageBox.m_BoxInfoList[0].randomNameType)
		{
		case CreateNameType.Player:
		{
			Dictionary<int, FirstNameCfg> uniqueDic = Singleton<CfgMgr>.Instance.GetUniqueDic<FirstNameCfg>(CfgType.FirstName);
			// The int overload of Random.Range excludes its max, so ids 1..Count are drawn; with
			// 50 entries that is 1 to 50. Ids are assumed to run from 1 without gaps, and a
			// missing id is logged and leaves the field unchanged.
			int num = UnityEngine.Random.Range(1, uniqueDic.Count + 1);
			string text = string.Empty;
			if (uniqueDic.ContainsKey(num))
			{
				text = uniqueDic[num].FirstName;
				uniqueDic = null;
			}
			else
			{
				DebugHandler.LogError("错误:FirstNameCfg中无ID为" + num + "这项");
				uniqueDic = null;
				return;
			}
			// Each pass appends one second name; a missing second-name id adds an empty string
			// rather than aborting.
			for (int i = 0; i < this.m_SecondNameAmount; i++)
			{
				text += this.RandomSecondName();
			}
			this.m_InputField.text = text;
			break;
		}
		case CreateNameType.Ship:
			this.m_InputField.text = MessageBox.RandomShipName();
			break;
		}
	}

	private string RandomSecondName()
	{
		Dictionary<int, SecondNameCfg> uniqueDic = Singleton<CfgMgr>.Instance.GetUniqueDic<SecondNameCfg>(CfgType.SecondName);
		int num = UnityEngine.Random.Range(1, uniqueDic.Count + 1);
		string result = string.Empty;
		if (uniqueDic.ContainsKey(num))
		{
			result = uniqueDic[num].SecondName;
			uniqueDic = null;
			return result;
		}
		DebugHandler.LogError("错误:SecondNameCfg中无ID为" + num + "这项");
		uniqueDic = null;
		return string.Empty;
	}

	public static string RandomShipName()
	{
		if (MessageBox.WarsDefaultNameDic == null)
		{
			MessageBox.WarsDefaultNameDic = Singleton<CfgMgr>.Instance.GetUniqueDic<RandomShipNameCfg>(CfgType.RandomShipName);
		}
		// Unlike the name pickers above, there is no key check here, so the ship table's ids must
		// run 1..Count.
		int num = UnityEngine.Random.Range(1, MessageBox.WarsDefaultNameDic.Count + 1);
		return MessageBox.WarsDefaultNameDic[num].Name;
	}

	/// <summary>
	/// The exit confirmation panel is separate from the queued dialog and does not touch the queue.
	/// </summary>
	public void ShowExitPanel()
	{
		this.m_ExitGameObj.SetActive(true);
	}

	private void OnClickConfirmExit(GameObject obj)
	{
		NFLMain.ins.QuitGame();
	}

	private void OnClickCancelExit(GameObject obj)
	{
		this.m_ExitGameObj.SetActive(false);
	}

	/// <summary>
	/// On server loss everything pending is dropped: the dialog is hidden, then the queue and
	/// countdowns are cleared, so no earlier callbacks run later.
	/// </summary>
	private void _onServerLost()
	{
		MessageBox.ins.ResetState();
		MessageBox.m_BoxInfoList.Clear();
		MessageBox.m_BoxInfoTimerDic.Clear();
	}

	private void Update()
	{
		if (MessageBox.m_BoxInfoTimerDic.Count > 0)
		{
			// Keys are copied first because GotoNext removes entries from the dictionary inside
			// the loop. Time.deltaTime is scaled, so the countdowns stop while Time.timeScale is
			// 0.
			List<MessageBoxType> list = new List<MessageBoxType>(MessageBox.m_BoxInfoTimerDic.Keys);
			foreach (MessageBoxType current in list)
			{
				MessageBox.m_BoxInfoTimerDic[current] -= Time.deltaTime;
				// On expiry every box of that type is removed and a notice from _timeOutMsg is
				// queued. If the queue emptied, ResetState has just hidden the dialog, so Show
				// displays the notice at once.
				if (MessageBox.m_BoxInfoTimerDic[current] <= 0.0001f)
				{
					MessageBox.GotoNext(current);
					MessageBox.Show(new MessageBoxInfo
					{
						contentStrId = _timeOutMsg
					});
				}
			}
		}
	}
}
