/*
 * Handles server-to-client messages for teams, player resources, mail, feature unlocks, tech and
 * experience exchange. Each handler logs its message number and returns early when
 * IsSessionDataNull reports no payload. It then reads the payload, updates shared client state in
 * Wars_Values.p_data and the m_MapInfo field, and fires the matching EventClass callbacks and
 * TriggerEvent. Events fire after state is written, so listeners see the new values.
 * m_NotifyJoinTeamId carries an invitation from _receiveNotifyJoinTeam to ReceiveJoinTeamConfirm.
 * m_MapInfo is filled by the gather (2042) and change-battle (2046) handlers and read later when
 * the 2013 handler opens BattleStartPanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MsgClass;
using NorneDor;
using UnityEngine.SceneManagement;

public partial class ServerEventMgr : Singleton<ServerEventMgr>
{
    #region Server=== Client   (UI Log > 觉得有点慢 > 快点给结果吧)
    //组队模式
    /// <summary>
    /// 2011被邀请加入队伍
    /// </summary>
    void _receiveNotifyJoinTeam(SessionData sd)
    {
        DebugHandler.Log("2011 ServerEventMgr._receiveNotifyJoinTeam");
        if (IsSessionDataNull<Ans_NotifyJoinTeam>(sd))
            return;
        // The handler works from the value returned by CommonFunc.DeepClone rather than from the
        // session payload object itself.
        Ans_NotifyJoinTeam Dt = Singleton<CommonFunc>.Instance.DeepClone<Ans_NotifyJoinTeam>(sd.getData<Ans_NotifyJoinTeam>());
        // The team id is kept in a field so that ReceiveJoinTeamConfirm can send it back when the
        // player later presses OK. An invitation that arrives before the answer overwrites it, so
        // OK then joins the most recent team.
        m_NotifyJoinTeamId = Dt.teamID;
        // The box text is the inviter's name followed by stringsDic entry 10069. OK routes to
        // ReceiveJoinTeamConfirm and cancel routes to ReceiveJoinTeamCancel.
        MessageBox.Show(new MessageBoxInfo()
        {
            contentStr = Dt.invitePlayerName + Wars_Values.stringsDic[10069],
            isShowCancel = true,
            okDelegate = ReceiveJoinTeamConfirm,
            cancelDelegate = ReceiveJoinTeamCancel
        });
        // Delegates with no subscribers are null, so each direct callback is guarded before the
        // generic TriggerEvent runs.
        if(EventClass.OnTeamChanged != null)
        {
            EventClass.OnTeamChanged();
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_NotifyJoinTeam, sd);      //组队模式
    }
    bool ReceiveJoinTeamConfirm()
    {
        // Sends option 1 with the currently selected dock and the stored team id. No reply
        // callback is passed, so the outcome arrives as a separate server message.
        NetManager.Send(new Req_JoinTeam()
        {
            dockID = Wars_Values.p_data.GetDockSelected(),
            option = 1,
            teamID = m_NotifyJoinTeamId,
        }, CToSEventCode.Req_JoinTeam, null);
        return true;
    }
    bool ReceiveJoinTeamCancel()
    {
        // Declining sends nothing to the server; it only lets the box close.
        return true;
    }


    /// <summary>2012被T出队伍</summary>
    void _receiveKickTeamMember(SessionData sd)
    {
        DebugHandler.Log("2012 ServerEventMgr._receiveKickTeamMember");
        if (IsSessionDataNull<Ans_KickTeamMember>(sd))
            return;
        // memberID identifies a slot in the team, while playerID identifies an account; the kick
        // target is matched by memberID.
        int tmp = sd.getData<Ans_KickTeamMember>().targetMemberID;  // 预防内存报警所做的修改
        // If no member matches, the team list is left unchanged but both team callbacks and the
        // event still fire below.
        for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
        {
            if (Wars_Values.p_data.teamInfo.members[i].memberID == tmp)
            {
                //自己被踢出
                if (Wars_Values.p_data.teamInfo.members[i].playerID == Wars_Values.p_data.id)
                {
                    // After this branch, Wars_Values.p_data.teamInfo is null until team info is
                    // assigned again elsewhere.
                    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10066);
                    Wars_Values.p_data.teamInfo.members.Clear();
                    Wars_Values.p_data.teamInfo = null;
                    // Panels are only swapped when BattleStartPanel is active, returning the
                    // kicked player to the main menu.
                    if (UIManager.ins.GetCompByName<BattleStartPanel>("BattleStartPanel").gameObject.activeSelf)
                    {
                        UIManager.ins.GetCompByName<BattleStartPanel>("BattleStartPanel").SetVisible(false);
                        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SetVisible(true);
                    }
                }
                else
                {
                    // Another member was kicked: the notice is that member's name plus stringsDic
                    // entry 10066, whereas the self case passes the id 10066 directly.
                    string Msg = Wars_Values.p_data.teamInfo.members[i].playerName + Wars_Values.stringsDic[10066];
                    MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Msg);
                    // The loop breaks right after RemoveAt, so the index shift from removal never
                    // affects iteration.
                    Wars_Values.p_data.teamInfo.members.RemoveAt(i);
                }
                break;
            }
        }
        // OnTeamShipChanged is raised before OnTeamChanged; the same order is used by the other
        // member-changing handlers.
        if (EventClass.OnTeamShipChanged != null)
        {
            EventClass.OnTeamShipChanged();
        }
        if(EventClass.OnTeamChanged != null)
        {
            EventClass.OnTeamChanged();
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_KickTeamMember, sd);  //组队模式
    }
    /// <summary>
    /// 2013队伍成员取消/准备就绪
    /// -添加参战
    /// </summary>
    void _receiveTeamMemberChangeStatus(SessionData sd)
    {
        DebugHandler.Log("2013 ServerEventMgr._receiveTeamMemberChangeStatus");
        if (IsSessionDataNull<Ans_TeamMemberChangeStatus>(sd))
            return;
        Ans_TeamMemberChangeStatus d = sd.getData<Ans_TeamMemberChangeStatus>();

        // A non-zero retCode means the status change did not go through. The affected member is
        // located here to report the code before the shared status update below.
        if (d.retCode != 0)       //当状态取消时，含俘获码
        {
            for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
            {
                if (d.memberID == Wars_Values.p_data.teamInfo.members[i].memberID)
                {
                    if (Wars_Values.p_data.teamInfo.members[i].playerID == Wars_Values.p_data.id)
                    {
                        // When the affected member is the local player, the message text comes
                        // from the CommonErrCode config entry keyed by retCode.
                        string Msg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<CommonErrCodeCfg>(CfgType.CommonErrCode, d.retCode).Value;
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Msg);
                    }
                    else
                    {
                        // The member whose memberID is 0 is treated as the captain. tempcaptainId
                        // stays 0 if no such member exists, so no one gets the message.
                        int tempcaptainId = 0;
                        for (int j = 0; j < Wars_Values.p_data.teamInfo.members.Count; j++)
                        {
                            if (Wars_Values.p_data.teamInfo.members[j].memberID == 0)
                            {
                                tempcaptainId = Wars_Values.p_data.teamInfo.members[j].playerID;
                                break;
                            }
                        }

                        // For another member's failure, only the captain is told, using that
                        // member's name plus stringsDic entry 10070.
                        if (tempcaptainId == Wars_Values.p_data.id)
                        {
                            string Msg = Wars_Values.p_data.teamInfo.members[i].playerName + Wars_Values.stringsDic[10070];
                            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Msg);
                        }
                    }
                    // The loop below matches the same memberID and assigns d.status, so the value
                    // left after the handler is d.status.
                    Wars_Values.p_data.teamInfo.members[i].status = -1;
                    break;
                }
            }
        }

        // The new status is applied whatever the retCode was.
        for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
        {
            if (d.memberID == Wars_Values.p_data.teamInfo.members[i].memberID)
            {
                Wars_Values.p_data.teamInfo.members[i].status = d.status;
                break;
            }
        }

        if(d.retCode == 0)      //当状态为成功时触发
        {
            // myMemberId stays -1 when the local player is not in the list, so none of the
            // memberID comparisons below can match.
            int myMemberId = -1;
            for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
            {
                if (Wars_Values.p_data.teamInfo.members[i].playerID == Wars_Values.p_data.id)
                {
                    myMemberId = Wars_Values.p_data.teamInfo.members[i].memberID;
                    break;
                }
            }

            // Example: the local player holds memberID 2 and d carries memberID 2 with status 1.
            // BattleStartPanel is then loaded with m_MapInfo as last set by a 2042 or 2046 message
            // and shown.
            if (d.memberID != 0 && d.memberID == myMemberId && d.status == 1)
            {
                //如果玩家的memberID等于非0且玩家是准备状态
                UIManager.ins.GetCompByName<BattleStartPanel>("BattleStartPanel").SetWhichBattle(m_MapInfo);
                UIManager.ins.SetUIVisible<BattleStartPanel>("BattleStartPanel", true );
            }
            // The same non-captain local player with status 0 is sent back to the main menu.
            if(d.memberID != 0 && d.memberID == myMemberId && d.status == 0)
            {
                //如果玩家的memberID等于非0且玩家不是队长且不是准备状态
                UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
            }
            // The captain (memberID 0) dropping to status 0 resets the team. The captain's own
            // client shows BattleModeSelectPanel, and every other member in status 1 or 3 is set
            // to 0. Example: members {0, 1 with status 3, 2 with status 0} leaves member 1 at 0,
            // and if member 1 is the local player the main menu is shown.
            if(d.memberID == 0 && d.status == 0)
            {
                //如果玩家的memberID等于0且玩家的状态为不是队长(取消了)
                //除队长外其他玩家状态刷新
                for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
                {
                    if (Wars_Values.p_data.teamInfo.members[i].memberID == 0)
                    {
                        //本玩家为队长
                        if(Wars_Values.p_data.teamInfo.members[i].playerID == Wars_Values.p_data.id)
                        {
                            UIManager.ins.SetUIVisible<BattleModeSelectPanel>(typeof(BattleModeSelectPanel).Name, true);
                        }
                    }
                    else
                    {
                        //其他玩家（非队长）状态刷新
                        if (Wars_Values.p_data.teamInfo.members[i].status == 1 || Wars_Values.p_data.teamInfo.members[i].status == 3)
                        {
                            if (Wars_Values.p_data.teamInfo.members[i].playerID == Wars_Values.p_data.id)
                            {
                                UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
                            }
                            Wars_Values.p_data.teamInfo.members[i].status = 0;
                        }
                    }
                }
            }
        }
        // Both team callbacks fire on the success and failure paths alike.
        if(EventClass.OnTeamShipChanged != null)
        {
            EventClass.OnTeamShipChanged();
        }
        if (EventClass.OnTeamChanged != null)
        {
            EventClass.OnTeamChanged();
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_TeamMemberChangeStatus, sd);          //组队模式
    }

    /// <summary>
    /// 2040申请入队成功，等待队长同意
    /// </summary>
    void _receiveNotifyPlayerApplyJoinTeam(SessionData sd)
    {
        DebugHandler.Log("2040 ServerEventMgr._receiveNotifyPlayerApplyJoinTeam");
        if (IsSessionDataNull<Ans_NotifyPlayerApplyJoinTeam>(sd))
            return;
        // 2040 changes no local state; listeners read the details from sd through the triggered
        // event.
        if (EventClass.OnTeamChanged != null)
        {
            EventClass.OnTeamChanged();
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_NotifyPlayerApplyJoinTeam, sd);  //组队模式
    }

    /// <summary>
    /// 2041队长处理请求加入队伍的玩家
    /// </summary>
    void _receiveHandlePlayerJoinTeam(SessionData sd)
    {
        DebugHandler.Log("2041 ServerEventMgr._receiveHandlePlayerJoinTeam");
        if (IsSessionDataNull<Ans_HandlePlayerJoinTeam>(sd))
            return;
        // Like 2040, 2041 only notifies listeners and leaves the stored team untouched.
        if (EventClass.OnTeamChanged != null)
        {
            EventClass.OnTeamChanged();
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_HandlePlayerJoinTeam, sd);  //组队模式
    }

    /// <summary>
    /// 2042 => 系统通知队伍集结
    /// </summary>
    void _receiveGatherAllTeamMember(SessionData sd)
    {
        DebugHandler.Log("2042 ServerEventMgr._receiveGatherAllTeamMember");
        if (IsSessionDataNull<Ans_GatherAllTeamMember>(sd))
            return;

        Ans_GatherAllTeamMember Dt = sd.getData<Ans_GatherAllTeamMember>();
        // battleType 1 selects mission mode, keyed by missionID into the WarsMission config. Any
        // other battleType is itself stored as the PVP type and resolved through
        // GetPvpWarsBattleCfg. Example: battleType 1 with missionID 305 gives Mission/305;
        // battleType 4 gives PVP/4.
        if (Dt.battleType == 1)
        {
            //任务模式
            m_MapInfo.type = BattleMode.Mission;
            m_MapInfo.missionIdOrPvpBattleType = Dt.missionID;
            WarsMissionCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, m_MapInfo.missionIdOrPvpBattleType);
            m_MapInfo.desc = cfg.Desc;
            m_MapInfo.iconPath = cfg.IconPath;
            m_MapInfo.name = cfg.Name;
        }
        else
        {
            //Pvp
            m_MapInfo.type = BattleMode.PVP;
            m_MapInfo.missionIdOrPvpBattleType = Dt.battleType;
            WarsBattleCfg cfg = Singleton<CommonFunc>.Instance.GetPvpWarsBattleCfg(m_MapInfo.missionIdOrPvpBattleType);

            m_MapInfo.desc = cfg.Desc;
            m_MapInfo.iconPath = cfg.Icon;
            m_MapInfo.name = cfg.Name;
        }
        // isFromGather marks m_MapInfo as set by a server notice. 2046 sets it the same way.
        m_MapInfo.nationID = Dt.nationID;
        m_MapInfo.isFromGather = true;

        // Only members whose player is not the captain (memberID 0) get the gather tips; the
        // captain's own client skips them.
        if (Wars_Values.p_data.teamInfo.members.Find(t => t.memberID == 0).playerID != Wars_Values.p_data.id)
        {
            //非队长玩家收到系统通知
            NFLMain.ins.ShowGatherTips();
        }
        if (EventClass.OnTeamChanged != null)
        {
            EventClass.OnTeamChanged();
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_GatherAllTeamMember, sd); //组队模式
    }
    //UI
    bool OnConfirmAddBattle()
    {
        // Asks the server to change the local member's status with bit 0 and option 1. No local
        // state changes here; the resulting 2013 message updates the team.
        NetManager.Send(new Req_TeamMemberChangeStatus()
        {
            bit = 0,
            option = 1
        }, CToSEventCode.Req_TeamMemberChangeStatus, null);
        return true;
    }
    bool OnCancelAddBattle()
    {
        // SetVisible(true) is only called when the main menu GameObject is already active. Nothing
        // is sent to the server.
        if (UIManager.ins.GetCompByName<MainMenuPanel>(typeof(MainMenuPanel).Name).gameObject.activeSelf)
        {
            UIManager.ins.GetCompByName<MainMenuPanel>(typeof(MainMenuPanel).Name).SetVisible(true);
        }
        return true;
    }
    /// <summary>
    /// 2043队员信息发生了变化
    /// </summary>
    void _receiveNotifyMemberInfoChg(SessionData sd)
    {
        DebugHandler.Log("2043 ServerEventMgr._receiveNotifyMemberInfoChg");
        if (IsSessionDataNull<Ans_NotifyMemberInfoChg>(sd))
            return;
        // The payload lists only changed members; entries are matched to stored ones by playerID,
        // not memberID.
        List<TeamMemberInfo> members = sd.getData<Ans_NotifyMemberInfoChg>().teamMemberInfo;
        //本次操作前，记录玩家队伍改变前是否有队长
        int captainPlayerId = -1;
        bool oldTeamHasCaptain = Wars_Values.p_data.teamInfo.members.Exists(s => s.memberID == 0);
        bool newTeamHasCaptain = members.Exists(v => v.memberID == 0);
        // captainChanged is true only when the stored team had no memberID 0 and the incoming list
        // has one. A captain replaced by another captain does not count.
        bool captainChanged = oldTeamHasCaptain == false && newTeamHasCaptain == true;
        
        // Incoming players missing from the stored team are ignored, so this handler never adds or
        // removes members, only replaces matching entries.
        for (int i = 0; i < members.Count; i++)
        {
            for (int j = 0; j < Wars_Values.p_data.teamInfo.members.Count; j++)
            {
                if (members[i].playerID == Wars_Values.p_data.teamInfo.members[j].playerID)
                {
                    if (members[i].memberID == 0)
                    {
                        captainPlayerId = members[i].playerID;
                    }
                    // captainPlayerId is set only when the incoming captain matched a stored
                    // player; otherwise OnChangeTeamLeader receives -1.
                    Wars_Values.p_data.teamInfo.members[j] = Singleton<CommonFunc>.Instance.DeepClone<TeamMemberInfo>(members[i]);
                    break;
                }
            }
        }
        if (captainChanged && EventClass.OnChangeTeamLeader != null)
        {
            EventClass.OnChangeTeamLeader(captainPlayerId);
        }
        if (EventClass.OnTeamShipChanged != null)
        {
            EventClass.OnTeamShipChanged();
        }
        if (EventClass.OnTeamChanged != null)
        {
            EventClass.OnTeamChanged();
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_NotifyMemberInfoChg, sd);  //组队模式
    }

    /// <summary>
    /// 2044队伍列表
    /// </summary>
    void _receiveGetTeamList(SessionData sd)
    {
        DebugHandler.Log("2044 ServerEventMgr._receiveGetTeamList");
        // 2044 skips the null check and stores nothing; the team list reaches listeners only
        // through sd.
        EventClass.TriggerEvent(SToCEventCode.Ans_GetTeamList, sd);  //组队模式
    }

    /// <summary>
    /// 2045通知队员取消作战
    /// </summary>
    void _receiveNotifyCancelBattle(SessionData sd)
    {
        DebugHandler.Log("2045 ServerEventMgr._receiveNotifyCancelBattle");
        if (IsSessionDataNull<Ans_NotifyCancelBattle>(sd))
            return;
        Ans_NotifyCancelBattle data = sd.getData<Ans_NotifyCancelBattle>();
        // Without the local player's entry the handler logs an error and returns before any
        // callback or event fires.
        TeamMemberInfo myInfo = Wars_Values.p_data.teamInfo.members.Find(t => t.playerID == Wars_Values.p_data.id);

        if (myInfo == null)
        {
            Debug.LogError("错误:组队中没有找到本玩家的相关数据");
            return;
        }
        int myMemberID = myInfo.memberID;
        int cancelMemberID = data.memberID;
        // Example: with the local player at memberID 2, data.memberID 2 opens the leave-battle
        // box. data.memberID 0 opens it only when isAllCancelBattle is set; data.memberID 0
        // without that flag does nothing here.
        if (myMemberID == cancelMemberID || (cancelMemberID == 0 && data.isAllCancelBattle))
        {
            //本玩家或队长取消了准备
            MessageBox.GotoNext(MessageBoxType.LeaveBattle);
            //取消准备状态同时消除倒计时面板
            if (UIManager.ins.GetCompByName<CountDownTimePanel>("CountDownTimePanel") != null)
            {
                UIManager.ins.SetUIVisible<CountDownTimePanel>("CountDownTimePanel", false);
            }
        }
        // A whole-team cancel resets every member to status 0 and turns off the main menu's
        // waiting-battle mode.
        if(data.isAllCancelBattle && Wars_Values.p_data.teamInfo != null && Wars_Values.p_data.teamInfo.members.Count > 0)
        {
            for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
            {
                Wars_Values.p_data.teamInfo.members[i].status = 0;
            }
            UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").EnableWaitingBattleMode(false);
        }

        //根据原因做的ErrorMessage相关
        if (data.reason == 1)
        {
            //队员离队
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(510);
        }
        
        // The reason-based notice above is shown before listeners are called.
        if (EventClass.OnTeamChanged != null)
        {
            EventClass.OnTeamChanged();
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_NotifyCancelBattle, sd);  //组队模式
    }

    /// <summary>
    /// 2046通知队员更改出击
    /// </summary>
    void _receiveChangeBattle(SessionData sd)
    {
        DebugHandler.Log("2046 ServerEventMgr._receiveChangeBattle");
        if (IsSessionDataNull<Ans_ChangeBattle>(sd))
            return;
        // Members in status 3 drop back to 1 before the new battle is applied; other statuses are
        // kept.
        for (int i = 0; i < Wars_Values.p_data.teamInfo.members.Count; i++)
        {
            if (Wars_Values.p_data.teamInfo.members[i].status == 3)
            {
                Wars_Values.p_data.teamInfo.members[i].status = 1;
            }
        }

        Ans_ChangeBattle data = sd.getData<Ans_ChangeBattle>();
        // The mode mapping matches the 2042 gather handler: 1 means mission by missionID, anything
        // else is a PVP battle type.
        if (data.battleType == 1)
        {
            //任务模式
            m_MapInfo.type = BattleMode.Mission;
            m_MapInfo.missionIdOrPvpBattleType = data.missionID;
            WarsMissionCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsMissionCfg>(CfgType.WarsMission, m_MapInfo.missionIdOrPvpBattleType);
            m_MapInfo.desc = cfg.Desc;
            m_MapInfo.iconPath = cfg.IconPath;
            m_MapInfo.name = cfg.Name;
        }
        else
        {
            //Pvp
            m_MapInfo.type = BattleMode.PVP;
            m_MapInfo.missionIdOrPvpBattleType = data.battleType;
            WarsBattleCfg cfg = Singleton<CommonFunc>.Instance.GetPvpWarsBattleCfg(m_MapInfo.missionIdOrPvpBattleType);

            m_MapInfo.desc = cfg.Desc;
            m_MapInfo.iconPath = cfg.Icon;
            m_MapInfo.name = cfg.Name;
        }
        m_MapInfo.nationID = data.nationID;
        m_MapInfo.isFromGather = true;

        // Unlike 2042, the already loaded BattleStartPanel is refreshed directly with the new map
        // info.
        UIManager.ins.GetCompByName<BattleStartPanel>("BattleStartPanel").SetWhichBattle(m_MapInfo);
        if (EventClass.OnTeamShipChanged != null)
        {
            EventClass.OnTeamShipChanged();
        }
        // The change notice uses error-message id 10076 and is shown between the two team
        // callbacks.
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10076);
        if (EventClass.OnTeamChanged != null)
        {
            EventClass.OnTeamChanged();
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_ChangeBattle, sd);  //组队模式
    }

    #endregion
    //          用户基本信息相关暂未转协议包===================


    #region 用户基本信息相关   (UI Log > 觉得响应有点慢 > 快点给结果吧)
    /// <summary>
    /// 2015 => 用户资源相关信息
    /// </summary>
    void _receivePlayerWarsInfoChg(SessionData sd)
    {
        DebugHandler.Log("2015 ServerEventMgr._receivePlayerWarsInfoChg");
        if (IsSessionDataNull<Ans_PlayerWarsInfoChg>(sd))
            return;
        Ans_PlayerWarsInfoChg data = sd.getData<Ans_PlayerWarsInfoChg>();
        DebugHandler.Log("2015_receivePlayerWarsInfoChg:type" + data.goodsType.ToString() + "changeValue:" + data.chgNum.ToString());
        // Each case stores the absolute amount data.num; chgNum is only written to the log.
        switch ((GoodsType)data.goodsType)
        {
            case GoodsType.GOLD_MONEY:
                Wars_Values.p_data.p_moneyG = data.num;
                break;
            case GoodsType.NORMAL_MONEY:
                Wars_Values.p_data.p_moneyN = data.num;
                break;
            case GoodsType.DOCK_SLOT:
                // 船坞不能超过100
                Wars_Values.p_data.p_dockOwned = Mathf.Min(data.num, 100);
                break;
            case GoodsType.GOODS_SLOT:
                // 物品栏增加超过一行
                int icount = data.num / 12 - Wars_Values.p_data.ItemList.Count;
                for (int i = 0; i < icount; i++)
                {
                    NorneDor.ItemInfo[] list = new NorneDor.ItemInfo[12];
                    for (int j = 0; j < 12; j++)
                    {
                        list[j] = new NorneDor.ItemInfo();
                    }
                    Wars_Values.p_data.ItemList.Add(list);
                }
                break;
            case GoodsType.VIP:
                Wars_Values.p_data.VipTime = data.num;
                break;
            case GoodsType.MEDAL:
                Wars_Values.p_data.p_Medal = data.num;
                break;
            case GoodsType.FUEL:
                Wars_Values.p_data.p_fuel = data.num;
                // For fuel, data.param carries the last fuel recovery time alongside the amount.
                Wars_Values.p_data.p_lastRecoverFuelTime = data.param;
                break;
            case GoodsType.SPEAKER:
                Wars_Values.p_data.p_speaker = data.num;
                break;
            case GoodsType.GoldExp:
                Wars_Values.p_data.p_goldExp = data.num;
                break;
            default:
                // Unhandled goods types are only logged; the event is still triggered below.
                DebugHandler.Log("警告:接收玩家信息时,此种GoodType暂未处理");
                break;
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_PlayerWarsInfoChg, sd);
    }
    #endregion

    #region 邮件相关
    /// <summary>
    /// 2016 => 获取邮件总数量
    /// </summary>
    void _receiveMailsCount(SessionData sd)
    {
        DebugHandler.Log("2016 ServerEventMgr._receiveMailsCount");
        if (IsSessionDataNull<Ans_MailsCount>(sd))
            return;
        Ans_MailsCount data = sd.getData<Ans_MailsCount>();
        // The server total replaces the local unread count outright.
        Wars_Values.p_data.UnreadMailCount = data.total;
        EventClass.TriggerEvent(SToCEventCode.Ans_MailsCount, sd);
    }

    /// <summary>
    /// 2017 => 返回请求的玩家邮件列表
    /// </summary>
    void _receivePlayerMails(SessionData sd)
    {
        DebugHandler.Log("2017 ServerEventMgr._receivePlayerMails");
        if (IsSessionDataNull<Ans_PlayerMails>(sd))
            return;
        Ans_PlayerMails data = sd.getData<Ans_PlayerMails>();
        int unreadMailsRows = 0;
        // Mails are upserted by mailID. Any mail whose status is not 2 counts as unread, and
        // status 2 is what 2021 assigns when an attachment is claimed.
        for (int i = 0; i < data.mails.Count; i++)
        {
            if (Wars_Values.p_data.MailDic.ContainsKey(data.mails[i].mailID))
            {
                Wars_Values.p_data.MailDic[data.mails[i].mailID] = data.mails[i];
            }
            else
            {
                Wars_Values.p_data.MailDic.Add(data.mails[i].mailID, data.mails[i]);
            }
            if(data.mails[i].status != 2)
            {
                unreadMailsRows++;
            }
        }
        if (data.mails.Count >= 0)
        {
            // The unread count is rebuilt from this response alone, so mails stored earlier but
            // absent from this list are not counted.
            Wars_Values.p_data.UnreadMailCount = unreadMailsRows;
        }
        // The display list is rebuilt after every MailDic change; the other mail handlers do the
        // same before triggering their events.
        Wars_Values.p_data.SetAndSortDisplayMail();
        // This flag records that the full mail list has been received at least once.
        Wars_Values.p_data.isGotMailFromServer = true;
        EventClass.TriggerEvent(SToCEventCode.Ans_PlayerMails, sd);
    }

    /// <summary>
    /// 2018 => 删除玩家某个邮件,如果是未读邮件则返回邮件信息，如果是已读邮件则直接返回成功
    /// </summary>
    void _receiveDelMail(SessionData sd)
    {
        DebugHandler.Log("2018 ServerEventMgr._receiveDelMail");
        if (IsSessionDataNull<Ans_DelMail>(sd))
            return;
        Ans_DelMail data = sd.getData<Ans_DelMail>();
        // Ids not present locally are skipped. A deleted mail lowers the unread count only if its
        // stored status was not 2.
        for (int i = 0; i < data.delMails.Count; i++)
        {
            if (Wars_Values.p_data.MailDic.ContainsKey(data.delMails[i].mailID))
            {
                if (Wars_Values.p_data.MailDic.ContainsKey(data.delMails[i].mailID) && Wars_Values.p_data.MailDic[data.delMails[i].mailID].status != 2)
                {
                    Wars_Values.p_data.UnreadMailCount--;
                }
                Wars_Values.p_data.MailDic.Remove(data.delMails[i].mailID);
            }
        }
        Wars_Values.p_data.SetAndSortDisplayMail();
        EventClass.TriggerEvent(SToCEventCode.Ans_DelMail, sd);
    }

    /// <summary>
    /// 2020 => 当玩家有未读邮件时触发,玩家回来时会触发
    /// </summary>
    void _receiveNotifyNewMail(SessionData sd)
    {
        DebugHandler.Log("2020 ServerEventMgr._receiveNotifyNewMail");
        if (IsSessionDataNull<Ans_NotifyNewMail>(sd))
            return;
        Ans_NotifyNewMail data = sd.getData<Ans_NotifyNewMail>();

        // The payload list is copied into a new List before sorting, so the payload's own ordering
        // is left as it was.
        List<MailInfo> infoList = new List<MailInfo>(data.mail);

        // Sorting by createTime ascending means mails are added oldest first.
        infoList.Sort((x, y) => x.createTime.CompareTo(y.createTime));

        for (int i = 0; i < infoList.Count; i++)
        {
            // Already known mails are replaced without touching the unread count; only newly added
            // ids increase it.
            if (Wars_Values.p_data.MailDic.ContainsKey(infoList[i].mailID))
            {
                Wars_Values.p_data.MailDic[infoList[i].mailID] = infoList[i];
                continue;
            }
            Wars_Values.p_data.MailDic.Add(infoList[i].mailID, infoList[i]);
            Wars_Values.p_data.UnreadMailCount++;
        }
        Wars_Values.p_data.SetAndSortDisplayMail();
        EventClass.TriggerEvent(SToCEventCode.Ans_NotifyNewMail, sd);
    }

    /// <summary>
    /// 2021 => 领取邮件中的附件（支持多个）
    /// </summary>
    void _receiveGetMailAward(SessionData sd)
    {
        DebugHandler.Log("2021 ServerEventMgr._receiveGetMailAward");
        if (IsSessionDataNull<Ans_GetMailAward>(sd))
            return;
        Ans_GetMailAward data = sd.getData<Ans_GetMailAward>();
        for (int i = 0; i < data.awardMails.Count; i++)
        {
            // Each claimed mail found locally is marked with status 2 and decrements the unread
            // count by one.
            if (Wars_Values.p_data.MailDic.ContainsKey(data.awardMails[i].mailID))
            {
                Wars_Values.p_data.MailDic[data.awardMails[i].mailID].status = 2;
                Wars_Values.p_data.UnreadMailCount--;
            }
        }

        // retCode 1 shows the GetAwardStopMsg box; mails processed above remain marked as claimed.
        if (data.retCode == 1)
        {
            MessageBox.Show(new MessageBoxInfo { contentStrId = GetAwardStopMsg });
        }
        
        Wars_Values.p_data.SetAndSortDisplayMail();
        EventClass.TriggerEvent(SToCEventCode.Ans_GetMailAward, sd);
    }
    #endregion


    #region 玩法解锁相关
    /// <summary>
    /// 2022 => 玩家解锁玩法
    /// </summary>
    void _receiveUnlockScreen(SessionData sd)
    {
        DebugHandler.Log("2022 ServerEventMgr._receiveUnlockScreen");
        if (IsSessionDataNull<Ans_UnlockScreen>(sd))
            return;
        Ans_UnlockScreen data = sd.getData<Ans_UnlockScreen>();
        // A positive srcCmd is cast straight to MessageBoxType to advance the message box flow;
        // zero or less skips it.
        if (data.srcCmd > 0)
        {
            MessageBox.GotoNext((MessageBoxType)(data.srcCmd));  // 就是错误ID
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_UnlockScreen, sd);
    }
    #endregion


    #region 科技研发
    /// <summary>
    /// 2200科技相关
    /// </summary>
    void _receivePlayerTechInfo(SessionData sd)
    {
        DebugHandler.Log("2200 ServerEventMgr._receivePlayerTechInfo");
        if (IsSessionDataNull<Ans_GetPlayerTechInfo>(sd))
            return;
        // Each tech record is rebuilt as PlayerData.TechInfo, with the same steps as
        // UpdateTechInfo, and written by ShipClass.
        Ans_GetPlayerTechInfo Data = sd.getData(typeof(Ans_GetPlayerTechInfo)) as Ans_GetPlayerTechInfo;

        for (int i = 0; i < Data.techInfos.Count; i++)
        {
            PlayerData.TechInfo newTechInfo = new PlayerData.TechInfo();
            newTechInfo.ShipClass = Data.techInfos[i].shipClass;
            newTechInfo.Exp = Data.techInfos[i].exp;
            newTechInfo.Camouflage = Data.techInfos[i].camouflage;
            for (int j = 0; j < Data.techInfos[i].installPart.Count; j++)
            {
                newTechInfo.installPart.Add(Data.techInfos[i].installPart[j]);
            }
            for (int j = 0; j < Data.techInfos[i].developPart.Count; j++)
            {
                newTechInfo.developPart.Add(Data.techInfos[i].developPart[j]);
            }
            // The indexer assignment adds a new ship class or replaces the stored one. The
            // part-property entry is recomputed from the new record so the two dictionaries stay
            // in step.
            Wars_Values.p_data.UnLockTechDic[newTechInfo.ShipClass] = newTechInfo;
            Wars_Values.p_data.shipsPartPropertyDic[newTechInfo.ShipClass] = Singleton<CommonFunc>.Instance.TechInfoToPartProperty(newTechInfo);
        }
        EventClass.TriggerEvent(SToCEventCode.Ans_GetPlayerTechInfo ,sd);
    }

    /// <summary>
    /// 2201解锁船只响应
    /// </summary>
    void _receiveUnlockShip(SessionData sd)
    {
        DebugHandler.Log("2201 ServerEventMgr._receiveUnlockShip");
        if (IsSessionDataNull<PlayerTechInfo>(sd))
            return;
        // For 2201 the payload is a bare PlayerTechInfo, unlike 2202, which wraps one in
        // Ans_UnlockParts.
        PlayerTechInfo data = Singleton<CommonFunc>.Instance.DeepClone<PlayerTechInfo>(sd.getData<PlayerTechInfo>());
        UpdateTechInfo(data);
        EventClass.TriggerEvent(SToCEventCode.Ans_UnlockShip, sd);
    }
    //玩家部分科技信息
    void UpdateTechInfo(PlayerTechInfo data)
    {
        // Called by both the 2201 and 2202 handlers. It copies the scalar fields and both part
        // lists into a fresh TechInfo before replacing the ship class's entries in UnLockTechDic
        // and shipsPartPropertyDic.
        PlayerData.TechInfo newTechInfo = new PlayerData.TechInfo();
        newTechInfo.ShipClass = data.shipClass;
        newTechInfo.Exp = data.exp;
        newTechInfo.Camouflage = data.camouflage;
        for (int j = 0; j < data.installPart.Count; j++)
        {
            newTechInfo.installPart.Add(data.installPart[j]);
        }
        for (int j = 0; j < data.developPart.Count; j++)
        {
            newTechInfo.developPart.Add(data.developPart[j]);
        }
        Wars_Values.p_data.UnLockTechDic[newTechInfo.ShipClass] = newTechInfo;
        Wars_Values.p_data.shipsPartPropertyDic[newTechInfo.ShipClass] = Singleton<CommonFunc>.Instance.TechInfoToPartProperty(newTechInfo);
    }

    /// <summary>
    /// 2202部件解锁响应
    /// </summary>
    void _receiveUnlockParts(SessionData sd)
    {
        DebugHandler.Log("2202 ServerEventMgr._receiveUnlockParts");
        if (IsSessionDataNull<Ans_UnlockParts>(sd))
            return;
        // The message box flow advances before the tech data is updated and the event is
        // triggered.
        MessageBox.GotoNext(MessageBoxType.UnLockParts);
        Ans_UnlockParts data = Singleton<CommonFunc>.Instance.DeepClone<Ans_UnlockParts>(sd.getData<Ans_UnlockParts>());
        UpdateTechInfo(data.playerTechInfo);

        EventClass.TriggerEvent(SToCEventCode.Ans_UnlockParts, sd);
    }
    #endregion


    #region 经验值相关
    /// <summary>
    /// 2203 经验值兑换
    /// </summary>
    void _receiveExchangeExp(SessionData sd)
    {
        DebugHandler.Log("2203 ServerEventMgr._receiveExchangeExp");
        if (IsSessionDataNull<Ans_NormalReturn>(sd))
            return;
        // No local fields change in 2203: it only advances the message box flow and forwards sd to
        // listeners.
        MessageBox.GotoNext(MessageBoxType.ExchangeExp);
        //2015返回的Exp会在EXP流程里设置
        EventClass.TriggerEvent(SToCEventCode.Ans_ExchangeExp, sd);
    }
    #endregion
}
