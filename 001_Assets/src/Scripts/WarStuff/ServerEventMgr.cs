/*
 * Receives server chat and activity data and folds it into the shared player data in
 * Wars_Values.p_data, which menus, the battle chat panels and the activity panel read. Chat
 * messages, whether from the server or built locally with fromPlayerID -1, all pass through
 * AddNewChatInfo. There they are rewritten, filtered, stored in capped per-channel lists and
 * passed to the updateChatChannel listeners. Activities are first built from the WarsActivity
 * config by InitActivityInfoList, which also arms a daily reset alarm. Per-player progress from
 * the server is then applied as reward states through UpdateSpecPlayerActInfo and its per-type
 * helpers. Those helpers look activities up by ID in m_ActivityInfoList, so progress that arrives
 * before that list is built finds nothing and is ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NorneDor;
using Sx2CEvent = SToCEventCode;
/*
 * === 运行时的数据管理器 ===
 * 该管理器的数据函数将与协议接收器进行绑定
 * 协议接收器能找到相映射的事件类型
 * 通过事件的触发可以将数据传输给具体的响应方法（如：刷新场景）
 * 同时将参与具体的数据运行时的变化和销毁
 * */
public partial class ServerEventMgr : Singleton<ServerEventMgr>
{
    /// <summary>
    /// Normalizes one chat message and files it into the player-data stores, then notifies
    /// updateChatChannel. The message object is changed in place (channel and msg), so the instance
    /// kept in the lists and the one handed to listeners both carry the rewritten text. Outside the
    /// battle scene it feeds per-channel history, unread flags and menu previews. Inside it feeds
    /// the battle-only lists.
    /// </summary>
    public void AddNewChatInfo(MsgClass.Ans_Chat newChatInfo) {
        //替换服务器发过来的内容
        //喇叭信息
        if (newChatInfo.channel == 7) {
            // Remapping the channel first means a channel-7 message is stored, flagged and
            // previewed exactly like a World message further down.
            newChatInfo.channel = (int)EChatChannel.World;

            //开启喇叭
            Horseracelamp.OpenHorseRaceLamp(new Horseracelamp.HorseRLMsg {
                IsFromServer = true,
                SenderName = newChatInfo.fromPlayerName,
                SendContent = newChatInfo.msg,
                SendContentParam = newChatInfo.msgParam,
                MsgType = newChatInfo.msgType
            });

            // With msgType 1, msg is read as a WarsScrollBar config id, and that config's Desc is
            // used as a format string filled from the '|'-separated msgParam. Example: msg "12"
            // and msgParam "Alice|3" give Desc of entry 12 with {0}="Alice" and {1}="3".
            if (newChatInfo.msgType == 1) {
                // An empty msgParam still splits into one empty element, so formatting goes on
                // with a single empty argument.
                msgParams = newChatInfo.msgParam.Split('|');
                if (msgParams == null || msgParams.Length <= 0) {
                    // This return, and the one for a missing config below, skip filtering, storage
                    // and the listener event. The lamp has already been opened by then.
                    return;
                }
                WarsScrollBar scrollBarCfg = Singleton <CfgMgr>.Instance.GetFromUniqueDic <WarsScrollBar>(CfgType.WarsScrollBar, Convert.ToInt32(newChatInfo.msg));
                if (scrollBarCfg == null) {
                    return;
                }
                if (msgParams != null && msgParams.Length > 0) {
                    try {
                        // A Desc with more placeholders than there are parameters makes
                        // string.Format throw; the catch blanks the message instead of aborting
                        // the handler.
                        newChatInfo.msg = string.Format(scrollBarCfg.Desc, msgParams);
                    } catch { newChatInfo.msg = string.Empty; }
                }
            }
        }

        // The filter result replaces msg for every message, including the ones built locally by
        // the helper methods below.
        string outStr = null;
        GamePlayUtility.BadWorldsFilter(newChatInfo.msg, out outStr);
        newChatInfo.msg = outStr;

        //特殊处理队伍和舰队信息的替换
        if (newChatInfo.channel == (int)EChatChannel.Team || newChatInfo.channel == (int)EChatChannel.Battle || newChatInfo.channel == (int)EChatChannel.Fleet) {
            // For Team, Battle and Fleet, msgType 1 means msg is an integer key into stringsDic,
            // and the looked-up string replaces it. Because this runs after the filter, the filter
            // saw only the numeric key.
            string convertStr = newChatInfo.msg;
            if (newChatInfo.msgType == 1) {
                // Neither the conversion of a non-numeric msg nor the lookup of an absent key is
                // caught here, so either one ends the handler before storage.
                int entry = Convert.ToInt32(newChatInfo.msg);
                convertStr = Wars_Values.stringsDic[entry];
            }
            newChatInfo.msg = convertStr;
        }

        // Which stores are used depends on the scene: every scene except "BattleMap01" uses the
        // menu chat stores, and that scene uses the battle stores.
        if(Application.loadedLevelName != "BattleMap01") {
            // A channel's history list is created on the first message seen for that channel.
            if (!Wars_Values.p_data.chatInfoDic.ContainsKey(newChatInfo.channel)) {
                List<MsgClass.Ans_Chat> newAnsChatList = new List<MsgClass.Ans_Chat>();
                newAnsChatList.Add(newChatInfo);
                Wars_Values.p_data.chatInfoDic.Add(newChatInfo.channel, newAnsChatList);
            }
            else {
                // Each channel list is a FIFO capped at MaxChatInfoNum. When full, the oldest
                // entry is dropped before the append, so the count never grows past the cap.
                if (Wars_Values.p_data.chatInfoDic[newChatInfo.channel].Count >= MaxChatInfoNum) {
                    // When the evicted Private message was sent by the player, the matching oldest
                    // entry of preTargetPlayer_AnsChats is removed too and AnsChats_Index is
                    // stepped back. This keeps that list in step with the player's own private
                    // messages, which each add one entry below.
                    if (newChatInfo.channel == (int)EChatChannel.Private && Wars_Values.p_data.chatInfoDic[newChatInfo.channel][0].fromPlayerID == Wars_Values.p_data.id) {
                        Wars_Values.p_data.preTargetPlayer_AnsChats.RemoveAt(0);
                        Wars_Values.p_data.AnsChats_Index--; //这里也修改了索引
                    }
                    Wars_Values.p_data.chatInfoDic[newChatInfo.channel].RemoveAt(0);
                }
                Wars_Values.p_data.chatInfoDic[newChatInfo.channel].Add(newChatInfo);
            }

            // Sets the "new content" flag for the channel's fixed slot in chatChannelStates.
            // Channels without a case here, such as Battle, set no flag.
            switch (newChatInfo.channel) {
                case (int)EChatChannel.Room: {
                        Wars_Values.p_data.chatChannelStates[2] = true;
                        break;
                    }
                case (int)EChatChannel.World: {
                        Wars_Values.p_data.chatChannelStates[0] = true;
                        break;
                    }
                case (int)EChatChannel.Team: {
                        Wars_Values.p_data.chatChannelStates[3] = true;
                        break;
                    }
                case (int)EChatChannel.Private: {
                        Wars_Values.p_data.chatChannelStates[5] = true;
                        if (newChatInfo.fromPlayerID == Wars_Values.p_data.id) {
                            // Only private messages the player sent add an entry here. The entry
                            // is the value curTargetPlayer_AnsChat holds at that moment, and it is
                            // the list trimmed during eviction above.
                            Wars_Values.p_data.preTargetPlayer_AnsChats.Add(Wars_Values.p_data.curTargetPlayer_AnsChat); //记住了以前传送过的信息
                        }
                        break;
                    }
                case (int)EChatChannel.Fleet: {
                        Wars_Values.p_data.chatChannelStates[4] = true;
                        break;
                    }
                case (int)EChatChannel.War: {
                        Wars_Values.p_data.chatChannelStates[1] = true;
                        break;
                    }
            }

            //用于主界面固定显示消息
            if (newChatInfo.channel == (int)EChatChannel.World) {
                // World keeps only its latest message for the main menu. Every other channel
                // except Battle shares one rolling list of two, so a third message evicts the
                // oldest.
                Wars_Values.p_data.world_AnsChatForMenu = newChatInfo;
            }
            else if (newChatInfo.channel != (int)EChatChannel.Battle) {
                if (Wars_Values.p_data.other_AnsChatsForMenu.Count >= 2) {
                    Wars_Values.p_data.other_AnsChatsForMenu.RemoveAt(0);
                }
                Wars_Values.p_data.other_AnsChatsForMenu.Add(newChatInfo);
            }
        }
        else {
            //用于战斗场景中专用的聊天界面
            if (newChatInfo.channel == (int)EChatChannel.Team || newChatInfo.channel == (int)EChatChannel.Battle) {
                // In battle, Team and Battle messages also go to a separate rolling list of at
                // most 9 entries, which drops its oldest entry when full.
                DebugHandler.Log("处理获得的频道信息 For Battle场景中SMS");

                if (Wars_Values.p_data.ansChatsForBattle.Count >= 9) {
                    Wars_Values.p_data.ansChatsForBattle.RemoveAt(0);
                }
                Wars_Values.p_data.ansChatsForBattle.Add(newChatInfo);
            }
            //战斗场景中的战斗信息面板
            if (newChatInfo.channel == (int)EChatChannel.Team || newChatInfo.channel == (int)EChatChannel.Battle || newChatInfo.channel==(int)EChatChannel.Fleet) {
                // Battle and Fleet each get their own capped list in BattleInfoDic. Team is stored
                // under its own key and, in the branch below, appended under key 3 as well.
                if (newChatInfo.channel != (int)EChatChannel.Team) {
                    if (!Wars_Values.p_data.BattleInfoDic.ContainsKey(newChatInfo.channel)) {
                        List<MsgClass.Ans_Chat> newAnsChatList = new List<MsgClass.Ans_Chat>();
                        newAnsChatList.Add(newChatInfo);
                        Wars_Values.p_data.BattleInfoDic.Add(newChatInfo.channel, newAnsChatList);
                    }
                    else {
                        if (Wars_Values.p_data.BattleInfoDic[newChatInfo.channel].Count >= MaxChatInfoNum) {
                            Wars_Values.p_data.BattleInfoDic[newChatInfo.channel].RemoveAt(0);
                        }
                        Wars_Values.p_data.BattleInfoDic[newChatInfo.channel].Add(newChatInfo);
                    }
                }
                else {
                    if (!Wars_Values.p_data.BattleInfoDic.ContainsKey(newChatInfo.channel)) {
                        List<MsgClass.Ans_Chat> newAnsChatList = new List<MsgClass.Ans_Chat>();
                        newAnsChatList.Add(newChatInfo);
                        Wars_Values.p_data.BattleInfoDic.Add(newChatInfo.channel, newAnsChatList);
                    }
                    else {
                        if (Wars_Values.p_data.BattleInfoDic[newChatInfo.channel].Count >= MaxChatInfoNum) {
                            Wars_Values.p_data.BattleInfoDic[newChatInfo.channel].RemoveAt(0);
                        }
                        Wars_Values.p_data.BattleInfoDic[newChatInfo.channel].Add(newChatInfo);
                    }

                    //单双消息面板能同步显示房间消息
                    if(!Wars_Values.p_data.BattleInfoDic.ContainsKey(3)) {
                        List<MsgClass.Ans_Chat> newAnsChatList = new List<MsgClass.Ans_Chat>();
                        newAnsChatList.Add(newChatInfo);
                        Wars_Values.p_data.BattleInfoDic.Add(3, newAnsChatList);
                    }
                    else {
                        if (Wars_Values.p_data.BattleInfoDic[3].Count >= MaxChatInfoNum) {
                            Wars_Values.p_data.BattleInfoDic[3].RemoveAt(0);
                        }
                        Wars_Values.p_data.BattleInfoDic[3].Add(newChatInfo);
                    }
                }
            }
        }

        #region Copy

        // Mounted the Event
        if (updateChatChannel != null)
            updateChatChannel(newChatInfo);

        #endregion
    }

