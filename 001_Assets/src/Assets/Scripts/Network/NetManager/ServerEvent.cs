/*
 * Tears down a singleton's server subscriptions and handles its server responses, which arrive
 * from NetManager as SessionData keyed by SToCEventCode. Most handlers check the payload with
 * IsSessionDataNull, copy fields into the shared Wars_Values.p_data, and then notify UI through
 * EventClass delegates and EventClass.TriggerEvent. The login handler starts the heartbeat and
 * time sync, requests the initial player data once, restores the chat switches from PlayerPrefs
 * and chooses the next scene. The team handlers keep p_data.teamInfo in step with the server.
 * Destroy undoes the subscriptions and cancels the TimeSystem alarm clocks, whose id fields use -1
 * for "none".
 */
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MsgClass;



public partial class ServerEventMgr : Singleton<ServerEventMgr>
{
    /// <summary>
    /// Detaches each response handler and error handler from NetManager by event code, along with
    /// the signal-loss callbacks, the EventClass chat-switch delegates and the TimeSystem next-day
    /// callback. Each call passes the same instance method used as the handler. A delegate built
    /// from the same method on the same object compares equal, so removal can match the stored
    /// entry. The numeric comments give the numeric value of the event code below them.
    /// </summary>
    private void RemoveEvent()
    {
        //1000
        NetManager.RemoveListener(SToCEventCode.Register, _receiveRegister);
        NetManager.RemoveErrorListener(SToCEventCode.Register, _receiveRegisterError);
        //1001
        NetManager.RemoveListener(SToCEventCode.Login, _receiveLogin);
        NetManager.RemoveErrorListener(SToCEventCode.Login, _receiveLoginError);
        //1007
        NetManager.RemoveListener(SToCEventCode.RecommendServer, _receiveRecommendServer);
        NetManager.RemoveErrorListener(SToCEventCode.RecommendServer, _receiveRecommendServerError);

        //2001
        NetManager.RemoveListener(SToCEventCode.GetPlayerWarsInfo, _receivePlayerWarsInfo);
        NetManager.RemoveErrorListener(SToCEventCode.GetPlayerWarsInfo, _receivePlayerWarsInfoError);
        //2002
        NetManager.RemoveListener(SToCEventCode.GetPlayerNationInfo, _receivePlayerNationInfo);
        NetManager.RemoveErrorListener(SToCEventCode.GetPlayerNationInfo, _receivePlayerNationInfoError);
        //2005
        NetManager.RemoveListener(SToCEventCode.GetPlayerTeamInfo, _receivePlayerTeamInfo);
        NetManager.RemoveErrorListener(SToCEventCode.GetPlayerTeamInfo, _receivePlayerTeamInfoError);
        //2006
        NetManager.RemoveListener(SToCEventCode.ChangeShip, _receiveChangeShip);
        NetManager.RemoveErrorListener(SToCEventCode.ChangeShip, _receiveChangeShipError);
        //2007
        NetManager.RemoveListener(SToCEventCode.CreateTeam, _receiveCreateTeam);
        NetManager.RemoveErrorListener(SToCEventCode.CreateTeam, _receiveCreateTeamError);
        //2008
        NetManager.RemoveListener(SToCEventCode.JoinTeam, _receiveJoinTeam);
        NetManager.RemoveErrorListener(SToCEventCode.JoinTeam, _receiveJoinTeamError);
        //2009
        NetManager.RemoveListener(SToCEventCode.LeaveTeam, _receiveLeaveTeam);
        NetManager.RemoveErrorListener(SToCEventCode.LeaveTeam, _receiveLeaveTeamError);
        //2010
        NetManager.RemoveErrorListener(SToCEventCode.InviteJoinTeam, _receiveInviteJoinTeamError);
        //2011
        NetManager.RemoveListener(SToCEventCode.NotifyJoinTeam, _receiveNotifyJoinTeam);
        NetManager.RemoveErrorListener(SToCEventCode.NotifyJoinTeam, _receiveNotifyJoinTeamError);
        //2012
        NetManager.RemoveListener(SToCEventCode.KickTeamMember, _receiveKickTeamMember);
        NetManager.RemoveErrorListener(SToCEventCode.KickTeamMember, _receiveKickTeamMemberError);
        //2013
        NetManager.RemoveListener(SToCEventCode.TeamMemberChangeStatus, _receiveTeamMemberChangeStatus);
        NetManager.RemoveErrorListener(SToCEventCode.TeamMemberChangeStatus, _receiveTeamMemberChangeStatusError);
        //2040
        NetManager.RemoveListener(SToCEventCode.NotifyPlayerApplyJoinTeam, _receiveNotifyPlayerApplyJoinTeam);
        NetManager.RemoveErrorListener(SToCEventCode.NotifyPlayerApplyJoinTeam, _receiveNotifyPlayerApplyJoinTeamError);
        //2041
        NetManager.RemoveListener(SToCEventCode.HandlePlayerJoinTeam, _receiveHandlePlayerJoinTeam);
        NetManager.RemoveErrorListener(SToCEventCode.HandlePlayerJoinTeam, _receiveHandlePlayerJoinTeamError);
        //2042
        NetManager.RemoveListener(SToCEventCode.GatherAllTeamMember, _receiveGatherAllTeamMember);
        NetManager.RemoveErrorListener(SToCEventCode.GatherAllTeamMember, _receiveGatherAllTeamMemberError);
        //2043
        NetManager.RemoveListener(SToCEventCode.NotifyMemberInfoChg, _receiveNotifyMemberInfoChg);
        NetManager.RemoveErrorListener(SToCEventCode.NotifyMemberInfoChg, _receiveNotifyMemberInfoChgError);
        //2044
        NetManager.RemoveListener(SToCEventCode.GetTeamList, _receiveGetTeamList);
        NetManager.RemoveErrorListener(SToCEventCode.GetTeamList, _receiveGetTeamListError);
        //2045
        NetManager.RemoveListener(SToCEventCode.NotifyCancelBattle, _receiveNotifyCancelBattle);
        NetManager.RemoveErrorListener(SToCEventCode.NotifyCancelBattle, _receiveNotifyCancelBattleError);
        //2046
        NetManager.RemoveListener(SToCEventCode.ChangeBattle, _receiveChangeBattle);
        NetManager.RemoveErrorListener(SToCEventCode.ChangeBattle, _receiveChangeBattleError);

        //2015
        NetManager.RemoveListener(SToCEventCode.PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        NetManager.RemoveErrorListener(SToCEventCode.PlayerWarsInfoChg, _receivePlayerWarsInfoChgError);
        //2016
        NetManager.RemoveListener(SToCEventCode.GetMailsCount, _receiveMailsCount);
        NetManager.RemoveErrorListener(SToCEventCode.GetMailsCount, _receiveMailsCountError);
        //2017
        NetManager.RemoveListener(SToCEventCode.GetPlayerMails, _receivePlayerMails);
        NetManager.RemoveErrorListener(SToCEventCode.GetPlayerMails, _receivePlayerMailsError);
        //2018
        NetManager.RemoveListener(SToCEventCode.DelMail, _receiveDelMail);
        NetManager.RemoveErrorListener(SToCEventCode.DelMail, _receiveDelMailError);
        //2020
        NetManager.RemoveListener(SToCEventCode.NotifyNewMail, _receiveNotifyNewMail);
        NetManager.RemoveErrorListener(SToCEventCode.NotifyNewMail, _receiveNotifyNewMailError);
        //2021
        NetManager.RemoveListener(SToCEventCode.GetMailAward, _receiveGetMailAward);
        NetManager.RemoveErrorListener(SToCEventCode.GetMailAward, _receiveGetMailAwardError);
        //2022
        NetManager.RemoveListener(SToCEventCode.UnlockScreen, _receiveUnlockScreen);
        NetManager.RemoveListener(SToCEventCode.UnlockScreen, _receiveUnlockScreenError);

        //2200
        NetManager.RemoveListener(SToCEventCode.GetPlayerTechInfo, _receivePlayerTechInfo);
        NetManager.RemoveErrorListener(SToCEventCode.GetPlayerTechInfo, _receivePlayerTechInfoError);
        //2201
        NetManager.RemoveListener(SToCEventCode.UnlockShip, _receiveUnlockShip);
        NetManager.RemoveErrorListener(SToCEventCode.UnlockShip, _receiveUnlockShipError);
        //2202
        NetManager.RemoveListener(SToCEventCode.UnlockParts, _receiveUnlockParts);
        NetManager.RemoveErrorListener(SToCEventCode.UnlockParts, _receiveUnlockPartsError);
        //2203
        NetManager.RemoveListener(SToCEventCode.ExchangeExp, _receiveExchangeExp);
        NetManager.RemoveErrorListener(SToCEventCode.ExchangeExp, _receiveExchangeExpError);

        //2301
        NetManager.RemoveListener(SToCEventCode.GetPlayerShipDetail, _receivePlayerShipDetail);
        NetManager.RemoveErrorListener(SToCEventCode.GetPlayerShipDetail, _receivePlayerShipDetailError);
        //2302
        NetManager.RemoveListener(SToCEventCode.GetOfficerInfo, _receiveOfficerInfo);
        NetManager.RemoveErrorListener(SToCEventCode.GetOfficerInfo, _receiveOfficerInfoError);
        //2303
        NetManager.RemoveListener(SToCEventCode.BuyNewShip, _receiveBuyNewShip);
        NetManager.RemoveErrorListener(SToCEventCode.BuyNewShip, _receiveBuyNewShipError);
        //2304
        NetManager.RemoveListener(SToCEventCode.ModifyArmor, _receiveModifyArmor);
        NetManager.RemoveErrorListener(SToCEventCode.ModifyArmor, _receiveModifyArmorError);
        //2308
        NetManager.RemoveListener(SToCEventCode.SellShip, _receiveSellShipSuccess);
        NetManager.RemoveErrorListener(SToCEventCode.SellShip, _receiveSellShipError);
        //2309
        NetManager.RemoveListener(SToCEventCode.ModifyOfficer, _receiveModifyOfficer);
        NetManager.RemoveErrorListener(SToCEventCode.ModifyOfficer, _receiveModifyOfficerError);
        //2310
        NetManager.RemoveListener(SToCEventCode.TransRank, _receiveTransRank);
        NetManager.RemoveErrorListener(SToCEventCode.TransRank, _receiveTransRankError);
        //2311
        NetManager.RemoveListener(SToCEventCode.RefreshShipStatusInfo, _receiveRefreshShipStatusInfo);
        NetManager.RemoveErrorListener(SToCEventCode.RefreshShipStatusInfo, _receiveRefreshShipStatusInfoError);
        NetManager.RemoveListener(SToCEventCode.UpOfficer, _receiveUpOfficer);
        NetManager.RemoveErrorListener(SToCEventCode.UpOfficer, _receiveUpOfficerError);
        NetManager.RemoveListener(SToCEventCode.ModifyPlane, _receiveModifyPlane);
        NetManager.RemoveErrorListener(SToCEventCode.ModifyPlane, _receiveModifyPlaneError);

        //2400
        NetManager.RemoveListener(SToCEventCode.EnterBattle, _receiveEnterBattle);
        NetManager.RemoveErrorListener(SToCEventCode.EnterBattle, _receiveEnterBattleError);
        //2401
        NetManager.RemoveListener(SToCEventCode.StartBattle, _receiveStartBattle);
        NetManager.RemoveErrorListener(SToCEventCode.StartBattle, _receiveStartBattleError);
        //2402
        NetManager.RemoveListener(SToCEventCode.LeaveBattle, _receiveLeaveBattle);
        NetManager.RemoveErrorListener(SToCEventCode.LeaveBattle, _receiveLeaveBattleError);
        //2415
        NetManager.RemoveListener(SToCEventCode.ChangeAmmoSet, _receiveChangeAmmoSet);
        NetManager.RemoveErrorListener(SToCEventCode.ChangeAmmoSet, _receiveChangeAmmoSetError);
        //2431
        NetManager.RemoveListener(SToCEventCode.BattleDeploy, _receiveBattleDeploy);
        NetManager.RemoveErrorListener(SToCEventCode.BattleDeploy, _receiveBattleDeployError);
        //2432
        NetManager.RemoveListener(SToCEventCode.OperatePoint, _receiveOperatePoint);
        NetManager.RemoveErrorListener(SToCEventCode.OperatePoint, _receiveOperatePointError);
        //2433
        NetManager.RemoveListener(SToCEventCode.ReplenishmentStatus, _receiveReplenishmentStatus);
        NetManager.RemoveErrorListener(SToCEventCode.ReplenishmentStatus, _receiveReplenishmentStatusError);
        //2434
        NetManager.RemoveListener(SToCEventCode.Replenishment, _receiveReplenishment);
        NetManager.RemoveErrorListener(SToCEventCode.Replenishment, _receiveReplenishmentError);
        //2435
        NetManager.RemoveErrorListener(SToCEventCode.PlanePrepare, _receivePlanePrepareError);
        //2417
        NetManager.RemoveListener(SToCEventCode.RefreshRemainTime, _receiveRefreshRemainTime);
        NetManager.RemoveErrorListener(SToCEventCode.RefreshRemainTime, _receiveRefreshRemainTimeError);
        //2418
        NetManager.RemoveListener(SToCEventCode.RefreshTeamScore, _receiveRefreshTeamScore);
        NetManager.RemoveErrorListener(SToCEventCode.RefreshTeamScore, _receiveRefreshTeamScoreError);
        //2422
        NetManager.RemoveListener(SToCEventCode.CPInfoUpdate, _receiveCPInfoUpdate);
        NetManager.RemoveErrorListener(SToCEventCode.CPInfoUpdate, _receiveCPInfoUpdateError);
        //2423
        NetManager.RemoveListener(SToCEventCode.HalfSettle, _receiveHalfSettle);
        NetManager.RemoveErrorListener(SToCEventCode.HalfSettle, _receiveHalfSettleError);
        //2424
        NetManager.RemoveListener(SToCEventCode.SweepMission, _receiveSweepMission);
        NetManager.RemoveErrorListener(SToCEventCode.SweepMission, _receiveSweepMissionError);
        //2500
        NetManager.RemoveListener(SToCEventCode.GetPlayerInventory, _receivePlayerInventory);
        NetManager.RemoveErrorListener(SToCEventCode.GetPlayerInventory, _receivePlayerInventoryError);
        //2501
        NetManager.RemoveListener(SToCEventCode.BuyProduct, _receiveBuyProduct);
        NetManager.RemoveErrorListener(SToCEventCode.BuyProduct, _receiveBuyProductError);
        //2503
        NetManager.RemoveListener(SToCEventCode.UpdateGoods, _receiveUpdateGoods);
        NetManager.RemoveErrorListener(SToCEventCode.UpdateGoods, _receiveUpdateGoodsError);
        //2504
        NetManager.RemoveListener(SToCEventCode.GetProductBuyData, _receiveGetProductBuyData);
        NetManager.RemoveErrorListener(SToCEventCode.GetProductBuyData, _receiveGetProductBuyDataError);
        //2505
        NetManager.RemoveListener(SToCEventCode.UpdateProductBuyData, _receiveUpdateProductBuyData);
        NetManager.RemoveErrorListener(SToCEventCode.UpdateProductBuyData, _receiveUpdateProductBuyDataError);
        //2506
        NetManager.RemoveListener(SToCEventCode.ArrangeInventory, _receiveArrangeInventory);
        NetManager.RemoveErrorListener(SToCEventCode.ArrangeInventory, _receiveUpdateArrangeInventoryError);
        //2507
        NetManager.RemoveListener(SToCEventCode.NotifyShowGetGoods, _receiveNotifyShowGetGoods);
        NetManager.RemoveErrorListener(SToCEventCode.NotifyShowGetGoods, _receiveNotifyShowGetGoodsError);
        //2508
        NetManager.RemoveListener(SToCEventCode.GetPlayerDrawInfo, _receiveGetPlayerDrawInfo);
        NetManager.RemoveErrorListener(SToCEventCode.GetPlayerDrawInfo, _receiveGetPlayerDrawInfoError);
        //2509
        NetManager.RemoveListener(SToCEventCode.Draw, _receiveDraw);
        NetManager.RemoveErrorListener(SToCEventCode.Draw, _receiveDrawError);
        //2510
        NetManager.RemoveListener(SToCEventCode.NotifyUpdateDrawInfo, _receiveNotifyUpdateDrawInfo);
        NetManager.RemoveErrorListener(SToCEventCode.NotifyUpdateDrawInfo, _receiveNotifyUpdateDrawInfoError);

        //2600
        NetManager.RemoveListener(SToCEventCode.GetActAwardSuccess, _receiveGetActAwardSuccess);
        NetManager.RemoveErrorListener(SToCEventCode.GetActAwardSuccess, _receiveGetActAwardError);
        //2601
        NetManager.RemoveListener(SToCEventCode.GetPlayerActInfo, _receiveGetPlayerActInfo);
        //2602
        NetManager.RemoveListener(SToCEventCode.NotifyPlayerActInfoChg, _receiveGetPlayerActInfoChg);
        // The signal-lost and signal-recover callbacks are taken off here with the activity
        // listeners, so the connection state no longer reaches this object after teardown.
        NetManager.RemoveSignalLostCallback(_onSignalLost);
        NetManager.RemoveSignalRecoverCallback(_onSignalRecover);

        //Achievement
        //2700
        NetManager.RemoveListener(SToCEventCode.GetAchieveList, _receiveAchieveList); //获取成就列表
        NetManager.RemoveErrorListener(SToCEventCode.GetAchieveList, _receiveAchieveListError);
        //2702
        NetManager.RemoveListener(SToCEventCode.NotifyAchieveUpdateList, _receiveAchieveUpdateList);
        NetManager.RemoveErrorListener(SToCEventCode.NotifyAchieveUpdateList, _receiveAchieveUpdateListError);

        //chat
        NetManager.RemoveListener(SToCEventCode.NotifyChatInfo, _receiveChatInfo);//接收公共聊天消息
        NetManager.RemoveErrorListener(SToCEventCode.NotifyChatInfo, _receiveChatInfoError);
        NetManager.RemoveListener(SToCEventCode.NotifyChatBanStateInfo, _receiveChatBanStateInfo);//接收禁言信息
        NetManager.RemoveErrorListener(SToCEventCode.NotifyChatBanStateInfo, _receiveChatBanStateInfoError);
        NetManager.RemoveListener(SToCEventCode.NotifyAdminCmd, _receiveAdminCmdInfo); //通知GM指令变更信息
        NetManager.RemoveErrorListener(SToCEventCode.NotifyAdminCmd, _receiveAdminCmdInfoError);
        // Removing with -= on a C# delegate that does not hold this handler leaves it unchanged,
        // so this line works whether or not the subscription exists.
        EventClass.OnMenuChatSwitchChange -= OnMenuChatSwitchChange;
        EventClass.OnBattleChatSwitchChange -= OnBattleChatSwitchChange;

        //消息提醒
        NetManager.RemoveListener(SToCEventCode.NotifyMinimapCommandInfo, _receiveMinimapCommandInfo);
        NetManager.RemoveErrorListener(SToCEventCode.NotifyMinimapCommandInfo, _receiveMinimapCommandInfoError);

        // TimeSystem is a MonoSingleton and may already be gone during shutdown. The check skips
        // removing the next-day callback in that case instead of dereferencing null.
        if (MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveNextDayCallback(_nextDayCallback);
        }
    }

    /// <summary>
    /// Runs RemoveEvent first so no handler fires during cleanup, then cancels up to three alarm
    /// clocks. Each clock id is non-negative only while a clock is pending. Resetting it to -1
    /// after removal means a second Destroy call skips that clock.
    /// </summary>
    public void Destroy()
    {
        RemoveEvent();

        // 清掉购买体力倒计时
        if (m_BuyPropClockId >= 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            // Runs only when a clock id is stored and TimeSystem still exists. A value of -1 means
            // no buy countdown was ever set or it was already cleared.
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(m_BuyPropClockId);
            m_BuyPropClockId = -1;
        }

        // The same id-then-reset pattern as the buy countdown, here for the activity clock.
        if (_clockIDForAct >= 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockIDForAct);
            _clockIDForAct = -1;
        }

        //清掉禁言倒计时
        if (_clockIDForChatBan >= 0 && MonoSingleton<TimeSystem>.Instance != null)
        {
            // Cancels the chat-ban countdown and marks it as not pending.
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockIDForChatBan);
            _clockIDForChatBan = -1;
        }
    }

    //判断消息返回信息
    private bool IsSessionDataNull<T>(SessionData data)
    {
        // Returns true when either the SessionData or its payload of type T is null, and logs the
        // cmd, or "null" when sd itself is missing. Callers return at once on true. A call such as
        // IsSessionDataNull<Ans_Login>(sd) therefore guarantees that a later
        // sd.getData<Ans_Login>() in the same handler is non-null.
        if (data == null || data.getData<T>() == null)
        {
            DebugHandler.LogError("错误:服务器下发的cmd = " + (data != null ? data.cmd.ToString() : "null") + "项返回数据为空");
            return true;
        }
        return false;
    }

    private void _receiveRegister(SessionData sd)
    {

    }

    //登录
    private void _receiveLogin(SessionData sd)
    {
        // Handles the login reply in a fixed order: UI dispatch, heartbeat, time sync, one-time
        // data requests, chat switches, product buy data, then copying the login fields, clearing
        // the team, and the scene choice.
        DebugHandler.Log("1001 ServerEventMgr._receiveLogin");
        if (this.IsSessionDataNull<Ans_Login>(sd))
            return;

        // Moves the MessageBox on for the Login type before UI listeners receive the event.
        MessageBox.GotoNext(MessageBoxType.Login);

        //UI登录消息接受分发
        EventClass.TriggerEvent(SToCEventCode.Login, sd);

        //服务器心跳包发送
        NetManager.HeartBeatStart();

        //请求一次时间同步
        MonoSingleton<TimeSystem>.Instance.FirstRequestServerTime();
        // isGotDataFromServer is set true in _receivePlayerWarsInfo. After the first reply has
        // arrived, a later login skips these six requests and keeps the data already loaded.
        if (!Wars_Values.p_data.isGotDataFromServer)
        {
            _requestPlayerInfo();//请求玩家数据
            _requestNationInfo();//请求国家信息
            _requestPlayerInventory();
            _requestTechInfo();//请求科技信息
            _requestGetPlayerDrawInfo();//请求获取抽奖信息
            RequestChatBanInfo();		//请求获取禁言和发言限制的信息
        }

        //Menu Chat
        int chatSwitch = 1;
        // The menu chat switch defaults to 1. When the key is missing, 1 is written and saved, so
        // the next login reads the stored value and any change a listener saved is kept.
        if (PlayerPrefs.HasKey("NFLMenuChat"))
        {
            chatSwitch = PlayerPrefs.GetInt("NFLMenuChat");
        }
        else
        {
            PlayerPrefs.SetInt("NFLMenuChat", chatSwitch);
            PlayerPrefs.Save();
        }

        // The delegate is checked first because invoking a null delegate throws. Listeners get the
        // resolved switch value, 1 or the saved one.
        if (EventClass.OnMenuChatSwitchChange != null)
            EventClass.OnMenuChatSwitchChange(chatSwitch);


        //Battle Chat
        int chatSwitch2 = 1;
        // The same default-and-persist logic as the menu switch, for the battle chat setting.
        if (PlayerPrefs.HasKey("NFLBattleChat"))
        {
            chatSwitch2 = PlayerPrefs.GetInt("NFLBattleChat");
        }
        else
        {
            PlayerPrefs.SetInt("NFLBattleChat", chatSwitch2);
            PlayerPrefs.Save();
        }

        if (EventClass.OnBattleChatSwitchChange != null)
            EventClass.OnBattleChatSwitchChange(chatSwitch2);

        // Unlike the requests above, product buy data is requested on every login, including
        // re-logins after the data is loaded.
        Req_GetProductBuyData req_rank_pb_data = new Req_GetProductBuyData();

        NetManager.Send(req_rank_pb_data, CToSEventCode.GetProductBuyData);

        // This payload is non-null because the IsSessionDataNull<Ans_Login> check above returned
        // false.
        Ans_Login ans_login = sd.getData<Ans_Login>();

        Wars_Values.p_data.playerName = ans_login.playerName;
        Wars_Values.p_data.progress = ans_login.progress;
        Wars_Values.p_data.timeOffset = ans_login.timeOffset;

        DebugHandler.Log("PlayerProgress:" + ans_login.progress);
        // Drops any team held from before this login, so team state is rebuilt only from later
        // team replies.
        ClearTeamInfo();

        DoSomethingAfterLogin(ans_login);
        // The scene changes only when the reply says the player is not in a battle. For a nonzero
        // isBattling, no scene is loaded here. When tutorials are enabled, a player at progress 0
        // goes to Tutorial, while one at progress 3 goes to Menu with an analytics progress event.
        if (ans_login.isBattling == 0)
        {
            if (GameSetting.ins.IsNeedTutorial && Wars_Values.p_data.progress <= 0)
            {
                ChangeScenePanel.GoTo("Tutorial");
            }
            else
            {
                GameAnalysticsHandler._ins.SetEventGameProgress(GameAnalysticsHandler.GameProgressEnum.GotoMenuScene);
                ChangeScenePanel.GoTo("Menu");
            }
        }
    }

    /// <summary>
    /// Acts only when not battling. If the PvP wait countdown was showing, it hides the countdown
    /// panel and turns off the main menu's waiting mode. isWaitIng copies the flag before it is
    /// cleared, so the UI cleanup still runs after the flag becomes false.
    /// </summary>
    private void DoSomethingAfterLogin(Ans_Login loginedData)
    {
        if (loginedData.isBattling == 0)
        {
            bool isWaitIng = Wars_Values.p_data.IsShowingPvpWaitTime;

            if (Wars_Values.p_data.IsShowingPvpWaitTime)
            {
                Wars_Values.p_data.IsShowingPvpWaitTime = false;
            }
            if (isWaitIng && UIManager.ins != null)
            {
                //等待闪烁pvp倒计时消息，清除掉

                CountDownTimePanel cdtp = UIManager.ins.GetCompByName<CountDownTimePanel>("CountDownTimePanel");

                // The panel is cancelled and hidden only if it exists and is active. A missing or
                // already hidden panel is left alone.
                if (cdtp != null && cdtp.gameObject.activeSelf)
                {
                    UIManager.ins.GetCompByName<CountDownTimePanel>("CountDownTimePanel").CanelInvokeUpdateShow();
                    UIManager.ins.SetUIVisible<CountDownTimePanel>("CountDownTimePanel", false);
                }

                //开始pvp面板，修改状态
                MainMenuPanel mm = UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel");

                // A null check, because MainMenuPanel may not be loaded in the current UI.
                if (mm != null)
                {
                    UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").EnableWaitingBattleMode(false);
                }
            }
        }
    }

    /// <summary>
    /// Empties the member list when it has entries, then drops the team object. A null teamInfo is
    /// left as it is.
    /// </summary>
    private void ClearTeamInfo()
    {
        if (Wars_Values.p_data.teamInfo != null)
        {
            if (Wars_Values.p_data.teamInfo.members != null && Wars_Values.p_data.teamInfo.members.Count > 0)
            {
                Wars_Values.p_data.teamInfo.members.Clear();
            }
            Wars_Values.p_data.teamInfo = null;
        }
    }

    /// <summary>
    /// Checks the recommended-server reply, advances the Login message box, and passes the data to
    /// UI listeners without storing any of it.
    /// </summary>
    private void _receiveRecommendServer(SessionData sd)
    {
        DebugHandler.Log("1007 ServerEventMgr._receiveRecommendServer");
        if (this.IsSessionDataNull<Ans_RecommendServer>(sd))
            return;

        MessageBox.GotoNext(MessageBoxType.Login);

        //UI登录消息接受分发
        EventClass.TriggerEvent(SToCEventCode.RecommendServer, sd);
    }

    //获取玩家信息
    private void _receivePlayerWarsInfo(SessionData sd)
    {
        // Uses the non-generic getData with an as-cast, so a payload of another type also gives
        // null and ends the handler with a log.
        Ans_GetPlayerWarsInfo sdata = sd.getData(typeof(Ans_GetPlayerWarsInfo)) as Ans_GetPlayerWarsInfo;
        if (sdata == null)
        {
            DebugHandler.LogError("_receivePlayerWarsInfo Failed!! the data is null");
            return;
        }

        // Marks the initial data as loaded. _receiveLogin reads this flag to skip the start-up
        // requests on later logins.
        Wars_Values.p_data.isGotDataFromServer = true;

        Wars_Values.p_data.p_moneyN = sdata.normalMoney;
        Wars_Values.p_data.p_moneyG = sdata.goldMoney;
        // Owned docks are capped at 100. A server value of 120 is stored as 100, while 40 stays
        // 40.
        Wars_Values.p_data.p_dockOwned = Mathf.Min(100, sdata.activeDocks);
        Wars_Values.p_data.p_Medal = sdata.medal;

        Wars_Values.p_data.progress = sdata.progress;
        DebugHandler.Log("MainMenuPanel._receivePlayerWarsInfo->progress:" + Wars_Values.p_data.progress);

        Wars_Values.p_data.p_level = sdata.level;
        Wars_Values.p_data.p_exp = sdata.exp;
        Wars_Values.p_data.p_fuel = sdata.fuel;
        Wars_Values.p_data.p_lastRecoverFuelTime = sdata.lastRecoverFuelTime;
        Wars_Values.p_data.win = sdata.win;
        Wars_Values.p_data.loss = sdata.loss;
        // The server's draw count, named equal, is stored in the duce field.
        Wars_Values.p_data.duce = sdata.equal;
        Wars_Values.p_data.shipSunk = sdata.shipSunk;
        Wars_Values.p_data.beSunked = sdata.beSunked;
        Wars_Values.p_data.lastWinTime = sdata.lastWinTime;
        Wars_Values.p_data.createTime = sdata.createTime;
        Wars_Values.p_data.p_speaker = sdata.speaker;
        // The list is cleared before AddRange so it mirrors the server's completed missions
        // instead of adding duplicates on each refresh.
        Wars_Values.p_data.CompletedMissionList.Clear();
        Wars_Values.p_data.CompletedMissionList.AddRange(sdata.completedMissionIDs);
        Wars_Values.p_data.p_goldExp = sdata.rexp;
        SDKHandler.ins.SendUCExtraData();
        Wars_Values.p_data.VipTime = sdata.premium;

        // Fired after every field is written, so listeners read the updated player values.
        EventClass.TriggerEvent(SToCEventCode.GetPlayerWarsInfo, sd);

    }

    //玩家国家信息
    private void _receivePlayerNationInfo(SessionData sd)
    {
        DebugHandler.Log("2002 ServerEventMgr._receivePlayerNationInfo");
        // A null payload makes this handler return without a log. Unlike most handlers, it does
        // not use IsSessionDataNull.
        Ans_GetPlayerNationInfo sdata = sd.getData<Ans_GetPlayerNationInfo>();

        if (sdata == null)
            return;

        // Each entry is looked up in p_nationData by its nationID, so every nationID the server
        // sends must already be a valid index there. The level and experience of that nation are
        // overwritten.
        for (int i = 0; i < sdata.nationInfos.Count; i++)
        {
            Wars_Values.p_data.p_nationData[sdata.nationInfos[i].nationID].nationREXP = sdata.nationInfos[i].exp;
            Wars_Values.p_data.p_nationData[sdata.nationInfos[i].nationID].nationLevel = sdata.nationInfos[i].level;
        }

        EventClass.TriggerEvent(SToCEventCode.GetPlayerNationInfo, sd);
    }

    //玩家组队信息返回
    private void _receivePlayerTeamInfo(SessionData sd)
    {
        DebugHandler.Log("2005 ServerEventMgr._receivePlayerTeamInfo");
        if (this.IsSessionDataNull<Ans_GetPlayerTeamInfo>(sd))
            return;


        // The old team is dropped, then replaced with a DeepClone of the payload's team rather
        // than the payload's own reference. Later member Add and RemoveAt calls work on this
        // stored object.
        Wars_Values.p_data.teamInfo = null;

        Wars_Values.p_data.teamInfo = Singleton<CommonFunc>.Instance.DeepClone<TeamInfo>(sd.getData<Ans_GetPlayerTeamInfo>().teamInfo);

        // Ship listeners are notified before team listeners, and both run before the generic
        // TriggerEvent dispatch. Each delegate is null-checked because it may have no subscribers.
        if (EventClass.OnTeamShipChanged != null)
            EventClass.OnTeamShipChanged();
        if (EventClass.OnTeamChanged != null)
            EventClass.OnTeamChanged();

        EventClass.TriggerEvent(SToCEventCode.GetPlayerTeamInfo, sd);
    }

    //切换舰船的通知
    private void _receiveChangeShip(SessionData sd)
    {
        // Reads nothing from the payload. It only tells ship listeners to refresh.
        DebugHandler.Log("2006 ServerEventMgr._receiveChangeShip");
        if (EventClass.OnTeamShipChanged != null)
            EventClass.OnTeamShipChanged();
    }
    //组建队伍
    private void _receiveCreateTeam(SessionData sd)
    {
        // Builds a new team from the reply in the same way as _receivePlayerTeamInfo, replacing
        // any team held before.
        DebugHandler.Log("2007 ServerEventMgr._receiveCreateTeam");
        if (this.IsSessionDataNull<Ans_CreateTeam>(sd))
            return;

        Wars_Values.p_data.teamInfo = null;

        Wars_Values.p_data.teamInfo = Singleton<CommonFunc>.Instance.DeepClone<TeamInfo>(sd.getData<Ans_CreateTeam>().teamInfo);

        if (EventClass.OnTeamShipChanged != null)
            EventClass.OnTeamShipChanged();
        if (EventClass.OnTeamChanged != null)
            EventClass.OnTeamChanged();

        EventClass.TriggerEvent(SToCEventCode.CreateTeam, sd);
    }

    //加入队伍
    private void _receiveJoinTeam(SessionData sd)
    {
        DebugHandler.Log("2008 ServerEventMgr._receiveJoinTeam");
        if (this.IsSessionDataNull<Ans_JoinTeam>(sd))
            return;

        // The new member is cloned from the reply, announced with its name and message text 10034,
        // and appended to the members of the current team. This expects teamInfo to be non-null,
        // set earlier by a create or team-info reply.
        TeamMemberInfo mem_info = Singleton<CommonFunc>.Instance.DeepClone<TeamMemberInfo>(sd.getData<Ans_JoinTeam>().teamMemberInfo);
        string msg = mem_info.playerName + Wars_Values.stringsDic[10034];
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(msg);


        Wars_Values.p_data.teamInfo.members.Add(mem_info);

        if (EventClass.OnTeamShipChanged != null)
            EventClass.OnTeamShipChanged();
        if (EventClass.OnTeamChanged != null)
            EventClass.OnTeamChanged();

        EventClass.TriggerEvent(SToCEventCode.JoinTeam, sd);
    }

    //离开队伍
    private void _receiveLeaveTeam(SessionData sd)
    {
        DebugHandler.Log("2009 ServerEventMgr._receiveLeaveTeam");
        if (this.IsSessionDataNull<Ans_LeaveTeam>(sd))
            return;

        // option 1 disbands the team: it shows message 10018 and drops the whole team. option 0
        // removes one member, found by memberID. For any other option value, the team is left
        // unchanged but the notifications below still fire.
        Ans_LeaveTeam leave_team = sd.getData<Ans_LeaveTeam>();
        if (leave_team.option == 1) //解散
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10018);

            Wars_Values.p_data.teamInfo.members.Clear();
            Wars_Values.p_data.teamInfo = null;
        }
        else if (leave_team.option == 0) //离开
        {
            for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; ++i)
            {
                if (Wars_Values.p_data.teamInfo.members[i].memberID == leave_team.leaveMemberID)
                {
                    // When the departing member is the local player, found by comparing playerID
                    // with p_data.id, the whole team is dropped instead of one entry. If the
                    // battle start panel is open, it is swapped for the main menu.
                    if (Wars_Values.p_data.teamInfo.members[i].playerID == Wars_Values.p_data.id)
                    {
                        Wars_Values.p_data.teamInfo.members.Clear();
                        Wars_Values.p_data.teamInfo = null;

                        //如果BattleStartPanel显示，则隐藏BattleStartPanel并显示MainMenuPanel
                        if (UIManager.ins.GetCompByName<BattleStartPanel>("BattleStartPanel").gameObject.activeSelf)
                        {
                            UIManager.ins.GetCompByName<BattleStartPanel>("BattleStartPanel").SetVisible(false);
                            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetVisible(true);
                        }
                    }
                    else
                    {
                        // For another player, the handler shows the name with message text 10038
                        // and removes that entry.
                        string str = Wars_Values.p_data.teamInfo.members[i].playerName + Wars_Values.stringsDic[10038];
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(str);
                        Wars_Values.p_data.teamInfo.members.RemoveAt(i);
                    }
                    // The loop stops at the first match. RemoveAt shifts later indices, and after
                    // the team is nulled, members can no longer be read.
                    break;
                }
            }
        }

        // Only the ship-change delegate fires after a leave. OnTeamChanged is not invoked here,
        // unlike in the create and join handlers.
        if (EventClass.OnTeamShipChanged != null)
            EventClass.OnTeamShipChanged();

        EventClass.TriggerEvent(SToCEventCode.LeaveTeam, sd);
    }
}
