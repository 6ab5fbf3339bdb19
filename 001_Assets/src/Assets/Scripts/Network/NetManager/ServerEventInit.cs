// ServerEventMgr的注册(与RemoveEvent对应)、登录后的数据请求、断线处理和缺少的错误处理
using UnityEngine;
using MsgClass;

public partial class ServerEventMgr : Singleton<ServerEventMgr>
{
    private const int MaxChatInfoNum = 50;
    private const int GetAwardStopMsg = 2121;
    private const int NameIsEmptyMsg = 2130;
    private const int IllegalNameMsg = 2158;

    public System.Action<Ans_Chat> updateChatChannel;

    private BattleModeSelectPanel.BattleMapInfo m_MapInfo = new BattleModeSelectPanel.BattleMapInfo();
    private int m_NotifyJoinTeamId;
    private int m_BuyPropClockId = -1;
    private int _clockIDForAct = -1;
    private int _clockIDForChatBan = -1;
    private string[] msgParams;

    /// <summary>
    /// Wires this manager to the network layer and must run before server replies arrive. For each
    /// handled SToCEventCode it registers a success handler with AddListener and, for most codes,
    /// an error handler with AddErrorListener. A few codes get only one side: Wreck, BattleOver,
    /// GetPlayerActInfo and NotifyPlayerActInfoChg have no error handler, and InviteJoinTeam and
    /// PlanePrepare have no success handler. It also hooks signal loss and recovery, several
    /// EventClass events and the daily rollover from TimeSystem.
    /// </summary>
    public void Init()
    {
        //1000
        NetManager.AddListener(SToCEventCode.Register, _receiveRegister);
        // Each AddErrorListener call pairs a code with an *Error handler. The handlers defined in
        // this file all log, give ShowErrorMsgBox the first chance at the SessionData, and
        // otherwise rebroadcast it through EventClass.TriggerErrorEvent.
        NetManager.AddErrorListener(SToCEventCode.Register, _receiveRegisterError);
        //1001
        NetManager.AddListener(SToCEventCode.Login, _receiveLogin);
        // Login errors go to _receiveLoginError; SendLogin below builds the matching request and
        // sends it with CToSEventCode.Login.
        NetManager.AddErrorListener(SToCEventCode.Login, _receiveLoginError);
        //1007
        NetManager.AddListener(SToCEventCode.RecommendServer, _receiveRecommendServer);
        NetManager.AddErrorListener(SToCEventCode.RecommendServer, _receiveRecommendServerError);

        //2001
        NetManager.AddListener(SToCEventCode.GetPlayerWarsInfo, _receivePlayerWarsInfo);
        NetManager.AddErrorListener(SToCEventCode.GetPlayerWarsInfo, _receivePlayerWarsInfoError);
        //2002
        NetManager.AddListener(SToCEventCode.GetPlayerNationInfo, _receivePlayerNationInfo);
        NetManager.AddErrorListener(SToCEventCode.GetPlayerNationInfo, _receivePlayerNationInfoError);
        //2005
        NetManager.AddListener(SToCEventCode.GetPlayerTeamInfo, _receivePlayerTeamInfo);
        NetManager.AddErrorListener(SToCEventCode.GetPlayerTeamInfo, _receivePlayerTeamInfoError);
        //2006
        NetManager.AddListener(SToCEventCode.ChangeShip, _receiveChangeShip);
        NetManager.AddErrorListener(SToCEventCode.ChangeShip, _receiveChangeShipError);
        //2007
        NetManager.AddListener(SToCEventCode.CreateTeam, _receiveCreateTeam);
        NetManager.AddErrorListener(SToCEventCode.CreateTeam, _receiveCreateTeamError);
        //2008
        NetManager.AddListener(SToCEventCode.JoinTeam, _receiveJoinTeam);
        NetManager.AddErrorListener(SToCEventCode.JoinTeam, _receiveJoinTeamError);
        //2009
        NetManager.AddListener(SToCEventCode.LeaveTeam, _receiveLeaveTeam);
        NetManager.AddErrorListener(SToCEventCode.LeaveTeam, _receiveLeaveTeamError);
        //2010
        NetManager.AddErrorListener(SToCEventCode.InviteJoinTeam, _receiveInviteJoinTeamError);
        //2011
        NetManager.AddListener(SToCEventCode.NotifyJoinTeam, _receiveNotifyJoinTeam);
        NetManager.AddErrorListener(SToCEventCode.NotifyJoinTeam, _receiveNotifyJoinTeamError);
        //2012
        NetManager.AddListener(SToCEventCode.KickTeamMember, _receiveKickTeamMember);
        NetManager.AddErrorListener(SToCEventCode.KickTeamMember, _receiveKickTeamMemberError);
        //2013
        NetManager.AddListener(SToCEventCode.TeamMemberChangeStatus, _receiveTeamMemberChangeStatus);
        NetManager.AddErrorListener(SToCEventCode.TeamMemberChangeStatus, _receiveTeamMemberChangeStatusError);
        //2040
        NetManager.AddListener(SToCEventCode.NotifyPlayerApplyJoinTeam, _receiveNotifyPlayerApplyJoinTeam);
        NetManager.AddErrorListener(SToCEventCode.NotifyPlayerApplyJoinTeam, _receiveNotifyPlayerApplyJoinTeamError);
        //2041
        NetManager.AddListener(SToCEventCode.HandlePlayerJoinTeam, _receiveHandlePlayerJoinTeam);
        NetManager.AddErrorListener(SToCEventCode.HandlePlayerJoinTeam, _receiveHandlePlayerJoinTeamError);
        //2042
        NetManager.AddListener(SToCEventCode.GatherAllTeamMember, _receiveGatherAllTeamMember);
        NetManager.AddErrorListener(SToCEventCode.GatherAllTeamMember, _receiveGatherAllTeamMemberError);
        //2043
        NetManager.AddListener(SToCEventCode.NotifyMemberInfoChg, _receiveNotifyMemberInfoChg);
        NetManager.AddErrorListener(SToCEventCode.NotifyMemberInfoChg, _receiveNotifyMemberInfoChgError);
        //2044
        NetManager.AddListener(SToCEventCode.GetTeamList, _receiveGetTeamList);
        NetManager.AddErrorListener(SToCEventCode.GetTeamList, _receiveGetTeamListError);
        //2045
        NetManager.AddListener(SToCEventCode.NotifyCancelBattle, _receiveNotifyCancelBattle);
        NetManager.AddErrorListener(SToCEventCode.NotifyCancelBattle, _receiveNotifyCancelBattleError);
        //2046
        NetManager.AddListener(SToCEventCode.ChangeBattle, _receiveChangeBattle);
        NetManager.AddErrorListener(SToCEventCode.ChangeBattle, _receiveChangeBattleError);

        //2015
        NetManager.AddListener(SToCEventCode.PlayerWarsInfoChg, _receivePlayerWarsInfoChg);
        NetManager.AddErrorListener(SToCEventCode.PlayerWarsInfoChg, _receivePlayerWarsInfoChgError);
        //2016
        NetManager.AddListener(SToCEventCode.GetMailsCount, _receiveMailsCount);
        NetManager.AddErrorListener(SToCEventCode.GetMailsCount, _receiveMailsCountError);
        //2017
        NetManager.AddListener(SToCEventCode.GetPlayerMails, _receivePlayerMails);
        NetManager.AddErrorListener(SToCEventCode.GetPlayerMails, _receivePlayerMailsError);
        //2018
        NetManager.AddListener(SToCEventCode.DelMail, _receiveDelMail);
        NetManager.AddErrorListener(SToCEventCode.DelMail, _receiveDelMailError);
        //2020
        NetManager.AddListener(SToCEventCode.NotifyNewMail, _receiveNotifyNewMail);
        NetManager.AddErrorListener(SToCEventCode.NotifyNewMail, _receiveNotifyNewMailError);
        //2021
        NetManager.AddListener(SToCEventCode.GetMailAward, _receiveGetMailAward);
        NetManager.AddErrorListener(SToCEventCode.GetMailAward, _receiveGetMailAwardError);
        //2022
        NetManager.AddListener(SToCEventCode.UnlockScreen, _receiveUnlockScreen);
        NetManager.AddErrorListener(SToCEventCode.UnlockScreen, _receiveUnlockScreenError);

        //2200
        NetManager.AddListener(SToCEventCode.GetPlayerTechInfo, _receivePlayerTechInfo);
        NetManager.AddErrorListener(SToCEventCode.GetPlayerTechInfo, _receivePlayerTechInfoError);
        //2201
        NetManager.AddListener(SToCEventCode.UnlockShip, _receiveUnlockShip);
        NetManager.AddErrorListener(SToCEventCode.UnlockShip, _receiveUnlockShipError);
        //2202
        NetManager.AddListener(SToCEventCode.UnlockParts, _receiveUnlockParts);
        NetManager.AddErrorListener(SToCEventCode.UnlockParts, _receiveUnlockPartsError);
        //2203
        NetManager.AddListener(SToCEventCode.ExchangeExp, _receiveExchangeExp);
        NetManager.AddErrorListener(SToCEventCode.ExchangeExp, _receiveExchangeExpError);

        //2301
        NetManager.AddListener(SToCEventCode.GetPlayerShipDetail, _receivePlayerShipDetail);
        NetManager.AddErrorListener(SToCEventCode.GetPlayerShipDetail, _receivePlayerShipDetailError);
        //2302
        NetManager.AddListener(SToCEventCode.GetOfficerInfo, _receiveOfficerInfo);
        NetManager.AddErrorListener(SToCEventCode.GetOfficerInfo, _receiveOfficerInfoError);
        //2303
        NetManager.AddListener(SToCEventCode.BuyNewShip, _receiveBuyNewShip);
        NetManager.AddErrorListener(SToCEventCode.BuyNewShip, _receiveBuyNewShipError);
        //2304
        NetManager.AddListener(SToCEventCode.ModifyArmor, _receiveModifyArmor);
        NetManager.AddErrorListener(SToCEventCode.ModifyArmor, _receiveModifyArmorError);
        //2308
        NetManager.AddListener(SToCEventCode.SellShip, _receiveSellShipSuccess);
        NetManager.AddErrorListener(SToCEventCode.SellShip, _receiveSellShipError);
        //2309
        NetManager.AddListener(SToCEventCode.ModifyOfficer, _receiveModifyOfficer);
        NetManager.AddErrorListener(SToCEventCode.ModifyOfficer, _receiveModifyOfficerError);
        //2310
        NetManager.AddListener(SToCEventCode.TransRank, _receiveTransRank);
        NetManager.AddErrorListener(SToCEventCode.TransRank, _receiveTransRankError);
        //2311
        NetManager.AddListener(SToCEventCode.RefreshShipStatusInfo, _receiveRefreshShipStatusInfo);
        NetManager.AddErrorListener(SToCEventCode.RefreshShipStatusInfo, _receiveRefreshShipStatusInfoError);
        // UpOfficer and ModifyPlane are paired the same way as the numbered codes above them, each
        // with a success handler and an error handler.
        NetManager.AddListener(SToCEventCode.UpOfficer, _receiveUpOfficer);
        NetManager.AddErrorListener(SToCEventCode.UpOfficer, _receiveUpOfficerError);
        NetManager.AddListener(SToCEventCode.ModifyPlane, _receiveModifyPlane);
        NetManager.AddErrorListener(SToCEventCode.ModifyPlane, _receiveModifyPlaneError);

        //2400
        NetManager.AddListener(SToCEventCode.EnterBattle, _receiveEnterBattle);
        NetManager.AddErrorListener(SToCEventCode.EnterBattle, _receiveEnterBattleError);
        //2401
        NetManager.AddListener(SToCEventCode.StartBattle, _receiveStartBattle);
        NetManager.AddErrorListener(SToCEventCode.StartBattle, _receiveStartBattleError);
        //2402
        NetManager.AddListener(SToCEventCode.LeaveBattle, _receiveLeaveBattle);
        NetManager.AddErrorListener(SToCEventCode.LeaveBattle, _receiveLeaveBattleError);
        //2409
        NetManager.AddListener(SToCEventCode.Wreck, _receiveWreck);
        //2414
        NetManager.AddListener(SToCEventCode.BattleOver, ReceiveDataHandler.ReceiveBattleOver);
        //2415
        NetManager.AddListener(SToCEventCode.ChangeAmmoSet, _receiveChangeAmmoSet);
        NetManager.AddErrorListener(SToCEventCode.ChangeAmmoSet, _receiveChangeAmmoSetError);
        //2431
        NetManager.AddListener(SToCEventCode.BattleDeploy, _receiveBattleDeploy);
        NetManager.AddErrorListener(SToCEventCode.BattleDeploy, _receiveBattleDeployError);
        //2432
        NetManager.AddListener(SToCEventCode.OperatePoint, _receiveOperatePoint);
        NetManager.AddErrorListener(SToCEventCode.OperatePoint, _receiveOperatePointError);
        //2433
        NetManager.AddListener(SToCEventCode.ReplenishmentStatus, _receiveReplenishmentStatus);
        NetManager.AddErrorListener(SToCEventCode.ReplenishmentStatus, _receiveReplenishmentStatusError);
        //2434
        NetManager.AddListener(SToCEventCode.Replenishment, _receiveReplenishment);
        NetManager.AddErrorListener(SToCEventCode.Replenishment, _receiveReplenishmentError);
        //2435
        NetManager.AddErrorListener(SToCEventCode.PlanePrepare, _receivePlanePrepareError);
        //2417
        NetManager.AddListener(SToCEventCode.RefreshRemainTime, _receiveRefreshRemainTime);
        // Errors for codes 2417 through 2424 route to handlers in this file, and each one forwards
        // the same code it was registered with here.
        NetManager.AddErrorListener(SToCEventCode.RefreshRemainTime, _receiveRefreshRemainTimeError);
        //2418
        NetManager.AddListener(SToCEventCode.RefreshTeamScore, _receiveRefreshTeamScore);
        NetManager.AddErrorListener(SToCEventCode.RefreshTeamScore, _receiveRefreshTeamScoreError);
        //2422
        NetManager.AddListener(SToCEventCode.CPInfoUpdate, _receiveCPInfoUpdate);
        NetManager.AddErrorListener(SToCEventCode.CPInfoUpdate, _receiveCPInfoUpdateError);
        //2423
        NetManager.AddListener(SToCEventCode.HalfSettle, _receiveHalfSettle);
        NetManager.AddErrorListener(SToCEventCode.HalfSettle, _receiveHalfSettleError);
        //2424
        NetManager.AddListener(SToCEventCode.SweepMission, _receiveSweepMission);
        NetManager.AddErrorListener(SToCEventCode.SweepMission, _receiveSweepMissionError);
        //2500
        NetManager.AddListener(SToCEventCode.GetPlayerInventory, _receivePlayerInventory);
        // Inventory, shop and draw errors (2500 to 2510) also route to handlers below;
        // _requestPlayerInventory and _requestGetPlayerDrawInfo send the requests whose replies
        // arrive on these codes.
        NetManager.AddErrorListener(SToCEventCode.GetPlayerInventory, _receivePlayerInventoryError);
        //2501
        NetManager.AddListener(SToCEventCode.BuyProduct, _receiveBuyProduct);
        NetManager.AddErrorListener(SToCEventCode.BuyProduct, _receiveBuyProductError);
        //2503
        NetManager.AddListener(SToCEventCode.UpdateGoods, _receiveUpdateGoods);
        NetManager.AddErrorListener(SToCEventCode.UpdateGoods, _receiveUpdateGoodsError);
        //2504
        NetManager.AddListener(SToCEventCode.GetProductBuyData, _receiveGetProductBuyData);
        NetManager.AddErrorListener(SToCEventCode.GetProductBuyData, _receiveGetProductBuyDataError);
        //2505
        NetManager.AddListener(SToCEventCode.UpdateProductBuyData, _receiveUpdateProductBuyData);
        NetManager.AddErrorListener(SToCEventCode.UpdateProductBuyData, _receiveUpdateProductBuyDataError);
        //2506
        NetManager.AddListener(SToCEventCode.ArrangeInventory, _receiveArrangeInventory);
        // The error handler's name does not follow the code's name, but
        // _receiveUpdateArrangeInventoryError still forwards SToCEventCode.ArrangeInventory.
        NetManager.AddErrorListener(SToCEventCode.ArrangeInventory, _receiveUpdateArrangeInventoryError);
        //2507
        NetManager.AddListener(SToCEventCode.NotifyShowGetGoods, _receiveNotifyShowGetGoods);
        NetManager.AddErrorListener(SToCEventCode.NotifyShowGetGoods, _receiveNotifyShowGetGoodsError);
        //2508
        NetManager.AddListener(SToCEventCode.GetPlayerDrawInfo, _receiveGetPlayerDrawInfo);
        NetManager.AddErrorListener(SToCEventCode.GetPlayerDrawInfo, _receiveGetPlayerDrawInfoError);
        //2509
        NetManager.AddListener(SToCEventCode.Draw, _receiveDraw);
        NetManager.AddErrorListener(SToCEventCode.Draw, _receiveDrawError);
        //2510
        NetManager.AddListener(SToCEventCode.NotifyUpdateDrawInfo, _receiveNotifyUpdateDrawInfo);
        NetManager.AddErrorListener(SToCEventCode.NotifyUpdateDrawInfo, _receiveNotifyUpdateDrawInfoError);

        //2600
        NetManager.AddListener(SToCEventCode.GetActAwardSuccess, _receiveGetActAwardSuccess);
        // The success and error sides share the GetActAwardSuccess code; the error handler also
        // advances the RequestActAwardWaiting box before doing anything else.
        NetManager.AddErrorListener(SToCEventCode.GetActAwardSuccess, _receiveGetActAwardError);
        //2601
        NetManager.AddListener(SToCEventCode.GetPlayerActInfo, _receiveGetPlayerActInfo);
        //2602
        NetManager.AddListener(SToCEventCode.NotifyPlayerActInfoChg, _receiveGetPlayerActInfoChg);
        // On loss the handler only logs. On recovery it shows the login wait box and calls
        // SendLogin with the stored player name, so NetManager.loginInfo must already hold data
        // from an earlier web login.
        NetManager.AddSignalLostCallback(_onSignalLost);
        NetManager.AddSignalRecoverCallback(_onSignalRecover);

        //Achievement
        //2700
        NetManager.AddListener(SToCEventCode.GetAchieveList, _receiveAchieveList); //获取成就列表
        NetManager.AddErrorListener(SToCEventCode.GetAchieveList, _receiveAchieveListError);
        //2702
        NetManager.AddListener(SToCEventCode.NotifyAchieveUpdateList, _receiveAchieveUpdateList);
        NetManager.AddErrorListener(SToCEventCode.NotifyAchieveUpdateList, _receiveAchieveUpdateListError);
        // Because the lambda is not kept in a field, this subscription cannot be detached later
        // with -=. Each OnTutorialFinished raise calls RequestAchieveCompleted with
        // TaskType.Tutorial.
        EventClass.OnTutorialFinished += () => RequestAchieveCompleted(TaskType.Tutorial); //教学结束(完成或跳过)即完成教学成就

        //chat
        NetManager.AddListener(SToCEventCode.NotifyChatInfo, _receiveChatInfo);//接收公共聊天消息
        // The chat error handlers below log the numbers 2800, 2802 and 2803 in their text; the
        // code they forward is the enum value, not that text.
        NetManager.AddErrorListener(SToCEventCode.NotifyChatInfo, _receiveChatInfoError);
        NetManager.AddListener(SToCEventCode.NotifyChatBanStateInfo, _receiveChatBanStateInfo);//接收禁言信息
        NetManager.AddErrorListener(SToCEventCode.NotifyChatBanStateInfo, _receiveChatBanStateInfoError);
        NetManager.AddListener(SToCEventCode.NotifyAdminCmd, _receiveAdminCmdInfo); //通知GM指令变更信息
        NetManager.AddErrorListener(SToCEventCode.NotifyAdminCmd, _receiveAdminCmdInfoError);
        // These use method groups, so they can be detached later with -= by passing the same
        // methods.
        EventClass.OnMenuChatSwitchChange += OnMenuChatSwitchChange;
        EventClass.OnBattleChatSwitchChange += OnBattleChatSwitchChange;

        //消息提醒
        NetManager.AddListener(SToCEventCode.NotifyMinimapCommandInfo, _receiveMinimapCommandInfo);
        NetManager.AddErrorListener(SToCEventCode.NotifyMinimapCommandInfo, _receiveMinimapCommandInfoError);

        // Hooks _nextDayCallback into TimeSystem's next-day callbacks, so it runs each time
        // TimeSystem reports a new day.
        MonoSingleton<TimeSystem>.Instance.AddNextDayCallback(_nextDayCallback);
    }