    private void _nextDayCallback() {
        // For each draw type in DrawInfoDic, this checks every WarsDraw config. If a config with
        // that DrawType has DrawCount 1 and RefreshLimit above 0, that draw's lastFreeDrawTime is
        // set to -1. Draw types with no such config keep their value. A missing config table logs
        // an error and changes nothing.
        var wList = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsDrawCfg>(CfgType.WarsDraw); 
        if (wList == null) {
            Debug.LogError("Can't find the draw cfg!");
            return;
        }
        var mTor1 = Wars_Values.p_data.DrawInfoDic.GetEnumerator();
        while (mTor1.MoveNext()) {
            var mTor2 = wList.GetEnumerator();
            while (mTor2.MoveNext()) {
                if (mTor2.Current.Value.DrawType == mTor1.Current.Key) {
                    if (mTor2.Current.Value.DrawCount == 1) {
                        if (mTor2.Current.Value.RefreshLimit > 0) {
                            mTor1.Current.Value.lastFreeDrawTime = -1;
                        }
                    }
                }
            }
            // A fresh inner enumerator is created for each draw type and disposed after it is
            // used.
            mTor2.Dispose();
        }
        mTor1.Dispose();
        return;
    }

    //本地生成的队伍进出提示
    public void AddLocalTeamInfoToChatInfoDic(bool isLeaved, string playerName) {
        // Builds a Team-channel message with fromPlayerID -1 that carries the given player name.
        // Its text is one of two stringsDic entries chosen by isLeaved. It then goes through
        // AddNewChatInfo, so it is filtered, stored, flagged and broadcast like server chat.
        var localChatInfo = new MsgClass.Ans_Chat();
        localChatInfo.fromPlayerID = -1;
        localChatInfo.channel = (int)EChatChannel.Team;
        localChatInfo.msg = isLeaved ? Wars_Values.stringsDic[5537] : Wars_Values.stringsDic[5538];
        localChatInfo.fromPlayerName = playerName;
        AddNewChatInfo(localChatInfo);
    }

