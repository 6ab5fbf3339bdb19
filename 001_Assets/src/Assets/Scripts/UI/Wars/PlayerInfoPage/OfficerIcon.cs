/*
 * Displays one officer as a card or small icon: portrait, nation sprite and name, level, job icon,
 * card code, in-use and new marks, and up to five rank stars with a colored frame. Init clears all
 * state and visuals, and SetItem fills them from an officer record and reactivates the object.
 * Clicks go to a single registered callback along with the icon itself. Star images are built
 * lazily from two prototypes on the first rank update. Which children exist varies by prefab, so
 * most view updates check for null first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class OfficerIcon : MonoBehaviour {

    public delegate void ClickDel(OfficerIcon icon);

    /// <summary>
    /// Chooses which portrait SetItem loads: MiniIconID for Small, MaxIconID for Big.
    /// </summary>
    public enum IconSizeType {
        Small = 0,
        Big = 1,
    }

    public const int SelectedMsg = 2095;
    public const int NewMsg = 2096;
    public const int ClickToSelectMsg = 2097;
    public const int LockedMsg = 2246;
    public const int InUseMsg = 15001;

    public RawImage Icon;

    public Image Nation;

    public Text Lv;

    public Text NationText; // 國籍名稱

    public Text OfficerName;

    public RawImage Job;

    public Image RankFrame;

    public GameObject HideIconObj;

    public Text ClickToSelectText;

    public Text LockedText;

    public GameObject SelectedIcon;

    public Text SelectedText;

    public GameObject InUseIcon;

    public Text InUseText;

    public Image IsNewIcon;

    public Text NewText;

    public GameObject GoldStarPrototype;

    public GameObject GrayStarPrototype;

    public Text CardNumber; // 編號x

    public IconSizeType IconSize;

    /// <summary>
    /// Values cached from the last SetItem. Init sets _job, _nation and _dockID to -1 to mean no
    /// value.
    /// </summary>
    private int _serverID = 0;
    private int _officerID = 0;
    private int _lv = 0;
    private int _job = 0;
    private int _nation = 0;
    private int _rank = 0;
    private int _rankLimit = 0;
    private string _iconID = null;
    private int _dockID = -1;
    private bool _isInUse = false;
    private bool _isNew = false;
    private ClickDel _clickHandler = null;
    /// <summary>
    /// Paired by index: a slot is shown by activating both objects, and it counts as lit only when
    /// the gold Image component is enabled.
    /// </summary>
    List<Image> _goldStarList = new List<Image>();
    List<Image> _grayStarList = new List<Image>();

    /// <summary>
    /// Nation sprites indexed by nation value. Null entries or out-of-range values hide the Nation
    /// image.
    /// </summary>
    [SerializeField]
    private List<Sprite> _nationIconList;
    /// <summary>
    /// Frame colors indexed by rankLimit 0..5; limits 0 and 1 both map to white.
    /// </summary>
    [SerializeField]
    private List<Color> _rankColorList = new List<Color>()
    {
        new Color(1, 1, 1),
        new Color(1, 1, 1),
        new Color(73f/255f, 217f/255f, 122f/255f),
        new Color(53f/255f, 171f/255f, 219f/255f),
        new Color(214f/255f, 58f/255f, 207f/255f),
        new Color(255f/255f, 72f/255f, 8f/255f),
    };

    /// <summary>
    /// _setRank(0, 0) must run before the star loop below, because it creates the five gold and
    /// five gray stars that loop indexes. Without a HideIconObj the whole object is hidden instead;
    /// SetItem activates it again.
    /// </summary>
    public void Init()
    {
        _serverID = 0;
        _officerID = 0;
        _lv = 0;
        _job = -1;
        _nation = -1;
        _rank = 0;
        _rankLimit = 0;
        _iconID = string.Empty;
        _dockID = -1;
        _isInUse = false;
        _isNew = false;
        _setRank(0, 0);

        if (Icon != null)
        {
            Icon.gameObject.SetActive(false);
        }
        if (Nation != null)
        {
            Nation.gameObject.SetActive(false);
        }
        if (OfficerName != null)
        {
            OfficerName.text = string.Empty;
        }
        if (Job != null)
        {
            Job.gameObject.SetActive(false);
        }
        if (SelectedIcon != null)
        {
            SelectedIcon.SetActive(false);
        }
        if (InUseIcon != null)
        {
            InUseIcon.SetActive(false);
        }
        if (IsNewIcon != null)
        {
            IsNewIcon.gameObject.SetActive(false);
        }
        if (HideIconObj != null)
        {
            HideIconObj.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        if (CardNumber != null)
        {
            CardNumber.text = string.Empty;
        }
        for (int i = 0; i < 5; i++)
        {
            _goldStarList[i].enabled = false;
            _goldStarList[i].gameObject.SetActive(false);
            _grayStarList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same as SetItem with IsOpen true, which shows the portrait.
    /// </summary>
    public void SetItem(NorneDor.WarsOfficerInfo data)
    {
        SetItem(data, true);
    }

    /// <summary>
    /// A null record resets the icon. With IsOpen false the portrait is not loaded and the
    /// HideIconObj cover is shown, but all other fields are still filled.
    /// </summary>
    public void SetItem(NorneDor.WarsOfficerInfo data, bool IsOpen)
    {
        if (data == null)
        {
            Init();
            return;
        }
        _serverID = data.ServerID;
        _officerID = data.ID;
        _lv = data.Lv;
        _rank = data.Rank;
        _rankLimit = data.RankLimit;
        _dockID = data.Dock;
        if (Lv != null)
        {
            Lv.text = "Lv." + _lv.ToString();
        }

        if (IsOpen)
        {
            string iconID = string.Empty;
            switch (IconSize)
            {
                case IconSizeType.Small:
                    iconID = data.MiniIconID;
                    break;
                case IconSizeType.Big:
                    iconID = data.MaxIconID;
                    break;
            }


            // If the load succeeds, the portrait is shown and the cover hidden. If it fails, the
            // cover is shown, or the portrait is hidden when there is no cover.
            object iconDate = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Officer, iconID);
            if (iconDate != null)
            {
                _iconID = iconID;
                _setIcon(ref Icon, iconDate as Texture);
                if (IsOpen)
                {
                    if (Icon != null)
                    {
                        Icon.gameObject.SetActive(true);
                    }
                }

                if (HideIconObj != null)
                {
                    HideIconObj.SetActive(false);
                }
            }
            else
            {
                if (HideIconObj != null)
                {
                    HideIconObj.SetActive(true);
                }
                else
                {
                    if (Icon != null)
                    {
                        Icon.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            if (HideIconObj != null)
            {
                HideIconObj.SetActive(true);
            }
        }

        _nation = (int)data.Nation;
        // Example: nation 2 with three sprites uses index 2, while nation 3 hides the image.
        if (Nation != null && _nationIconList != null && data.Nation >= 0 && (int)data.Nation < _nationIconList.Count && _nationIconList[(int)data.Nation]!=null)
        {
            Nation.sprite = _nationIconList[(int)data.Nation];

            Nation.gameObject.SetActive(true);
        }
        else if (Nation != null)
        {
            Nation.gameObject.SetActive(false);
        }
        if (NationText != null)
        {
            var cfg = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.NationCfg>(NorneDor.CfgType.Nation, (int)data.Nation);
            if (cfg != null)
            {
                NationText.text = cfg.Name;

            }
        }
        

        _setRank(data.Rank, data.RankLimit);

        if (OfficerName != null)
        {
            OfficerName.text = data.OfficerName;
        }

        // If the job icon fails to load, the Job image keeps what it had, which after Init is
        // hidden.
        var jobData = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, data.JobIconID);
        _job = (int)data.Job;
        if (jobData != null)
        {
            _setIcon(ref Job, jobData as Texture);
        }

        if ((CardNumber != null))
        {
            CardNumber.text = "No." + data.Code;
        }

        // A dock of 0 or above counts as in use; negative values, such as the -1 default, mean
        // free.
        if (data.Dock >= 0)
        {
            _isInUse = true;
        }
        else
        {
            _isInUse = false;
        }
        if (InUseIcon != null)
        {
            InUseIcon.SetActive(_isInUse);
        }

        SetIsNew(data.IsNew);

        

        // Undoes the hide that Init applies to icons without a HideIconObj.
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Replaces any earlier callback rather than adding to it.
    /// </summary>
    public void RegistClickCallback(ClickDel func)
    {
        _clickHandler = func;
    }

    public void RemoveClickCallback(ClickDel func)
    {
        if (_clickHandler != null)
        {
            _clickHandler -= func;
        }
    }

    public int GetServerID()
    {
        return _serverID;
    }

    public int GetOfficerID()
    {
        return _officerID;
    }

    public void SetSelectedEffect(bool isVisible)
    {
        SelectedIcon.SetActive(isVisible);
    }

    /// <summary>
    /// Overwrites the "Lv." text written by SetItem, so it must be called after SetItem.
    /// </summary>
    public void SetLevelString(string value)
    {
        if (Lv != null)
        {
            Lv.text = value;
        }
    }

    public void SetIsNew(bool isVisible)
    {
        _isNew = isVisible;
        if (IsNewIcon != null)
        {
            IsNewIcon.gameObject.SetActive(isVisible);
        }
    }

    public bool GetIsNew()
    {
        return _isNew;
    }

    public void SetColorFrame(bool isVisible)
    {
        if (RankFrame != null)
        {
            RankFrame.gameObject.SetActive(isVisible);
        }
    }

    private void _addDelegate()
    {
        UGUIListener.Get(gameObject).onClick = _clickIcon;
    }

    private void _removeDelegate()
    {
        UGUIListener.Get(gameObject).onClick = null;
    }

    /// <summary>
    /// The texture is assigned even when null, but the image is shown only when a texture is given.
    /// </summary>
    private void _setIcon(ref RawImage obj, Texture file)
    {
        if (obj == null)
        {
            return;
        }
        obj.texture = file;
        if (file)
        {
            obj.gameObject.SetActive(true);
        }
        else
        {
            obj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Expects rank and rankLimit from 0 to 5, since each list holds five stars. Example: rank 2
    /// with limit 4 shows four slots with gold enabled in the first two. The frame color follows
    /// rankLimit; an out-of-range limit leaves the frame as it was.
    /// </summary>
    private void _setRank(int rank, int rankLimit)
    {
        // Builds the stars once; later calls find five in each list and skip this.
        if (_goldStarList.Count < 5)
        {
           
            for (int i = 0; i < 5; i++)
            {
                var iconInstance = GameObject.Instantiate(GoldStarPrototype).GetComponent<Image>();
                iconInstance.enabled = false;
                iconInstance.gameObject.SetActive(false);
                iconInstance.transform.SetParent(GoldStarPrototype.transform.parent, false);
                iconInstance.transform.localScale = GoldStarPrototype.transform.localScale;
                _goldStarList.Add(iconInstance);
            }
        }

        if (_grayStarList.Count < 5)
        {
            for (int i = 0; i < 5; i++)
            {
                var iconInstance = GameObject.Instantiate(GrayStarPrototype).GetComponent<Image>();
                iconInstance.gameObject.SetActive(false);
                iconInstance.transform.SetParent(GrayStarPrototype.transform.parent, false);
                iconInstance.transform.localScale = GrayStarPrototype.transform.localScale;
                _grayStarList.Add(iconInstance);
            }
        }

        //准备前后星星
        for (int i = 0; i < 5; i++)
        {
            _goldStarList[i].enabled = false;
            _goldStarList[i].gameObject.SetActive(false);
            _grayStarList[i].gameObject.SetActive(false);
        }

        // Activates both star objects for each slot up to the limit.
        for (int i = 0; i < rankLimit; i++)
        {
             _goldStarList[i].gameObject.SetActive(true);
             _grayStarList[i].gameObject.SetActive(true);
        }

        //亮前面星星
        for (int i = 0; i < rank; i++)
        {
            _goldStarList[i].enabled = true;
        }

        //顏色外框
        if (rankLimit >= 0 && rankLimit < _rankColorList.Count && RankFrame != null)
        {
            RankFrame.gameObject.SetActive(true);
            RankFrame.color = _rankColorList[rankLimit];
        }
    }

    private void _clickIcon(GameObject obj)
    {
        if (_clickHandler != null)
        {
            _clickHandler(this);
        }
    }

    /// <summary>
    /// Sprite name for a nation, e.g. 3 gives "NationIcon_3".
    /// </summary>
    private string _getNationPath(int nation)
    {
        return "NationIcon_" + nation.ToString();
    }

    /// <summary>
    /// Maps ranks 1..6 to letters F..A; any other value also gives F.
    /// </summary>
    private string _getRankPath(int rank)
    {
        switch (rank)
        {
            case 1:
                return "ShipOfficer_Rank_F";
            case 2:
                return "ShipOfficer_Rank_E";
            case 3:
                return "ShipOfficer_Rank_D";
            case 4:
                return "ShipOfficer_Rank_C";
            case 5:
                return "ShipOfficer_Rank_B";
            case 6:
                return "ShipOfficer_Rank_A";
            default:
                return "ShipOfficer_Rank_F";
        }
    }

    #region init
    /// <summary>
    /// Each label is set only if its Text exists and the string ID is found. Clicks on this object
    /// are then hooked, and OnDestroy unhooks them.
    /// </summary>
    void Awake()
    {
        string text = string.Empty;
        if (SelectedText != null && Wars_Values.stringsDic.TryGetValue(SelectedMsg, out text))
        {
            SelectedText.text = text;
        }
        if (NewText != null && Wars_Values.stringsDic.TryGetValue(NewMsg, out text))
        {
            NewText.text = text;
        }
        if (ClickToSelectText != null && Wars_Values.stringsDic.TryGetValue(ClickToSelectMsg, out text))
        {
            ClickToSelectText.text = text;
        }
        if (LockedText != null && Wars_Values.stringsDic.TryGetValue(LockedMsg, out text))
        {
            LockedText.text = text;
        }
        if (InUseText != null && Wars_Values.stringsDic.TryGetValue(InUseMsg, out text))
        {
            InUseText.text = text;
        }
        _addDelegate();
    }

    void OnDestroy()
    {
        _removeDelegate();
    }
    #endregion
}
