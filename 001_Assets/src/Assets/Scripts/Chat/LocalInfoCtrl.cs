/*
 * Lays out one local notice row. The bracketed sender and the message are appended to the Text,
 * which stays transparent until two end-of-frame waits have placed it at x 4 and set the row's
 * preferred height to the text height plus 5.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LocalInfoCtrl : MonoBehaviour
{
	/// <summary>
	/// 本地消息条目控制脚本 
	/// </summary>

	//对应就是游戏中的提示消息 
	public Text LocalMessage;
	private MsgClass.Ans_Chat chatInfo;  

	public LayoutElement localInfo_LayOutElement;

	private bool _needInit;  

	public void SetLocalInfoBar(MsgClass.Ans_Chat curChatInfo)
	{
        chatInfo = curChatInfo;
        LocalMessage.gameObject.GetComponent<CanvasGroup>().alpha = 0;
        // The text is appended with +=, so anything already in LocalMessage stays in front of the
        // new content.
        LocalMessage.text += "[" + curChatInfo.fromPlayerName + "] ";
        LocalMessage.text += curChatInfo.msg;
		InitLocalInfoPos ();
	}

	private void InitLocalInfoPos()
	{
		LocalMessage.gameObject.SetActive (true);
        StartCoroutine(_processPosition());
	}

	private IEnumerator _processPosition()
	{
		yield return new WaitForEndOfFrame ();
		float offsetX = 4;
		LocalMessage.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(offsetX,0); 
        StartCoroutine(_processPosition2());  
	}

	private IEnumerator _processPosition2()
	{
		yield return new WaitForEndOfFrame ();
		// Read after a second frame end so wrapping has settled. A 60-high text gives a preferred
		// height of 65.
		localInfo_LayOutElement.preferredHeight = LocalMessage.gameObject.GetComponent<RectTransform> ().rect.height+5;
		//恢复透明度
		LocalMessage.gameObject.GetComponent<CanvasGroup> ().alpha = 1;
	}
}