    //本地生成的舰队进出提示
    public void AddLocalFleetInfoToChatInfoDic(bool isLeaved, string playerName) {
        // Same as the Team helper above, but on the Fleet channel with its own pair of stringsDic
        // entries.
        var localChatInfo = new MsgClass.Ans_Chat();
        localChatInfo.fromPlayerID = -1;
        localChatInfo.channel = (int)EChatChannel.Fleet;
        localChatInfo.msg = isLeaved ? Wars_Values.stringsDic[5539] : Wars_Values.stringsDic[5540];
        localChatInfo.fromPlayerName = playerName;
        AddNewChatInfo(localChatInfo);
    }

    /// <summary>
    /// curGroupIndex 2 produces a Team message and 4 produces a Fleet message. Any other value
    /// leaves channel and msg at their defaults and still passes the message on to AddNewChatInfo.
    /// The sender name comes from stringsDic.
    /// </summary>
    public void AddCheckTeamedInfoToChatInfoDic(int curGroupIndex) {
        var localChatInfo = new MsgClass.Ans_Chat();
        localChatInfo.fromPlayerID = -1;
        if (curGroupIndex == 2) {
            localChatInfo.channel = (int)EChatChannel.Team;
            localChatInfo.msg = Wars_Values.stringsDic[5512];
        }
        else if (curGroupIndex == 4) {
            localChatInfo.channel = (int)EChatChannel.Fleet;
            localChatInfo.msg = Wars_Values.stringsDic[5513];
        }
        localChatInfo.fromPlayerName = Wars_Values.stringsDic[5531];
        AddNewChatInfo(localChatInfo);
    }

    private void OnMenuChatSwitchChange(int param) {
        // The menu switch value is forwarded unchanged as the channel to join.
        RequestJoinChatChannel(param);
    }

    private void OnBattleChatSwitchChange(int param) {
        // Shows the battle SMS panel for 1 and hides it for 0; any other value does nothing.
        // Without UIManager or without that panel registered, the call is a no-op.
        if (UIManager.ins == null) {
            return;
        }
        if (param == 1) {
            if (UIManager.ins.GetCompByName<SMSPanel>("SMSPanelForBattle") != null) {
                UIManager.ins.SetUIVisible<SMSPanel>("SMSPanelForBattle", true);
            }
        }
        else if (param == 0 && UIManager.ins.GetCompByName<SMSPanel>("SMSPanelForBattle") != null) {
            UIManager.ins.SetUIVisible<SMSPanel>("SMSPanelForBattle", false);
        }
    }

    #region 活动开启

