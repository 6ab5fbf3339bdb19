/*
 * A UI slot button that shows one dock: a hull-class icon, a ship picture, a name and a level, or
 * else an empty-dock message or a buy icon. Awake calls Init to put the slot in its empty state
 * and hooks the click listener. InitBuy turns the slot into a purchase slot. SetShipPic, SetName
 * and SetLevelNum fill in an occupied slot, and a caller normally uses all three. A click passes
 * this button to MainMenuPanel.SelectShip, and OnDestroy removes the listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShipButton : MonoBehaviour {
    
    /// <summary>
    /// Sprites are looked up by classType - 1, so classType 1 uses element 0 and the order here
    /// must follow the HULLClASSIFICATION values.
    /// </summary>
    [SerializeField] private List<Sprite> _classificationIcon;

    public Image ClassIcon;

    public Image Circle;

    public RawImage ShipMod;

    public Text Name;

    public Text LevelTitle;

    public Text LevelNum;

    public Text Content;

    public GameObject BuyShipIcon;

    public GameObject PremiumBG;

    /// <summary>
    /// -1 means no nation is assigned. Init sets it back to this value.
    /// </summary>
    public int NationID = -1;

    public HULLClASSIFICATION ClassType =  HULLClASSIFICATION.DD;

    public BASICHULLClASSIFICATION BasicClassType = BASICHULLClASSIFICATION.BB;

    /// <summary>
    /// -1 means no dock. Init resets it, InitBuy sets it from the player data, and SetShipPic and
    /// SetDockID set it directly.
    /// </summary>
    private int _dockID = -1;

    public const int BuyDockMsg = 2001;

    /// <summary>
    /// The key for the empty-slot text in Wars_Values.stringsDic.
    /// </summary>
    public const int EmptyDockMsg = 2002;

    private void Awake()
    {
        Init();

        // Awake sets this click handler and OnDestroy sets it back to null.
        UGUIListener.Get(gameObject).onClick = _onSlotClick;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        NationID = -1;
        ClassType = HULLClASSIFICATION.DD;
        _dockID = -1;
        ShipMod.gameObject.SetActive(false);
        Name.text = string.Empty;
        LevelNum.text = string.Empty;
        LevelTitle.gameObject.SetActive(false);
        string msg;
        // If the key is missing, Content keeps whatever text it had before.
        if (Wars_Values.stringsDic.TryGetValue(EmptyDockMsg, out msg))
        {
            Content.text = msg;
        }
        BuyShipIcon.SetActive(false);
        ClassIcon.gameObject.SetActive(false);
        // PremiumBG is optional, so every use of it checks for null.
        if (PremiumBG != null)
        {
            PremiumBG.SetActive(false);
        }
    }

    public void InitBuy()
    {
        ClassIcon.gameObject.SetActive(false);
        ShipMod.gameObject.SetActive(false);
        Name.text = string.Empty;
        LevelNum.text = string.Empty;
        LevelTitle.gameObject.SetActive(false);
        Content.text = string.Empty;
        if(PremiumBG != null)
        {
            PremiumBG.SetActive(false);
        }
        // The dock ID becomes the player's p_dockOwned value, so GetDockID returns that value for
        // a buy slot.
        _dockID = Wars_Values.p_data.p_dockOwned;
        BuyShipIcon.SetActive(true);
    }

    /// <summary>
    /// 设置船的modID
    /// </summary>
    public void SetShipPic(Texture file, bool isPremium, int classType, int nationID, int dockID)
    {
        _dockID = dockID;
        NationID = nationID;
        // The class icon changes only for values from 1 to the sprite count. For example,
        // classType 3 with five sprites uses index 2. Values out of range leave ClassIcon and
        // ClassType as they were.
        if(classType > 0 && classType <= _classificationIcon.Count)
        {
            ClassIcon.sprite = _classificationIcon[classType - 1];
            ClassIcon.gameObject.SetActive(true);
            ClassType = (HULLClASSIFICATION)classType;
        }
        // The switch runs even when the range check above failed. A value it does not list leaves
        // BasicClassType unchanged. Light and heavy cruisers both map to CR, and battlecruisers
        // map to BB.
        switch ((HULLClASSIFICATION) classType)
        {
            case HULLClASSIFICATION.DD:
                BasicClassType = BASICHULLClASSIFICATION.DD;
                break;
            case HULLClASSIFICATION.CL:
            case HULLClASSIFICATION.CA:
                BasicClassType = BASICHULLClASSIFICATION.CR;
                break;
            case HULLClASSIFICATION.BC:
            case HULLClASSIFICATION.BB:
                BasicClassType = BASICHULLClASSIFICATION.BB;
                break;
            case HULLClASSIFICATION.SS:
                BasicClassType = BASICHULLClASSIFICATION.SS;
                break;
            case HULLClASSIFICATION.CV:
                BasicClassType = BASICHULLClASSIFICATION.CV;
                break;
        }
        ShipMod.texture = file;
        // Unity's bool conversion is false for a null or destroyed texture. In that case the
        // placeholder circle is shown and the premium background is hidden, even if isPremium is
        // true.
        if (file)
        {
            ShipMod.gameObject.SetActive(true);
            Circle.gameObject.SetActive(false);
            if(PremiumBG != null)
            {
                PremiumBG.SetActive(isPremium);
            }
        }
        else
        {
            ShipMod.gameObject.SetActive(false);
            Circle.gameObject.SetActive(true);
            if (PremiumBG != null)
            {
                PremiumBG.SetActive(false);
            }
        }
    }

    public void SetName(string name)
    {
        Name.text = name;
        // Clearing Content removes the empty-dock message once the slot has a name.
        Content.text = string.Empty;
    }

    public void SetLevelNum(int level)
    {
        LevelNum.text = level.ToString();
        // The level caption is hidden by Init and InitBuy and only shows again here.
        LevelTitle.gameObject.SetActive(true);
    }

    public void SetDockID(int id)
    {
        _dockID = id;
    }

    public int GetDockID()
    {
        return _dockID;
    }

    # region logic

    private void _onSlotClick(GameObject ob)
    {
        // The panel is looked up by name on every click.
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").SelectShip(this);
    }
    # endregion

    private void OnDestroy()
    {
        UGUIListener.Get(gameObject).onClick = null;
    }
}
