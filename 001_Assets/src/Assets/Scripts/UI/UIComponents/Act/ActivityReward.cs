/*
 * Holds one reward entry of an activity and calls listener delegates when its state or timestamp
 * changes. ParseRewardID turns a RewardID string into integers, either one number or a
 * dash-separated series.
 */
using System.Collections.Generic;

public class ActivityReward
{

    public delegate void ChangeRewardStateEvent();
    public ChangeRewardStateEvent _ChangeRewardStateEvent;
    public delegate void ChangeRewardStateEvent2(ActivityReward curActReward);
    public ChangeRewardStateEvent2 _ChangeRewardStateEvent2;
    public delegate void ChangeTimeStampEvent();
    public ChangeTimeStampEvent _ChangeTimeStampEvent;

    public List<Reward> RewardList = new List<Reward>();
    public string RewardID;
    public int GoldNum;
    public int SilverNum;
    public int MedalNum;
    public int Counter = 1;
    public int oilNum;
    public string RewardTip;
    private RewardState rewardState;

    /// <summary>
    /// The setter stores the value first, then calls the parameterless delegate and then the one
    /// taking this reward; it fires on every assignment, even when the value is unchanged.
    /// </summary>
    public RewardState RewardState
    {
        get { return rewardState; }
        set
        {
            rewardState = value;
            if (_ChangeRewardStateEvent != null)
            {
                _ChangeRewardStateEvent();
            }
            if (_ChangeRewardStateEvent2 != null)
            {
                _ChangeRewardStateEvent2(this);
            }
        }
    }
    private int  timeStamp;
    public int TimeStamp
    {
        get { return timeStamp; }
        set
        {
            timeStamp = value;
            if(_ChangeTimeStampEvent!=null)
            {
                _ChangeTimeStampEvent();
            }
        }
    }
    public string Icon1;
    public string Icon2;
    /// <summary>
    /// IntType parses the whole string, so "7" gives [7]; IntArrayType splits on dashes and drops
    /// empty pieces, so "12-14" or "12--14" gives [12, 14]. A non-numeric piece makes int.Parse
    /// throw.
    /// </summary>
    public static List<int> ParseRewardID(string RewardID, RewardIDType IdType)
    {
        List<int> rIDList = new List<int>();
        switch (IdType)
        {
            case RewardIDType.IntType:
                rIDList.Add(int.Parse(RewardID));
                break;

            case RewardIDType.IntArrayType:
                string[] rIDs = RewardID.Split(new string[] { "-" }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < rIDs.Length; i++)
                {
                    rIDList.Add(int.Parse(rIDs[i]));
                }
               
                break;
        }
        return rIDList;
    }
}