    public void InitActivityInfoList() {
        // Builds m_ActivityInfoList only once. A non-empty list returns here, which also means the
        // daily alarm is not re-armed on later calls.
        if(Wars_Values.p_data.m_ActivityInfoList.Count != 0) {
            return;
        }
        var activityList = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsActivityCfg>(CfgType.WarsActivity);
        foreach (var key in activityList.Keys) {
            var bitFlagObj = new GamePlayUtility.BitFlagObject(activityList[key].BitFlag);
            // Only activities whose BitFlag has both bit 1 and bit 2 set are kept; all others are
            // skipped.
            if (!bitFlagObj.GetBitStatus(2) || !bitFlagObj.GetBitStatus(1)) {
                continue;
            }
            var curActivity = new Activity();
            if (activityList.ContainsKey(key)) {
                curActivity.ActivityID = activityList[key].ID;
                curActivity.ActivityType = activityList[key].ActivityType;
                curActivity.ActivityName = activityList[key].Name;
                curActivity.ActivityDesc = activityList[key].Desc;
                curActivity.ActivityIcon = activityList[key].Icon;
                curActivity.ActivityBeginTime = activityList[key].BeginTime;
                curActivity.ActivityEndTime = activityList[key].EndTime;
                curActivity.ActivityBeginReceiveTime = activityList[key].BeginReceiveTime;
                curActivity.ActivityEndReceiveTime = activityList[key].EndReceiveTime;
                curActivity.ActivityBitFlag = activityList[key].BitFlag;

                // Each paramList entry becomes one ActivityReward in config order. Its Counter is
                // the 1-based position, so the third entry gets Counter 3.
                for (int i = 0; i < activityList[key].paramList.Count; i++) {
                    var curActivityReward = new ActivityReward();

                    curActivityReward.RewardID = activityList[key].paramList[i].paramArr_Param;
                    int goldNum = 0, silverNum = 0, medalNum = 0, oilNum = 0;
                    var itemList = new List<ItemInfo>();
                    // GetPackageSpecialInfo returns the item list and reports the gold, silver,
                    // medal and oil totals through out parameters. Its return value replaces the
                    // list created on the line before.
                    itemList = ItemInfo.GetPackageSpecialInfo(activityList[key].paramList[i].awardArr_Award, out goldNum, out silverNum, out medalNum,out oilNum);
                    curActivityReward.GoldNum = goldNum;
                    curActivityReward.SilverNum = silverNum;
                    curActivityReward.MedalNum = medalNum;
                    curActivityReward.oilNum = oilNum;
                    // The tip takes the name of the first goods entry listed for this award id, so
                    // the award id needs at least one WarsPackageGoods entry.
                    curActivityReward.RewardTip = Singleton<CfgMgr>.Instance.GetFromMultipleDic<WarsPackageGoodsCfg>(CfgType.WarsPackageGoods, activityList[key].paramList[i].awardArr_Award)[0].GoodsName;

                    if (itemList != null) {
                        foreach (var item in itemList) {
                            var curReward = new Reward();
                            curReward.RewardName = item.ItemName;
                            curReward.RewardIcon = item.IconID;
                            curReward.RewardNum = item.Count;
                            curReward.RewardDescr = item.Description;
                            curActivityReward.RewardList.Add(curReward);
                        }
                    }
                    //将签到活动设置为第一个可领取,不做服务器验证
                    if (i == 0 && curActivity.ActivityType == (int)ActivityNameIndex.MonthSign) {
                        curActivityReward.RewardState = RewardState.AllowRewared;
                    }
                    else {
                        curActivityReward.RewardState = RewardState.NotCompleted;
                    }
                    curActivityReward.Counter = i + 1;

                    // The icon arrays are indexed by reward position, so a non-empty array needs
                    // at least as many entries as paramList.
                    if (activityList[key].rewardIconArr1.Count > 0) {
                        curActivityReward.Icon1 = activityList[key].rewardIconArr1[i];
                    }
                    if (activityList[key].rewardIconArr2.Count > 0) {
                        curActivityReward.Icon2 = activityList[key].rewardIconArr2[i];
                    }

                    curActivity.ActivityRewardList.Add(curActivityReward);
                }
                curActivity.ChannelIDList = activityList[key].channelIDs;
                curActivity.ShowType = activityList[key].ShowType;
                curActivity.Weight = activityList[key].Weight;
                curActivity.Logo = activityList[key].Logo;
                curActivity.LampParamList = activityList[key].LampParams;
            }
            Wars_Values.p_data.m_ActivityInfoList.Add(curActivity);
        }
        //循环活动，在每日5点重置
        SetClockForRepeatedActivity();
    }

    private void SetClockForRepeatedActivity() {
        //防止重复添加时钟
        if(_clockIDForAct > -1) {
            // Removing any existing alarm first keeps a single tracked alarm, whose id is held in
            // _clockIDForAct (-1 when none).
            MonoSingleton<TimeSystem>.Instance.RemoveAlarmClock(_clockIDForAct);
        }
        //计算第二天北京时间的早晨5点倒计时
        var timeLeft = TaskManager.ComputeResetTime();
        var alarmClock = new TimeSystem.AlarmClock {
            AlarmTime = timeLeft,
            TickType = TimeSystem.AlarmClock.AlarmTickType.ByEnd,
        };
        alarmClock.TimeUpCallback = ActivityResetEvent;
        alarmClock.RemoveAlarmCallback = RemoveClockForRepeatedAct;
        // AddAlarmClock returns the id kept for later removal. RemoveClockForRepeatedAct clears it
        // when the time system drops the alarm.
        _clockIDForAct = MonoSingleton<TimeSystem>.Instance.AddAlarmClock(ref alarmClock);
    }

