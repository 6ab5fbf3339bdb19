/*
 * Shows the player's speaker count from Wars_Values.p_data.p_speaker, refreshed when enabled, when
 * full wars info arrives, and when a goods change of type SPEAKER arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldButInit : MonoBehaviour
{
	public Text Num;

	/// <summary>
	/// Listeners are added in Awake and removed in OnDestroy, so events still update the text while
	/// the object is disabled.
	/// </summary>
	private void Awake()
	{
		EventClass.AddListener(SToCEventCode.GET_PLAYER_WARS_INFO, _receivePlayerWarsInfo);
		EventClass.AddListener(SToCEventCode.PLAYER_WARS_INFO_CHG, _receivePlayerWarsInfoChg);
	}

	private void OnEnable()
	{
		SetNumTextValue();
	}

	public void SetNumTextValue()
	{
		Num.text = Wars_Values.p_data.p_speaker.ToString();
	}

	private void _receivePlayerWarsInfo(SessionData sd)
	{
		// Refreshes only when the payload is an Ans_GetPlayerWarsInfo; the text still comes from
		// p_data, not from the payload.
		if (!(sd.getData(typeof(MsgClass.Ans_GetPlayerWarsInfo)) is MsgClass.Ans_GetPlayerWarsInfo))
		{
			return;
		}
		SetNumTextValue();
	}

	private void _receivePlayerWarsInfoChg(SessionData sd)
	{
		MsgClass.Ans_PlayerWarsInfoChg warsInfoChg = sd.getData<MsgClass.Ans_PlayerWarsInfoChg>();
		if (warsInfoChg == null)
		{
			return;
		}
		NorneDor.GoodsType goodsType = (NorneDor.GoodsType)warsInfoChg.goodsType;
		// Changes to any other goods type leave the text alone.
		if (goodsType != NorneDor.GoodsType.SPEAKER)
		{
			return;
		}
		SetNumTextValue();
	}

	private void OnDestroy()
	{
		EventClass.RemoveListener(SToCEventCode.GET_PLAYER_WARS_INFO, _receivePlayerWarsInfo);
		EventClass.RemoveListener(SToCEventCode.PLAYER_WARS_INFO_CHG, _receivePlayerWarsInfoChg);
	}
}
