/*
 * Renders one chat row in the world, region or team channel list. SetCommonInfoBar stores the
 * chat, builds the bracketed name prefix and the message text, then lays out the two Text fields
 * over two end-of-frame coroutines. Both texts stay at alpha 0 until the second coroutine has
 * measured the wrapped message and set the row's preferred height, so the row is never seen before
 * it is measured. Clicking the name hands the stored chat to the chat panel as the private-chat
 * target, unless the chat came from the player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CommonInfoCtrl : MonoBehaviour
{
	/*
	 * 该控件为世界/地区/组队频道，整体界面中的消息条目 
	 */ 
	public Text PlayerName;
	public Text Message;

	public RectTransform commonInfo_RectTrans;
	public LayoutElement commonInfo_LayOutElement;

	public MsgClass.Ans_Chat chatInfo;

    private void Awake()
    {
        AddDelegate();
    }

    private void Start()
    {

    }
    private void OnDestroy()
    {
        RemoveDelegate();
    }
    private void AddDelegate()
    {
		UGUIListener.Get(PlayerName.gameObject).onClick = OnPlayerNameClick;
    }

    private void RemoveDelegate()
    {
		UGUIListener.Get (PlayerName.gameObject).onClick = null;
    }

	private void OnPlayerNameClick(GameObject ob)
	{
        // The target is assigned first and then cleared again in the self case, so clicking your
        // own name leaves no target behind. Otherwise the panel switches to top button 5, and
        // SetToPlayerName runs with this chat as the target.
        Wars_Values.p_data.curTargetPlayer_AnsChat = chatInfo;
        if (Wars_Values.p_data.curTargetPlayer_AnsChat.fromPlayerID == Wars_Values.p_data.id)
        {
            Wars_Values.p_data.curTargetPlayer_AnsChat = null;
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5515);
        }
        else
        {
            ChatPanel._ins.OnTopButtonClick(ChatPanel._ins.Top_Buttons[5]);
            ChatPanel._ins.SetToPlayerName();
        }

    }

	/// <summary>
	/// 设置公共信息条目 
	/// </summary>
	public void SetCommonInfoBar(MsgClass.Ans_Chat curChatInfo)
	{
        chatInfo = curChatInfo; 
		PlayerName.gameObject.GetComponent<CanvasGroup> ().alpha = 0;
		Message.gameObject.GetComponent<CanvasGroup> ().alpha = 0;
        // For channel 4 the prefix depends on the sender. Your own messages show the string for
        // key 5508 plus a name taken from preTargetPlayer_AnsChats. Other players' messages show
        // the sender plus the string for key 5509.
        if (curChatInfo.channel == 4)
        {
			if(curChatInfo.fromPlayerID == Wars_Values.p_data.id)
			{
                // Each of your own channel-4 rows uses the next entry of preTargetPlayer_AnsChats
                // and then advances AnsChats_Index, so these rows must be built in the same order
                // that list was filled.
                PlayerName.text = "[" + Wars_Values.stringsDic[5508] + Wars_Values.p_data.preTargetPlayer_AnsChats[Wars_Values.p_data.AnsChats_Index].fromPlayerName +"]: "; 
				Wars_Values.p_data.AnsChats_Index++;
			}
			else
			{
				PlayerName.text = "[" + curChatInfo.fromPlayerName + Wars_Values.stringsDic[5509] + "]: ";
			}
        }
        else
        {
            PlayerName.text = "[" + curChatInfo.fromPlayerName + "]: ";
        }
			Message.text = curChatInfo.msg;
		InitNameAndMessagePos (); 
	}
    /// <summary>
    /// 消息条目的坐标初始化 
    /// </summary>
	private void InitNameAndMessagePos()
	{
		PlayerName.gameObject.SetActive (true);
		Message.gameObject.SetActive (true); 
		StartCoroutine (_processPosition ());
	}

    /// <summary>
    /// 处理消息条目坐标 
    /// </summary>
    /// <returns>The position.</returns>
	private IEnumerator _processPosition()
	{
		// Waits for the end of the frame so the Text rect widths reflect the new strings. For
		// example, a 300-wide row with an 80-wide name places the message at x 84 with a width of
		// 300 - 80 - 4 = 216.
		yield return new WaitForEndOfFrame ();
		float offsetX = 4;
		PlayerName.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(offsetX,0); 
		Message.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (PlayerName.gameObject.GetComponent<RectTransform> ().anchoredPosition.x + PlayerName.gameObject.GetComponent<RectTransform> ().rect.width, 0);

		float message_width = gameObject.GetComponent<RectTransform> ().rect.width - PlayerName.gameObject.GetComponent<RectTransform> ().rect.width - 4;
		Message.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (message_width, Message.gameObject.GetComponent<RectTransform> ().rect.height);
		StartCoroutine (_processPosition2 ());  
	}

	private IEnumerator _processPosition2()
	{
		// A second wait lets the message rewrap at its new width before its height is read. A
		// 40-high message gives the row a preferred height of 45.
		yield return new WaitForEndOfFrame ();
		float message_height = Message.gameObject.GetComponent<RectTransform> ().rect.height;
		commonInfo_LayOutElement.enabled = true; 
		commonInfo_LayOutElement.preferredHeight = message_height + 5;
		//恢复透明度
		PlayerName.gameObject.GetComponent<CanvasGroup> ().alpha = 1;
		Message.gameObject.GetComponent<CanvasGroup> ().alpha = 1;
	}
}
