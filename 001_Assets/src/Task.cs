using System.Collections.Generic;

#if DUPLICATE // AchieveType stands in Assets/Scripts/Module/Task/AchieveType.cs, the copy its callers need (README)
public enum AchieveType
{
    Permanent = 1,   //永久任务
    Daily = 2,   //每日任务
}
#endif

/// <summary>
/// 成就数据
/// </summary>
public class Task
{
    public delegate void UpdateTaskProgressEvent();
    public UpdateTaskProgressEvent updateTaskProgressEvent;

	public delegate void UpdateTaskStateEvent();
	public UpdateTaskStateEvent updateTaskStateEcent;

    private int id;     //任务id
    private string name;  //任务名称
    private string descr;  //任务描述
    private string detail; //任务详情
    private string icon;    //任务图标
    private int eventId;   //条件id
    private int eventNum;   //（对战胜利次数包括人机和真人对战，总体牵扯到局数，比如对战3 局，要求胜利3，任务就完成）
    private int eventCurrentNum;   //对应条件数量
    private int goldNum;     //金币奖励数量
    private int silverNum;     //银币
    private int medalNum;    //勋章

    private AchieveState achieveState;  //成就状态

    private int weight;

    private AchieveType achieveType = AchieveType.Permanent;

    private List<Reward> rewardList = new List<Reward>();

    private int preCondition = -1;//前置任务ID  默认为-1，没有前置任务
    #region public
    public int Id//任务id
    {
        get { return id; }
        set { id = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public string Descr
    {
        get { return descr; }
        set { descr = value; }
    }

    public string Detail
    {
        get { return detail; }
        set { detail = value; }
    }

    public string Icon
    {
        get { return icon; }
        set { icon = value; }
    }

    public int EventId
    {
        get { return eventId; }
        set { eventId = value; }
    }

    public int EventNum
    {
        get { return eventNum; }
        set { eventNum = value; }
    }

    public int EventCurrentNum
    {
        get { return eventCurrentNum; }
        set
        {
            eventCurrentNum = value;
            if (updateTaskProgressEvent != null)
            {
                updateTaskProgressEvent();
            }
        }
    }

    public AchieveType AchieveType
    {
        get { return achieveType; }
        set { achieveType = value; }
    }

    public List<Reward> RewardList
    {
        get { return rewardList; }
        set { rewardList = value; }
    }

    public int GoldNum
    {
        get { return goldNum; }
        set { goldNum = value; }
    }

    public int SilverNum
    {
        get { return silverNum; }
        set { silverNum = value; }
    }
    public int MedalNum
    {
        get { return medalNum; }
        set { medalNum = value; }
    }

    public AchieveState AchieveState
    {
        get { return achieveState; }
        set
        {
            achieveState = value;
            if (updateTaskStateEcent != null)
            {
                updateTaskStateEcent();
            }
        }
    }

    public int PreCondition
    {
        get
        {
            return preCondition;
        }
        set
        {
            preCondition = value;
        }
    }
   
    public int Weight
    {
        get { return weight; }
        set { weight = value; }
    }
    #endregion
}
