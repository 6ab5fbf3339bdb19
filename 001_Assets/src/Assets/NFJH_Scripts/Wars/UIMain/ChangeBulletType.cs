/*
 * Hooks a button whose click fills a Req_ChangeAmmoSet message with gun-set id 1 and the local
 * player's seat id.
 */
using UnityEngine;

public class ChangeBulletType : MonoBehaviour
{
	public GameObject m_Btn;

	void Awake()
	{
		UGUIListener.Get(m_Btn).onClick = OnClickBtn;
	}

	void OnDestroy()
	{
		UGUIListener.Get(m_Btn).onClick = null;
	}

	void OnClickBtn(GameObject obj)
	{
		MsgClass.Req_ChangeAmmoSet sendData = new MsgClass.Req_ChangeAmmoSet ();
		sendData.gunSetID.Add (1);
		sendData.seatID = ReceiveDataHandler.GetPlayerSeatId ();
	}
}
