/*
 * Shows one mail in full and lets the player delete it or claim its attachments. MailBoxPanel
 * passes a MailInfo to SetMailInfo, which keeps its ID, type and info for the buttons. Pressing
 * Delete or Draw shows a waiting box and sends a request built from that state. Server replies
 * arrive through EventClass listeners added in Awake, which advance the waiting box and then close
 * the view or mark the attachments claimed when the reply names the shown mail. OnDestroy removes
 * the listeners and button handlers.
 */
using UnityEngine;
using NorneDor;
using UnityEngine.UI;

public class MailPanel : BaseUIClass
{
	public const int SystemNameMsg = 2112;
	public const int FromMsg = 2113;
	public const int DelWarningMsg = 2120;
	public const int InventoryFullMsg = 2121;
	public const int AttachmentMsg = 2122;
	public const int DrawedMsg = 2123;
	public const int DrawBtnMsg = 2124;
	public const int DeleteBtnMsg = 2125;
	public const int IsDrawedMsg = 2129;

	public Text LetterTitle;
	public Text Sender;
	public Text SendDate;
	public Text Content;
	public Text AttachmentText;
	public Text DrawedText;
	public Text DeleteBtnText;
	public Text DrawBtnText;

	public AttachmentIcon[] Attachment;

	public GameObject DeleteBtn;
	public GameObject DrawBtn;
	public GameObject DrawedIcon;

	private int _mailID = 0;
	/// <summary>
	/// All is the cleared value; otherwise it holds the mail's typeID cast to
	/// MailBoxPanel.MailType, which is sent back in requests.
	/// </summary>
	private MailBoxPanel.MailType _mailType = MailBoxPanel.MailType.All;

	private MsgClass.MailInfo _mailInfo;

	/// <summary>
	/// Resets the ID, the type and every attachment icon, but keeps _mailInfo, which the button
	/// handlers read.
	/// </summary>
	public void Init()
	{
		_mailID = 0;
		_mailType = MailBoxPanel.MailType.All;

		for (int i = 0; i < Attachment.Length; i++)
		{
			Attachment[i].Init();
		}
	}

	public override void SetVisible(bool isVisible)
	{
		gameObject.SetActive(isVisible);
		
		if (!isVisible)
			Init();
	}

	public void SetMailInfo(MsgClass.MailInfo info)
	{
		// Clearing first means a mail with fewer attachments than the last one does not keep old
		// icons, and invalid info leaves an empty view.
		Init();

		if (info == null || info.mailID <= 0)
		{
			Init();

			return;
		}

		_mailID = info.mailID;
		_mailType = (MailBoxPanel.MailType)info.typeID;
		_mailInfo = info;

		string text;

		if (info.typeID == (int)MailBoxPanel.MailType.System)
		{
			int tempID = -1;

			// A non-numeric title or content leaves tempID at 0 and falls back to the raw string
			// unless config has an entry for that ID.
			int.TryParse(info.title, out tempID);

			WarsMailCfg warsMailCfg = CfgMgr.Instance.GetFromUniqueDic<WarsMailCfg>(CfgType.WarsMail, tempID);

			if (warsMailCfg != null)
				LetterTitle.text = warsMailCfg.Title;
			else
				LetterTitle.text = info.title;
		}
		else
			LetterTitle.text = info.title;

		Wars_Values.stringsDic.TryGetValue(FromMsg, out text);

		Sender.text =  text;

		if (info.typeID == (int)MailBoxPanel.MailType.System)
		{
			Wars_Values.stringsDic.TryGetValue(SystemNameMsg, out text);

			Sender.text += text;
		}
		else
			Sender.text += info.senderName;
		
		// createTime is a Unix timestamp, converted by GamePlayUtility before formatting.
		System.DateTime sendTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(info.createTime);
		
		SendDate.text = sendTime.ToString("yyyy-MM-dd HH:mm:ss");

		if (info.typeID == (int)MailBoxPanel.MailType.System)
		{
			int tempID = -1;

			int.TryParse(info.content, out tempID);

			WarsMailCfg warsMailCfg = CfgMgr.Instance.GetFromUniqueDic<WarsMailCfg>(CfgType.WarsMail, tempID);

			if (warsMailCfg != null)
				Content.text = warsMailCfg.Content;
			else
				Content.text = info.content;
		}
		else
			Content.text = info.content;

		// Set attachment
		for (int i = 0; i < Mathf.Min(Attachment.Length, info.mailAwardInfo.Count); i++)
		{
			// Fills at most as many icons as exist: 4 icons and 6 awards show the first 4, and
			// icons beyond the award count keep their Init state.
			Attachment[i].SetItemInfo(info.mailAwardInfo[i]);
		}

		// The claimed mark shows when there is nothing to claim or the status is already GotAtt.
		if (info.mailAwardInfo.Count <= 0)
		{
			_setDrawed(true);
		}
		else
		{
			if (info.status == (int)NetMailState.GotAtt)
				_setDrawed(true);
			else
				_setDrawed(false);
		}
	}