    //2001
    private void _requestPlayerInfo()
    {
        // Sends an empty Req_GetPlayerWarsInfo. The reply comes back through
        // _receivePlayerWarsInfo, registered for GetPlayerWarsInfo in Init, and errors come back
        // through _receivePlayerWarsInfoError.
        NetManager.Send(new Req_GetPlayerWarsInfo(), CToSEventCode.S_GetPlayerWarsInfo);
    }

    //2002
    private void _requestNationInfo()
    {
        // The reply to this empty request arrives on GetPlayerNationInfo, handled by
        // _receivePlayerNationInfo.
        NetManager.Send(new Req_GetPlayerNationInfo(), CToSEventCode.S_GetPlayerNationInfo);
    }

    //2500
    private void _requestPlayerInventory()
    {
        // The reply arrives on GetPlayerInventory; its error side is _receivePlayerInventoryError
        // below.
        NetManager.Send(new Req_PlayerInventory(), CToSEventCode.S_PlayerInventory);
    }

    //2200
    private void _requestTechInfo()
    {
        // Tech info arrives on GetPlayerTechInfo, handled by _receivePlayerTechInfo.
        NetManager.Send(new Req_GetPlayerTechInfo(), CToSEventCode.S_GetPlayerTechInfo);
    }

    //2508
    private void _requestGetPlayerDrawInfo()
    {
        // The reply arrives on GetPlayerDrawInfo; errors go to _receiveGetPlayerDrawInfoError
        // below.
        NetManager.Send(new Req_GetPlayerDrawInfo(), CToSEventCode.S_GetPlayerDrawInfo);
    }

