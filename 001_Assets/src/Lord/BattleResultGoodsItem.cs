/*
 * Shows one reward slot on the battle result screen. Show activates the slot and picks a layout:
 * officers get the star grid, the star frame and a 108 icon, while other goods get the amount
 * text, the normal frame and a 128 icon. It then loads the icon and amount by goods type from
 * config. Item texts and officer data are stored for the long-press handlers on the frame. Those
 * show an item tip or the officer's half-body picture on BattleResultPanel, and hide it again on
 * release.
 */
using UnityEngine;
using MsgClass;
using NorneDor;

public class BattleResultGoodsItem : MonoBehaviour
{
    public UnityEngine.UI.RawImage m_Icon;
	public RectTransform m_IconTrans;
	public GameObject m_AmountObj;
    public UnityEngine.UI.Text m_AmountValueText;
	public UnityEngine.UI.Image m_KuangImage;  //大框
	public GameObject m_StarGridObj;  //星级格子object
	public Sprite m_KuangNormalSprite; //大框上的状态
	public Sprite m_KuangStarSprite;
    public UnityEngine.UI.Image[] m_StarImages;
    public Sprite m_BrightStar;
    public Sprite m_GrayStar;
    public Color[] m_StarColors;

	/// <summary>
	/// Written by Show and read later by the long-press handlers.
	/// </summary>
	private GoodsType m_GoodType = GoodsType.None;
	private MoneyCfgID m_MoneyType;
	private string m_ItemName = string.Empty;
	private string m_ItemDesc = string.Empty;
	private string m_ItemIcon = string.Empty;
	private WarsOfficerInfo m_OfficerData;

    void Start()
    {
        // The press handlers sit on the frame image's object, not on the icon.
        UGUIListener.Get(m_KuangImage.gameObject).onLongPress = _longPressRewardIcon;
        UGUIListener.Get(m_KuangImage.gameObject).onLongPressUp = _longPressUpRewardIcon;
    }

    void OnDestroy()
    {
        UGUIListener.Get(m_KuangImage.gameObject).onLongPress = null;
        UGUIListener.Get(m_KuangImage.gameObject).onLongPressUp = null;
    }

