/*
 * Drives one ship class button. SetButtonInfo sets the class, its level limit, name, description,
 * lock text and icon, then locks or unlocks the button from the player's level and shows it. A
 * click re-checks the battleship level limit and then passes the class id to the handler given
 * through RegistSelectClass.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class SelectClassButton : MonoBehaviour
{
    public const int LockMsg = 2154;		//"级解锁"
    public const int UnPublicMsg = 2156;	//"暂不开放"

    public Button ViewShipButton;
    public GameObject Lock;
    public Text ClassName;
    public Text ClassDesc;
    public Text LockString;
    public Image ShipIcon;
    public int LevelLimit;

    public delegate void SelectClassPressDel(int shipClassType);

    private int _classID;
    private SelectClassPressDel _pressHandler;


    public void SetButtonInfo(int classID, Sprite pic)
    {
        _classID = classID;
        // Classes other than BattleShip keep a limit of 0, which UpdateLvLimit leaves unlocked for
        // any player level of 0 or more.
        LevelLimit = 0;

        switch (classID)
        {
            case (int) ShipClass.BattleShip:
            {
                WarsLvLimitCfg wlc = CfgMgr.Instance.GetFromUniqueDic<WarsLvLimitCfg>(CfgType.WarsLvLimit,
                    (int) WarsLvLimitType.Battleship);
                LevelLimit = wlc.LevelLimit;
            }
                break;
            case (int) ShipClass.Unknown:
            {
            }
                break;
        }

            
        string tempStr;
        if (Wars_Values.ClassShipNameDic.TryGetValue(_classID, out tempStr))
        {
            ClassName.text = tempStr;
        }

        if (Wars_Values.ClassShipDescDic.TryGetValue(_classID, out tempStr))
        {
            ClassDesc.text = tempStr;
        }

        // A limit of 99 shows the UnPublicMsg text instead of a level; otherwise a limit of 20
        // reads "Lv.20" followed by the LockMsg text.
        if (LevelLimit == 99)
        {
            if (Wars_Values.stringsDic.TryGetValue(UnPublicMsg, out tempStr))
            {
                LockString.text = tempStr;
            }
        }
        else if (Wars_Values.stringsDic.TryGetValue(LockMsg, out tempStr))
        {
            LockString.text = "Lv." + LevelLimit + tempStr;
        }

        ShipIcon.sprite = pic;
        UpdateLvLimit();
        gameObject.SetActive(true);

    }

    public void RegistSelectClass(SelectClassPressDel func)
    {
        _pressHandler = func;
    }

//根据等级更新锁定状态
    public void UpdateLvLimit()
    {
        // Locks when the player's level is below the limit or the limit is 99, e.g. a limit of 20
        // locks at level 19 and unlocks at 20; call it again when the player's level changes.
        if (Wars_Values.p_data.p_level < LevelLimit || LevelLimit == 99)//等级不够或==99不能选择
        {
            ViewShipButton.interactable = false;
            Lock.SetActive(true);
            LockString.gameObject.SetActive(true);
        }
        else //满足要求时可以选择
        {
            ViewShipButton.interactable = true;
            Lock.SetActive(false);
            LockString.gameObject.SetActive(false);
        }
    }

    void AddDelegate()
    {
        //查看船级
        UGUIListener.Get(ViewShipButton.gameObject).onClick = _onClickViewShip;
    }
    void RemoveDelegate()
    {
        UGUIListener.Get(ViewShipButton.gameObject).onClick = null;
    }

    void _onClickViewShip(GameObject ob)
    {
        switch (_classID)
        {
            case (int) ShipClass.BattleShip:
            {
                // Re-checks the battleship limit through LvLimitPanel at click time; a failed
                // check returns before the handler is called.
                if (LvLimitPanel.IsLevelEnough(WarsLvLimitType.Battleship) == false)
                {
                    return;
                }
            }break;
            case (int) ShipClass.Unknown:
            {
            }break;
        }

        // With no handler registered, the click does nothing.
        if (_pressHandler != null)
        {
            _pressHandler(_classID);
        }

    }

    void Start()
    {
        AddDelegate();
    }

    void OnDestroy()
    {
        RemoveDelegate();
    }
}
