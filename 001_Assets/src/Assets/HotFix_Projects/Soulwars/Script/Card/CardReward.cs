/*
 * Fills one card-activity reward slot with an icon, a name and an amount, and shows an item tip
 * while the slot is held. Unlike ActivityRewardUI, the long-press handlers are hooked once in
 * Awake and cleared in OnDestroy. SetCardActRewardUI only stores the reward info that those
 * handlers read.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardReward : MonoBehaviour
{
    public RawImage Reward_Img = null;
    public Text Reward_Desc = null;
    public Text Reward_Num = null;

    /// <summary>
    /// Null until SetCardActRewardUI runs, so an early long press shows nothing.
    /// </summary>
    RewardUIInfo rewardUIInfo = null;

    void Awake()
    {
        if (this.gameObject != null)
        {
            UGUIListener.Get(this.gameObject).onLongPress = _longPressRewardIcon;
            UGUIListener.Get(this.gameObject).onLongPressUp = _longPressUpRewardIcon;
        }
    }

    /// <summary>
    /// Only Item rewards open the tip, because only they carry a reward record with a name,
    /// description and icon.
    /// </summary>
    private void _longPressRewardIcon(GameObject ob)
    {
        if (rewardUIInfo == null)
        {
            return;
        }
        if (rewardUIInfo.rewardType == RewardType.Item)
        {
            RectTransform target_rcTf = Reward_Img.transform as RectTransform;
            TipPanel.Instance.SetItemInfo(rewardUIInfo.reward.RewardName, rewardUIInfo.reward.RewardDescr, rewardUIInfo.reward.RewardIcon, target_rcTf);
        }
    }
    private void _longPressUpRewardIcon(GameObject ob)
    {
        TipPanel.Instance.SetVisible(false);
    }

    void OnDestroy()
    {
        if (this.gameObject != null)
        {
            UGUIListener.Get(this.gameObject).onLongPress = null;
            UGUIListener.Get(this.gameObject).onLongPressUp = null;
        }
    }


    public void SetCardActRewardUI(RewardUIInfo curRewardUIInfo)
    {
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        rewardUIInfo = curRewardUIInfo;
        string nameTip = null;

        // Currencies take a shared ActivityPanel texture and a name from the string table, while
        // items load their own icon and use the reward's own name. A type outside these five
        // leaves the image unchanged and the name null.
        switch (rewardUIInfo.rewardType)
        {
            //Gold
            case RewardType.Gold:
                {
                    Reward_Img.texture = ActivityPanel._ins.Gold;
                    nameTip = Wars_Values.stringsDic[2195];
                    break;
                }
            //Silver
            case RewardType.Silver:
                {
                    Reward_Img.texture = ActivityPanel._ins.Silver;
                    nameTip = Wars_Values.stringsDic[2196];
                    break;
                }
            //Medal
            case RewardType.Medal:
                {
                    Reward_Img.texture = ActivityPanel._ins.Medal;
                    nameTip = Wars_Values.stringsDic[702];
                    break;
                }
            //Oil
            case RewardType.Oil:
                {
                    Reward_Img.texture = ActivityPanel._ins.Oil;
                    nameTip = Wars_Values.stringsDic[5574];
                    break;
                }
            //Item
            case RewardType.Item:
                {
                    Reward_Img.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, rewardUIInfo.reward.RewardIcon) as Texture;
                    
                    nameTip = curRewardUIInfo.reward.RewardName;
                    break;
                }
        }
        Reward_Desc.text = nameTip;
        // The amount is shown for every type; for example, rewardNum 3 shows as "3".
        Reward_Num.text = curRewardUIInfo.rewardNum.ToString();
    }

}