    private void ActivityResetEvent(double timeLeft, object extraArg) {
        //循环内重置，还是每次重置List
        for (int i = 0; i < Wars_Values.p_data.m_ActivityInfoList.Count; i++) {
            var bitFlagObj = new GamePlayUtility.BitFlagObject(Wars_Values.p_data.m_ActivityInfoList[i].ActivityBitFlag);
            bool isRepeated = bitFlagObj.GetBitStatus(0);
            //循环活动，每日重置
            if (isRepeated) {
                var curList = Wars_Values.p_data.m_ActivityInfoList[i].ActivityRewardList;
                //根据VIP活动类型进行不同重置
                if(Wars_Values.p_data.m_ActivityInfoList[i].ActivityType == (int)ActivityNameIndex.MonthlyCard) {
                    // A monthly card is expected to have a single reward. Longer lists are logged
                    // and skipped, and the code below reads element 0.
                    if (curList.Count > 1) {
                        DebugHandler.Log("月卡奖励Size不能超过2");
                        continue;
                    }
                    //没领取的情况，检查时间
                    if (curList[0].RewardState != RewardState.IsRewared) {
                        if (Wars_Values.p_data.ValidateTime > 1) {
                            Wars_Values.p_data.ValidateTime--;

                            curList[0].RewardState = RewardState.AllowRewared;
                        }
                        else if (Wars_Values.p_data.ValidateTime == 1) {
                            Wars_Values.p_data.ValidateTime--;
                            Wars_Values.p_data.isCarder = false;
                            curList[0].RewardState = RewardState.NotCompleted;
                        }
                    }
                    //领取的情况，检查时间（到期领取，模拟下一等级领取）
                    else {
                        // A claimed reward does not decrement ValidateTime here, because
                        // _receiveGetActAwardSuccess already decremented it on claim. One or more
                        // days left makes the reward claimable again; zero ends the card.
                        if (Wars_Values.p_data.ValidateTime >= 1) {//不等到次日5点刷新，当天领取，领取条件降为0天
                            curList[0].RewardState = RewardState.AllowRewared;
                        }
                        else if (Wars_Values.p_data.ValidateTime == 0) {
                            Wars_Values.p_data.isCarder = false;
                            curList[0].RewardState = RewardState.NotCompleted;
                        }
                    }
                }
                else if(Wars_Values.p_data.m_ActivityInfoList[i].ActivityType == (int)ActivityNameIndex.MonthSign) {
                    //在活动时间内执行该类型活动
                    if (GamePlayUtility.CheckCurrentTime(Wars_Values.p_data.m_ActivityInfoList[i].ActivityBeginTime) >= 0
                        && GamePlayUtility.CheckCurrentTime(Wars_Values.p_data.m_ActivityInfoList[i].ActivityEndReceiveTime) <= 0) {
                        var curActivity = Wars_Values.p_data.m_ActivityInfoList[i];
                        if(Wars_Values.p_data.curMonSignActID == curActivity.ActivityID) {
                            // For the tracked sign activity, the reward after the claimed ones is
                            // unlocked. Example: 3 claimed gives lastRewardCounter 2, so index 3
                            // becomes claimable. With every reward claimed, the range check
                            // unlocks nothing.
                            var lastRewardCounter = GetMonSignLastRewardedIndex(curActivity);
                            //不超出奖励范围
                            if (lastRewardCounter >= -1 && lastRewardCounter < curActivity.ActivityRewardList.Count - 1) {
                                curActivity.ActivityRewardList[lastRewardCounter + 1].RewardState = RewardState.AllowRewared;
                            }
                        }
                        //切换界面显示本月签到
                        else {
                            // ShowNextMonSignActInfo compares the panel selection against the old
                            // id, so it must run before curMonSignActID is overwritten with this
                            // activity.
                            ShowNextMonSignActInfo(Wars_Values.p_data.curMonSignActID);
                            Wars_Values.p_data.curMonSignActID = curActivity.ActivityID;
                        }
                    }
                }
                else {
                    for (int j = 0; j < curList.Count; j++) {
                        curList[j].RewardState = RewardState.NotCompleted;
                    }
                }
            }
        }
        // After the states change, the activity manager rechecks which activities have claimable
        // rewards.
        if(ActivityManager.ins != null) {
            ActivityManager.ins.CheckActivityIsRewarding();
        }
    }

    //显示另一个本月签到活动
    private void ShowNextMonSignActInfo(int lastMonSignActID) {
        // Acts only while the activity panel exists. If it was showing the previous sign activity,
        // the selection moves to the MonthSign entry of the shown list when one exists. The panel
        // is then re-initialized either way.
        if (UIManager.ins != null && UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel") != null) {
            if (Wars_Values.p_data.curActivityChoiced_ActivityID == lastMonSignActID) {
                var tmpShowActivityInfoList = ActivityManager.ins.GetShowActivityInfoList(ref Wars_Values.p_data.m_ActivityInfoList);
                var curMonSignActivity = tmpShowActivityInfoList.Find((t) => { return t.ActivityType == (int)ActivityNameIndex.MonthSign; });
                if (curMonSignActivity != null) {
                    Wars_Values.p_data.curActivityChoiced_ActivityID = curMonSignActivity.ActivityID;
                }
            }
            UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").Init();
        }
    }

    //返回已签到的索引
    private int GetMonSignLastRewardedIndex(Activity MonSignActivity) {
        // Counts IsRewared rewards and subtracts one, giving -1 when none are claimed. It counts
        // the claimed rewards rather than locating them, so 3 claimed anywhere in the list returns
        // 2.
        int tmpRewardCounter = -1;
        for (int i = 0; i < MonSignActivity.ActivityRewardList.Count; i++) {
            if (MonSignActivity.ActivityRewardList[i].RewardState == RewardState.IsRewared) {
                tmpRewardCounter ++;
            }
        }
        return tmpRewardCounter;
    }

    //脱管事件
    private void RemoveClockForRepeatedAct(int id) {
        // The time system may report the removal of other alarms too. Only a matching id clears
        // the tracked one.
        if (_clockIDForAct == id) {
            _clockIDForAct = -1;
        }
    }

