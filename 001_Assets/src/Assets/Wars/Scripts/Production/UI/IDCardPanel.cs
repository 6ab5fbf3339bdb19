/*
 * Shows one officer's ID card as a modal with two tabs. The detail tab shows level, experience,
 * proficiency, last ship, nation, job, graded properties and skill; the promotion tab compares the
 * officer with its transfer target and lists the materials, silver and level it needs. Callers
 * must call SetOpenType, then SetVisible(true), then SetOfficerInfo: _reset puts the open type
 * back to Normal, Init clears the readiness flags, and SetOfficerInfo refills them and sets the
 * buttons. Those flags gate the confirm click, which sends a rank-transfer request; the reply
 * handler reopens the panel with the refreshed officer. The aboard click either fires the
 * registered AboardDel at once or first opens SkillfulWarningPanel when a positive proficiency
 * cost results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class IDCardPanel : BaseUIClass
{
    /// <summary>
    /// The int constants from here to GoShipMsg are keys into Wars_Values.stringsDic or
    /// ErrorMessage ids. Lookups use TryGetValue, so a missing key hands a null string to the
    /// label.
    /// </summary>
    public const int SilverNotEnoughMsg = 107;
    public const int CostMsg = 1299;
    public const int SelectMsg = 2021;
    public const int PromotionMsg = 2022;
    public const int CancelMsg = 2023;
    public const int DetailTitleMsg = 2027;
    public const int RankMsg = 2028;
    /// <summary>
    /// Base key for job names: _setJob reads the key JobOffset plus the numeric job, so job 2 reads
    /// key 2035.
    /// </summary>
    public const int JobOffset = 2033;
    public const int PropertyOffset = 2070;
    public const int NationMsg = 2080;
    public const int PropertyMsg = 2081;
    public const int QualityMsg = 2082;
    public const int SkillMsg = 2083;
    public const int DetailMsg = 2084;
    public const int MaterialMsg = 2085;
    public const int AboardMsg = 2086;
    public const int IDCardMsg = 2094;
    public const int NewMsg = 2096;
    public const int LevelMsg = 2102;
    public const int JobTitleMsg = 2104;
    public const int UpgradeSuccessMsg = 2135;
    public const int PractisedClearConfirmMsg = 2136;
    public const int SkillfulMsg = 2137;
    public const int SkillfulShipMsg = 2138;

    public const int SelectReadyMsg = 2247;
    public const int MaterialNotEnoughMsg = 2248;
    public const int OfficerMaterialNotEnoughMsg = 2249;
    public const int OfficerMaterialNotSelect = 2250;
    public const int LevelNotEnough = 2251;
    public const int ForMaterialMsg = 2268;
    public const int GoShipMsg = 2272;

    public const int BasePrice = 20;
    /// <summary>
    /// Proficiency baseline subtracted in _onAboard before the per-point cost is applied. A value
    /// at or below 10 gives a cost of zero or less, so no warning is shown.
    /// </summary>
    public const int BasicSkillful = 10;
    /// <summary>
    /// Icon name used by a skill slot when the officer has no skill or its skill config is not
    /// found.
    /// </summary>
    public const string EmptySkill = "cy_skill_wu";

    /// <summary>
    /// Cast to SToCEventCode for the reply listener and to CToSEventCode for the request, so both
    /// directions share this one value.
    /// </summary>
    private const int TransRankEventCode = 2310;
    /// <summary>
    /// Key of the GlobalSettingCfg whose Value, converted to int, is the per-point proficiency cost
    /// in _onAboard.
    /// </summary>
    private const int SkillfulChangeShipSettingID = 6;

    /// <summary>
    /// Tab currently shown. None appears only as the field's default before Init first runs,
    /// because _setContentType is called only with the other two values.
    /// </summary>
    public enum ContentType
    {
        None = 0,
        DetailContent,
        UpgradeContent
    }

    public enum OfficerRank
    {
        None = 0,
        D,
        C,
        B,
        A,
        S,
        Count
    }

    /// <summary>
    /// Order matters: _setPropertyText produces an index from 0 to 3, and
    /// _getQualityRankColorString casts it to this enum and prints the member name as the grade
    /// letter.
    /// </summary>
    public enum QualityLevel
    {
        C = 0,
        B,
        A,
        S
    }

    /// <summary>
    /// Body and BlackBK are toggled together by SetVisible. BlackBK also closes the panel when
    /// clicked.
    /// </summary>
    public GameObject Body;
    public GameObject BlackBK;
    public GameObject DetailUI;
    public GameObject UpgradeUI;
    public OfficerIcon HalfBodyIcon;
    public Text IDCardTitle;
    public Text DetailText;
    public Text UpgradeText;
    // Detail UI
    public Text Title;
    public Text LevelText;
    public Text JobText;
    public Text NationText;
    public Text SkillfulText;
    public Text SkillfulShipText;
    /// <summary>
    /// Parallel lists indexed by property slot. _setPropertyText keeps each row's parent hidden
    /// unless a property with a config fills that slot.
    /// </summary>
    public List<Text> PropertyTextList;
    public List<Text> PropertyQualityTextList;
    public Text ExpValue;
    public Text SkillfulValue;
    public Text AboardText;
    public Text GoShipText;
    public Text ForMaterialText;
    public GameObject ExpBar;
    public GameObject SkillfulBar;
    public GameObject DetailBtn;
    public GameObject UpgradeBtn;
    public GameObject AboardButton;
    public GameObject GoShipButton;
    public GameObject CancelButton;
    public AttachmentIcon SkillIcon;
    /// <summary>
    /// Index 0 is the detail tab and index 1 the upgrade tab. _setContentType tints the active one
    /// with EnableColor and the other with HideColor, so at least two entries are required.
    /// </summary>
    public List<Image> TabPic;

    // Upgrade UI
    public OfficerIcon BeforeIcon;
    public OfficerIcon AfterIcon;
    public Text UpgradeTitle;
    public Text MaterialTitle;
    public Text LevelText2;
    /// <summary>
    /// Upgrade-tab property rows. _setNextPropertyText builds each one from the detail row text at
    /// the same index, so both lists must cover every target property.
    /// </summary>
    public List<Text> PropertyTextList2;
    public Text SelectBtnText;
    public Text CostText;
    public Text Cost;
    public Text LevelRequireText;
    public Text LevelRequire;
    public Text ConfirmUpgradeButtonText;
    public GameObject SkillInfoObj;
    public AttachmentIcon BeforeSkillIcon;
    public AttachmentIcon AfterSkillIcon;
    /// <summary>
    /// Material slots filled in order by ITEM requirements. Requirements past the last slot are
    /// skipped with a warning.
    /// </summary>
    public List<AttachmentIcon> MaterialIconList;
    public OfficerIcon OfficerMaterialIcon;
    public GameObject SelectOfficerButton;
    public GameObject ConfirmUpgradeButton;
    /// <summary>
    /// Holds the officer cards chosen as promotion material. Its SelectedCardServerID goes into the
    /// request, and IsSelectEnough gates the confirm click.
    /// </summary>
    public SelectMaterialPanel SelectMUI;
    public SkillfulWarningPanel SKWarningUI;

    /// <summary>
    /// Full widths of the experience and proficiency bars. The fill widths are these values scaled
    /// by a fraction.
    /// </summary>
    public float EBarLength = 687f;
    public float SKBarLength = 268f;

    public Color HideColor = new Color(0.7137255f, 0.7137255f, 0.7137255f, 0.63529414f);
    public Color EnableColor = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Set by RegistAboardCallback. While it is null, _confirmAboardCallback does nothing and the
    /// panel stays open.
    /// </summary>
    private AboardDel _aboardHandler = null;
    /// <summary>
    /// Officer being shown. _reset sets it to null on hide, so the button handlers that read it
    /// rely on SetOfficerInfo having run since the panel was last shown.
    /// </summary>
    private WarsOfficerInfo _info;
    private OfficerInventoryPanel.OpenFromType _openType;
    private ContentType _nowContentType;
    /// <summary>
    /// The four readiness flags are cleared by Init, filled by SetOfficerInfo and
    /// _setPromotionRequire, and checked in order by _onConfirmUpgradeButton. The officer flag
    /// starts true because it only turns false when an OFFICER requirement exists.
    /// </summary>
    private bool _isItemEnough;
    private bool _isOfficerEnough = true;
    private bool _isLevelEnough;
    private bool _isMoneyEnough;

    // delegate
    public delegate void AboardDel(int serverID, bool isKeepSkillful);
    public delegate void PromotionDel();

    // initial
    public void Init()
    {
        // Always opens on the detail tab. With the item flag false, an officer without a transfer
        // target fails the confirm click with MaterialNotEnoughMsg.
        _setContentType(ContentType.DetailContent);
        _isItemEnough = false;
        _isOfficerEnough = true;
        _isLevelEnough = false;
        _isMoneyEnough = false;
        string newString;
        Wars_Values.stringsDic.TryGetValue(SelectMsg, out newString);
        SelectBtnText.text = newString;
        return;
    }

    /// <summary>
    /// Showing calls Init. Hiding calls _reset, which clears the officer and the material
    /// selection, so any later SetOfficerInfo must come after the show.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        Body.SetActive(isVisible);
        BlackBK.SetActive(isVisible);

        if(isVisible)
        {
            Init();
        }
        else
        {
            _reset();
        }
    }

    // set
    public void SetOpenType(OfficerInventoryPanel.OpenFromType type)
    {
        _openType = type;
    }

    /// <summary>
    /// A null officer hides only Body; BlackBK stays active. _setPropertyText must run before the
    /// promotion block, because _setNextPropertyText copies the detail rows it writes.
    /// </summary>
    public void SetOfficerInfo(WarsOfficerInfo data)
    {
        if(data == null)
        {
            Body.SetActive(false);
            return;
        }

        _info = data;

        HalfBodyIcon.SetItem(data);

        _setLevel(data.Lv);
        _setExp(data.Lv, data.LvLimit, data.Exp);
        _setSkillful(data.Skillful);
        _setPreviousShip(data.LastShipClass);
        _setNation((int)data.Nation);
        _setJob(JobOffset + (int)data.Job);
        _setPropertyText(data.PropertyID, data.Property, data.GrowUpRate, data.Lv, data.LvLimit);
        _setSkill(data.SkillID);

        // Job value 0 shows the for-material hint; any other job hides it.
        if(data.Job != 0)
        {
            ForMaterialText.gameObject.SetActive(false);
        }
        else
        {
            ForMaterialText.gameObject.SetActive(true);
        }

        // Needs _info set just above and _openType set beforehand by the caller.
        _setTypeButton();

        // Only a positive TransferID with a found config refreshes the promotion tab. Otherwise
        // its widgets keep earlier content and the readiness flags keep their Init values.
        if(data.TransferID > 0)
        {
            var cfg = CfgMgr.Instance.GetFromUniqueDic<WarsOfficerCfg>(CfgType.WarsOfficer, data.TransferID);
            if (cfg != null)
            {
                BeforeIcon.SetItem(data);
                AfterIcon.SetItem(cfg.OfficerData);

                _setNextPropertyText(cfg.OfficerData.Property);
                _setPromotionUISkill(data.SkillID, cfg.OfficerData.SkillID);
                _setPromotionRequire(data.TransferItem);
                // The level requirement is met only at the cap. Below it the current level is
                // drawn red, for example 35/40.
                if(data.Lv >= data.LvLimit)
                {
                    LevelRequire.text = data.Lv + "/" + data.LvLimit;
                    _isLevelEnough = true;
                }
                else
                {
                    LevelRequire.text = "<color=red>" + data.Lv + "</color>" + "/" + data.LvLimit;
                }
            }
        }

        
    }

    public void RegistAboardCallback(AboardDel del)
    {
        _aboardHandler = del;
    }

    // update
    public void UpdateSelectOfficerMaterialStatus(bool status)
    {
        string stringText;
        if (status)
        {
            Wars_Values.stringsDic.TryGetValue(SelectReadyMsg, out stringText);
        }
        else
        {
            Wars_Values.stringsDic.TryGetValue(SelectMsg, out stringText);
        }
        SelectBtnText.text = stringText;
    }

    /// <summary>
    /// Puts the open type back to Normal, so a caller that needs another mode must call SetOpenType
    /// before every show.
    /// </summary>
    private void _reset()
    {
        _setContentType(ContentType.DetailContent);
        _openType = OfficerInventoryPanel.OpenFromType.Normal;
        if (_info != null)
        {
            _info = null;
        }
        SelectMUI.Reset();
    }

    private void _setContentType(ContentType type)
    {
        _nowContentType = type;
        switch (type)
        {
            case ContentType.DetailContent:
                DetailUI.SetActive(true);
                UpgradeUI.SetActive(false);
                TabPic[0].color = EnableColor;
                TabPic[1].color = HideColor;
                break;
            case ContentType.UpgradeContent:
                DetailUI.SetActive(false);
                UpgradeUI.SetActive(true);
                TabPic[0].color = HideColor;
                TabPic[1].color = EnableColor;
                break;
        }

        return;
    }

    private void _setLevel(int lv)
    {
        string newString;
        Wars_Values.stringsDic.TryGetValue(LevelMsg, out newString);

        LevelText.text = newString + ": <color=white>" + lv.ToString() + "</color>";
        // The upgrade-tab level line always shows a fixed 1 as the target level.
        LevelText2.text = newString + ": <color=white>" + lv.ToString() + " >> 1</color>";

        return;
    }

    /// <summary>
    /// At the cap the bar reads the previous level's grade config and shows full. For example,
    /// level 40 of 40 reads grade 39 and shows OfficerExp/OfficerExp. A requirement of 0 is treated
    /// as 1 when dividing, and the width is clamped to EBarLength while the text keeps the raw
    /// value.
    /// </summary>
    private void _setExp(int lv, int lvLimit, int exp)
    {
        if(lvLimit == lv)
        {
            lv--;
            exp = -1;
        }

        var cfgExp = CfgMgr.Instance.GetFromUniqueDic<WarsGradeCfg>(CfgType.WarsGrade, lv);
        RectTransform rt = (RectTransform)ExpBar.transform;
        if (cfgExp != null)
        {
            if (exp==-1)
            {
                exp = cfgExp.OfficerExp;
            }
            // Example: exp 50 with a requirement of 200 gives 687 * 50 / 200 = 171.75.
            float newLength = EBarLength * exp / (cfgExp.OfficerExp == 0 ? 1 : cfgExp.OfficerExp); 

            rt.sizeDelta = new Vector2((newLength > EBarLength) ? EBarLength : newLength, rt.sizeDelta.y);
            ExpValue.text = exp.ToString() + "/" + cfgExp.OfficerExp.ToString();
        }
        else
        {
            // No grade config for this level: empty bar and the text 0/0.
            float newLength = 0f;
            rt.sizeDelta = new Vector2(newLength, rt.sizeDelta.y);
            ExpValue.text = "0/0";
        }

        return;
    }

    /// <summary>
    /// Proficiency is drawn out of 100; a negative value shows an empty bar and 0/100. For example,
    /// 25 gives 0.25 * 268 = 67.
    /// </summary>
    private void _setSkillful(int skillful)
    {
        RectTransform rt = (RectTransform)SkillfulBar.transform;
        if(skillful >= 0)
        {
            float newLength = ((float)skillful / 100f) * SKBarLength;
            rt.sizeDelta = new Vector2(newLength, rt.sizeDelta.y);
            SkillfulValue.text = skillful.ToString() + "/100";
        }
        else
        {
            float newLength = 0f;
            rt.sizeDelta = new Vector2(newLength, rt.sizeDelta.y);
            SkillfulValue.text = "0/100";
        }

        return;
    }

    /// <summary>
    /// A negative ship class means no previous ship and shows a plain dash. A class missing from
    /// typesShipNameDic logs an error and shows a white dash.
    /// </summary>
    private void _setPreviousShip(int lastShip)
    {
        string newString;
        Wars_Values.stringsDic.TryGetValue(SkillfulShipMsg, out newString);
        SkillfulShipText.text = newString + " ";

        if(lastShip >= 0)
        {
            string shipName = "-";
            if (Wars_Values.typesShipNameDic.ContainsKey(lastShip))
            {
                shipName = Wars_Values.typesShipNameDic[lastShip];
            }
            else
            {
                Debug.LogError("Can not find the ship name! shipclass: " + lastShip.ToString());
            }
            SkillfulShipText.text += "<color=white>" + shipName + "</color>";
        }
        else
        {
            SkillfulShipText.text += "-";
        }

        return;
    }

    /// <summary>
    /// If no nation config is found, only the label is shown.
    /// </summary>
    private void _setNation(int nation)
    {
        string newString;
        Wars_Values.stringsDic.TryGetValue(NationMsg, out newString);
        NationText.text = newString + ": ";

        var cfgNation = CfgMgr.Instance.GetFromUniqueDic<NationCfg>(CfgType.Nation, nation);
        if(cfgNation != null)
        {
            NationText.text += "<color=white>" + cfgNation.Name + "</color>";
        }

        return;
    }

    /// <summary>
    /// The job argument is already the full string key (JobOffset plus the job). An unknown key
    /// leaves just the label.
    /// </summary>
    private void _setJob(int job)
    {
        string newString;
        Wars_Values.stringsDic.TryGetValue(JobTitleMsg, out newString);
        JobText.text = newString + ": ";

        if (Wars_Values.stringsDic.TryGetValue(job, out newString)) 
        {

            JobText.text += "<color=white>" + newString + "</color>";
        }

        return;
    }

    /// <summary>
    /// A count mismatch is only logged; the fill loop below still indexes the row lists by property
    /// index. Every row is cleared and hidden first, so slots from an earlier officer do not
    /// linger.
    /// </summary>
    private void _setPropertyText(List<int> prop, List<float> value, List<float> growUpRate, int lv, int lvLimit)
    {
        if(prop.Count != value.Count ||
            prop.Count != growUpRate.Count ||
            prop.Count > PropertyTextList.Count ||
            prop.Count > PropertyQualityTextList.Count ||
            PropertyTextList.Count != PropertyQualityTextList.Count)
        {
            Debug.LogError("The officer property quantity error!!");
        }

        for (int i=0; i<PropertyTextList.Count; i++)
        {
            PropertyTextList[i].text = string.Empty;
            PropertyQualityTextList[i].text = string.Empty;
            PropertyTextList[i].transform.parent.gameObject.SetActive(false);
        }

        WarsPropertyCfg cfg;
        string valueString = string.Empty;
        float num = 0f;
        float lvLimitValue = 0f;
        int ratingRank = 0;
        string doubleString;
        Wars_Values.stringsDic.TryGetValue(QualityMsg, out doubleString);
        for (int i=0; i<prop.Count; i++)
        {
            cfg = CfgMgr.Instance.GetFromUniqueDic<WarsPropertyCfg>(CfgType.WarsProperty, prop[i]);
            if (cfg != null)
            {
                PropertyTextList[i].transform.parent.gameObject.SetActive(true);

                // Current value is (base + (lv - 1) * growth) * 0.1. For example, base 20, growth
                // 5 and level 3 give (20 + 10) * 0.1 = 3.00, shown as +3.00%.
                num = (value[i] + ((lv - 1) * growUpRate[i])) * 0.1f;
                // Only positive values get a plus sign; zero and negatives print as formatted, for
                // example -1.50.
                valueString = (num > 0) ? "+" + num.ToString("F2") : num.ToString("F2");
                PropertyTextList[i].text = cfg.PropertyName + ": <color=white>" + valueString + "%</color>";

                // The grade uses the same formula at the level cap. Its magnitude is compared with
                // the magnitudes in cfg.Extent in list order; the first threshold not exceeded
                // gives the index, and none gives 3 (S). For example, 25 with Extent [10, 20, 30]
                // stops at index 2, which is A.
                lvLimitValue = (value[i] + ((lvLimit - 1) * growUpRate[i])) * 0.1f;
                ratingRank = 3;
                for (int j=0; j<cfg.Extent.Count; j++)
                {
                    if (Mathf.Abs(lvLimitValue) <= Mathf.Abs(cfg.Extent[j]))
                    {
                        ratingRank = j;
                        break;
                    }
                }
                PropertyQualityTextList[i].text = doubleString + ": " + _getQualityRankColorString(ratingRank);
            }
       } // for
    }

    /// <summary>
    /// An index outside 0 to 3 gets no opening color tag but still the closing tag, and the enum
    /// prints it as a number.
    /// </summary>
    private string _getQualityRankColorString(int qualityRank)
    {
        string colorString = string.Empty;
        string colorEnd = "</color>";

        switch((QualityLevel)qualityRank)
        {
            case QualityLevel.C:
                colorString = "<color=#49D970FF>";
                break;
            case QualityLevel.B:
                colorString = "<color=#35ABDBFF>";
                break;
            case QualityLevel.A:
                colorString = "<color=#D63ACFFF>";
                break;
            case QualityLevel.S:
                colorString = "<color=#FF4808FF>";
                break;
        }

        return colorString + ((QualityLevel)qualityRank).ToString() + colorEnd;
    }

    /// <summary>
    /// Target values are the transfer officer's base properties scaled by 0.1 with no growth term.
    /// Each is appended to the detail row text at the same index, for example "Attack: +3.00%
    /// &gt;&gt; +2.50%".
    /// </summary>
    private void _setNextPropertyText(List<float> nextValue)
    {
        if(nextValue.Count > PropertyTextList2.Count ||
            PropertyTextList.Count != PropertyTextList2.Count)
        {
            Debug.LogError("The officer NextProperty quantity error!!");
        }

        for (int i=0; i<PropertyTextList2.Count; i++)
        {
            PropertyTextList2[i].text = string.Empty;
            PropertyTextList2[i].transform.parent.gameObject.SetActive(false);
        }

        string valueString = string.Empty;
        for(int i=0; i<nextValue.Count; i++)
        {
            PropertyTextList2[i].transform.parent.gameObject.SetActive(true);

            valueString = (nextValue[i] * 0.1f > 0) ? "+" + (nextValue[i] * 0.1f).ToString("F2") : (nextValue[i] * 0.1f).ToString("F2");
            PropertyTextList2[i].text = PropertyTextList[i].text + "<color=white> >> " + valueString + "%</color>";
        }

        return;
    }

    /// <summary>
    /// Only the first skill id is shown. An empty list or a missing config falls back to the
    /// EmptySkill icon, and a missing config also logs an error.
    /// </summary>
    private void _setSkill(List<int> skList)
    {
        if(skList.Count <= 0)
        {
            SkillIcon.SetItemInfo(string.Empty, EmptySkill, string.Empty, string.Empty, GamePlayUtility.LoadIconType.Skill);
            return;
        }

        var cfg = CfgMgr.Instance.GetFromUniqueDic<WarsSkillCfg>(CfgType.WarsSkill, skList[0]);
        if (cfg != null)
        {
            SkillIcon.SetItemInfo(cfg.SkillName, cfg.Icon, cfg.SkillDesc, string.Empty, GamePlayUtility.LoadIconType.Skill);
        }
        else
        {
            Debug.LogError("Can't find skill!! ID: " + skList[0]);
            SkillIcon.SetItemInfo(string.Empty, EmptySkill, string.Empty, string.Empty, GamePlayUtility.LoadIconType.Skill);
        }

        return;
    }

    /// <summary>
    /// Fills the before and after skill icons from the first id of each list. The after icon gets
    /// the new mark when the skill ids differ, or when the target has a skill and the current
    /// officer has none or an unknown one.
    /// </summary>
    private void _setPromotionUISkill(List<int> skList, List<int> skList2)
    {
        WarsSkillCfg beforeCfg = null;
        WarsSkillCfg afterCfg = null;

        if (skList.Count <= 0)
        {
            BeforeSkillIcon.SetItemInfo(string.Empty, EmptySkill, string.Empty, string.Empty, GamePlayUtility.LoadIconType.Skill);
        }
        else
        {
            beforeCfg = CfgMgr.Instance.GetFromUniqueDic<WarsSkillCfg>(CfgType.WarsSkill, skList[0]);
            if (beforeCfg != null)
            {
                BeforeSkillIcon.SetItemInfo(beforeCfg.SkillName, beforeCfg.Icon, beforeCfg.SkillDesc, string.Empty, GamePlayUtility.LoadIconType.Skill);
            }
            else
            {
                BeforeSkillIcon.SetItemInfo(string.Empty, EmptySkill, string.Empty, string.Empty, GamePlayUtility.LoadIconType.Skill);
            }
        }

        if (skList2.Count <= 0)
        {
            AfterSkillIcon.SetItemInfo(string.Empty, EmptySkill, string.Empty, string.Empty, GamePlayUtility.LoadIconType.Skill);
        }
        else
        {
            afterCfg = CfgMgr.Instance.GetFromUniqueDic<WarsSkillCfg>(CfgType.WarsSkill, skList2[0]);
            if (afterCfg != null)
            {
                AfterSkillIcon.SetItemInfo(afterCfg.SkillName, afterCfg.Icon, afterCfg.SkillDesc, string.Empty, GamePlayUtility.LoadIconType.Skill);
            }
            else
            {
                AfterSkillIcon.SetItemInfo(string.Empty, EmptySkill, string.Empty, string.Empty, GamePlayUtility.LoadIconType.Skill);
            }
        }

        // new skill appead
        if (beforeCfg != null && afterCfg != null)
        {
            if(beforeCfg.ID != afterCfg.ID)
            {
                AfterSkillIcon.SetExtraMarkShow(true);
                string newString;
                if (Wars_Values.stringsDic.TryGetValue(NewMsg, out newString))
                {
                    AfterSkillIcon.SetExtraText(newString);
                }
            }
        }
        else if(beforeCfg == null && afterCfg != null)
        {
            AfterSkillIcon.SetExtraMarkShow(true);
            string newString;
            if (Wars_Values.stringsDic.TryGetValue(NewMsg, out newString))
            {
                AfterSkillIcon.SetExtraText(newString);
            }
        }

        return;
    }

    /// <summary>
    /// The item flag starts true and any short item clears it. The money flag is only ever set true
    /// here, so it relies on Init having cleared it. The cost text changes only when a money entry
    /// exists.
    /// </summary>
    private void _setPromotionRequire(int transferItem)
    {
        List<WarsOfficerTransferCfg> itemList = CfgMgr.Instance.GetFromMultipleDic<WarsOfficerTransferCfg>(CfgType.WarsOfficerTransfer, transferItem);

        OfficerMaterialIcon.gameObject.SetActive(false);
        SelectOfficerButton.SetActive(false);
        int num = 0;
        _isItemEnough = true;
        for(int i=0; i<itemList.Count; i++)
        {
            if(itemList[i].Type == GoodsType.NORMAL_MONEY)
            {
                Cost.text = itemList[i].Number.ToString();
                if(Wars_Values.p_data.p_moneyN >= itemList[i].Number)
                {
                    _isMoneyEnough = true;
                }
            }
            else
            {
                int itemNum = 0;
                if (itemList[i].Type == GoodsType.ITEM)
                {
                    if (num >= MaterialIconList.Count)
                    {
                        DebugHandler.LogWarning("The transfer items in table are too many!!");
                        continue;
                    }
                    // Example: needing 5 while owning 3 shows 3/5 and clears the item flag.
                    itemNum = Wars_Values.p_data.GetItemCount(itemList[i].GoodsID);
                    if (itemNum < itemList[i].Number)
                    {
                        _isItemEnough = false;
                    }

                    MaterialIconList[num].SetItemInfo(
                                                itemList[i].GoodsID,
                                                itemList[i].Type,
                                                itemNum + "/" + itemList[i].Number
                                                );
                    num++;
                }
                else if (itemList[i].Type == GoodsType.OFFICER)
                {
                    // An OFFICER requirement starts unmet. SelectMUI receives the material's id
                    // and rank, this card's server id and the required number, and returns the
                    // count shown, for example 1/2. If the material's config is missing, the flag
                    // stays false.
                    _isOfficerEnough = false;
                    var officerInfo = CfgMgr.Instance.GetFromUniqueDic<WarsOfficerCfg>(CfgType.WarsOfficer, itemList[i].GoodsID);
                    if (officerInfo != null)
                    {
                        OfficerMaterialIcon.gameObject.SetActive(true);
                        SelectOfficerButton.SetActive(true);
                        OfficerMaterialIcon.SetItem(officerInfo.OfficerData);
                        itemNum = SelectMUI.SetOfficerAndGetOfficerMaterialCount(officerInfo.OfficerData.ID, officerInfo.OfficerData.Rank, _info.ServerID, itemList[i].Number);
                        if (itemNum >= itemList[i].Number)
                        {
                            _isOfficerEnough = true;
                        }
                        OfficerMaterialIcon.SetLevelString(itemNum + "/" + itemList[i].Number);
                    }
                }
            }

        } // for
    }

    /// <summary>
    /// Chooses the buttons by open type. In Normal mode, promotion shows only below RankLimit and
    /// go-ship only when the officer has a dock (Dock &gt;= 0). An open type not listed here leaves
    /// the buttons as they were.
    /// </summary>
    private void _setTypeButton()
    {
        switch(_openType)
        {
            case OfficerInventoryPanel.OpenFromType.Normal:
                DetailBtn.SetActive(true);
                if (_info.Rank < _info.RankLimit)
                {
                    UpgradeBtn.SetActive(true);
                    string newString;
                    Wars_Values.stringsDic.TryGetValue(PromotionMsg, out newString);
                    UpgradeText.text = newString;
                }
                else
                {
                    UpgradeBtn.SetActive(false);
                }
                AboardButton.SetActive(false);
                if(_info.Dock >= 0)
                {
                    GoShipButton.SetActive(true);
                }
                else
                {
                    GoShipButton.SetActive(false);
                }
                break;
            case OfficerInventoryPanel.OpenFromType.AboardOfficer:
            case OfficerInventoryPanel.OpenFromType.AboardPilot:
                DetailBtn.SetActive(false);
                UpgradeBtn.SetActive(false);
                AboardButton.SetActive(true);
                GoShipButton.SetActive(false);
                break;
            case OfficerInventoryPanel.OpenFromType.CollectionBook:
                DetailBtn.SetActive(true);
                UpgradeBtn.SetActive(false);
                AboardButton.SetActive(false);
                GoShipButton.SetActive(false);
                break;
            case OfficerInventoryPanel.OpenFromType.ShipOfficerDetail:
                DetailBtn.SetActive(false);
                UpgradeBtn.SetActive(false);
                AboardButton.SetActive(false);
                GoShipButton.SetActive(false);
                break;
        }
        return;
    }

    // Net Event
    private void _addNetworkEvent()
    {
        EventClass.AddListener((SToCEventCode)TransRankEventCode, _receiveTransRank);
    }

    private void _removeNetworkEvent()
    {
        EventClass.RemoveListener((SToCEventCode)TransRankEventCode, _receiveTransRank);
    }

    // delegate
    private void _addDelegate()
    {
        UGUIListener.Get(DetailBtn).onClick = _onDetail;
        UGUIListener.Get(UpgradeBtn).onClick = _onUpgrade;
        UGUIListener.Get(AboardButton).onClick = _onAboard;
        UGUIListener.Get(GoShipButton).onClick = _onGoShip;
        UGUIListener.Get(CancelButton).onClick = _onCancel;
        UGUIListener.Get(BlackBK).onClick = _onCancel;
        UGUIListener.Get(SelectOfficerButton).onClick = _onClickOfficerMaterialIcon;
        UGUIListener.Get(ConfirmUpgradeButton).onClick = _onConfirmUpgradeButton;
        if (OfficerMaterialIcon != null)
        {
            OfficerMaterialIcon.RegistClickCallback(_onClickOfficerMaterialIcon);
        }
    }

    private void _removeDelegate()
    {
        UGUIListener.Get(DetailBtn).onClick = null;
        UGUIListener.Get(UpgradeBtn).onClick = null;
        UGUIListener.Get(AboardButton).onClick = null;
        UGUIListener.Get(GoShipButton).onClick = null;
        UGUIListener.Get(CancelButton).onClick = null;
        UGUIListener.Get(BlackBK).onClick = null;
        UGUIListener.Get(SelectOfficerButton).onClick = null;
        UGUIListener.Get(ConfirmUpgradeButton).onClick = null;
        if (OfficerMaterialIcon != null)
        {
            OfficerMaterialIcon.RemoveClickCallback(_onClickOfficerMaterialIcon);
        }
    }
    

    // request
    private void _requestTransRank()
    {
        try
        {
            MsgClass.Req_TransRank req = new MsgClass.Req_TransRank();
            req.transDataID = _info.ServerID;
            req.costDataIDs.AddRange(SelectMUI.SelectedCardServerID);

            NetManager.Send(req, (CToSEventCode)TransRankEventCode, null);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    // receive
    private void _receiveTransRank(SessionData sd)
    {
        // The waiting box is advanced first, so it is dismissed even when the reply data is null.
        MessageBox.GotoNext(MessageBoxType.TransRankWaiting);

        MsgClass.Ans_TransRank Data = sd.getData<MsgClass.Ans_TransRank>();
        if(Data == null)
        {
            Debug.LogWarning("The _receiveTransRank data is null!!");
            return;
        }

        // The panel reopens only if the officer still exists under transDataID. It follows the
        // required order: open type, then show, then officer data.
        if(Wars_Values.p_data.OfficerDic.ContainsKey(Data.transDataID))
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(UpgradeSuccessMsg);
            SetOpenType(OfficerInventoryPanel.OpenFromType.Normal);
            SetVisible(true);
            SetOfficerInfo(Wars_Values.p_data.OfficerDic[Data.transDataID]);
        }
    }

    /// <summary>
    /// Assigns a non-null texture and shows the image. A null texture logs an error and hides the
    /// image.
    /// </summary>
    private void _setPic(RawImage picObj, Texture pic)
    {
        if (pic != null)
        {
            picObj.texture = pic;
            picObj.gameObject.SetActive(true);
        }
        else
        {
            DebugHandler.LogError("Set IDCard icon error!! the error object: " + picObj.name);
            picObj.gameObject.SetActive(false);
        }
    }

    // button delegate
    private void _onDetail(GameObject obj)
    {
        // The tab handlers ignore a click on the tab that is already active.
        if (_nowContentType == ContentType.DetailContent)
        {
            return;
        }

        _setContentType(ContentType.DetailContent);
    }

    private void _onUpgrade(GameObject obj)
    {
        if (_nowContentType == ContentType.UpgradeContent)
        {
            return;
        }

        _setContentType(ContentType.UpgradeContent);
    }

    private void _onAboard(GameObject obj)
    {
        // Proficiency is kept only through the warning panel. Passing false directly happens when
        // there is no last ship, the last ship is Premium, or it matches the class in the selected
        // dock.
        bool isPremium = false;
        Wars_ObjectData shipInfo = null;
        if (_info.LastShipClass >= 0)
        {
            shipInfo = Wars_Values.ShipInfo(_info.LastShipClass);
        }

        if (shipInfo != null)
        {
            isPremium = shipInfo.commonType == Wars_ObjectData.CommonType.Premium;
        }
        
        // if last ship is null, premium, or same as current ship to aboard on, keepSkillful is false
        if (_info.LastShipClass < 0 || isPremium || _info.LastShipClass == Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass)
        {
            _confirmAboardCallback(false);
        }
        else
        {
            if(SKWarningUI != null)
            {
                int cost = System.Convert.ToInt32(CfgMgr.Instance.GetFromUniqueDic<GlobalSettingCfg>(CfgType.GlobalSetting, SkillfulChangeShipSettingID).Value);
                // Example: proficiency 60 with a setting of 3 gives (60 - 10) * 3 = 150, which
                // opens the warning. That panel receives _confirmAboardCallback to report the
                // player's choice.
                cost = (_info.Skillful - BasicSkillful) * cost;
                if (cost > 0)
                {
                    SKWarningUI.SetVisible(true);
                    SKWarningUI.SetOfficerInfo(_info, cost);
                    SKWarningUI.RegistAboardCallback(_confirmAboardCallback);
                }
                else
                {
                    _confirmAboardCallback(false);
                }
            }
            else
            {
                // Without a warning panel nothing is aboarded and this panel stays open.
                Debug.LogError("The SkillfulWarningPanel does not exist!!");
            }
        }
        
    }

    private void _onGoShip(GameObject obj)
    {
        // The dock is selected and ShipOfficerPanel opened only for a dock index below
        // p_dockOwned. This panel closes in every case.
        if (_info.Dock >= 0 && _info.Dock < Wars_Values.p_data.p_dockOwned)
        {
            Wars_Values.p_data.SetDockSelected(_info.Dock);
            UIManager.ins.SetUIVisible<ShipOfficerPanel>("ShipOfficerPanel", true);
        }
        else
        {
            Debug.LogError("Invalid dock!");
        }

        SetVisible(false);
    }

    /// <summary>
    /// Closes the panel only after the handler has run; with no handler, nothing happens.
    /// </summary>
    private void _confirmAboardCallback(bool isKeepSkillful)
    {
        if (_aboardHandler != null)
        {
            _aboardHandler(_info.ServerID, isKeepSkillful);
            SetVisible(false);
        }
    }

    private void _onCancel(GameObject obj)
    {
        SetVisible(false);
    }

    /// <summary>
    /// Checks run in order: items, officer material, selection, level, silver. Only the first
    /// failure is reported. On success the waiting box is shown before sending, and the panel
    /// closes until the reply reopens it.
    /// </summary>
    private void _onConfirmUpgradeButton(GameObject obj)
    {
        if (!_isItemEnough)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(MaterialNotEnoughMsg);
            return;
        }

        if (!_isOfficerEnough)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(OfficerMaterialNotEnoughMsg);
            return;
        }

        if (!SelectMUI.IsSelectEnough())
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(OfficerMaterialNotSelect);
            return;
        }

        if (!_isLevelEnough)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(LevelNotEnough);
            return;
        }

        if (!_isMoneyEnough)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(SilverNotEnoughMsg);
            return;
        }

        CommonFunc.Instance.ShowSendMsgBox(MessageBoxType.TransRankWaiting);
        _requestTransRank();
        SetVisible(false);
        return;
    }

    /// <summary>
    /// Opens the material selector and refreshes all its icons.
    /// </summary>
    private void _onClickOfficerMaterialIcon(GameObject obj)
    {
        SelectMUI.SetVisible(true);
        var officerData = Wars_Values.p_data.OfficerDic;
        SelectMUI.SetAllIcon();
    }

    private void _onClickOfficerMaterialIcon(OfficerIcon icon)
    {
        SelectMUI.SetVisible(true);
        var officerData = Wars_Values.p_data.OfficerDic;
        SelectMUI.SetAllIcon();
    }
    

    // system
    private void Awake()
    {
        string newString;
        Wars_Values.stringsDic.TryGetValue(IDCardMsg, out newString);
        IDCardTitle.text = newString;

        Wars_Values.stringsDic.TryGetValue(DetailMsg, out newString);
        DetailText.text = newString;

        Wars_Values.stringsDic.TryGetValue(PromotionMsg, out newString);
        UpgradeText.text = newString;
        UpgradeTitle.text = newString;
        ConfirmUpgradeButtonText.text = newString;

        Wars_Values.stringsDic.TryGetValue(DetailTitleMsg, out newString);
        Title.text = newString;

        Wars_Values.stringsDic.TryGetValue(SkillfulMsg, out newString);
        SkillfulText.text = newString;
        Wars_Values.stringsDic.TryGetValue(AboardMsg, out newString);
        AboardText.text = newString;
        Wars_Values.stringsDic.TryGetValue(GoShipMsg, out newString);
        GoShipText.text = newString;

        Wars_Values.stringsDic.TryGetValue(MaterialMsg, out newString);
        MaterialTitle.text = newString;
        Wars_Values.stringsDic.TryGetValue(CostMsg, out newString);
        CostText.text = newString;
        Wars_Values.stringsDic.TryGetValue(LevelMsg, out newString);
        LevelRequireText.text = newString;

        Wars_Values.stringsDic.TryGetValue(ForMaterialMsg, out newString);
        ForMaterialText.text = newString;

        _addNetworkEvent();
        _addDelegate();
    }

    private void OnDestroy()
    {
        _removeDelegate();
        _removeNetworkEvent();
    }
    public const string UIName = "IDCardPanel";
}
