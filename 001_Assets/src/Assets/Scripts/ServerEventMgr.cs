/*
 * Handles server replies and builds client requests for inventory, store purchase records, draws,
 * activities, tasks and chat on the ServerEventMgr singleton. Most _receive handlers check the
 * session data, copy the payload into shared player state under Wars_Values, and then raise a
 * server-to-client event so listeners read the updated state. The Request methods fill a request
 * object and pass it to NetManager.Send with a client-to-server code. Two TimeSystem alarm clocks
 * are tracked by id: one re-requests purchase data after the next daily refresh, and the other
 * clears the chat ban when it ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MsgClass;
using NorneDor;

public partial class ServerEventMgr : Singleton<ServerEventMgr>
{
	// 2503 ServerEventMgr._receiveUpdateGoods(2501或2502成功返回结果,也可能为战斗结算送礼)
	void _receiveUpdateGoods(SessionData sd)
	{
		DebugHandler.Log("2503 ServerEventMgr._receiveUpdateGoods(2501或2502成功返回结果,也可能为战斗结算送礼)");
		// A null payload ends the call before any state changes and before the event is raised, so
		// no listener is notified for this reply.
		if (IsSessionDataNull<Ans_UpdateGoods>(sd))
			return;
		Ans_UpdateGoods ans_data = sd.getData<Ans_UpdateGoods>();

		// Only entries of type ITEM change the inventory. OFFICER and any other goods type are
		// passed over, yet the event below is still raised for the whole message.
		List<PlayerGoodsInfo> itemList = ans_data.playerGoodsInfo;
		for (int i = 0; i < itemList.Count; ++i)
		{
			switch ((GoodsType)itemList[i].goodsType)
			{
				case GoodsType.ITEM:
					// slotID is a flat index into a grid of 12-slot rows: slot 27 gives row 27 /
					// 12 = 2 and column 27 % 12 = 3. A slot at or beyond ItemList.Count * 12 is
					// dropped without notice; with three rows, slot 36 is dropped.
					int c = itemList[i].slotID;
					if(c < Wars_Values.p_data.ItemList.Count * 12)
					{
						int row = c / 12;
						int col = c % 12;
						Wars_Values.p_data.ItemList[row][col].SetItem(itemList[i].goodsID, itemList[i].goodsNum,
						                                              itemList[i].expireTime);
					}
					break;
				case GoodsType.OFFICER:
					{
						break;
					}
				default:
					break;
			}    
		}
		// Raised after the grid is written, so handlers of this event read the new slot contents.
		EventClass.TriggerEvent((SToCEventCode)MyCmd.ANS_UPDATE_GOODS_LIST, sd);
	}

	//2504 ServerEventMgr._receiveGetProductBuyData
	void _receiveGetProductBuyData(SessionData sd)
	{

		DebugHandler.Log("2504 ServerEventMgr._receiveGetProductBuyData");
		if (IsSessionDataNull<Ans_GetProductBuyData>(sd))
		{
			return;
		}
		Ans_GetProductBuyData ag = sd.getData<Ans_GetProductBuyData>();
		// The list is replaced by the DeepClone result rather than by the message's own list, so
		// the daily reset below works on the stored copy while listeners still get the unchanged
		// sd.
		Wars_Values.p_data.productBuyDataList.Clear();

		Wars_Values.p_data.productBuyDataList = Singleton<CommonFunc>.Instance.DeepClone<List<ProductBuyData>>(ag.buyData);

		//检测是否是关联到每日刷新的需要The required per day refresh
		CheckPropIsOverDay();
		TimeSystem.AlarmClock ac = new TimeSystem.AlarmClock();
		ac.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;

		// Picks the next refresh at 00:00:10 in the offset local time. At 23:00 on day D, dt is
		// past D 00:00:10, so the clock is set for D+1 00:00:10. At 00:00:05 on D, dt is still
		// before it, so the clock fires five seconds later on the same day.
		DateTime dt = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(MonoSingleton<TimeSystem>.Instance.GetServerTime());
		int OffSetSecond = 10;
		DateTime TodayRefreshTime = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, OffSetSecond);
		DateTime TomorrowRefreshTime = dt.AddDays(1);
		DateTime ClockTime = (dt.CompareTo(TodayRefreshTime) < 0) ? TodayRefreshTime : new DateTime(TomorrowRefreshTime.Year, TomorrowRefreshTime.Month, TomorrowRefreshTime.Day, 0, 0, OffSetSecond);
		// Converts the local clock time to seconds since the Unix epoch by subtracting the epoch
		// shifted to local time. The alarm takes this absolute value, just as the chat ban clock
		// is given a ban end timestamp.
		TimeSpan ts = ClockTime - new DateTime(1970, 1, 1, 0, 0, 0,0).ToLocalTime(); 
		ac.AlarmTime = ts.TotalSeconds;
		ac.TimeUpCallback = new TimeSystem.TimerDelegate(RequestStorePropBuyData);
		ac.RemoveAlarmCallback = new TimeSystem.RemoveTimerDelegate(RemoveCalllBack);
		// The id is kept so RemoveCalllBack can clear it when this alarm is removed. The time-up
		// callback sends a new request, and its reply returns here and schedules the following
		// day's alarm.
		m_BuyPropClockId = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref ac);
		EventClass.TriggerEvent((SToCEventCode)MyCmd.ANS_GET_PRODUCTBUYDATA, sd);
	}

	//2508 ServerEventMgr._receiveGetPlayerDrawInfo
	void _receiveGetPlayerDrawInfo(SessionData sd)
	{
		DebugHandler.Log("2508 ServerEventMgr._receiveGetPlayerDrawInfo");
		// This handler tests the getData result instead of calling IsSessionDataNull. With no
		// payload, the server part is skipped, but the config fill below still runs and the event
		// is still raised.
		Ans_GetPlayerDrawInfo ans_getplayerdrawinfo = sd.getData<Ans_GetPlayerDrawInfo>();
		if(ans_getplayerdrawinfo != null)
		{
			for(int i=0;i<ans_getplayerdrawinfo.playerDrawInfo.Count;i++)
			{
				PlayerDrawInfo playerdrawinfo=null;
				// Existing records are updated field by field rather than replaced, so code
				// holding a PlayerDrawInfo reference from DrawInfoDic sees the new values. Draw
				// types not yet present are added as DeepClone copies.
				Wars_Values.p_data.DrawInfoDic.TryGetValue(ans_getplayerdrawinfo.playerDrawInfo[i].drawType,out playerdrawinfo);
				if(playerdrawinfo!=null)
				{
					playerdrawinfo.drawType=ans_getplayerdrawinfo.playerDrawInfo[i].drawType;
					playerdrawinfo.freeDrawnNum=ans_getplayerdrawinfo.playerDrawInfo[i].freeDrawnNum;
					playerdrawinfo.totalDrawnNum=ans_getplayerdrawinfo.playerDrawInfo[i].totalDrawnNum;
					playerdrawinfo.lastFreeDrawTime=ans_getplayerdrawinfo.playerDrawInfo[i].lastFreeDrawTime;
					playerdrawinfo.drawItemNum=ans_getplayerdrawinfo.playerDrawInfo[i].drawItemNum;
					playerdrawinfo.nodeDrawnNum=ans_getplayerdrawinfo.playerDrawInfo[i].nodeDrawnNum;
				}
				else
				{
					//没找到
					Wars_Values.p_data.DrawInfoDic.Add(ans_getplayerdrawinfo.playerDrawInfo[i].drawType, Singleton<CommonFunc>.Instance.DeepClone<PlayerDrawInfo>(ans_getplayerdrawinfo.playerDrawInfo[i]));
				}
			}
		}
		//通用的代码，不管服务端返回什么东西，确保Draw表中的每一个Draw都在DrawInfoDic中有记录
		Dictionary<int, WarsDrawCfg> warsDrawDic = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsDrawCfg>(CfgType.WarsDraw);
		if(warsDrawDic==null)
		{
			DebugHandler.Log("There is no WarsDrawCfg!!");
		}
		else
		{
			// Each draw type in the WarsDraw config gets a record, so later lookups for configured
			// types find an entry even if the server sent none. Defaults are zero counts and
			// lastFreeDrawTime -1.
			Dictionary<int, WarsDrawCfg>.Enumerator warsDrawEnum=warsDrawDic.GetEnumerator();
			while(warsDrawEnum.MoveNext())
			{
				PlayerDrawInfo playerdrawinfo=null;
				Wars_Values.p_data.DrawInfoDic.TryGetValue(warsDrawEnum.Current.Value.DrawType,out playerdrawinfo);
				if(playerdrawinfo==null)
				{
					playerdrawinfo=new PlayerDrawInfo();
					playerdrawinfo.drawType=warsDrawEnum.Current.Value.DrawType;
					playerdrawinfo.freeDrawnNum=0;
					playerdrawinfo.totalDrawnNum=0;
					playerdrawinfo.lastFreeDrawTime=-1;
					playerdrawinfo.drawItemNum=0;
					playerdrawinfo.nodeDrawnNum=0;
					Wars_Values.p_data.DrawInfoDic.Add(playerdrawinfo.drawType,playerdrawinfo);
				}
			}

			// The enumerator was obtained explicitly rather than through foreach, so it is
			// disposed by hand after the loop.
			warsDrawEnum.Dispose();
		}
		EventClass.TriggerEvent((SToCEventCode)MyCmd.ANS_GET_PLAYER_DRAW_INFO, sd);
	}

	//2509 ServerEventMgr._receiveDraw
	void _receiveDraw(SessionData sd)
	{
		DebugHandler.Log("2509 ServerEventMgr._receiveDraw");
		if (IsSessionDataNull<Ans_Draw>(sd))
			return;
		// No player state changes here; listeners of ANS_GET_DRAW read the result from sd.
		Ans_Draw ans_draw = sd.getData<Ans_Draw>();
		EventClass.TriggerEvent((SToCEventCode)MyCmd.ANS_GET_DRAW, sd);
	}

	//2510 ServerEventMgr._receiveNotifyUpdateDrawInfo
	void _receiveNotifyUpdateDrawInfo(SessionData sd)
	{
		DebugHandler.Log("2510 ServerEventMgr._receiveNotifyUpdateDrawInfo");
		if (IsSessionDataNull<Ans_NotifyUpdateDrawInfo>(sd))
			return;
		Ans_NotifyUpdateDrawInfo ans_notifyupdatedrawinfo=sd.getData<Ans_NotifyUpdateDrawInfo>();
		PlayerDrawInfo playerdrawinfo=null;
		// Uses the same in-place update or DeepClone insert as _receiveGetPlayerDrawInfo, keyed by
		// this single record's drawType, so a notification for an unknown draw type adds it.
		Wars_Values.p_data.DrawInfoDic.TryGetValue(ans_notifyupdatedrawinfo.playerDrawInfo.drawType,out playerdrawinfo);
		if(playerdrawinfo != null)
		{
			playerdrawinfo.drawType=ans_notifyupdatedrawinfo.playerDrawInfo.drawType;
			playerdrawinfo.freeDrawnNum=ans_notifyupdatedrawinfo.playerDrawInfo.freeDrawnNum;
			playerdrawinfo.totalDrawnNum=ans_notifyupdatedrawinfo.playerDrawInfo.totalDrawnNum;
			playerdrawinfo.lastFreeDrawTime=ans_notifyupdatedrawinfo.playerDrawInfo.lastFreeDrawTime;
			playerdrawinfo.drawItemNum=ans_notifyupdatedrawinfo.playerDrawInfo.drawItemNum;
			playerdrawinfo.nodeDrawnNum=ans_notifyupdatedrawinfo.playerDrawInfo.nodeDrawnNum;
		}
		else
		{
			Wars_Values.p_data.DrawInfoDic.Add(ans_notifyupdatedrawinfo.playerDrawInfo.drawType,Singleton<CommonFunc>.Instance.DeepClone<PlayerDrawInfo>(ans_notifyupdatedrawinfo.playerDrawInfo));
		}
		EventClass.TriggerEvent((SToCEventCode)MyCmd.ANS_NOTIFY_DRAW_INFO_UPDATE, sd);
	}


	/// <summary>
	/// 发送请求船只信息
	/// </summary>
	/// <param name="dockID">Dock I.</param>
	public void RequestShipDetail(int dockID)
	{
		Req_GetPlayerShipDetail rt = new Req_GetPlayerShipDetail();
		rt.dockID=dockID;
		try
		{
			NetManager.Send(rt,(CToSEventCode)MyCmd.ACK_GET_PLAYER_SHIP_DETAIL, null);
			// The waiting box is shown only after Send returns. If Send throws, the exception is
			// rethrown and no box appears.
			Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.RequestDetailWaiting);
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

	//Req_GetProductBuyData
	void RequestStorePropBuyData(double remainTime,object extraArg)
	{
		// The request goes out only when UIManager exists and the GameStorePanel is found and
		// active; otherwise only the static IsNeedRefreshData flag is set. Within this code, the
		// next daily alarm is scheduled only when a reply reaches _receiveGetProductBuyData.
		if(UIManager.ins!=null && UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel")!=null && UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").gameObject.activeSelf)
		{
			Req_GetProductBuyData req_getproductbuydata = new Req_GetProductBuyData();
			NetManager.Send(req_getproductbuydata,(CToSEventCode)MyCmd.ACK_GET_PRODUCTBUYDATA,null);
		}
		else
		{
			GameStorePanel.IsNeedRefreshData=true;
		}
	}

	#region 活动
	/// <summary>
	/// 发送领取奖励请求。
	/// </summary>
	/// <param name="actID">Act I.</param>
	public void RequestGetActAward(int actID, string param)
	{
		// This overload leaves actType unset and shows no waiting box, unlike the three-argument
		// overload below.
		DebugHandler.Log("2600 发出活动的奖励领取请求");
		Req_getActAward req_getactaward = new Req_getActAward();
		req_getactaward.actID = actID;
		req_getactaward.param = param;
		try
		{
			NetManager.Send(req_getactaward,(CToSEventCode)MyCmd.ACK_GET_ACT_AWARD, null);
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

	/// <summary>
	/// 发送领取奖励请求。
	/// </summary>
	/// <param name="actID">Act I.</param>
	public void RequestGetActAward(int actID, string param,int actType)
	{
		DebugHandler.Log("2600 发出活动的奖励领取请求");
		Req_getActAward req_getactaward = new Req_getActAward();
		req_getactaward.actID = actID;
		req_getactaward.param = param;
		req_getactaward.actType = actType;
		// The waiting box appears before Send here, so it is already up if Send throws and the
		// exception is rethrown.
		Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.RequestActAwardWaiting);
		try
		{
			NetManager.Send(req_getactaward,(CToSEventCode)MyCmd.ACK_GET_ACT_AWARD, null);
			
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

	/// <summary>
	/// 因为月签到的缘故，请求玩家所有活动资料
	/// </summary>
	/// <param name="actID">Act I.</param>
	public void RequestGetPlayerActInfo(int actID)
	{

		try
		{
			Debug.Log("2603 上一个月的月签到活动马上结束，重新向服务器请求玩家所有活动资料");
			// Only actID is filled in this request.
			Req_getActInfo req_getactinfo = new Req_getActInfo();
			req_getactinfo.actID=actID;
			NetManager.Send(req_getactinfo,(CToSEventCode)MyCmd.ACK_GET_ACT_INFO, null);
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

	#endregion

	#region 玩家任务

	/// <summary>
	/// 玩家任务的接口
	/// </summary>
	public void RequestAchieveCompleted(TaskType curTaskType)
	{
		try
		{
			Req_AchieveUpdate req_achieveupdate = new Req_AchieveUpdate();
			// The integer value of the task type enum is sent as the request id.
			int curType = (int)curTaskType;
			req_achieveupdate.id = curType;

			NetManager.Send(req_achieveupdate,(CToSEventCode)MyCmd.ACK_ACHIEVE_UPDATE, null);
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

	#endregion

	#region 聊天
	/// <summary>
	/// 将额外的聊天资料（Req_ChatData）发送到服务端
	/// </summary>
	public void RequestChatBanInfo()
	{
		try
		{
			// The request carries no fields; only the command code identifies it.
			Req_ChatData req_chatData = new Req_ChatData();
			NetManager.Send(req_chatData,(CToSEventCode)MyCmd.ACK_CHAT_DATA, null);
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

    /// <summary>
    /// 传送聊天管理指令信息
    /// </summary>
	public void RequestAdminCmdInfo(int toPlayerID, string toPlayerName, string adminCmd, string msg = "", int channelID = 0)
	{
		try
		{
			// The arguments are copied as given; msg and channel default to an empty string and 0.
			Req_AdminCmd req_admincmd = new Req_AdminCmd();
			req_admincmd.toPlayerID = toPlayerID;
			req_admincmd.toPlayerName = toPlayerName;
			req_admincmd.adminCmd = adminCmd;
			req_admincmd.msg = msg;
			req_admincmd.channel = channelID;
			NetManager.Send(req_admincmd,(CToSEventCode)MyCmd.ACK_ADMIN_CMD, null);
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

   
	/// <summary>
	/// 小地图通信
	/// </summary>
	/// <param name="adType">Ad type.</param>
	/// <param name="adPos">Ad position.</param>
	public void RequestMinimapCommandInfo(int adType, Vector3 adPos)
	{
		try
		{
			// Each Vector3 component is copied into a PositionInfo, because the message field
			// holds that type rather than a Unity vector.
			Req_MiniMapSignal req_adminpanelmap = new Req_MiniMapSignal();
			req_adminpanelmap.signalType = adType;
			PositionInfo _start = new PositionInfo();
			_start.posX = adPos.x;
			_start.posY = adPos.y;
			_start.posZ = adPos.z;
			req_adminpanelmap.positionInfo = _start;
			NetManager.Send(req_adminpanelmap,(CToSEventCode)MyCmd.ANS_MINIMAP_COMMUNICATION, null);
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

	/// <summary>
	/// 传送聊天信息
	/// </summary>
	public void RequestChatInfo(int curChannelID, string curMessage, int targetPlayerID = 3, int battleParam = 4,
	                            string targetPlayerName = "")
	{
		// An empty message is rejected locally with error code 5506 and nothing is sent. Only the
		// exact empty string is caught, so a message made only of spaces is still sent.
		if (curMessage.Equals(string.Empty))
		{
			MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(5506);
			return;
        }
		try
		{
			Req_Chat req_chat = new Req_Chat();
			req_chat.channel = curChannelID;
			req_chat.msg = curMessage;
			req_chat.toPlayerID = targetPlayerID;
			req_chat.param = battleParam;
			req_chat.toPlayerName = targetPlayerName;
			NetManager.Send(req_chat,(CToSEventCode)MyCmd.ACK_CHAT, null);
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

	/// <summary>
	/// 请求加入聊天频道
	/// </summary>
	public void RequestJoinChatChannel(int param)
	{
		try
		{
			Req_JoinChatChannel req_joinchatchannel = new Req_JoinChatChannel();
			// The option value is passed through unchanged.
			req_joinchatchannel.option = param;
                    
			NetManager.Send(req_joinchatchannel,(CToSEventCode)MyCmd.ACK_JOIN_CHAT_CHANNEL, null);
		}
		catch (Exception ex)
		{
			throw ex;
		} 
	}

	#endregion

	#region 其他
	void RemoveCalllBack( int id)
	{
		// The stored id is cleared only when the removed alarm is the purchase-refresh clock.
		if(id == m_BuyPropClockId)
			m_BuyPropClockId = -1;
	}
	private void CheckPropIsOverDay()
	{
		for(int i = 0;i < Wars_Values.p_data.productBuyDataList.Count;i++)
		{
			ProductBuyData buyData = Wars_Values.p_data.productBuyDataList[i];

			// Records whose productID has no WarsStore config entry are skipped and keep their buy
			// count.
			WarsStoreCfg wscfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsStoreCfg>(CfgType.WarsStore,buyData.productID);
			if(wscfg == null)
			{
				continue;
			}
			GamePlayUtility.BitFlagObject obj = new GamePlayUtility.BitFlagObject();
			obj.BitFlagValue = wscfg.BitFlag;
			// Bit 2 of the config's BitFlag, read through BitFlagObject, decides which products
			// this reset applies to. The dates are compared only when that bit is set and
			// BuyLimitParam is non-null.
			bool isDeposit = obj.GetBitStatus(2);

			if (wscfg.BuyLimitParam != null && isDeposit)
			{
				DateTime dt = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(MonoSingleton<TimeSystem>.Instance.GetServerTime());
				DateTime TempDt = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(buyData.lastBuyTime);				
				// Compares calendar dates, not elapsed time. A purchase at 23:59 and a server time
				// of 00:01 the next day differ in Day, so buyNum drops to 0. Purchases at 01:00
				// and 21:00 on the same date keep the count.
				if(dt.Year != TempDt.Year || dt.Month != TempDt.Month || dt.Day != TempDt.Day)
				{
					buyData.buyNum = 0;
				}
			}
		}
	}
	#endregion

	//2505 ServerEventMgr._receiveUpdateProductBuyData
	void _receiveUpdateProductBuyData(SessionData sd)
	{
		DebugHandler.Log("2505 ServerEventMgr._receiveUpdateProductBuyData");
		if (IsSessionDataNull<Ans_updateProductBuyData>(sd))
		{
			return;
		}
		Ans_updateProductBuyData ag = sd.getData<Ans_updateProductBuyData>();		
		ProductBuyData newProduct = ag.buyData;

		// isContainKey stays true when no record has the same productID, and that case appends a
		// copy. A match replaces the entry at its index and sets the flag to false.
		bool isContainKey = true;
		for (int i = 0; i < Wars_Values.p_data.productBuyDataList.Count; i++)
		{
			if (Wars_Values.p_data.productBuyDataList[i].productID == newProduct.productID)
			{
				//数据异常,服务器修改了数据
				isContainKey = false;
				Wars_Values.p_data.productBuyDataList[i]=Singleton<CommonFunc>.Instance.DeepClone<ProductBuyData>(newProduct);
				break;
			}
		}
		if (isContainKey)//需要添加一条新的
		{
			Wars_Values.p_data.productBuyDataList.Add(Singleton<CommonFunc>.Instance.DeepClone<ProductBuyData>(newProduct));
		}
		
		EventClass.TriggerEvent((SToCEventCode)MyCmd.ANS_NOTIFY_PRODUCTBUYDATA_UPDATE, sd);
	}

	//2506 ServerEventMgr._receiveArrangeInventory
	void _receiveArrangeInventory(SessionData sd)
	{
		DebugHandler.Log("2506 ServerEventMgr._receiveArrangeInventory");
		if (IsSessionDataNull<Ans_ArrangeInventory>(sd))
			return;
		Ans_ArrangeInventory ans_data = sd.getData<Ans_ArrangeInventory>();
		
		// Every slot is emptied with SetItem(0, 0, 0) first, walking each row's own length. Slots
		// missing from the reply therefore end up empty instead of keeping their old items.
		for (int i = 0; i < Wars_Values.p_data.ItemList.Count; ++i)
		{
			for (int j = 0; j < Wars_Values.p_data.ItemList[i].Length; j++)
			{
				Wars_Values.p_data.ItemList[i][j].SetItem(0, 0, 0);
			}    
		}
		
		List<PlayerGoodsInfo> itemList = ans_data.playerGoodsInfo;
		for (int i = 0; i < itemList.Count; ++i)
		{
			switch ((GoodsType)itemList[i].goodsType)
			{
			case GoodsType.ITEM:
				int c = itemList[i].slotID;
				// Uses the same flat-slot mapping as _receiveUpdateGoods: 12 slots per row, and
				// out-of-range slots are dropped.
				if(c < Wars_Values.p_data.ItemList.Count * 12)
				{
					int row = c / 12;
					int col = c % 12;

					Wars_Values.p_data.ItemList[row][col].SetItem(itemList[i].goodsID, itemList[i].goodsNum,
					                                              itemList[i].expireTime);
				}
				break;
			case GoodsType.OFFICER:
				{
					break;
				}
			default:
				break;
			}    
		}
		EventClass.TriggerEvent((SToCEventCode)MyCmd.ANS_ARRANGE_GOODS, sd);
	}







	#region 玩家任务

	/// <summary>
	/// 玩家任务的接受接口
	/// </summary>
	/// <param name="sd"></param>
	void _receiveAchieveList(SessionData sd)
	{
		DebugHandler.Log("2700 ServerEventMgr._receiveTaskList");
		if (IsSessionDataNull<Ans_AchieveList>(sd))
		{
			return;
		}
		Ans_AchieveList ans_achieveList = sd.getData<Ans_AchieveList>();
		// The dictionary is cleared and rebuilt from the rows, so achievements absent from the
		// reply are removed. A repeated id within the reply keeps the last row seen.
		Wars_Values.AchieveDic.Clear();
		for (int i = 0; i < ans_achieveList.rows.Count; i++)
        {
            if (Wars_Values.AchieveDic.ContainsKey(ans_achieveList.rows[i].id))
            {
				Wars_Values.AchieveDic[ans_achieveList.rows[i].id] = ans_achieveList.rows[i];
            }
            else
            {
				Wars_Values.AchieveDic.Add(ans_achieveList.rows[i].id, ans_achieveList.rows[i]);
            }            
		}
		EventClass.TriggerEvent((SToCEventCode)MyCmd.ANS_ACHIEVE_LIST, sd);
	}
	void _receiveAchieveUpdateList(SessionData sd)
	{
		DebugHandler.Log("2702 ServerEventMgr._receiveAchieveUpdateList");
		if (IsSessionDataNull<Ans_AchieveList>(sd))
		{
			return;
		}
		Ans_AchieveUpdate ans_achieveUpdateList = sd.getData<Ans_AchieveUpdate>();
		// With an empty task list, the method returns before any update. This handler raises no
		// event in either case.
		if (Wars_Values.p_data.m_TaskList.Count == 0)
			return;

		for (int i = 0; i < ans_achieveUpdateList.rows.Count; i++)
		{
			// Rows whose id matches no task are skipped. Status 0 to 3 map to the four
			// AchieveState values; any other status updates the counter but leaves the state as it
			// was.
			Task curTask = Wars_Values.p_data.m_TaskList.Find(t => { return t.Id == ans_achieveUpdateList.rows[i].id; });
			if (curTask != null)
			{
				curTask.EventCurrentNum = ans_achieveUpdateList.rows[i].counter;
				switch (ans_achieveUpdateList.rows[i].status)
				{
					case 0:
						curTask.AchieveState = AchieveState.NotCompleted;
						break;
					case 1:
						curTask.AchieveState = AchieveState.CompletedAndNoReward;
						break;
					case 2:
						curTask.AchieveState = AchieveState.CompletedAndNotRewarded;
						break;
					case 3:
						curTask.AchieveState = AchieveState.Rewarded;
						break;
				}
				// Each updated task's type is passed to the tasks panel, if one exists, for a
				// recheck.
				if (TasksPanel._ins != null)
					TasksPanel._ins.CheckSpecTaskIsRewarding(curTask.AchieveType);
			}
		}

		// The full recheck through TaskManager runs only when the TasksPanel game object is
		// inactive.
		if(TaskManager._ins != null && !(UIManager.ins.GetCompByName<TasksPanel>("TasksPanel").gameObject.activeSelf))
			TaskManager._ins.CheckTasksIsRewarding();
	}
	#endregion

	#region 聊天
	//2802
	void _receiveChatBanStateInfo(SessionData sd)
	{
		DebugHandler.Log("2802 ServerEventMgr._receiveChatBanStateInfo");
		if (IsSessionDataNull<Ans_ChatData>(sd))
		{
			return;
		}
		
		Ans_ChatData ans_chatData = sd.getData<Ans_ChatData>();
		// ChatBanTimeStamp holds either a ban state or an end timestamp. 0 posts nothing, -1 posts
		// a fixed system line, and a positive value posts the remaining time and arms a clock that
		// resets the field to 0 at that time.
		Wars_Values.p_data.ChatBanTimeStamp = ans_chatData.chatInfo.silenceTime;

		if (Wars_Values.p_data.ChatBanTimeStamp != 0)
		{
			Ans_Chat ans_chat = new Ans_Chat();
			// The system line is built as an Ans_Chat from player id 0 on Chat_CHANNEL9 and fed to
			// AddNewChatInfo, the same path _receiveChatInfo uses for server chat.
			ans_chat.channel = (int)ChatChannelID.Chat_CHANNEL9;
			ans_chat.fromPlayerID = 0;
			ans_chat.fromPlayerName = Wars_Values.stringsDic[5531];//"管理员"//system

			if (Wars_Values.p_data.ChatBanTimeStamp == -1)
			{
				ans_chat.msg = Wars_Values.stringsDic[5728];
			}
			else if (Wars_Values.p_data.ChatBanTimeStamp > 0)
			{
				string leftChatBantime = null;
				CheckChatBanLeftTime(ref leftChatBantime, Wars_Values.p_data.ChatBanTimeStamp);
				string _str = Wars_Values.stringsDic[5729];
				// The "xxx" placeholder in the localized text is replaced with the duration from
				// CheckChatBanLeftTime. If the ban has already ended, that string stays null and
				// Replace removes the placeholder.
				_str = _str.Replace("xxx", leftChatBantime);
				ans_chat.msg = _str;
				SetClockForChatBanTime(Wars_Values.p_data.ChatBanTimeStamp);
			}
			
			
			Singleton<ServerEventMgr>.Instance.AddNewChatInfo(ans_chat);
		}
	}

	//倒计时事件
	public void SetClockForChatBanTime(double chatBanTimeStamp)
	{
		// Any running ban clock is removed first, so _clockIDForChatBan tracks a single alarm.
		if (_clockIDForChatBan > -1)
		{
			MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockIDForChatBan);
		}
		TimeSystem.AlarmClock curClock = new TimeSystem.AlarmClock();

		// The alarm gets the ban end timestamp itself. When it fires, ResetChatBanTimeStampEvent
		// sets the stored timestamp to 0.
		curClock.AlarmTime = chatBanTimeStamp;
		curClock.TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd;
		curClock.TimeUpCallback = new TimeSystem.TimerDelegate(ResetChatBanTimeStampEvent);
		curClock.RemoveAlarmCallback = new TimeSystem.RemoveTimerDelegate(RemoveClockForChatBanEvent);
		_clockIDForChatBan = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref curClock);
	}

	private void ResetChatBanTimeStampEvent(double timeLeft, System.Object extraArg)
	{
		// Only the timestamp is cleared; no chat line is posted when the ban ends.
		Wars_Values.p_data.ChatBanTimeStamp = 0;
	}
	private void RemoveClockForChatBanEvent(int id)
	{
		// Clears the field only if the removed alarm is the current ban clock.
		if (_clockIDForChatBan == id)
		{
			_clockIDForChatBan = -1;
		}
	}
	public void RemoveClockForChatBan()
	{
		// Also checks that the TimeSystem instance exists, which SetClockForChatBanTime does not.
		// The field is reset here directly rather than left to the remove callback.
		if(_clockIDForChatBan >= 0 &&MonoSingleton<TimeSystem>.Instance!=null)
		{
			MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockIDForChatBan);
			_clockIDForChatBan = -1;
            
		}
	}

	public void CheckChatBanLeftTime(ref string leftChatBantime,double chatBanTimeStamp)
	{
		double serverTimestamp = MonoSingleton<TimeSystem>.Instance.GetServerTime();
		// The remaining seconds are split by integer division into days, hours, minutes and
		// seconds, and only nonzero parts are appended with their localized units. For example,
		// 90061 gives 1 day (86400), 3661 then gives 1 hour, and 61 gives 1 minute and 1 second;
		// 3600 gives only the hour part. Parts are appended to whatever the caller passed, and
		// callers pass null, which concatenates as empty. If the ban has ended, the string is left
		// unchanged.
		double tempLeftBanTime = chatBanTimeStamp - serverTimestamp;
		if (tempLeftBanTime > 0)
		{
			int hour = 24;
			//天数
			int dayNum = (int)tempLeftBanTime / (hour * 3600);
			//余数转小时
			tempLeftBanTime %= (hour * 3600);

			//小时数
			int hourNum = (int)tempLeftBanTime / 3600;
			//余数转分钟
			tempLeftBanTime %= 3600;

			//分钟数
			int minNum = (int)tempLeftBanTime / 60;
			//余数转秒
			tempLeftBanTime %= 60;

			int secondNum = (int)tempLeftBanTime;
			
			if (dayNum > 0)
			{
				leftChatBantime += dayNum.ToString();
				leftChatBantime += Wars_Values.stringsDic[2115];
				//"天";
			}
			if (hourNum > 0)
			{
				leftChatBantime += hourNum.ToString();
				leftChatBantime += Wars_Values.stringsDic[2218];
				//"小时";
			}
			if (minNum > 0)
			{
				leftChatBantime += minNum.ToString();
				leftChatBantime += Wars_Values.stringsDic[609];
				//"分";
			}
			if (secondNum > 0)
			{
				leftChatBantime += secondNum.ToString();
				leftChatBantime += Wars_Values.stringsDic[610];
				//"秒";
			}
		}
	}
	//2429
	void _receiveMinimapCommandInfo(SessionData sd)
	{
		// The payload is checked as Req_MiniMapSignal before the session data is forwarded
		// unchanged to listeners.
		if (IsSessionDataNull<Req_MiniMapSignal>(sd))
		{
			return;
		}
		EventClass.TriggerEvent((SToCEventCode)MyCmd.ANS_MINIMAP_COMMUNICATION, sd);
	}

    //2429 反馈小地标错误
	void _receiveMinimapCommandInfoError(SessionData sd)
	{
		
    }


    //2803
    void _receiveAdminCmdInfo(SessionData sd)
	{
		DebugHandler.Log("2803 ServerEventMgr._receiveAdminCmdInfo");
		if (IsSessionDataNull<Ans_AdminCmd>(sd))
		{
			return;
		}

		Ans_AdminCmd ans_admincmd = sd.getData<Ans_AdminCmd>();
		// Commands a player issues to themselves are ignored. When the local player issued the
		// command, a confirmation line is posted. When the local player is the target, the time
		// value becomes the new ban state.
		if (ans_admincmd.fromPlayerID != ans_admincmd.toPlayerID)
		{

			//如果是来自管理员操作的命令
			if (ans_admincmd.fromPlayerID == Wars_Values.p_data.id)
			{
				Ans_Chat ans_chat = new Ans_Chat();
				ans_chat.channel = (int)ChatChannelID.Chat_CHANNEL9;
				ans_chat.fromPlayerID = 0;

				// Branches are tested in order, so toPlayerID -1 wins over any time value, and a
				// positive time not matching the two earlier states takes the temporary-ban line.
				// If no branch matches, msg stays unset but the line is still posted.
				if (ans_admincmd.toPlayerID == -1)
				{
					//"锁定成功";
					ans_chat.msg = Wars_Values.stringsDic[5724];
				}
				else if (ans_admincmd.time == (int)ChatBanState.DISABLE_CHAT_FOREVER)
				{
					//"被禁言";
					ans_chat.msg = Wars_Values.stringsDic[5725];
				}
				else if (ans_admincmd.time == (int)ChatBanState.DISABLE_CHAT_IN_CURRENT_GAME)
				{
					//"被暂时禁言直到下次退出游戏";
					ans_chat.msg = Wars_Values.stringsDic[5726];
				}
				else if (ans_admincmd.time == (int)ChatBanState.DISABLE_CHAT_TEMPORARILY || ans_admincmd.time>0)
				{
					//"被暂时禁言";
					ans_chat.msg = Wars_Values.stringsDic[5727];
				}
				else if(ans_admincmd.time == (int)ChatBanState.ENABLE_CHAT)
                {
					ans_chat.msg = Wars_Values.stringsDic[5731];
				}
				else if (ans_admincmd.time == (int)ChatBanState.FORBID_CHAT_FOREVER)
				{
					ans_chat.msg = Wars_Values.stringsDic[5731];
				}
				else if (ans_admincmd.time == (int)ChatBanState.FORBID_CHAT_IN_CURRENT_GAME)
				{
					ans_chat.msg = Wars_Values.stringsDic[5731];
				}
				//聊天信息发出被禁言的信息
				else if (ans_admincmd.time == (int)ChatBanState.CHAT_NEEDS_INTERVAL)
				{
					//聊天间隔过短
					ans_chat.msg = Wars_Values.stringsDic[5735];
				}

				//"管理员"
				ans_chat.fromPlayerName = Wars_Values.stringsDic[5531];
				Singleton<ServerEventMgr>.Instance.AddNewChatInfo(ans_chat);


				// After the issuer's confirmation is posted, the chat input field is cleared if
				// the ChatPanel exists.
				if (UIManager.ins != null && UIManager.ins.GetCompByName<ChatPanel>("ChatPanel") != null)
				{
					//清空输入框
					UIManager.ins.GetCompByName<ChatPanel>("ChatPanel").bottom.ClearInputFieldText();
				}
			}
			//如果是被操作者
			else if (ans_admincmd.toPlayerID == Wars_Values.p_data.id)
			{
				// Stored before the checks, so the five silent states below still update
				// ChatBanTimeStamp even though no line is posted and no clock changes.
				Wars_Values.p_data.ChatBanTimeStamp = ans_admincmd.time;

				if ((ChatBanState)Wars_Values.p_data.ChatBanTimeStamp == ChatBanState.FORBID_CHAT_IN_CURRENT_GAME 
				    ||(ChatBanState)Wars_Values.p_data.ChatBanTimeStamp == ChatBanState.FORBID_CHAT_FOREVER
				    || (ChatBanState)Wars_Values.p_data.ChatBanTimeStamp == ChatBanState.DISABLE_CHAT_IN_CURRENT_GAME 
				    ||(ChatBanState)Wars_Values.p_data.ChatBanTimeStamp == ChatBanState.DISABLE_CHAT_FOREVER 
				    || (ChatBanState)Wars_Values.p_data.ChatBanTimeStamp == ChatBanState.CHAT_NEEDS_INTERVAL)
                {
					return;
                }

				Ans_Chat ans_chat = new Ans_Chat();
				ans_chat.channel = (int)ChatChannelID.Chat_CHANNEL9;
				ans_chat.fromPlayerID = 0;
				ans_chat.fromPlayerName = Wars_Values.stringsDic[5531];//"管理员"


				
				// ENABLE_CHAT and DISABLE_CHAT_TEMPORARILY drop any running ban clock. A value
				// above DISABLE_CHAT_TEMPORARILY is read as an end timestamp, shown as remaining
				// time, and given a fresh clock.
				if ((ChatBanState)Wars_Values.p_data.ChatBanTimeStamp == ChatBanState.ENABLE_CHAT)
				{
					ans_chat.msg = Wars_Values.stringsDic[5731];
					if (Singleton<ServerEventMgr>.Instance != null)
					{
						Singleton<ServerEventMgr>.Instance.RemoveClockForChatBan();
					}
				}
				else if ((ChatBanState)Wars_Values.p_data.ChatBanTimeStamp == ChatBanState.DISABLE_CHAT_TEMPORARILY)
				{
					ans_chat.msg = Wars_Values.stringsDic[5728];
					if (Singleton<ServerEventMgr>.Instance != null)
					{
						Singleton<ServerEventMgr>.Instance.RemoveClockForChatBan();
					}
				}
				else if ((ChatBanState)Wars_Values.p_data.ChatBanTimeStamp > ChatBanState.DISABLE_CHAT_TEMPORARILY)
				{
					string leftChatBantime = null;
					Singleton<ServerEventMgr>.Instance.CheckChatBanLeftTime(ref leftChatBantime, Wars_Values.p_data.ChatBanTimeStamp);
					string _str = Wars_Values.stringsDic[5729];
					_str = _str.Replace("xxx", leftChatBantime);
					ans_chat.msg = _str;
					if (Singleton<ServerEventMgr>.Instance != null)
					{
						Singleton<ServerEventMgr>.Instance.RemoveClockForChatBan();
						Singleton<ServerEventMgr>.Instance.SetClockForChatBanTime(Wars_Values.p_data.ChatBanTimeStamp);
					}
				}
				Singleton<ServerEventMgr>.Instance.AddNewChatInfo(ans_chat);
			}
		}
	}


	//2800,从服务端传过来的聊天信息
	void _receiveChatInfo(SessionData sd)
	{
		DebugHandler.Log("2800 ServerEventMgr._receiveChatInfo");
		if (IsSessionDataNull<Ans_Chat>(sd))
		{
			return;
		}
		Ans_Chat ans_chat = sd.getData<Ans_Chat>();
		// Server chat lines go through the same AddNewChatInfo as the system lines built in the
		// handlers above.
		AddNewChatInfo(ans_chat);
    }
	#endregion
}