    //领取特殊活动奖励成功
    private void _receiveGetActAwardSuccess(SessionData sd) {
        // Applies a successful claim to the selected activity and reward. For a monthly card,
        // ValidateTime drops by one but not below zero, and reaching zero clears isCarder; for
        // example, 1 becomes 0 and isCarder becomes false. The reward matching
        // curActivityItemChoiced_RewardID is marked claimed. Then the event is re-raised, message
        // 2167 is shown and the waiting box advances.
        DebugHandler.Log("2600 ServerEventMgr._receiveGetActAwardSuccess");
        //删除月卡天数减少
        var curActivity = Wars_Values.p_data.m_ActivityInfoList.Find((t) => { return t.ActivityID == Wars_Values.p_data.curActivityChoiced_ActivityID; });
        if(curActivity != null) {
            if (curActivity.ActivityType == (int)ActivityNameIndex.MonthlyCard) {
                if (Wars_Values.p_data.ValidateTime > 0) {
                    Wars_Values.p_data.ValidateTime--;
                }
                if(Wars_Values.p_data.ValidateTime == 0) {
                    Wars_Values.p_data.isCarder = false;
                }
                DebugHandler.Log("月卡奖励领取成功时，剩余天数刷新！" + Wars_Values.p_data.ValidateTime);
            }
            var curActivityReward = curActivity.ActivityRewardList.Find((t) => { return t.RewardID == Wars_Values.p_data.curActivityItemChoiced_RewardID; });
            if(curActivityReward != null) {
                curActivityReward.RewardState = RewardState.IsRewared;
            }
        }
        EventClass.TriggerEvent((SToCEventCode)Sx2CEvent.GetActAwardSuccess, sd);

        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(2167);
        MessageBox.GotoNext(MessageBoxType.RequestActAwardWaiting);
    }

    //该函数用于初始化所有活动的功能，其中包含有活动的完成与否

    private void _receiveGetPlayerActInfo(SessionData sd) {
        // Stores the server list as it stands in PlayerActInfoList and re-raises the event. The
        // reward states change only later, when FirstUpdatePlayerActInfoList applies the list.
        if (IsSessionDataNull<MsgClass.Ans_getPlayerActInfo>(sd)) {
            return;
        }
        var curActInfoList = sd.getData<MsgClass.Ans_getPlayerActInfo>();

        Wars_Values.p_data.PlayerActInfoList = curActInfoList.actInfo;

        EventClass.TriggerEvent((SToCEventCode)Sx2CEvent.GetPlayerActInfo, sd);
    }

    public void UpdatePlayerActInfoList() {
        // On first login the whole server list is applied. Then any queued m_SpecPlayerActInfoList
        // updates are applied and the queue is emptied. An update whose activity is not in
        // m_ActivityInfoList is dropped, because UpdateSpecPlayerActInfo returns on null.
        if (Wars_Values.p_data.isFirstLogin) {
            FirstUpdatePlayerActInfoList();
        }

        if (Wars_Values.p_data.m_SpecPlayerActInfoList.Count != 0) {
            for (int i = 0; i < Wars_Values.p_data.m_SpecPlayerActInfoList.Count; i++) {
                var curActivity = Wars_Values.p_data.m_ActivityInfoList.Find((t) => { return t.ActivityID == Wars_Values.p_data.m_SpecPlayerActInfoList[i].actID; });
                var curPlayerActInfo = Wars_Values.p_data.m_SpecPlayerActInfoList[i];
                UpdateSpecPlayerActInfo(ref curActivity, ref curPlayerActInfo);
            }
            Wars_Values.p_data.m_SpecPlayerActInfoList.Clear();
        }
    }

    public void FirstUpdatePlayerActInfoList() {
        // isFirstLogin is cleared only on the last iteration, so an empty list leaves it true and
        // the next UpdatePlayerActInfoList tries again.
        for (int i = 0; i < Wars_Values.p_data.PlayerActInfoList.Count; i++) {
            var curActivity = Wars_Values.p_data.m_ActivityInfoList.Find((t) => { return t.ActivityID == Wars_Values.p_data.PlayerActInfoList[i].actID; });
            var curPlayerActInfo = Wars_Values.p_data.PlayerActInfoList[i];
            UpdateSpecPlayerActInfo(ref curActivity, ref curPlayerActInfo);
            if (i == Wars_Values.p_data.PlayerActInfoList.Count-1) {
                Wars_Values.p_data.isFirstLogin = false;
            }
        }
    }

    /// <summary>
    /// Picks the reward-state updater by ActivityType; FirstRecharge, UpPoint, LevelBag and
    /// ReflowLogin have no updater. Afterwards, if the activity panel is open, it rechecks the
    /// shown activity with this actID. Otherwise the activity manager rechecks all activities.
    /// </summary>
    public void UpdateSpecPlayerActInfo(ref Activity curActivity, ref MsgClass.PlayerActInfo curPlayerActInfo) {
        if (curActivity == null) {
            return;
        }
        switch (curActivity.ActivityType) {
            case (int)ActivityNameIndex.FirstRecharge: {
                    break;
                }
            case (int)ActivityNameIndex.UpPoint: {
                    break;
                }
            case (int)ActivityNameIndex.LevelBag: {
                    break;
                }
            case (int)ActivityNameIndex.CumulateLogin: {
                    UpdateCumulateLoginActInfo(curPlayerActInfo);
                    break;
                }
            case (int)ActivityNameIndex.TimeRun: {
                    UpdatePlayTimeInfo(curPlayerActInfo);
                    break;
                }
            case (int)ActivityNameIndex.FuelGive: {
                    UpdatePlayerFuelGiveInfo(curPlayerActInfo);
                    break;
                }
            case (int)ActivityNameIndex.FirstPay: {
                    UpdatePlayerFirstPayInfo(curPlayerActInfo);
                    break;
                }
            case (int)ActivityNameIndex.ReflowLogin: {
                    break;
                }
            case (int)ActivityNameIndex.Total: {
                    UpdatePlayerConsumeInfo(curPlayerActInfo);
                    break;
                }
            case (int)ActivityNameIndex.LevelGift: {
                    UpdatePlayerLevelInfo(curPlayerActInfo);
                    break;
                }
            case (int)ActivityNameIndex.MonthlyCard: {
                    UpdatePlayerCardInfo(curPlayerActInfo);
                    break;
                }
            case (int)ActivityNameIndex.MonthSign: {
                    UpdateMonthSignActInfo(curPlayerActInfo);
                    break;
                }
            case (int)ActivityNameIndex.BindPrize: {
                    UpdateMailBindActInfo(curPlayerActInfo);
                    break;
                }
        }
        //监听这条信息
        if (ActivityPanel._ins != null) {
            int tmpID = curPlayerActInfo.actID;
            if (UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").gameObject.activeSelf) {
                var curShowActInfo = UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").showActivityInfoList.Find((t) => { return t.ActivityID == tmpID; });
                if (ActivityPanel._ins != null && curShowActInfo != null) {
                    ActivityPanel._ins.CheckSpecActIsRewarding(curShowActInfo.ActivityType);
                }
            }
            //没活动面板时
            else {
                if (ActivityManager.ins != null) {
                    ActivityManager.ins.CheckActivityIsRewarding();
                }
            }
        }
    }