	private void _addNetworkEvent()
	{
		EventClass.AddListener(SToCEventCode.DelMail, _receiveDelMail);
		EventClass.AddListener(SToCEventCode.GetMailAward, _receiveGetMailAward);
	}

	private void _removeNetworkEvent()
	{
		EventClass.RemoveListener(SToCEventCode.DelMail, _receiveDelMail);
		EventClass.RemoveListener(SToCEventCode.GetMailAward, _receiveGetMailAward);
	}

	private void _addDelegate()
	{
		UGUIListener.Get(DeleteBtn).onClick = _onDeleteBtnPress;
		UGUIListener.Get(DrawBtn).onClick = _onDrawBtnPress;
	}

	private void _removeDelegate()
	{
		UGUIListener.Get(DeleteBtn).onClick = null;
		UGUIListener.Get(DrawBtn).onClick = null;
	}

	private void _requestDelMail()
	{
		try
		{
			var request = new MsgClass.Req_DelMail();

			var mail = new MsgClass.SimpleMailInfo();

			mail.mailID = _mailID;
			mail.typeID = (int)_mailType;

			request.delMails.Add(mail);

			NetManager.Send(request, CToSEventCode.DelMail);
		}
		catch (System.Exception e)
		{
			throw e;
		}
	}

	private void _requestGetMailAward()
	{
		try
		{
			var request = new MsgClass.Req_GetMailAward();

			var mail = new MsgClass.SimpleMailInfo();

			mail.mailID = _mailID;
			mail.typeID = (int)_mailType;

			request.awardMails.Add(mail);

			NetManager.Send(request, CToSEventCode.GetMailAward);
		}
		catch (System.Exception e)
		{
			throw e;
		}
	}

	private void _receiveDelMail(SessionData sd)
	{
		// The waiting box advances before the null check, so it moves on even when the reply
		// carries no data.
		MessageBox.GotoNext(MessageBoxType.DelMailWaiting);
		
		MsgClass.Ans_DelMail receiveMsg = sd.getData<MsgClass.Ans_DelMail>();
		
		if (receiveMsg == null)
		{
			Debug.LogWarning("The _receiveDelMail data is null!!");
			
			return;
		}

		for (int i = 0; i < receiveMsg.delMails.Count; i++)
		{
			// Only a reply naming the mail now shown closes the view; replies for other mails
			// change nothing here.
			if (receiveMsg.delMails[i].mailID == _mailID)
			{
				UIManager.ins.GetCompByName<MailBoxPanel>("MailBoxPanel").SetMailVisible(false, -1);

				break;
			}
		}
	}

	private void _receiveGetMailAward(SessionData sd)
	{
		MessageBox.GotoNext(MessageBoxType.GetMailAwardWaiting);
		
		MsgClass.Ans_GetMailAward receiveMsg = sd.getData<MsgClass.Ans_GetMailAward>();
		
		if (receiveMsg == null)
		{
			Debug.LogWarning("The _receiveGetMailAward data is null!!");
			
			return;
		}

		for (int i = 0; i < receiveMsg.awardMails.Count; i++)
		{
			// Only the claimed mark changes here; _mailInfo.status is left as it was.
			if (receiveMsg.awardMails[i].mailID == _mailID)
			{
				_setDrawed(true);

				break;
			}
		}
	}