    private void _onSignalLost()
    {
        // Only logs at error level; no UI, state or request change happens when the signal is
        // lost.
        DebugHandler.LogError("ServerEventMgr._onSignalLost");
    }

    //重连成功后重新登录
    private void _onSignalRecover()
    {
        DebugHandler.Log("ServerEventMgr._onSignalRecover");
        // Opens the Login wait box before sending, so the player sees that a login is pending
        // while the request is in flight.
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.Login);
        // LoginPanel.LoginGameServer passes null here, but this call resends
        // Wars_Values.p_data.playerName, so a player who already has a name logs back in under it.
        SendLogin(Wars_Values.p_data.playerName);
    }

    //登录游戏服务器(1001), 构建方式与 _loginWithName 相同; playerName 为空时不带名字
    public void SendLogin(string playerName)
    {
        // Every field comes from NetManager.loginInfo, which LoginPanel.OnWebLoginSuccess fills.
        // PlayerID and UserID are set there as strings and turned into int by Convert.ToInt32, so
        // "1024" becomes 1024, a null string becomes 0, and non-numeric text throws
        // FormatException. locale is the int value of the GetUsedLanguage enum.
        NetManager.Send(new Req_Login()
        {
            certStr = NetManager.loginInfo.key,
            channel = NetManager.loginInfo.channel,
            expireTime = NetManager.loginInfo.expireTime,
            identity = System.Convert.ToInt32(NetManager.loginInfo.playerInfo.Identity),
            imei = NetManager.loginInfo.imei,
            locale = (int)Singleton<CommonFunc>.Instance.GetUsedLanguage(),
            platType = System.Convert.ToInt32(NetManager.loginInfo.userInfo.PlatType),
            playerID = System.Convert.ToInt32(NetManager.loginInfo.playerInfo.PlayerID),
            sex = NetManager.loginInfo.sex,
            userID = System.Convert.ToInt32(NetManager.loginInfo.playerInfo.UserID),
            ver = NetManager.loginInfo.version,
            resourceVer = NetManager.loginInfo.resourceVer,
            playerName = playerName,
        }, CToSEventCode.Login, null);
    }

    /// <summary>
    /// Every error handler below has the same shape. It logs the code, passes sd to
    /// ShowErrorMsgBox, and only when that call returns false rebroadcasts sd with
    /// EventClass.TriggerErrorEvent under the code the handler was registered with in Init.
    /// </summary>
    private void _receiveRefreshRemainTimeError(SessionData sd)
    {
        DebugHandler.LogError("2417 ServerEventMgr._receiveRefreshRemainTimeError");
        // A true return ends handling here, so the EventClass error event fires only when
        // ShowErrorMsgBox returns false.
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        // Listeners waiting for RefreshRemainTime errors receive the same SessionData that the
        // network layer delivered.
        EventClass.TriggerErrorEvent(SToCEventCode.RefreshRemainTime, sd);
    }

    /// <summary>
    /// Registered in Init for RefreshTeamScore (2418); it rebroadcasts that code whenever
    /// ShowErrorMsgBox returns false.
    /// </summary>
    private void _receiveRefreshTeamScoreError(SessionData sd)
    {
        DebugHandler.LogError("2418 ServerEventMgr._receiveRefreshTeamScoreError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.RefreshTeamScore, sd);
    }

    /// <summary>
    /// Handles CPInfoUpdate (2422) errors with the same log, box check and forward sequence as the
    /// handler above.
    /// </summary>
    private void _receiveCPInfoUpdateError(SessionData sd)
    {
        DebugHandler.LogError("2422 ServerEventMgr._receiveCPInfoUpdateError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.CPInfoUpdate, sd);
    }

    /// <summary>
    /// Handles HalfSettle (2423) errors. ShowErrorMsgBox gets the first chance, and the EventClass
    /// error event is raised only after it declines.
    /// </summary>
    private void _receiveHalfSettleError(SessionData sd)
    {
        DebugHandler.LogError("2423 ServerEventMgr._receiveHalfSettleError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.HalfSettle, sd);
    }

    /// <summary>
    /// Handles SweepMission (2424) errors and forwards them under SweepMission.
    /// </summary>
    private void _receiveSweepMissionError(SessionData sd)
    {
        DebugHandler.LogError("2424 ServerEventMgr._receiveSweepMissionError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.SweepMission, sd);
    }

    /// <summary>
    /// This is the error side of the request sent by _requestPlayerInventory (2500).
    /// </summary>
    private void _receivePlayerInventoryError(SessionData sd)
    {
        DebugHandler.LogError("2500 ServerEventMgr._receivePlayerInventoryError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.GetPlayerInventory, sd);
    }

    /// <summary>
    /// Handles BuyProduct (2501) errors. Nothing is closed or reset here before the ShowErrorMsgBox
    /// check.
    /// </summary>
    private void _receiveBuyProductError(SessionData sd)
    {
        DebugHandler.LogError("2501 ServerEventMgr._receiveBuyProductError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.BuyProduct, sd);
    }

    /// <summary>
    /// Handles UpdateGoods (2503) errors and forwards them under UpdateGoods.
    /// </summary>
    private void _receiveUpdateGoodsError(SessionData sd)
    {
        DebugHandler.LogError("2503 ServerEventMgr._receiveUpdateGoodsError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.UpdateGoods, sd);
    }

    /// <summary>
    /// Handles GetProductBuyData (2504) errors and forwards them under that code.
    /// </summary>
    private void _receiveGetProductBuyDataError(SessionData sd)
    {
        DebugHandler.LogError("2504 ServerEventMgr._receiveGetProductBuyDataError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.GetProductBuyData, sd);
    }

    /// <summary>
    /// Handles UpdateProductBuyData (2505) errors and forwards them under that code.
    /// </summary>
    private void _receiveUpdateProductBuyDataError(SessionData sd)
    {
        DebugHandler.LogError("2505 ServerEventMgr._receiveUpdateProductBuyDataError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.UpdateProductBuyData, sd);
    }

    /// <summary>
    /// Registered for ArrangeInventory (2506) and forwards that code, even though its name says
    /// UpdateArrangeInventory.
    /// </summary>
    private void _receiveUpdateArrangeInventoryError(SessionData sd)
    {
        DebugHandler.LogError("2506 ServerEventMgr._receiveUpdateArrangeInventoryError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.ArrangeInventory, sd);
    }

    /// <summary>
    /// Handles NotifyShowGetGoods (2507) errors and forwards them under that code.
    /// </summary>
    private void _receiveNotifyShowGetGoodsError(SessionData sd)
    {
        DebugHandler.LogError("2507 ServerEventMgr._receiveNotifyShowGetGoodsError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyShowGetGoods, sd);
    }

    /// <summary>
    /// This is the error side of _requestGetPlayerDrawInfo (2508).
    /// </summary>
    private void _receiveGetPlayerDrawInfoError(SessionData sd)
    {
        DebugHandler.LogError("2508 ServerEventMgr._receiveGetPlayerDrawInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.GetPlayerDrawInfo, sd);
    }

    /// <summary>
    /// Handles Draw (2509) errors. Unlike most handlers here, it also moves the draw waiting box
    /// along.
    /// </summary>
    private void _receiveDrawError(SessionData sd)
    {
        DebugHandler.LogError("2509 ServerEventMgr._receiveDrawError");
        // Runs before the ShowErrorMsgBox check, so the DrawCardWaiting box is advanced whether
        // the error is then shown in a box or rebroadcast.
        MessageBox.GotoNext(MessageBoxType.DrawCardWaiting);
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.Draw, sd);
    }

    /// <summary>
    /// Handles NotifyUpdateDrawInfo (2510) errors and forwards them under that code.
    /// </summary>
    private void _receiveNotifyUpdateDrawInfoError(SessionData sd)
    {
        DebugHandler.LogError("2510 ServerEventMgr._receiveNotifyUpdateDrawInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyUpdateDrawInfo, sd);
    }

    /// <summary>
    /// Registered in Init for GetActAwardSuccess (2600), so award failures arrive under a code
    /// named for success.
    /// </summary>
    private void _receiveGetActAwardError(SessionData sd)
    {
        DebugHandler.LogError("2600 ServerEventMgr._receiveGetActAwardError");
        // As with the draw handler, the RequestActAwardWaiting box is advanced on both paths
        // because this runs before the check.
        MessageBox.GotoNext(MessageBoxType.RequestActAwardWaiting);
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        // Rebroadcasts under GetActAwardSuccess, the same code used when this handler was
        // registered.
        EventClass.TriggerErrorEvent(SToCEventCode.GetActAwardSuccess, sd);
    }

    /// <summary>
    /// Handles GetAchieveList (2700) errors and forwards them under that code.
    /// </summary>
    private void _receiveAchieveListError(SessionData sd)
    {
        DebugHandler.LogError("2700 ServerEventMgr._receiveAchieveListError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.GetAchieveList, sd);
    }

    /// <summary>
    /// Handles NotifyAchieveUpdateList (2702) errors and forwards them under that code.
    /// </summary>
    private void _receiveAchieveUpdateListError(SessionData sd)
    {
        DebugHandler.LogError("2702 ServerEventMgr._receiveAchieveUpdateListError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyAchieveUpdateList, sd);
    }

    /// <summary>
    /// Handles errors for the public chat notify code, which Init registers as NotifyChatInfo.
    /// </summary>
    private void _receiveChatInfoError(SessionData sd)
    {
        DebugHandler.LogError("2800 ServerEventMgr._receiveChatInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyChatInfo, sd);
    }

    /// <summary>
    /// Handles errors for the chat ban notify code, NotifyChatBanStateInfo.
    /// </summary>
    private void _receiveChatBanStateInfoError(SessionData sd)
    {
        DebugHandler.LogError("2802 ServerEventMgr._receiveChatBanStateInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyChatBanStateInfo, sd);
    }

    /// <summary>
    /// Handles errors for the admin command notify code, NotifyAdminCmd, with the same flow as the
    /// other handlers.
    /// </summary>
    private void _receiveAdminCmdInfoError(SessionData sd)
    {
        DebugHandler.LogError("2803 ServerEventMgr._receiveAdminCmdInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyAdminCmd, sd);
    }
}