    /// <summary>
    /// The first finishTask rewards are marked claimed. A non-zero actValue is a Unix timestamp of
    /// the last sign-in, compared with server time by day of month only. Example with 30 rewards
    /// and finishTask 4: on another day, index 4 becomes claimable and 5..29 locked; on the same
    /// day, 4..29 are all locked.
    /// </summary>
    private void UpdateMonthSignActInfo(MsgClass.PlayerActInfo playerActInfo) {
        if (Wars_Values.p_data.m_ActivityInfoList.Count > 0) {
            var curActivity = Wars_Values.p_data.m_ActivityInfoList.Find((t) => { return t.ActivityID == playerActInfo.actID; });

            if (curActivity != null) {
                // The activity that received progress becomes the tracked sign activity, which
                // ActivityResetEvent checks at the next reset.
                Wars_Values.p_data.curMonSignActID = curActivity.ActivityID;
                //签过到的
                for (int j = 0; j < playerActInfo.finishTask; j++) {
                    curActivity.ActivityRewardList[j].RewardState = RewardState.IsRewared;
                }
                //检查最后一次领取时间
                if (playerActInfo.actValue != 0) {
                    //是否为当天
                    var flag = false;
                    //服务器传过来的时间
                    var tmpDataTime = GamePlayUtility.UnixTimeStampToSpecificDateTime(playerActInfo.actValue);
                    //系统时间
                    var tmpDataTime1 = GamePlayUtility.UnixTimeStampToSpecificDateTime(MonoSingleton<TimeSystem>.Instance.GetServerTime());
                    //当天签到，只允许领取次日的
                    if (tmpDataTime.Day == tmpDataTime1.Day) {
                        flag = true;
                    }
                    else {
                        flag = false;
                    }
                    if (flag) {
                        for (int j = playerActInfo.finishTask; j < curActivity.ActivityRewardList.Count; j++) {
                            curActivity.ActivityRewardList[j].RewardState = RewardState.NotCompleted;
                        }
                    }
                    else {
                        if (playerActInfo.finishTask < curActivity.ActivityRewardList.Count) {
                            curActivity.ActivityRewardList[playerActInfo.finishTask].RewardState = RewardState.AllowRewared;
                        }
                        for (int j = playerActInfo.finishTask + 1; j < curActivity.ActivityRewardList.Count; j++) {
                            curActivity.ActivityRewardList[j].RewardState = RewardState.NotCompleted;
                        }
                    }
                }
                else {
                    // With no sign-in time recorded, nothing beyond the finished count is
                    // claimable until the reset unlocks it.
                    for (int j = playerActInfo.finishTask; j < curActivity.ActivityRewardList.Count; j++) {
                        curActivity.ActivityRewardList[j].RewardState = RewardState.NotCompleted;
                    }
                }
            }
        }
    }

    private void UpdateCumulateLoginActInfo(MsgClass.PlayerActInfo playerActInfo) {
        // finishTask is the number of days logged in, and status bit j tells whether day j's
        // reward was claimed. Example: finishTask 3 and status 0b101 give day 0 and day 2 claimed.
        // Day 1 is claimable inside the receive window and NotAwarded outside it, and days 3
        // onward are NotCompleted.
        var bitFlagObj = new GamePlayUtility.BitFlagObject(playerActInfo.status);
        if (Wars_Values.p_data.m_ActivityInfoList.Count > 0) {
            var curActivity = Wars_Values.p_data.m_ActivityInfoList.Find((t) => { return t.ActivityID == playerActInfo.actID; });
            if (curActivity != null) {
                //签过到的
                Wars_Values.p_data.cmulateDays = playerActInfo.finishTask;
                for (int j = 0; j < playerActInfo.finishTask; j++) {
                    bool state = bitFlagObj.GetBitStatus(j);
                    if (state) {
                        curActivity.ActivityRewardList[j].RewardState = RewardState.IsRewared;
                    }
                    else {
                        //检查是否在领取时间段
                        int isInReceiveTime = GamePlayUtility.CheckCurrentTime(curActivity.ActivityBeginReceiveTime);
                        int isOutReceiveTime = GamePlayUtility.CheckCurrentTime(curActivity.ActivityEndReceiveTime);
                        //在时间段之类设置为"可领取"，否则为"未领取"
                        if (isInReceiveTime >= 0 && isOutReceiveTime < 0) {
                            curActivity.ActivityRewardList[j].RewardState = RewardState.AllowRewared;
                        }
                        else {
                            curActivity.ActivityRewardList[j].RewardState = RewardState.NotAwarded;
                        }
                    }
                }
                //没签到的
                for (int j = playerActInfo.finishTask; j < curActivity.ActivityRewardList.Count; j++) {
                    curActivity.ActivityRewardList[j].RewardState = RewardState.NotCompleted;
                }
            }
        }
    }

