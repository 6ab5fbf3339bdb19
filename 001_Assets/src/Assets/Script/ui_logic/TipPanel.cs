/*
 * Shows one floating tooltip for an item or a skill next to a UI element. The instance is built
 * lazily from a Resources prefab and kept across scene loads. Callers pass an ID with a type, or a
 * skill config, and these resolve to text and an icon for the string overload; callers can also
 * pass those strings directly. That overload fills the tip, places it beside the target rect and
 * shows it. It then shrinks the description font frame by frame until the text fits the height
 * captured in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TipPanel : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Restored on the description once fitting ends. Until then the description is fully
    /// transparent, so the sizes being tried are not seen.
    /// </summary>
    private Color _defaultColor = new Color(200.0f / 255.0f, 215.0f / 255.0f, 222.0f / 255.0f);
    private Color _invisibleColor = new Color(0, 0, 0, 0);

    public Text ItemName = null;
    public Text Description = null;

    public RawImage IconPic = null;
    public UnityEngine.UI.Image Event_ItemNote = null;
    public UnityEngine.UI.Image Light = null;
    public UnityEngine.UI.Image Bg = null;
    public UnityEngine.UI.Image Kuang = null;

    private int _defaultFontSize;
    private float _defaultContentHeight;

    private UnityEngine.Transform _parentObj;

    private const string Path = "Prefabs/UI/TipPanel/TipPanel";

    private static TipPanel _instance;
    /// <summary>
    /// First access loads the prefab at Path, clones it, names it with a singleton suffix and marks
    /// it DontDestroyOnLoad, so every later caller gets the same tip. The lock with the repeated
    /// null check keeps two first reads from building two copies.
    /// </summary>
    public static TipPanel Instance
    {
        get
        {

            lock (_lock)
            {
                if (_instance == null)
                {
                    if (_instance == null)
                    {
                        var obj = Resources.Load(Path) as GameObject;
                        obj = Instantiate(obj) as GameObject;
                        _instance = obj.GetComponent<TipPanel>();
                        obj.name = typeof(TipPanel).ToString() + "_(singleton)";
                        DontDestroyOnLoad(obj);
                    }
                    
                }
                return _instance;
            }
        }
    }

    private Vector2 _preferAnchor = new Vector2(0.0f, 1.0f);
    private Vector2 _preferPivot = new Vector2(1.0f, 0.0f);

    private Vector2 _finalPos = Vector2.zero;
    private static System.Object _lock = new System.Object();
 

    public void SetVisible(bool isVisible)
    {
        if (isVisible == true)
        {
            Init();
        }
        gameObject.SetActive(isVisible);
    }


    public void Init()
    {

    }

    /// <summary>
    /// Items go through ItemInfo with a count of 1, show the Light, Bg and Kuang frames and make
    /// the note image opaque. Skills come from the WarsSkill config, hide those frames and set the
    /// note alpha to 0.8. A missing skill only logs, and any other ItemType does nothing.
    /// </summary>
    public void SetItemInfo(int ID, RectTransform rtTarget, ItemType m_Type = ItemType.Item)
    {
        switch (m_Type)

        {
            case ItemType.Item:

                NorneDor.ItemInfo iteminfo = new NorneDor.ItemInfo();

                iteminfo.SetItem(ID, 1, 0);

                if (iteminfo.ItemID > 0)
                {
                    SetItemInfo(iteminfo.ItemName, iteminfo.Description, iteminfo.IconID, rtTarget);
                }

                SetImage(true);
                Event_ItemNote.color = new Color(1f, 1f, 1f, 1f);
                break;

            case ItemType.Skill:
                NorneDor.WarsSkillCfg warsskillcfg = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsSkillCfg>(NorneDor.CfgType.WarsSkill, ID);


                if (warsskillcfg == null)
                {
                    Debug.LogError("itemID   is Not  In WarsSkillCfg");
                    break;
                }

                if (warsskillcfg.ID > 0)
                {
                    SetItemInfo(warsskillcfg.SkillName,warsskillcfg.SkillDesc,warsskillcfg.Icon, rtTarget);
                }

                SetImage(false);
                Event_ItemNote.color = new Color(1f, 1f, 1f, 0.8f);
                break;
        }
    }

    private void SetImage(bool IsShow)
    {
        Light.gameObject.SetActive(IsShow);
        Bg.gameObject.SetActive(IsShow);
        Kuang.gameObject.SetActive(IsShow);
    }

    public void SetItemInfo(NorneDor.WarsSkillCfg Skillinfo, RectTransform rtTarget)
    {

        if (Skillinfo == null)
        {
            Debug.LogError("itemID   is Not  In WarsSkillCfg");
            return;
        }

        if (Skillinfo.ID > 0)
        {
            SetItemInfo(Skillinfo.SkillName, Skillinfo.SkillDesc, Skillinfo.Icon, rtTarget);
        }

        SetImage(false);
        Event_ItemNote.color = new Color(1f, 1f, 1f, 0.8f);
    }

    /// <summary>
    /// 設置item資訊.
    /// </summary>
    public void SetItemInfo(string itemName, string description, string iconID, RectTransform rtTarget)
    {
        if (ItemName != null)
        {
            ItemName.text = itemName;
        }
        Description.text = description;
        _setIcon(iconID);

        if (_parentObj == null)
        {
            _parentObj = UIManager.ins.transform;
        }
        // Anchor (0,1), pivot (1,0) and position zero under the target put the tip's bottom-right
        // corner on the target's top-left corner. Moving the tip to the root keeps that world
        // position, now measured from the root's top-left.
        transform.SetParent(rtTarget.transform);
        RectTransform rt = gameObject.transform as RectTransform;
        rt.anchorMin = _preferAnchor;
        rt.anchorMax = _preferAnchor;
        rt.pivot = _preferPivot;
        float toolTipWidth = 0;

        float toolTipHeight = 0;
        _finalPos.x = toolTipWidth;
        _finalPos.y = toolTipHeight;
        rt.anchoredPosition = _finalPos;
        transform.SetParent(_parentObj.transform);
        transform.localScale = Vector3.one;

        _finalPos.x = rt.anchoredPosition.x;
        _finalPos.y = rt.anchoredPosition.y;
        // With the pivot on the right edge, x minus width is the tip's left edge; if that passes
        // the root's left side, the tip flips to the target's right. Example: x 100, width 300 and
        // target width 80 give x 480, so the left edge lands at 180, which is the target's right
        // edge.
        if (rt.anchoredPosition.x - rt.rect.size.x < 0f)
        {
            _finalPos.x += rt.rect.size.x + rtTarget.rect.size.x;
        }
        // y plus height is the tip's top edge; if it rises above the root's top, the tip is pushed
        // down by the excess. Example: y -50 and height 200 give a top of 150, so y becomes -200
        // and the top edge sits at 0.
        if (rt.anchoredPosition.y + rt.rect.size.y > 0f)
        {
            _finalPos.y += ((rt.anchoredPosition.y + rt.rect.size.y) * (-1.0f));
        }
        rt.anchoredPosition = _finalPos;

        // Activation must come before fitting, because StartCoroutine needs an active GameObject.
        Description.color = _invisibleColor;
        SetVisible(true);
        _adjustFontSize();

    }

    #region Add / Remove network 
    private void _addNetworkEvent()
    {
    }

    private void _removeNetworkEvent()
    {
    }
    #endregion


    private void _addDelegate()
    {
    }

    private void _removeDelegate()
    {
    }

    private void _setIcon(string file)
    {
        UnityEngine.Texture icon = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, file) as UnityEngine.Texture;
        if (icon)
        {
            IconPic.texture = icon;

            IconPic.gameObject.SetActive(true);

        }
        else
        {
            DebugHandler.LogError("Set Tip icon error!! the error object: " + IconPic.name);
            IconPic.gameObject.SetActive(false);
        }
    }

    private void _adjustFontSize()
    {
        Description.fontSize = _defaultFontSize;
        StartCoroutine(_processAdjustFontSize());
    }

    /// <summary>
    /// Each wait lets layout update the description's height for the new size. The font drops by 2
    /// per frame, for example 24, 22, 20, until the height is no more than the Awake value.
    /// </summary>
    private IEnumerator _processAdjustFontSize()
    {
        yield return new WaitForEndOfFrame();

        while (Description.rectTransform.rect.height > _defaultContentHeight)
        {
            Description.fontSize -= 2;
            yield return new WaitForEndOfFrame();
        }
        Description.color = _defaultColor;
    }


    void Awake()
    {

        // The prefab's own description size and height become the starting size and the height
        // limit for every later fit. Overflow lets text past the box be drawn instead of cut off.
        _defaultFontSize = Description.fontSize;
        _defaultContentHeight = Description.rectTransform.rect.height;
        Description.verticalOverflow = VerticalWrapMode.Overflow;


        _addNetworkEvent();
        _addDelegate();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        _removeDelegate();
        _removeNetworkEvent();
    }
}
