/*
 * Holds some of ServerEventMgr's handlers for server replies, and most of them change state on the
 * shared Wars_Values.p_data object or route an error to the UI. Activity updates match the
 * incoming PlayerActInfo to a loaded Activity by ID and turn its status bits and finishTask count
 * into a RewardState for each reward, while the month-card path also stores a whole-day
 * ValidateTime. Most error handlers log, then let CommonFunc.ShowErrorMsgBox try to show the error
 * and only raise EventClass.TriggerErrorEvent when it returns false. The login error handler
 * either opens a rename prompt that reconnects and resends Req_Login with the typed name, or sends
 * the player back to the TitleWars scene. Battle handlers place deployed ships, close the big map
 * for the local seat, and keep replenishment replies in a dictionary keyed by pointID.
 */
using UnityEngine;
using MsgClass;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public partial class ServerEventMgr : Singleton<ServerEventMgr>
{
	/// <summary>
	/// Handles an activity change that arrives for one player. The info is first added to
	/// m_SpecPlayerActInfoList. If no loaded activity has its actID, the entry stays in that list.
	/// If a match is found, UpdateSpecPlayerActInfo receives both the activity and the info by ref,
	/// and afterwards the value held in temp is removed from the list.
	/// </summary>
	private void _receiveGetPlayerActInfoChg(SessionData sd)
	{
		if (IsSessionDataNull<MsgClass.Ans_playerActInfoChg>(sd))
			return;

		MsgClass.Ans_playerActInfoChg PlayerActInfo = sd.getData<MsgClass.Ans_playerActInfoChg>();

		// Find returns null when m_ActivityInfoList holds no activity with this ID. That null
		// selects the branch that keeps the info in the list.
		Activity currentOperationActivityData = Wars_Values.p_data.m_ActivityInfoList.Find(t => t.ActivityID == PlayerActInfo.actInfo.actID);
		Wars_Values.p_data.m_SpecPlayerActInfoList.Add(PlayerActInfo.actInfo);
		MsgClass.PlayerActInfo temp = PlayerActInfo.actInfo;
		if (currentOperationActivityData != null)
		{
			UpdateSpecPlayerActInfo(ref currentOperationActivityData, ref temp);
			Wars_Values.p_data.m_SpecPlayerActInfoList.Remove(temp);

		}
	}



	/// <summary>
	/// Sets every reward's state for a first-pay style activity. Rewards below finishTask are
	/// marked claimed, claimable or not awarded. Rewards at or above finishTask are marked not
	/// completed. finishTask must not exceed ActivityRewardList.Count, or the indexer throws.
	/// Example: finishTask 3 with GetBitStatus true for 0 and 2 gives rewards 0 and 2 IsRewared,
	/// reward 1 AllowRewared or NotAwarded, and reward 3 onward NotCompleted.
	/// </summary>
	private void UpdatePlayerFirstPayInfo(MsgClass.PlayerActInfo playerActInfo)
	{
		GamePlayUtility.BitFlagObject aStatus = new GamePlayUtility.BitFlagObject(playerActInfo.status);
		Activity currentOperationActivityData = Wars_Values.p_data.m_ActivityInfoList.Find(t => t.ActivityID == playerActInfo.actID);
		if (currentOperationActivityData != null)
		{
			for (int i = 0; i < playerActInfo.finishTask; i++)
			{
				// A true bit at index i means reward i has already been collected. No time check
				// is made for that reward.
				bool bitStatus = aStatus.GetBitStatus(i);
				if (bitStatus == true)
					currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.IsRewared;
				else
				{
					// Both bounds are checked again for each unclaimed reward. A reward is
					// claimable only when the begin-time check returns zero or more and the
					// end-time check returns a negative value. Any other result gives NotAwarded.
					int temp2 = GamePlayUtility.CheckCurrentTime(currentOperationActivityData.ActivityBeginReceiveTime);
					int temp1 = GamePlayUtility.CheckCurrentTime(currentOperationActivityData.ActivityEndReceiveTime);
					if (temp2 >= 0 && temp1 < 0)
						currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.AllowRewared;
					else
						currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.NotAwarded;
				}
			}
			// Starts at finishTask, so it does nothing when finishTask is equal to or larger than
			// the reward count.
			for (int i = playerActInfo.finishTask; i < currentOperationActivityData.ActivityRewardList.Count; i++)
			{
				currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.NotCompleted;
			}
		}

	}



	/// <summary>
	/// Uses the same reward mapping as UpdatePlayerFirstPayInfo. Before the lookup it also stores
	/// actValue as the player's cumulative gold, so the total is updated even if no activity with
	/// this ID is loaded.
	/// </summary>
	private void UpdatePlayerConsumeInfo(MsgClass.PlayerActInfo playerActInfo)
	{
		Wars_Values.p_data.PlayerCumulativeGold = playerActInfo.actValue;

		GamePlayUtility.BitFlagObject aStatus = new GamePlayUtility.BitFlagObject(playerActInfo.status);
		// On an empty list Find would already return null. This check just skips the lookup.
		if (Wars_Values.p_data.m_ActivityInfoList.Count > 0)
		{
			Activity currentOperationActivityData = Wars_Values.p_data.m_ActivityInfoList.Find(t => t.ActivityID == playerActInfo.actID);
			if (currentOperationActivityData != null)
			{
				for (int i = 0; i < playerActInfo.finishTask; i++)
				{
					bool bitStatus = aStatus.GetBitStatus(i);
					if (bitStatus == true)
						currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.IsRewared;
					else
					{
						int temp2 = GamePlayUtility.CheckCurrentTime(currentOperationActivityData.ActivityBeginReceiveTime);
						int temp1 = GamePlayUtility.CheckCurrentTime(currentOperationActivityData.ActivityEndReceiveTime);
						if (temp2 >= 0 && temp1 < 0)
							currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.AllowRewared;
						else
							currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.NotAwarded;
					}
				}
				for (int i = playerActInfo.finishTask; i < currentOperationActivityData.ActivityRewardList.Count; i++)
				{
					currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.NotCompleted;
				}
			}
		}
	}



	/// <summary>
	/// Uses the same claimed, claimable, not-awarded and not-completed mapping for a level
	/// activity. actValue is not read here.
	/// </summary>
	private void UpdatePlayerLevelInfo(MsgClass.PlayerActInfo playerActInfo)
	{
		GamePlayUtility.BitFlagObject aStatus = new GamePlayUtility.BitFlagObject(playerActInfo.status);
		if (Wars_Values.p_data.m_ActivityInfoList.Count > 0)
		{
			Activity currentOperationActivityData = Wars_Values.p_data.m_ActivityInfoList.Find(t => t.ActivityID == playerActInfo.actID);
			if (currentOperationActivityData != null)
			{
				for (int i = 0; i < playerActInfo.finishTask; i++)
				{
					bool bitStatus = aStatus.GetBitStatus(i);
					if (bitStatus == true)
						currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.IsRewared;
					else
					{
						int temp2 = GamePlayUtility.CheckCurrentTime(currentOperationActivityData.ActivityBeginReceiveTime);
						int temp1 = GamePlayUtility.CheckCurrentTime(currentOperationActivityData.ActivityEndReceiveTime);
						if (temp2 >= 0 && temp1 < 0)
							currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.AllowRewared;
						else
							currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.NotAwarded;
					}
				}
				for (int i = playerActInfo.finishTask; i < currentOperationActivityData.ActivityRewardList.Count; i++)
				{
					currentOperationActivityData.ActivityRewardList[i].RewardState = RewardState.NotCompleted;
				}
			}
		}
	}

	/// <summary>
	/// Sets the month-card flag. Null info or an actValue of 0 means no card. Any other value marks
	/// the player as a card holder, and the single reward's state and the remaining days are then
	/// derived from status. In the no-card branch ValidateTime is not changed.
	/// </summary>
	private void UpdatePlayerCardInfo(MsgClass.PlayerActInfo playerActInfo)
	{
		if (playerActInfo == null || playerActInfo.actValue == 0)
		{
			Wars_Values.p_data.isCarder = false;
		}
		else if (playerActInfo.actValue != 0)
		{
			Wars_Values.p_data.isCarder = true;

			Activity monthCardActivityData = Wars_Values.p_data.m_ActivityInfoList.Find(t => t.ActivityID == playerActInfo.actID);
			if (monthCardActivityData != null)
			{
				// The card activity is expected to have exactly one reward. With more rewards only
				// a log line is written, and with none nothing changes.
				if (monthCardActivityData.ActivityRewardList.Count > 1)
				{
					DebugHandler.Log("月卡奖励Size不能超过2");
				}
				else if (monthCardActivityData.ActivityRewardList.Count == 1)
				{
					//当月卡未领取奖励时
					if (playerActInfo.status == 0)
					{
						// status 0 means today's reward is unclaimed. The days are counted with
						// type 1, so today still counts.
						ComputeCardValidateTime(playerActInfo, 1);
						monthCardActivityData.ActivityRewardList[0].RewardState = RewardState.AllowRewared;
					}
					//当月卡已领取奖励时
					else if (playerActInfo.status == 1)
					{
						// status 1 means the reward is claimed. type 2 takes one more day off the
						// count.
						ComputeCardValidateTime(playerActInfo, 2);
						monthCardActivityData.ActivityRewardList[0].RewardState = RewardState.IsRewared;
					}
				}
			}
		}

	}

	/// <summary>
	/// Turns the card's end time in actValue into whole days left and writes the result to
	/// ValidateTime. Both the end time and the server time are taken as seconds, since the gap is
	/// divided by 86400. The cast truncates. Example: a gap of 262800 s is 3.04 days, which gives 3
	/// for type 1 and 2 for type 2. With less than one day left, type 2 gives -1.
	/// </summary>
	private void ComputeCardValidateTime(MsgClass.PlayerActInfo playerActInfo, int type)
	{
		int serverDay = 0;
		if (playerActInfo == null || playerActInfo.actValue == 0)
		{
			serverDay = 0;
		}
		else if (playerActInfo.actValue != 0)
		{

			double currentTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
			double endTime = playerActInfo.actValue;
			// An end time at or before the current server time gives 0 days. Any type other than 1
			// or 2 also leaves the value at 0.
			if (endTime > currentTime)
			{
				if (type == 1)
				{
					double temp = (endTime - currentTime) / 86400d;
					serverDay = (int)temp;
				}
				else if (type == 2)
				{
					double temp = (endTime - currentTime) / 86400d;
					serverDay = (int)temp - 1;
				}
			}
			else
			{
				serverDay = 0;
			}
		}

		// Written on every path, so a call always replaces the previous value, even with 0.
		Wars_Values.p_data.ValidateTime = serverDay;
	}


	#region Register Event handlers
	/// <summary>
	/// Shows the common shape of most error handlers below. First a log line is written. If
	/// ShowErrorMsgBox(sd) returns true the handler stops. Otherwise the matching SToCEventCode
	/// error event is raised with the same session data, so listeners only hear of errors that were
	/// not shown in a box.
	/// </summary>
	private void _receiveRegisterError(SessionData sd)
	{
		DebugHandler.LogError("1000 ServerEventMgr._receiveRegisterError");
		if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
		{
			return;
		}

		EventClass.TriggerErrorEvent(SToCEventCode.RegisterError, sd);
	}
	#endregion

	#region Login Event handlers
	/// <summary>
	/// Routes a login error by its code. Three codes open a rename prompt. Five other codes skip
	/// the generic error box because they are handled further down. Every code except -101012 then
	/// raises LoginError and disconnects. The player is then either handed to NFLMain on the
	/// TitleWars scene or moved to that scene.
	/// </summary>
	private void _receiveLoginError(SessionData sd)
	{
		DebugHandler.LogError("1001 ServerEventMgr._receiveLoginError");
		MsgClass.ErrorMes errorInfo = sd.getData<MsgClass.ErrorMes>();
        if (errorInfo.errorCode == -101103 || errorInfo.errorCode == -102010 || errorInfo.errorCode==-102004)
        {
            // The prompt text comes from the CommonErrCode config table, looked up by the error
            // code. If no entry exists, it falls back to a plain "error code: N" string.
            var cfg = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.CommonErrCodeCfg>(NorneDor.CfgType.CommonErrCode, errorInfo.errorCode);
            string tip = string.Empty;
            if(cfg!=null)
            {
                tip = cfg.Value;
            }
            else
            {
                tip = "error code: "+ errorInfo.errorCode.ToString();
            }
            
            // The input box blocks spaces through _createNameValidateCallback, limits input to 16
            // characters and shows a random-name button. Pressing OK runs OnClickNewNameOK.
            MessageBox.Show(new MessageBoxInfo()
            {
                isShowWarning = true,
                isShowContent = false,
                isShowInput = true,
                inputTipsStr =  tip,
                validateInputCallback =(InputField.OnValidateInput)_createNameValidateCallback,
                okDelegate = OnClickNewNameOK,
                inputLengthLimit = 16,
                isShowRandomBtn = true,
            });
        }

        else if (errorInfo.errorCode != -101018 && errorInfo.errorCode != -101021 && errorInfo.errorCode != -101023&&errorInfo.errorCode != -101024 && errorInfo.errorCode != -101012)
        {
            Singleton<CommonFunc>.Instance.ShowErrorMsgBox(errorInfo.errorCode);
        }

        // Runs for every error code before the scene checks below.
        MessageBox.GotoNext(MessageBoxType.Login);
		// The active scene is read once and used by both the -101012 branch and the final branch.
		Scene curScene = SceneManager.GetActiveScene();
		//登录游戏失败返回登录界面
		//-101012:系统维护，不回登录界面，已经跳转到登录场景的不再跳转
		if (errorInfo.errorCode == -101012)
		{
			NetManager.TriggerServerLost(); //强制退出回到登录界面

			Singleton<CommonFunc>.Instance.ShowErrorMsgBox(errorInfo.errorCode);
			NetMessageBox.ins.Close();

			if (curScene.name.Equals("TitleWars") == false)
				ChangeScenePanel.GoTo("TitleWars");
			return;
		}

		// The error event is raised before the connection is closed.
		EventClass.TriggerErrorEvent(SToCEventCode.LoginError, sd);
		NetManager.Disconnect();
		if (curScene.name.Equals("TitleWars"))
		{
			// Only these four codes are passed to NFLMain while on the TitleWars scene. Other
			// codes just stay on that scene after the disconnect.
			if (errorInfo.errorCode == -101018 || errorInfo.errorCode == -101021 || errorInfo.errorCode == -101023 || errorInfo.errorCode == -101024)
            {
                if(errorInfo.errorCode == -101024)
                {
                    // This flag is set before _receiveLoginGameError runs, so that call can
                    // already see it.
                    NFLMain.ins.IsUpdateResVersionFromLogin = true;
                }
				NFLMain.ins._receiveLoginGameError(errorInfo.errorCode); //登录游戏失败
			}
		}
		else
			ChangeScenePanel.GoTo("TitleWars");

	}

	//检查姓名的合规性，不允许出现空格
	private char _createNameValidateCallback(string text, int charIndex, char addedChar)
	{
		// Returning '\0' from a Unity InputField validator stops the typed character from being
		// added. All other characters are passed through unchanged.
		if (addedChar ==' ')
		{
			return '\0';
		}

		return addedChar;
	}
    /// <summary>
    /// OK handler for the rename prompt. An empty name shows an error. A name rejected by
    /// BadWorldsFilter clears the field and shows an error. In both cases it returns false.
    /// Otherwise it starts a reconnect and returns true.
    /// </summary>
    private bool OnClickNewNameOK()
    {
        if(MessageBox.ins.m_InputField.text.Equals(string.Empty))
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(NameIsEmptyMsg);
            return false;
        }

        var str = MessageBox.ins.m_InputField.text;
        string bad;
        // The filter's out parameter is not used. Only the pass or fail result decides what
        // happens.
        if (!GamePlayUtility.BadWorldsFilter(str,out bad))
        {
            MessageBox.ins.m_InputField.text = string.Empty;
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(IllegalNameMsg);
            return false;
        }

        //retry to connection with new name
        this._connectWithName();

        return true;
    }
    /// <summary>
    /// Reconnects using the server address saved in PlayerPrefs. If the IP or the port key is
    /// missing, it quietly does nothing. int.Parse throws if the saved port string is not a number.
    /// </summary>
    private void _connectWithName()
    {
        if(!PlayerPrefs.HasKey("NFLServerIP") ||
            !PlayerPrefs.HasKey("NFLServerPort"))
        {
            return;
        }

        var ip = PlayerPrefs.GetString("NFLServerIP");
        var p = int.Parse(PlayerPrefs.GetString("NFLServerPort"));

        // _loginWithName is the callback after the async connect completes, so the login request
        // is only sent once the socket is ready.
        NetManager.ConnectAsync(ip, p, this._loginWithName, 0);
    }
    /// <summary>
    /// Resends the login using the stored NetManager.loginInfo. playerName is read from the message
    /// box's input field when this runs, so that field must still hold the chosen name after the
    /// async connect.
    /// </summary>
    private void _loginWithName(SocketTcp socketTcp)
    {

        
        NetManager.Send(new MsgClass.Req_Login()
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
            playerName = MessageBox.ins.m_InputField.text,
        }, CToSEventCode.Login, null);
    }


    /// <summary>
    /// Closes the login message box before any error box is shown. Otherwise it follows the common
    /// log, box, event pattern.
    /// </summary>
    private void _receiveRecommendServerError(SessionData sd)
    {
        DebugHandler.LogError("1007 ServerEventMgr._receiveRecommendServerError");
        //点击游戏服务器列表返回登录界面
        MessageBox.GotoNext(MessageBoxType.Login);
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.RecommendServerError, sd);
    }
    #endregion
    #region Wars Event handlers
    /// <summary>
    /// Same log, box, event pattern as the other error handlers.
    /// </summary>
    private void _receivePlayerWarsInfoError(SessionData sd)
    {
        DebugHandler.LogError("2001 ServerEventMgr._receivePlayerWarsInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.PlayerWarsInfoError, sd);
    }

    private void _receivePlayerNationInfoError(SessionData sd)
    {
        DebugHandler.LogError("2002 ServerEventMgr._receivePlayerNationInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.PlayerNationInfoError, sd);
    }
    #endregion
    #region Team Event handlers
    /// <summary>
    /// Same pattern, but logged with Log instead of LogError.
    /// </summary>
    private void _receivePlayerTeamInfoError(SessionData sd)
    {
        DebugHandler.Log("2005 ServerEventMgr._receivePlayerTeamInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.PlayerTeamInfoError, sd);
    }

    private void _receiveChangeShipError(SessionData sd)
    {
        DebugHandler.Log("2006 ServerEventMgr._receiveChangeShipError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.ChangeShipError, sd);
    }

    private void _receiveCreateTeamError(SessionData sd)
    {
        DebugHandler.Log("2007 ServerEventMgr._receiveCreateTeamError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.CreateTeamError, sd);
    }

    /// <summary>
    /// For error code -102120 the error box is skipped, so JoinTeamError is always raised. Other
    /// codes follow the usual pattern. getData runs before the null test on sd.
    /// </summary>
    private void _receiveJoinTeamError(SessionData sd)
    {
        DebugHandler.Log("2008 ServerEventMgr._receiveJoinTeamError");
        int errorCode = sd.getData<MsgClass.ErrorMes>().errorCode;
        if (sd == null || sd.getData<MsgClass.ErrorMes>().errorCode != -102120)
        {
            if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
            {
                return;
            }
        }

        EventClass.TriggerErrorEvent(SToCEventCode.JoinTeamError, sd);
    }

    private void _receiveLeaveTeamError(SessionData sd)
    {
        DebugHandler.Log("2009 ServerEventMgr._receiveLeaveTeamError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.LeaveTeamError, sd);
    }

    private void _receiveInviteJoinTeamError(SessionData sd)
    {
        DebugHandler.Log("2010 ServerEventMgr._receiveInviteJoinTeamError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.InviteJoinTeamError, sd);
    }

    private void _receiveNotifyJoinTeamError(SessionData sd)
    {
        DebugHandler.Log("2011 ServerEventMgr._receiveNotifyJoinTeamError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyJoinTeamError, sd);
    }

    private void _receiveKickTeamMemberError(SessionData sd)
    {
        DebugHandler.Log("2012 ServerEventMgr._receiveKickTeamMemberError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.KickTeamMemberError, sd);
    }

    private void _receiveTeamMemberChangeStatusError(SessionData sd)
    {
        DebugHandler.Log("2013 ServerEventMgr._receiveTeamMemberChangeStatusError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.TeamMemberChangeStatusError, sd);
    }

    private void _receiveNotifyPlayerApplyJoinTeamError(SessionData sd)
    {
        DebugHandler.Log("2040 ServerEventMgr._receiveNotifyPlayerApplyJoinTeamError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyPlayerApplyJoinTeamError, sd);
    }

    private void _receiveHandlePlayerJoinTeamError(SessionData sd)
    {
        DebugHandler.Log("2041 ServerEventMgr._receiveHandlePlayerJoinTeamError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.HandlePlayerJoinTeamError, sd);
    }

    private void _receiveGatherAllTeamMemberError(SessionData sd)
    {
        DebugHandler.Log("2042 ServerEventMgr._receiveGatherAllTeamMemberError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.GatherAllTeamMemberError, sd);
    }
    /// <summary>
    /// Raises NotifyMemberInfoChgError when no box is shown.
    /// </summary>
    private void _receiveNotifyMemberInfoChgError(SessionData sd)
    {
        DebugHandler.Log("2043 ServerEventMgr._receiveTeamLeaderChangeError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyMemberInfoChgError, sd);
    }

    private void _receiveGetTeamListError(SessionData sd)
    {
        DebugHandler.Log("2044 ServerEventMgr._receiveGetTeamListError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.GetTeamListError, sd);
    }

    /// <summary>
    /// Raises NotifyCancelBattlError when no box is shown.
    /// </summary>
    private void _receiveNotifyCancelBattleError(SessionData sd)
    {
        DebugHandler.Log("2045 ServerEventMgr._receiveNotifyCancelBattleError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyCancelBattlError, sd);
    }

    private void _receiveChangeBattleError(SessionData sd)
    {
        DebugHandler.Log("2046 ServerEventMgr._receiveChangeBattleError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.ChangeBattleError, sd);
    }

    #endregion

    /// <summary>
    /// No error box is tried here. The handler only returns when the null check for
    /// Ans_PlayerWarsInfoChg reports null data, and otherwise raises the event directly.
    /// </summary>
    private void _receivePlayerWarsInfoChgError(SessionData sd)
    {
        DebugHandler.LogError("2015 ServerEventMgr._receivePlayerWarsInfoChgError");
        if (IsSessionDataNull<MsgClass.Ans_PlayerWarsInfoChg>(sd))
            return;

        EventClass.TriggerErrorEvent(SToCEventCode.PlayerWarsInfoChgError, sd);

    }
    #region mail event handlers
    /// <summary>
    /// Mail error handlers from here on follow the log, box, event pattern.
    /// </summary>
    private void _receiveMailsCountError(SessionData sd)
    {
        DebugHandler.Log("2016 ServerEventMgr._receiveMailsCountError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.MailsCountError, sd);
    }
    private void _receivePlayerMailsError(SessionData sd)
    {
        DebugHandler.Log("2017 ServerEventMgr._receivePlayerMailsError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.PlayerMailsError, sd);
    }
    private void _receiveDelMailError(SessionData sd)
    {
        DebugHandler.Log("2018 ServerEventMgr._receiveDelMailError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.DelMailError, sd);
    }
    private void _receiveNotifyNewMailError(SessionData sd)
    {
        DebugHandler.Log("2020 ServerEventMgr._receiveNotifyNewMailError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.NotifyNewMailError, sd);
    }

    private void _receiveGetMailAwardError(SessionData sd)
    {
        DebugHandler.Log("2021 ServerEventMgr._receiveGetMailAwardError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.GetMailAwardError, sd);
    }

    private void _receiveUnlockScreenError(SessionData sd)
    {
        DebugHandler.Log("2022 ServerEventMgr._receiveUnlockScreenError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.UnlockScreenError, sd);
    }
    #endregion
    #region Player Tech Info
    /// <summary>
    /// Tech error handlers follow the same pattern.
    /// </summary>
    private void _receivePlayerTechInfoError(SessionData sd)
    {
        DebugHandler.Log("2200 ServerEventMgr._receivePlayerTechInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.PlayerTechInfoError, sd);
    }


    private void _receiveUnlockShipError(SessionData sd)
    {
        DebugHandler.LogError("2201 ServerEventMgr._receiveUnlockShipError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.UnLockShipError, sd);
    }

    private void _receiveUnlockPartsError(SessionData sd)
    {
        DebugHandler.LogError("2202 ServerEventMgr._receiveUnlockPartsError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.UnlockPartsError, sd);
    }

    private void _receiveExchangeExpError(SessionData sd)
    {
        DebugHandler.LogError("2203 ServerEventMgr._receiveExchangeExpError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.ExchangeExpError, sd);
    }
    #endregion
    #region Player Ship
    /// <summary>
    /// Ship error handlers follow the same pattern.
    /// </summary>
    private void _receivePlayerShipDetailError(SessionData sd)
    {
        ////关闭船详情等待框
        MessageBox.GotoNext(MessageBoxType.RequestDetailWaiting);

        // The detail waiting box has already been moved on at this point, so it is dismissed
        // whether or not the error box is shown.
        DebugHandler.LogError("2301 ServerEventMgr._receivePlayerShipDetailError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.PlayerShipDetailError, sd);
    }

    private void _receiveOfficerInfoError(SessionData sd)
    {
        DebugHandler.LogError("2302 ServerEventMgr._receiveOfficerInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.OfficerInfoError, sd);
    }

    private void _receiveBuyNewShipError(SessionData sd)
    {
        DebugHandler.LogError("2303 ServerEventMgr._receiveBuyNewShipError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.BuyNewShipError, sd);
    }
    /// <summary>
    /// Same pattern, raising ModifyArmorError.
    /// </summary>
    private void _receiveModifyArmorError(SessionData sd)
    {
        DebugHandler.LogError("2303 ServerEventMgr._receiveModifyArmorError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.ModifyArmorError, sd);
    }

    private void _receiveSellShipError(SessionData sd)
    {
        DebugHandler.LogError("2308 ServerEventMgr._receiveSellShipError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.SellShipError, sd);
    }

    private void _receiveModifyOfficerError(SessionData sd)
    {
        DebugHandler.LogError("2309 ServerEventMgr._receiveModifyOfficerError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.ModifyOfficerError, sd);
    }

    private void _receiveTransRankError(SessionData sd)
    {
        DebugHandler.LogError("2310 ServerEventMgr._receiveTransRankError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.TransRankError, sd);
    }
    private void _receiveRefreshShipStatusInfoError(SessionData sd)
    {
        DebugHandler.LogError("2311 ServerEventMgr._receiveRefreshShipStatusInfoError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.RefreshShipStatusInfoError, sd);
    }
    private void _receiveUpOfficerError(SessionData sd)
    {
        DebugHandler.LogError("2313 ServerEventMgr._receiveUpOfficerError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.UpOfficerError, sd);
    }

    private void _receiveModifyPlaneError(SessionData sd)
    {
        DebugHandler.LogError("2314 ServerEventMgr._receiveModifyPlaneError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.ModifyPlaneError, sd);
    }

    #endregion
    #region Battle
    /// <summary>
    /// Battle error handlers follow the same pattern. Leaving a battle raises QuitBattleError.
    /// </summary>
    private void _receiveEnterBattleError(SessionData sd)
    {
        DebugHandler.Log("2400 ServerEventMgr._receiveEnterBattleError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.EnterBattleError, sd);
    }

    private void _receiveStartBattleError(SessionData sd)
    {
        DebugHandler.Log("2401 ServerEventMgr._receiveStartBattleError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.StartBattleError, sd);
    }

    private void _receiveLeaveBattleError(SessionData sd)
    {
        DebugHandler.LogError("2402 ServerEventMgr._receiveLeaveBattleError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.QuitBattleError, sd);
    }
    #endregion
    #region ChangeAmmoSet
    private void _receiveChangeAmmoSet(SessionData sd)
    {
    }

    private void _receiveChangeAmmoSetError(SessionData sd)
    {

    }
    #endregion
    #region BattleDeploy
    /// <summary>
    /// Places a deployed ship. It needs a live scene manager and position info. Rotation uses only
    /// the Y angle, so the ship stays level. When the seat is the local player's, the redeploy flag
    /// is cleared and the big map closes after a delay if the MapBtn component exists.
    /// </summary>
    private void _receiveBattleDeploy(SessionData sd)
    {

        if (IsSessionDataNull<MsgClass.Ans_BattleDeploy>(sd))
            return;

        MsgClass.Ans_BattleDeploy data = sd.getData<MsgClass.Ans_BattleDeploy>();


        if (Wars_SceneManage._ins != null && data != null && data.syncInfo != null && data.syncInfo.positionInfo != null)
        {

            int seatID_local = data.seatID;
            Vector3 pos = new Vector3(data.syncInfo.positionInfo.posX, data.syncInfo.positionInfo.posY, data.syncInfo.positionInfo.posZ);
            Vector3 rotation = new Vector3(0,data.syncInfo.positionInfo.rotY, 0);

            Wars_SceneManage._ins.ShowTargetShipLocalValue(data.seatID, pos, rotation);


            if (Wars_Values.CombatData.seatID == seatID_local)
            {
                Wars_Values.CombatData.IsNeedDisploy = 0;

                if ( UIManager.ins != null && UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn") != null )
                {
                    UIManager.ins.GetCompByName<MapOpenBtnCtrl>("MapBtn").DelayCloseBigMapanel();
                }
            }

        }


    }

    /// <summary>
    /// Logs the deploy error code and shows an OK box with text 5763 from stringsDic. Pressing OK
    /// goes to OnDeployErrorOKBtnClickEvent.
    /// </summary>
    private void _receiveBattleDeployError(SessionData sd)
    {

        MsgClass.ErrorMes errorInfo = sd.getData<MsgClass.ErrorMes>();

        int errorCode_local = errorInfo.errorCode;

        Debug.Log(" 2431 部署请求“错误”反馈: errorCode===" + errorCode_local);


        MessageBox.Show(new MessageBoxInfo()
        {
            isShowOk = true,
            contentStr = Wars_Values.stringsDic[5763],
            okDelegate = OnDeployErrorOKBtnClickEvent
        });

    }
    /// <summary>
    /// Opens the bot deploy content on the minimap. It always returns false, the value held in
    /// _isNeedCloseMessageBox.
    /// </summary>
    private bool OnDeployErrorOKBtnClickEvent()
    {
        //关闭
        bool _isNeedCloseMessageBox = false;


        if (UIManager.ins != null)
        {
            UIManager.ins.GetCompByName<MinimapPanel>("MinimapPanel").deployContentCtrl.ShowBotDeployContent();
        }

        return _isNeedCloseMessageBox;
    }
    private void _receiveOperatePoint(SessionData sd)
    {

    }

    private void _receiveOperatePointError(SessionData sd)
    {

    }

    /// <summary>
    /// Raises ReceiveReplenishmentStatus with the original session data. The DeepClone result is
    /// not passed on to the event.
    /// </summary>
    private void _receiveReplenishmentStatus(SessionData sd)
    {
        if (IsSessionDataNull<MsgClass.Ans_ReplenishmentStatus>(sd))
            return;

        MsgClass.Ans_ReplenishmentStatus deepCopyReplanAnsInfo = Singleton<CommonFunc>.Instance.DeepClone(sd.getData<MsgClass.Ans_ReplenishmentStatus>());

        EventClass.TriggerEvent(SToCEventCode.ReceiveReplenishmentStatus, sd);
    }
    private void _receiveReplenishmentStatusError(SessionData sd)
    {

    }

    /// <summary>
    /// Sets the scene's isSuccess to true and stores the DeepClone result by pointID. A later reply
    /// for the same point replaces the earlier one, so the dictionary holds only the latest reply
    /// per point.
    /// </summary>
    private void _receiveReplenishment(SessionData sd)
    {//处理
        if (IsSessionDataNull<MsgClass.Ans_Replenishment>(sd))
            return;

        MsgClass.Ans_Replenishment deepCopyReplanAnsInfo = Singleton<CommonFunc>.Instance.DeepClone(sd.getData<MsgClass.Ans_Replenishment>());

        if (Wars_SceneManage._ins != null)
        {
            Wars_SceneManage._ins.isSuccess = true;
        }

        if (Wars_Values.p_data.curReplenishmentInfoDic.ContainsKey(deepCopyReplanAnsInfo.pointID))
        {
            Wars_Values.p_data.curReplenishmentInfoDic[deepCopyReplanAnsInfo.pointID] = deepCopyReplanAnsInfo;
        }
        else
        {
            Wars_Values.p_data.curReplenishmentInfoDic.Add(deepCopyReplanAnsInfo.pointID, deepCopyReplanAnsInfo);
        }

    }


    /// <summary>
    /// Only sets the scene's isSuccess to false. No error box is shown and no event is raised.
    /// </summary>
    private void _receiveReplenishmentError(SessionData sd)
    {
        if (Wars_SceneManage._ins != null)
        {
            Wars_SceneManage._ins.isSuccess = false;
        }
    }
    #endregion
    #region Plane
    /// <summary>
    /// Plane error, using the common log, box, event pattern.
    /// </summary>
    private void _receivePlanePrepareError(SessionData sd)
    {
        DebugHandler.LogError("2435 ServerEventMgr._receivePlanePrepareError");
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.PlanePrepareError, sd);
    }
    #endregion

    /// <summary>
    /// Capture-point error, using the same log, box, event pattern.
    /// </summary>
    private void _receiveHoldCapturePointError(SessionData sd)
    {
        DebugHandler.LogError("2412 ServerEventMgr._receiveHoldCapturePointError");
     
        if (Singleton<CommonFunc>.Instance.ShowErrorMsgBox(sd))
        {
            return;
        }

        EventClass.TriggerErrorEvent(SToCEventCode.HoldCapturePointError, sd);
    }
}