    public void Show(GoodsType goodType, MoneyCfgID moneyType, int chgMoneyValue, DropGoodsInfo goodsInfo)
    {
		base.gameObject.SetActive (true);
		this.m_GoodType = goodType;
		this.m_MoneyType = moneyType;

		if (goodType != GoodsType.OFFICER)
		{
			m_AmountObj.SetActive (true);
			m_StarGridObj.SetActive (false);
			m_KuangImage.sprite = m_KuangNormalSprite;
			m_IconTrans.sizeDelta = new Vector2(128, 128);
		}
		else  /// OFFICER
		{
			m_AmountObj.SetActive(false);
			m_StarGridObj.SetActive(true);
			m_KuangImage.sprite = m_KuangStarSprite;
			m_IconTrans.sizeDelta = new Vector2 (108, 108);

		}

		switch (goodType)
        {
            case GoodsType.None:
                // The None type is only accepted for the two part-experience money ids. Any other
                // id logs an error and leaves the icon and amount from a previous Show untouched.
                if (moneyType == MoneyCfgID.PartGoldExp || moneyType == MoneyCfgID.PartNormalExp)
                {
                    string iconName = CfgMgr.Instance.GetFromUniqueDic<MoneyCfg>(CfgType.Money, (int)moneyType).RewardIconName;
                    this.m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconName) as Texture;
                    this.m_AmountValueText.text = chgMoneyValue.ToString();
                }
                else
                {
                    Debug.LogError("错误");
                }
                break;
            case GoodsType.NORMAL_MONEY:
                {
                    string iconName = CfgMgr.Instance.GetFromUniqueDic<MoneyCfg>(CfgType.Money, (int)moneyType).RewardIconName;
                    this.m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconName) as Texture;
                    this.m_AmountValueText.text = chgMoneyValue.ToString();
                }
                break;
            case GoodsType.MEDAL:
                {
                    string iconName = CfgMgr.Instance.GetFromUniqueDic<MoneyCfg>(CfgType.Money, (int)moneyType).RewardIconName;
					this.m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, iconName) as Texture;
                    // GlobalSetting entry 4 is parsed as the medal cap. "MAX" appears only when
                    // nothing was gained and the player is already at or over the cap. With a cap
                    // of 500, 500 medals and a change of 0, the slot shows "MAX"; with 499 medals
                    // it shows "0".
                    int medalMaxValue = int.Parse(CfgMgr.Instance.GetFromUniqueDic<GlobalSettingCfg>(CfgType.GlobalSetting, 4).Value);
					if (chgMoneyValue == 0 && Wars_Values.p_data.p_Medal >= medalMaxValue)
					{
						this.m_AmountValueText.text = "MAX";
					}
					else
					{
						this.m_AmountValueText.text = chgMoneyValue.ToString();
					}
				   
                }
                break;
            case GoodsType.ITEM:
                {
                    // Name, icon and description are cached so the long-press tip can show them
                    // later.
                    ItemInfo itemData = CfgMgr.Instance.GetFromUniqueDic<NorneDor.WarsItemCfg>(CfgType.WarsItem, goodsInfo.goodsID).ItemData;
                    this.m_ItemName = itemData.ItemName;
                    this.m_ItemIcon = itemData.IconID;
                    this.m_ItemDesc = itemData.Description;
                    this.m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, this.m_ItemIcon) as Texture;
                    this.m_AmountValueText.text = goodsInfo.goodsNum.ToString();
                }
                break;
            case GoodsType.OFFICER:
                {
                    this.m_OfficerData = CfgMgr.Instance.GetFromUniqueDic<WarsOfficerCfg>(CfgType.WarsOfficer, goodsInfo.goodsID).OfficerData;
                    int officerRank = this.m_OfficerData.Rank;
                    int officerRankLimit = this.m_OfficerData.RankLimit;
					// RankLimit indexes the frame colors one-based, so a RankLimit of 3 uses
					// m_StarColors[2]. This needs a RankLimit from 1 up to the array length.
					this.m_KuangImage.color = this.m_StarColors[officerRankLimit - 1]; // 星级数量
                    // The first RankLimit stars are shown and the first Rank of those are bright.
                    // With Rank 2 and RankLimit 4, the stars show bright, bright, gray, gray, and
                    // any others are hidden.
                    for (int i = 0; i < m_StarImages.Length; i++)
                    {
                        if (i < officerRankLimit)
                        {
                            this.m_StarImages[i].gameObject.SetActive(true);
                            this.m_StarImages[i].sprite = (i < officerRank) ? this.m_BrightStar : this.m_GrayStar;
                        }
                        else
                        {
                            this.m_StarImages[i].gameObject.SetActive(false);
                        }
                    }

					// Officers use MiniIconID for the icon; their amount text was already hidden
					// above.
					this.m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, this.m_OfficerData.MiniIconID) as Texture;
                }
                break;
            default:
                Debug.LogError("错误");
                break;
        }
    }

    void _longPressRewardIcon(GameObject ob)
    {
        // Both handlers return early unless Show stored MoneyCfgID.NormalMoney. Item and officer
        // slots therefore react only when that money type was passed in.
        if (this.m_MoneyType != MoneyCfgID.NormalMoney)
        {
            return;
        }

        if (m_GoodType == GoodsType.ITEM)
        {
            // 装备
            RectTransform rect = m_Icon.transform as RectTransform;
            // The tip is anchored to the icon's RectTransform.
            TipPanel.Instance.SetItemInfo(m_ItemName, m_ItemDesc, m_ItemIcon, rect);
        }
        else if (m_GoodType == GoodsType.OFFICER)
        {
            UIManager.ins.GetCompByName<BattleResultPanel>("BattleResultPanel").ShowOfficerHalfBodyPic(this.m_OfficerData);
        }
    }
    /// <summary>
    /// Release undoes the press: it hides the item tip or the officer picture for the same stored
    /// goods type.
    /// </summary>
    void _longPressUpRewardIcon(GameObject ob)
    {
        if (this.m_MoneyType != MoneyCfgID.NormalMoney)
        {
            return;
        }

        if ( m_GoodType == GoodsType.ITEM)
        {
            TipPanel.Instance.SetVisible(false);
        }
        else if (m_GoodType == GoodsType.OFFICER)
        {
            UIManager.ins.GetCompByName<BattleResultPanel>("BattleResultPanel").HideOfficerHalfBodyPic();
        }
    }
}
