/*
 * Shows the capture progress of one capture point. InitCapturePoint loads the capture and lose
 * durations from config, picks an icon by point type, and draws either the cached server state for
 * this point or an empty state. UpdateShow applies each server update, then restarts a coroutine
 * that estimates progress locally every MPerTime seconds until the next update arrives. All
 * drawing goes through SetFillImageState, which also passes the same colour, progress and status
 * to the minimap and scene markers. m_OccupyTime is shared between UpdateShow and the coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CapturePointStateCtrl : MonoBehaviour {

	public Image PointIcon;
	public List<Sprite> IconList;

	public GameObject Status0;
	public GameObject Status1;
	public GameObject SpecStatus;

	[HideInInspector]
	public WarsCapturePointInfo pointInfo;

	/// <summary>
	/// Progress in seconds; the fill fraction is this divided by m_CaptureTime.
	/// </summary>
	private float m_OccupyTime;

	private float m_CaptureTime = 60; //占领时间(正顺时针: 0-60)
	private float m_LoseTime = 30;    //失去时间(逆时针: 60-0)
	/// <summary>
	/// Tick interval, in seconds, of both estimation coroutines.
	/// </summary>
	private float MPerTime = 0.1f;

	/// <summary>
	/// Must run before UpdateShow, because the later methods read pointInfo without checking it for
	/// null.
	/// </summary>
	public void InitCapturePoint(ref WarsCapturePointInfo curPointInfo)
	{
		pointInfo = curPointInfo;
		m_CaptureTime = pointInfo.capturePointCfg.CaptureTime;
		m_LoseTime = pointInfo.capturePointCfg.LoseTime;

		// Type 0 uses the last icon (index 5) and types 1–5 use indices 0–4, so IconList needs six
		// entries; any other type keeps the current sprite.
		switch (curPointInfo.capturePointCfg.Type)
		{
		case 0:
			PointIcon.sprite = IconList[5];
			break;
		case 1:
			PointIcon.sprite = IconList[0];
			break;
		case 2:
			PointIcon.sprite = IconList[1];
			break;
		case 3:
			PointIcon.sprite = IconList[2];
			break;
		case 4:
			PointIcon.sprite = IconList[3];
			break;
		case 5:
			PointIcon.sprite = IconList[4];
			break;
		}

		MsgClass.Ans_CPInfoUpdate tmpARCPInfoUpdate = null;
		// A widget created mid-match reuses the last cached server update, so it does not start
		// empty.
		if (Wars_Values.p_data.occupyPvpInfoDic.ContainsKey(pointInfo.capturePointCfg.PointID))
		{
			tmpARCPInfoUpdate = Wars_Values.p_data.occupyPvpInfoDic[pointInfo.capturePointCfg.PointID];
		}

		if (tmpARCPInfoUpdate != null)
		{
			UpdateShow(tmpARCPInfoUpdate);
		}
		else
		{
			//默认初始化
			SetFillImageState(pointInfo, 0, 0);
		}
	}

	private void SetFillImageState(WarsCapturePointInfo curPointInfo, float curProgress, int status)
	{
		// The colours stay black unless CapturePointStatePanel exists to supply them.
		Color colorBlue = Color.black;
		Color colorRed = Color.black;
		Color colorGrey = Color.black;

		Color tmp_factoryColor = Color.black;  //工厂类基点  
		if (UIManager.ins != null && UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel") != null)
		{
			colorBlue = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Blue;
			colorRed = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Red;
			colorGrey = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel").Grey;
		}

		// The player's own team is blue, TeamID 2 is grey, and every other team is red.
		if (curPointInfo.capturePointCfg.TeamID == Wars_Values.CombatData.teamID)
		{
			tmp_factoryColor = colorBlue;
		}
		else if (curPointInfo.capturePointCfg.TeamID == 2) //中立
		{
			tmp_factoryColor = colorGrey;
		}
		else  //兵营,监视器等  
		{
			tmp_factoryColor = colorRed;
		}

		// Type 0 shows only SpecStatus. Other types show Status1 for status 1 and Status0 for
		// status 0; any other status leaves both as they are.
		if (pointInfo.capturePointCfg.Type == 0)
		{
			SpecStatus.SetActive(true);
			SpecStatus.transform.FindChild("Fill").GetComponent<Image>().color = tmp_factoryColor;
			SpecStatus.transform.FindChild("Fill").GetComponent<Image>().fillAmount = curProgress;

			if (Status0.activeSelf)
			{
				Status0.SetActive(false);
			}
			if (Status1.activeSelf)
			{
				Status1.SetActive(false);
			}
		}
		else
		{
			if (SpecStatus.activeSelf)
			{
				SpecStatus.SetActive(false);
			}

			//占领中   
			if (status == 1)
			{
				Status0.SetActive(false);
				Status1.SetActive(true);
				Status1.transform.FindChild("Fill").GetComponent<Image>().color = tmp_factoryColor;
				Status1.transform.FindChild("Fill").GetComponent<Image>().fillAmount = curProgress;
			}
			else if (status == 0) //尚未占领
			{
				Status0.SetActive(true);
				Status1.SetActive(false);
				Status0.transform.FindChild("Fill").GetComponent<Image>().color = tmp_factoryColor;
				Status0.transform.FindChild("Fill").GetComponent<Image>().fillAmount = curProgress;
			}
		}

		// The minimap marker is refreshed only while the map is open.
		if (UIManager.ins != null && UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel") != null)
		{
			MinimapPanel tmp_MinimapPanel = UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel");
			if (tmp_MinimapPanel != null && tmp_MinimapPanel.GetMapOpenState())
			{
				GameObject tmp_TargetFactory;
				if (tmp_MinimapPanel.pointObjDic.TryGetValue(curPointInfo.capturePointCfg.PointID, out tmp_TargetFactory))
				{
					tmp_TargetFactory.GetComponent<MinmapCapturePointSelfCtrl>().SetFillRangeAndImageState(tmp_factoryColor, curProgress, status);
				}
			}
		}
		if (UIManager.ins != null && UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel") != null)
		{
			CapturePointStatePanel tmpCapturePointStatePanel = UIManager.ins.GetCompByName<CapturePointStatePanel>("CapturePointStatePanel");
			ScenePointStateCtrl tmpScenePointStateCtrl;
			if (tmpCapturePointStatePanel.PointMarkerDic.TryGetValue(curPointInfo.capturePointCfg.PointID, out tmpScenePointStateCtrl))
			{
				tmpScenePointStateCtrl.SetScenePointMarkerStatus(curPointInfo,status);
			}
		}
	}
	//curOccupyInfo一秒同步一次数据
	public void UpdateShow(MsgClass.Ans_CPInfoUpdate curOccupyInfo)
	{
		pointInfo.Status = curOccupyInfo.status;

		//占领中
		if (curOccupyInfo.status == 1)
		{
			pointInfo.capturePointCfg.TeamID = curOccupyInfo.holdTeam;
			// For example, holdTime 45 with m_CaptureTime 60 gives a fill of 0.75.
			SetFillImageState(pointInfo, curOccupyInfo.holdTime / m_CaptureTime, 1);
			// Stopping first keeps at most one coroutine running. A timeFlag of 0 freezes the
			// display, 1 counts up, and any other nonzero value counts down. Inactive objects
			// cannot start coroutines.
			StopAllCoroutines();
			if (curOccupyInfo.timeFlag != 0 && gameObject.activeSelf)
			{
				StartCoroutine(ContinueShow2(curOccupyInfo.holdTime, 1 == curOccupyInfo.timeFlag));
			}
		}
		else
		{
			if (curOccupyInfo.holdTeam != -1) //尚未占领非中立基点
			{
				// A status other than 0 or 1 returns here, leaving the display and any running
				// coroutine untouched.
				if (!(curOccupyInfo.holdTeam != -1 && 0 == curOccupyInfo.status))
				{
					return;
				}
				m_OccupyTime = curOccupyInfo.holdTime;
				pointInfo.capturePointCfg.TeamID = curOccupyInfo.holdTeam;
				SetFillImageState(pointInfo, m_OccupyTime / m_CaptureTime, 0);
			}
			else
			{
				// When holdTeam is -1, the fill is cleared and TeamID is left unchanged.
				SetFillImageState(pointInfo, 0f, 0);
			}

			StopAllCoroutines();
			if (curOccupyInfo.timeFlag != 0 && gameObject.activeSelf)
			{
				StartCoroutine(ContinueShow(curOccupyInfo.holdTime, 1 == curOccupyInfo.timeFlag, curOccupyInfo.holdList.Count));
			}
		}
	}

	//占领状态新增时间
	IEnumerator ContinueShow2(float occupyTime, bool isAdd)
	{
		// Elapsed time is measured from this start point rather than summed per tick, so missed
		// ticks cause no drift.
		float m_BeginTime = Time.realtimeSinceStartup;

		while (true)
		{
			yield return new WaitForSeconds(MPerTime);

			float addTime = Time.realtimeSinceStartup - m_BeginTime;

			// Progress changes by m_CaptureTime/m_LoseTime seconds per real second. For example,
			// with 60/30, counting down from 20: after 2 s it is 20 − 4 = 16, a fill of about
			// 0.27. Nothing clamps the value here.
			m_OccupyTime = occupyTime + (addTime * (m_CaptureTime / m_LoseTime) * (isAdd ? 1 : -1));
			SetFillImageState(pointInfo, m_OccupyTime / m_CaptureTime, 1);
		}
	}

	//尚未占领状态持续减少时间
	IEnumerator ContinueShow(float occupyTime, bool isAdd, int holdNum)
	{
		float m_BeginTime = Time.realtimeSinceStartup;

		while (true)
		{
			yield return new WaitForSeconds(MPerTime);

			float addTime = Time.realtimeSinceStartup - m_BeginTime;

			// Counting up adds holdNum seconds per real second. For example, 3 holders starting at
			// 10 reach 16 after 2 s. Counting down uses the same rate as ContinueShow2.
			m_OccupyTime = occupyTime + (addTime * ((isAdd ? holdNum : -(m_CaptureTime / m_LoseTime))));
			SetFillImageState(pointInfo, m_OccupyTime / m_CaptureTime, 0);
		}
	}

	//销毁即停止协程
	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