    private void UpdateMailBindActInfo(MsgClass.PlayerActInfo playerActInfo) {
        // A finishTask of 0 locks every reward. Otherwise status bits 0 to 2 decide claimed versus
        // claimable for the first three rewards, so the list needs at least three entries, and any
        // further rewards keep their state.
        GamePlayUtility.BitFlagObject bfo_task = new GamePlayUtility.BitFlagObject(playerActInfo.status);
        if (Wars_Values.p_data.m_ActivityInfoList.Count > 0) {
            var curActivity = Wars_Values.p_data.m_ActivityInfoList.Find((t) => { return t.ActivityID == playerActInfo.actID; });
            if (curActivity != null) {
                //没绑定的情况
                if (playerActInfo.finishTask == 0) {
                    for (int j = 0; j < curActivity.ActivityRewardList.Count; j++) {
                        curActivity.ActivityRewardList[j].RewardState = RewardState.NotCompleted;
                    }
                }
                //领取过的情况
                else {
                    bool state0 = bfo_task.GetBitStatus(0); bool state1 = bfo_task.GetBitStatus(1); bool state2 = bfo_task.GetBitStatus(2);
                    if (state0) {
                        curActivity.ActivityRewardList[0].RewardState = RewardState.IsRewared;
                    }
                    else {
                        curActivity.ActivityRewardList[0].RewardState = RewardState.AllowRewared;
                    }

                    if (state1) {
                        curActivity.ActivityRewardList[1].RewardState = RewardState.IsRewared;
                    }
                    else {
                        curActivity.ActivityRewardList[1].RewardState = RewardState.AllowRewared;
                    }

                    if (state2) {
                        curActivity.ActivityRewardList[2].RewardState = RewardState.IsRewared;
                    }
                    else {
                        curActivity.ActivityRewardList[2].RewardState = RewardState.AllowRewared;
                    }
                }
            }
        }
    }

    private void UpdatePlayTimeInfo(MsgClass.PlayerActInfo playerActInfo) {
        // Completed tasks are claimed or claimable by status bit, with their TimeStamp cleared.
        // The next task gets NotAwarded and TimeStamp = actValue only when the previous one is
        // claimed, or when none are finished. Example: finishTask 2 and status 0b11 put reward 2
        // at NotAwarded with actValue. Status 0b01 locks 2 onward with TimeStamp 0.
        var bitFlagObj = new GamePlayUtility.BitFlagObject(playerActInfo.status);
        if (Wars_Values.p_data.m_ActivityInfoList.Count > 0) {
            var curActivity = Wars_Values.p_data.m_ActivityInfoList.Find((t) => { return t.ActivityID == playerActInfo.actID; });
            if (curActivity != null) {
                //已领取的情况
                for (int j = 0; j < playerActInfo.finishTask; j++) {
                    bool state = bitFlagObj.GetBitStatus(j);
                    if (state) {
                        curActivity.ActivityRewardList[j].RewardState = RewardState.IsRewared;
                        curActivity.ActivityRewardList[j].TimeStamp = 0;
                    }
                    else {
                        curActivity.ActivityRewardList[j].RewardState = RewardState.AllowRewared;
                        curActivity.ActivityRewardList[j].TimeStamp = 0;
                    }
                }
                //对时间和领取状态的设置
                if (playerActInfo.finishTask == 0) {
                    curActivity.ActivityRewardList[0].RewardState = RewardState.NotAwarded;
                    curActivity.ActivityRewardList[0].TimeStamp = playerActInfo.actValue;
                }
                else {
                    if (curActivity.ActivityRewardList[playerActInfo.finishTask - 1].RewardState == RewardState.AllowRewared) {
                        for (int j = playerActInfo.finishTask; j < curActivity.ActivityRewardList.Count; j++) {
                            curActivity.ActivityRewardList[j].RewardState = RewardState.NotCompleted;
                            curActivity.ActivityRewardList[j].TimeStamp = 0;
                        }
                    }
                    if (curActivity.ActivityRewardList[playerActInfo.finishTask - 1].RewardState == RewardState.IsRewared) {
                        for (int j = playerActInfo.finishTask; j < curActivity.ActivityRewardList.Count; j++) {
                            if (j == playerActInfo.finishTask) {
                                curActivity.ActivityRewardList[j].RewardState = RewardState.NotAwarded;
                                curActivity.ActivityRewardList[j].TimeStamp = playerActInfo.actValue;
                            }
                            else {
                                curActivity.ActivityRewardList[j].RewardState = RewardState.NotCompleted;
                                curActivity.ActivityRewardList[j].TimeStamp = 0;
                            }
                        }
                    }
                }
            }
        }
    }

    private void UpdatePlayerFuelGiveInfo(MsgClass.PlayerActInfo playerActInfo) {
        // Every reward is reset to NotCompleted and then marked claimed if its status bit is set.
        // This updater never makes a reward claimable.
        var bitFlagObj = new GamePlayUtility.BitFlagObject(playerActInfo.status);
        var curActivity = Wars_Values.p_data.m_ActivityInfoList.Find((t) => { return t.ActivityID == playerActInfo.actID; });
        if (curActivity != null) {
            for (int j = 0; j < curActivity.ActivityRewardList.Count; j++) {
                curActivity.ActivityRewardList[j].RewardState = RewardState.NotCompleted;
                bool state = bitFlagObj.GetBitStatus(j);
                if (state) {
                    curActivity.ActivityRewardList[j].RewardState = RewardState.IsRewared;
                }
            }
        }
    }
#endregion

}
