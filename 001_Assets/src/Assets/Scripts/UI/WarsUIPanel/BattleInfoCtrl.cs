/*
 * Writes a chat message as one battle-info line. Channel 2 or 3 gets a colored tag from the string
 * table, other channels get none, and then the sender and text follow.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleInfoCtrl : MonoBehaviour
{
	public Text BattleInfoText;

	public void SetBattleInfoBar(MsgClass.Ans_Chat curChatInfo)
	{
		string channelType = string.Empty;
		switch (curChatInfo.channel)
		{
		case 2:
			channelType = "<color=#36F697FF>[" + Wars_Values.stringsDic[5503] + "]</color>";
			break;
		case 3:
			channelType = "<color=#59DEFFFF>[" + Wars_Values.stringsDic[5510] + "]</color>";
			break;
		}
		BattleInfoText.text = channelType + curChatInfo.fromPlayerName + ":" + curChatInfo.msg;
	}
}
