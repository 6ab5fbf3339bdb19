/*
 * Draws one row of the mail list from a MailInfo and opens that mail when the row is clicked.
 * SetSlotInfo fills in the title, sender, time left, marks and highlight, and keeps the info in
 * _allInfo and _mailID for the click handler. A click hands the mail to MailBoxPanel. For mail
 * without attachments, the click also marks it read locally, tells the server and refreshes the
 * list. Awake wires the click and the system tag label, and OnDestroy unwires the click.
 */
using UnityEngine;
using NorneDor;
using UnityEngine.UI;

public class MailBoxSlot : BaseUIClass
{
	/// <summary>
	/// Keys into Wars_Values.stringsDic for the localized pieces this row joins together.
	/// </summary>
	public const int SystemNameMsg = 2112;
	public const int FromMsg = 2113;
	public const int LeftMsg = 2114;
	public const int DayMsg = 2115;
	public const int LessThanMsg = 2220;

	public Text LetterTitle;
	public Text Sender;
	public Text OutOfDate;
	public Text SystemTagText;
	public Button SlotButton;
	public GameObject SelectBG;
	public GameObject SystemTag;
	public GameObject StatusMark;
	public GameObject AttachedMark;
	public Text ReadStateTex;

	public Color UnSelectedTextColor;
	public Color SelectedTextColor;

	/// <summary>
	/// -1 after Init or Reset means the row holds no mail; SetSlotInfo sets it to the mail's ID.
	/// </summary>
	private int _mailID = 0;
	private MsgClass.MailInfo _allInfo;

	public void Init()
	{
		SetSelect(false);
		OutOfDate.color = new Color(106f/255f, 192f/255f, 224f/255f);
		_mailID = -1;
	}

	public void Reset()
	{
		// SetVisible(false) does not run Init, so the selection and ID are cleared here.
		SetVisible(false);
		SetSelect(false);
		_mailID = -1;
	}

	public override void SetVisible(bool isVisible)
	{
		gameObject.SetActive(isVisible);
		
		if (isVisible)
			Init();
	}

	public void SetSlotInfo(MsgClass.MailInfo info, int selectedMailID)
	{
		// Null info or a non-positive ID hides the row, and the row keeps whatever _mailID it had
		// before.
		if (info == null || info.mailID <= 0)
		{
			SetVisible(false);

			DebugHandler.LogError("Error! there have illegal mail!!");

			return;
		}

		_mailID = info.mailID;
		_allInfo = info;

		string text;

		if (info.typeID == (int)MailBoxPanel.MailType.System)
		{
			int tempID = -1;

			// A non-numeric title leaves tempID at 0 because TryParse writes 0 on failure. If
			// config has no entry for that ID, the raw title is shown, and the system tag is on
			// either way.
			int.TryParse(info.title, out tempID);

			WarsMailCfg warsMailCfg = CfgMgr.Instance.GetFromUniqueDic<WarsMailCfg>(CfgType.WarsMail, tempID);

			if (warsMailCfg != null)
			{
				LetterTitle.text = warsMailCfg.Title;

				SystemTag.SetActive(true);
			}
			else
			{
				LetterTitle.text = info.title;

				SystemTag.SetActive(true);
			}
		}
		else
		{
			LetterTitle.text = info.title;

			SystemTag.SetActive(false);
		}

		Wars_Values.stringsDic.TryGetValue(FromMsg, out text);

		Sender.text =  text;

		if (info.typeID == (int)MailBoxPanel.MailType.System)
		{
			Wars_Values.stringsDic.TryGetValue(SystemNameMsg, out text);

			Sender.text += text;
		}
		else
			Sender.text += info.senderName;

		double nowTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();

		double diffTimeStamp = info.expireTime - nowTime;

		// Whole days left are truncated: 2.7 days gives 2 with the days-left text. Anything under
		// one day, including expired mail, gives the less-than text followed by 1.
		int day = (int)(diffTimeStamp / TimeSystem.DurationTimeStamp.DAY);

		if (day > 0)
		{
			Wars_Values.stringsDic.TryGetValue(LeftMsg, out text);

			OutOfDate.text = text;

			OutOfDate.text += day.ToString();

			Wars_Values.stringsDic.TryGetValue(DayMsg, out text);

			OutOfDate.text += text;
		}
		else
		{
			Wars_Values.stringsDic.TryGetValue(LessThanMsg, out text);

			OutOfDate.text = text;

			OutOfDate.text += "1";

			Wars_Values.stringsDic.TryGetValue(DayMsg, out text);

			OutOfDate.text += text;
		}

		_updateBGPic();

		// A non-matching ID leaves the highlight as it is; Init and Reset are what clear it.
		if (selectedMailID >= 0 && info.mailID == selectedMailID)
		{
			SetSelect(true);
		}
	}
	
	public int GetMailID()
	{
		return _mailID;
	}

	public void SetSelect(bool show)
	{
		if (SelectBG != null)
			SelectBG.SetActive(show);

		if (show)
		{
			LetterTitle.color = SelectedTextColor;
			Sender.color = SelectedTextColor;
		}
		else
		{
			LetterTitle.color = UnSelectedTextColor;
			Sender.color = UnSelectedTextColor;
		}
	}

	private void _addDelegate()
	{
		UGUIListener.Get(gameObject).onClick = _onClickMail;
	}

	private void _removeDelegate()
	{
		UGUIListener.Get(gameObject).onClick = null;
	}

	private void _requestReadMails()
	{
		try
		{
			var request = new MsgClass.Req_ReadMails();

			var mail = new MsgClass.SimpleMailInfo();

			mail.mailID = _allInfo.mailID;
			mail.typeID = _allInfo.typeID;

			request.readMails.Add(mail);

			NetManager.Send(request, CToSEventCode.ReadMails);
		}
		catch (System.Exception e)
		{
			throw e;
		}
	}

	private void _onClickMail(GameObject obj)
	{
		UIManager.ins.GetCompByName<MailBoxPanel>("MailBoxPanel").SetMailVisible(true, _mailID);
		UIManager.ins.GetCompByName<MailBoxPanel>("MailBoxPanel").SetMailInfo(_allInfo);

		// Mail with attachments stays unread here. Only mail that has none and is not yet GotAtt
		// is marked GotAtt locally, reported as read, taken off the unread count and re-sorted
		// before the box redraws.
		if (_allInfo.status != (int)NetMailState.GotAtt && _allInfo.mailAwardInfo.Count <= 0)
		{
			_allInfo.status = (int)NetMailState.GotAtt;

			_requestReadMails();

			Wars_Values.p_data.UnreadMailCount--;
			Wars_Values.p_data.SetAndSortDisplayMail();

			UIManager.ins.GetCompByName<MailBoxPanel>("MailBoxPanel").UpdateUI();
		}
	}
	
	private void _updateBGPic()
	{
		// StatusMark shows while the mail is not GotAtt; AttachedMark also needs at least one
		// attachment.
		if (_allInfo.status == (int)NetMailState.GotAtt)
		{
			StatusMark.SetActive(false);
			AttachedMark.SetActive(false);
		}
		else
		{
			StatusMark.SetActive(true);

			if (_allInfo.mailAwardInfo.Count > 0)
				AttachedMark.SetActive(true);
			else
				AttachedMark.SetActive(false);
		}
	}

	private void Awake()
	{
		string text;

		Wars_Values.stringsDic.TryGetValue(SystemNameMsg, out text);

		SystemTagText.text = text;

		_addDelegate();
	}
	
	void OnDestroy()
	{
		_removeDelegate();
	}
}