	private void _onDeleteBtnPress(GameObject obj)
	{
		// Unclaimed attachments need a warning confirmation before deletion; otherwise the request
		// goes out at once.
		if (_mailInfo.status != (int)NetMailState.GotAtt && _mailInfo.mailAwardInfo.Count > 0)
		{
			MessageBoxInfo boxInfo = new MessageBoxInfo();

			boxInfo.contentStrId = DelWarningMsg;
			boxInfo.isShowCancel = true;
			boxInfo.isShowWarning = true;
			boxInfo.okDelegate = _onDeleteConfirm;

			MessageBox.Show(boxInfo);
		}
		else
			_onDeleteConfirm();
	}

	private void _onDrawBtnPress(GameObject obj)
	{
		if (_mailInfo == null)
			return;

		if (_mailInfo.status == (int)NetMailState.GotAtt)
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(IsDrawedMsg);

			return;
		}

		int requireItemSlot = 0;
		int requireOfficerSlot = 0;
		int requireItemSlotOfOneItem = 0;

		// Counts the free slots the attachments need. Relic and Book goods are skipped, each ITEM
		// adds what ItemInfo.CountSlot reports for its ID and amount, each OFFICER adds one, and
		// other types add nothing. An item ID that CountSlot cannot find aborts the claim.
		for (int i = 0; i < _mailInfo.mailAwardInfo.Count; i++)
		{
			if (_mailInfo.mailAwardInfo[i].goodsType == (int)NFLProto._GoodsType.Relic ||
				_mailInfo.mailAwardInfo[i].goodsType == (int)NFLProto._GoodsType.Book)
				continue;

			switch ((GoodsType)_mailInfo.mailAwardInfo[i].goodsType)
			{
				case GoodsType.ITEM:
					
					if (ItemInfo.CountSlot(_mailInfo.mailAwardInfo[i].goodsID, _mailInfo.mailAwardInfo[i].goodsNum, out requireItemSlotOfOneItem))
						requireItemSlot += requireItemSlotOfOneItem;
					else
					{
						DebugHandler.LogError("Can't find the attachment item data, ID: " + _mailInfo.mailAwardInfo[i].goodsID);

						return;
					}
					
					break;

				case GoodsType.OFFICER:

					requireOfficerSlot++;

					break;
			}
		}

		int itemSlot = Wars_Values.p_data.GetEmptySlotByType(GoodsType.ITEM);
		int officerSlot = Wars_Values.p_data.GetEmptySlotByType(GoodsType.OFFICER);

		// Example: items needing 1 and 2 slots plus one officer require 3 item slots and 1 officer
		// slot. With only 2 empty item slots, the inventory-full box is shown and nothing is sent.
		if (itemSlot < requireItemSlot || officerSlot < requireOfficerSlot)
		{
			MessageBox.Show(new MessageBoxInfo{contentStrId = InventoryFullMsg});

			return;
		}

		// _receiveGetMailAward advances this waiting box when the reply comes.
		CommonFunc.Instance.ShowSendMsgBox(MessageBoxType.GetMailAwardWaiting);

		_requestGetMailAward();
	}

	private void _onCloseBtnPress(GameObject obj)
	{
		// Hides the mail view and passes -1 as the selected mail.
		UIManager.ins.GetCompByName<MailBoxPanel>("MailBoxPanel").SetMailVisible(false, -1);
	}

	/// <summary>
	/// Also serves as the dialog's okDelegate, hence the bool return.
	/// </summary>
	private bool _onDeleteConfirm()
	{
		CommonFunc.Instance.ShowSendMsgBox(MessageBoxType.DelMailWaiting);

		_requestDelMail();

		return true;
	}

	private void _setDrawed(bool isDrawed)
	{
		DrawedIcon.SetActive(isDrawed);
	}

	private void Awake()
	{
		string text;

		Wars_Values.stringsDic.TryGetValue(AttachmentMsg, out text);

		AttachmentText.text = text;

		Wars_Values.stringsDic.TryGetValue(DrawedMsg, out text);

		DrawedText.text = text;

		Wars_Values.stringsDic.TryGetValue(DeleteBtnMsg, out text);

		DeleteBtnText.text = text;

		Wars_Values.stringsDic.TryGetValue(DrawBtnMsg, out text);

		DrawBtnText.text = text;

		_addDelegate();
		_addNetworkEvent();
	}

	void OnDestroy()
	{
		_removeNetworkEvent();
		_removeDelegate();
	}
}
