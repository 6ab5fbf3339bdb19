public enum Channel
{
	/// <summary>
	/// None is -1, so the default value 0 reads as Local, not None.
	/// </summary>
	None = -1,
	Local = 0,//区域
	World = 1,//世界
	Team = 2,//队伍
	Battle = 3,//战斗
	Private = 4,//私聊
	Fleet = 5,//舰队
}

public enum ItemType
{
	Item = 0,
	Skill = 1,
}

public enum ShipsInAndOutType
{
	FriendIn,
	FriendOut,
	EnemyIn,
	EnemyOut,
}
