/*
 * Shows one activity reward in a slot as an icon and an amount, with a press-and-hold tip for item
 * rewards. SetRewardUI stores the RewardUIInfo, activates the object, hooks the long-press and
 * release handlers and picks the icon by reward type. The long-press handler later reads that
 * stored info. HideRewardUI only deactivates the object, and OnDestroy clears both handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ActivityRewardUI : MonoBehaviour
{
    public RawImage Reward_Icon = null;
    public Text Reward_Text = null;
    /// <summary>
    /// Null until SetRewardUI runs, so a long press before then does nothing.
    /// </summary>
    RewardUIInfo rewardUIInfo = null;

    void OnDestroy()
    {
        if (this.gameObject != null)
        {
            UGUIListener.Get(this.gameObject).onLongPress = null;
            UGUIListener.Get(this.gameObject).onLongPressUp = null;
        }
    }

    /// <summary>
    /// Only Item rewards carry a reward record with a name, description and icon, so currency
    /// rewards show no tip. The tip is anchored to the icon's RectTransform.
    /// </summary>
    private void _longPressRewardIcon(GameObject ob)
    {
        if (rewardUIInfo == null)
        {
            return;
        }
        if (rewardUIInfo.rewardType == RewardType.Item)
        {
            RectTransform target_rcTf = Reward_Icon.transform as RectTransform;
            TipPanel.Instance.SetItemInfo(rewardUIInfo.reward.RewardName, rewardUIInfo.reward.RewardDescr, rewardUIInfo.reward.RewardIcon, target_rcTf);
        }
    }
    private void _longPressUpRewardIcon(GameObject ob)
    {
        TipPanel.Instance.SetVisible(false);
    }
    public void SetRewardUI(RewardUIInfo curRewardUIInfo)
    {
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        // The delegates are assigned rather than added, so calling SetRewardUI again replaces the
        // handlers instead of stacking them.
        if (this.gameObject != null)
        {
            UGUIListener.Get(this.gameObject).onLongPress = _longPressRewardIcon;
            UGUIListener.Get(this.gameObject).onLongPressUp = _longPressUpRewardIcon;
        }

        rewardUIInfo = curRewardUIInfo;
        // Currency types reuse shared textures held by ActivityPanel, so that panel instance must
        // exist. Items load their own icon by name.
        switch (rewardUIInfo.rewardType)
        {
            //Gold
            case RewardType.Gold:
                {
                    Reward_Icon.texture = ActivityPanel._ins.Gold;
                    break;
                }
            //Silver
            case RewardType.Silver:
                {
                    Reward_Icon.texture = ActivityPanel._ins.Silver;
                    break;
                }
            //Medal
            case RewardType.Medal:
                {
                    Reward_Icon.texture = ActivityPanel._ins.Medal;
                    break;
                }
            //Oil
            case RewardType.Oil:
                {
                    Reward_Icon.texture = ActivityPanel._ins.Oil;
                    break;
                }
            //Item
            case RewardType.Item:
                {
                    Reward_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, rewardUIInfo.reward.RewardIcon) as Texture;
                    
                    break;
                }
        }
        // Set for every reward type; for example, a gold reward of 500 shows "500".
        Reward_Text.text = rewardUIInfo.rewardNum.ToString();
    }
    public void HideRewardUI()
    {
        this.gameObject.SetActive(false);
    }

}
