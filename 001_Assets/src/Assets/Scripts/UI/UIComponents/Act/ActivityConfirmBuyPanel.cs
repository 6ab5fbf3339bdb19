/*
 * Confirmation dialog for claiming an activity reward: ShowActConfirmBuyPanel stores the activity
 * and reward, shows the panel and fills the text; Confirm sends the claim request and hides the
 * panel, and Cancel only hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ActivityConfirmBuyPanel : MonoBehaviour
{
    public Text Desc;
    public GameObject Cancel_But;
    public GameObject Confirm_But;
    private Activity activity;
    private ActivityReward activityReward;


    void Awake()
    {
        UGUIListener.Get(Cancel_But).onClick = OnCancelButClickEvent;
        UGUIListener.Get(Confirm_But).onClick = OnConfirmButClickEvent;
    }

    void OnDestroy()
    {
        UGUIListener.Get(Cancel_But).onClick = null;
        UGUIListener.Get(Confirm_But).onClick = null;
    }

    private void OnCancelButClickEvent(GameObject ob)
    {
        this.gameObject.SetActive(false);
    }

    private void OnConfirmButClickEvent(GameObject ob)
    {
        Singleton<ServerEventMgr>.Instance.RequestGetActAward(activity.ActivityID, activityReward.Counter.ToString(),activity.ActivityType);
        Wars_Values.p_data.curActivityItemChoiced_RewardID = activityReward.RewardID;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Must run before Confirm is clicked, since the confirm handler reads both stored fields.
    /// </summary>
    public void ShowActConfirmBuyPanel(ref Activity curActivity, ref ActivityReward curActReward)
    {
        activity = curActivity;
        this.activityReward = curActReward;
        this.gameObject.SetActive(true);
        // RewardID must be a single integer here: "50" yields [50], and the text puts 50 between
        // two strings from Wars_Values.stringsDic, while a non-numeric ID makes int.Parse throw.
        List<int> goldNum = ActivityReward.ParseRewardID(activityReward.RewardID, RewardIDType.IntType);
        Desc.text = Wars_Values.stringsDic[5704] + goldNum[0].ToString() + Wars_Values.stringsDic[5705];
    }
}
