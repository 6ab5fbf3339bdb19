/*
 * Lays out one system-message row: a bracketed sender name followed by the message text in the
 * space left beside it. Both texts are hidden with CanvasGroup alpha 0 while two end-of-frame
 * coroutines position and size them, and are then shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SystemInfoCtrl : MonoBehaviour
{
	public Text SystemName;

	public Text SystemMessage;

	public RectTransform systemInfo_RectTrans;

	public LayoutElement systemInfo_LayOutElement;

	private bool _needInit;

	private MsgClass.Ans_Chat chatInfo;

	public void SetSysteminfoBar(MsgClass.Ans_Chat curChatInfo)
	{
		chatInfo = curChatInfo;
		// Hidden until _processPosition2 runs, so the row never appears before it is laid out.
		SystemName.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
		SystemMessage.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
		// An empty sender name is replaced with string 5531.
		if (chatInfo.fromPlayerName.Equals(string.Empty))
		{
			chatInfo.fromPlayerName = Wars_Values.stringsDic[5531];
		}
		SystemName.text = "[" + chatInfo.fromPlayerName + "] ";
		SystemMessage.text = chatInfo.msg;
		InitNameAndMessagePos();
	}

	private void InitNameAndMessagePos()
	{
		SystemName.gameObject.SetActive(value: true);
		SystemMessage.gameObject.SetActive(value: true);
		StartCoroutine(_processPosition());
	}

	private IEnumerator _processPosition()
	{
		// Waiting for the end of the frame lets the name's rect reflect the new text before it is
		// measured.
		yield return new WaitForEndOfFrame();
		float offsetX = 4f;
		SystemName.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(offsetX, 0f);
		SystemMessage.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(SystemName.gameObject.GetComponent<RectTransform>().anchoredPosition.x + SystemName.gameObject.GetComponent<RectTransform>().rect.width, 0f);
		float width = base.gameObject.GetComponent<RectTransform>().rect.width;
		float width2 = SystemName.gameObject.GetComponent<RectTransform>().rect.width;
		// The message width is the row width minus the name width minus 4. Example: a 300-wide row
		// with an 80-wide name leaves 216, with the message placed at x = 84.
		float message_width = width - width2 - 4f;
		SystemMessage.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(message_width, SystemName.gameObject.GetComponent<RectTransform>().rect.height);
		StartCoroutine(_processPosition2());
	}

	private IEnumerator _processPosition2()
	{
		// A second frame lets the message height settle at the new width; the row's preferred
		// height becomes that height plus 5.
		yield return new WaitForEndOfFrame();
		systemInfo_LayOutElement.preferredHeight = SystemMessage.gameObject.GetComponent<RectTransform>().rect.height + 5f;
		SystemName.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
		SystemMessage.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
	}
}
