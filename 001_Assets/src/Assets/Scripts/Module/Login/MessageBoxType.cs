/*
 * Message box identifiers. None is -1, the values from 1 to 8 cover connection and waiting
 * prompts, and the four- and five-digit values group actions by range, for example the 2300s for
 * ship, officer and plane changes.
 */
using UnityEngine;

public enum MessageBoxType
{
	None = -1,
	Login = 10000,
	ShowBattleResult = 10003,
	GotoNextBattleStage = 10004,

	ConnectWeb = 1,
	CreateNameWaiting = 2,
	RequestDetailWaiting = 3,
	GetServers = 5,

	//UI逻辑需要用到的提示框类型，服务器无需考虑
	WaitChangeQuality = 6,
	IAPConnectWeb = 7,
	DrawCardWaiting = 8,

	JoinTeam = 2008,
	InviteJoinTeam = 2010,
	TeamMemKick = 2012,
	PlayerMailsWaiting = 2017,
	DelMailWaiting = 2018,
	GetMailAwardWaiting = 2021,
	GetTeamList = 2044,
	UnLockClassType = 2201,
	UnLockParts = 2202,
	ExchangeExp = 2203,
	CreateNewShip = 2303,
	ModifyArmor = 2304,
	ChangeShipName = 2305,
	ModifyGun = 2306,
	SellShipWaiting = 2308,
	ModifyOfficerWaiting = 2309,
	TransRankWaiting = 2310,
	UpOfficer = 2313,
	ModifyPlane = 2314,

	/// <summary>
	/// Battle entry and exit, sweeping and plane preparation share the 2400 range.
	/// </summary>
	EnterBattle = 2400,
	LeaveBattle = 2402,
	SweepMission = 2424,
	PlanePrepare = 2435,

	/// <summary>
	/// Purchases, item use and inventory take the 2500s, and the award requests sit at 2600, 2700
	/// and 2800.
	/// </summary>
	BuyProduct = 2501,
	UseItem = 2502,
	ArrangeInventory = 2506,
	RequestCDKeyAwardWaiting = 2600,
	RequestTaskAwardWaiting = 2700,
	RequestActAwardWaiting = 2800,
}
