/*
 * Plain data record for one activity: each property reads and writes its own private field with no
 * checks or events. The reward, channel and lamp lists start empty, so reads never see null unless
 * a setter assigns null. ActivityManager filters, orders and schedules activities from these
 * values.
 */
using System.Collections.Generic;

public class Activity
{

    private int activityID;
    private string activityName;
    private int activityType;
    private string activityDesc;
    private string activityIcon;
    /// <summary>
    /// Times are kept as strings; ActivityManager passes ActivityBeginTime and
    /// ActivityEndReceiveTime to GamePlayUtility to decide whether an activity is shown, and orders
    /// equal-weight activities by ActivityBeginTime.
    /// </summary>
    private string activityBeginTime;
    private string activityEndTime;
    private string activityBeginReceiveTime;
    private string activityEndReceiveTime;
    private int activityBitFlag;
    private int showType;
    /// <summary>
    /// Primary display order key: ActivityManager sorts shown activities ascending by this value.
    /// </summary>
    private int weight;
    private string logo;
    private List<ActivityReward> activityRewardList = new List<ActivityReward>();
    private List<string> channelIDList = new List<string>();

    /// <summary>
    /// ActivityManager reads four entries by index: [2] as an int choosing how the lamp plays (-1
    /// or a positive count), [1] and [3] passed on to Horseracelamp, and [0] as minutes after a
    /// window's start hour for counted play.
    /// </summary>
    private List<string> lampParamList = new List<string>(); 
   


    public int ActivityID
    {
        get { return activityID; }
        set { activityID = value; }
    }

    public int ActivityType
    {
        get { return activityType; }
        set { activityType = value; }
    }
    public string ActivityName
    {
        get { return activityName; }
        set { activityName = value; }
    }
    public string ActivityDesc
    {
        get { return activityDesc; }
        set { activityDesc = value; }
    }
    public string ActivityIcon
    {
        get { return activityIcon; }
        set { activityIcon = value; }
    }
    public string ActivityBeginTime
    {
        get { return activityBeginTime; }
        set { activityBeginTime = value; }
    }
    public string ActivityEndTime
    {
        get { return activityEndTime; }
        set { activityEndTime = value; }
    }
    public string ActivityBeginReceiveTime
    {
        get { return activityBeginReceiveTime; }
        set { activityBeginReceiveTime = value; }
    }
    public string ActivityEndReceiveTime
    {
        get { return activityEndReceiveTime; }
        set { activityEndReceiveTime = value; }
    }
    public int ActivityBitFlag
    {
        get { return activityBitFlag; }
        set { activityBitFlag = value; }
    }
    public List<ActivityReward> ActivityRewardList
    {
        get { return activityRewardList; }
        set { activityRewardList = value; }
    }
    public List<string> ChannelIDList
    {
        get { return channelIDList; }
        set { channelIDList = value; }
    }
    public int ShowType
    {
        get { return showType; }
        set { showType = value; }
    }
    public int Weight
    {
        get { return weight; }
        set { weight = value; }
    }

    public string Logo
    {
        get { return logo; }
        set { logo = value; }
    }

    public List<string> LampParamList
    {
        get { return lampParamList; }
        set { lampParamList = value; }
    }
}
