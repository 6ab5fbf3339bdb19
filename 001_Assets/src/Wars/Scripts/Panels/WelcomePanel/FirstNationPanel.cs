/*
 * Runs the newbie step where the player picks a flagship nation from a circular list and receives
 * that nation's first ship. The first time the panel is shown, each NationPic is filled with a
 * name and level, and the list's selected entry is highlighted. The drag and choose callbacks then
 * keep the highlight and the description in step. Confirm asks the server to unlock first ship
 * classes. The unlock reply for the selected nation's class sends a create-ship request with a
 * random name, and the create reply hides this panel and opens the main menu.
 */
using System.Collections.Generic;
using NorneDor;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 国家选择用UI（每国选择首艘船）
/// </summary>
public class FirstNationPanel : BaseUIClass
{
    /// <summary>
    /// Keys into Wars_Values.stringsDic, read in Start to fill the prompt and confirm texts; a
    /// missing key leaves the text as set in the scene.
    /// </summary>
    public const int ConfirmMsg = 2106;		//"确认"
    public const int PlzSelectMsg = 2146;	//"请选择旗舰的国家"

	public Text PlzSelect;				//固定文本“请选择旗舰的国家”
    public Text NationDesc;				//国家描述
    public Text Confirm;				//“确认”按钮里的文本

    public GameObject ConfirmButton;	//“确认”按钮

	//国家选择用环形列表
	public CircularList NationCircular;
	/// <summary>
	/// Read at list position % 3 and at _selectedNation, so only the first three entries are shown
	/// and chosen here.
	/// </summary>
	public List<NationNewbieInfo> NationNInfoList;	//各国的首战舰

    /// <summary>
    /// Always in 0..2, since _setSelectedNation stores the index modulo 3.
    /// </summary>
    private int _selectedNation;				//选中的国家
    /// <summary>
    /// Filled once, in option order, with every list option that carries a NationPic.
    /// </summary>
    private List<NationPic> _nationPicList = new List<NationPic>();
    /// <summary>
    /// Guards _showNationInfo so a later SetVisible(true) does not add the pictures to
    /// _nationPicList again.
    /// </summary>
    private bool _isShowed;						//是否已显示

    /// <summary>
    /// 向上滑动隐藏的间隔
    /// </summary>
    public float m_HideThisTime = 0.5f;
    /// <summary>
    /// 向上滑动下一个显示的间隔
    /// </summary>
    public float m_BeginShowNextTime = 0.45f;
    /// <summary>
    /// 下一个显示的间隔
    /// </summary>
    public float m_ShowNextTime = 0.8f;

    void Start()
    {
        // Listeners added here are removed in OnDestroy.
        AddDelegate();
        string tempStr;
        if (Wars_Values.stringsDic.TryGetValue(PlzSelectMsg, out tempStr))
        {
            PlzSelect.text = tempStr;
        }

        if (Wars_Values.stringsDic.TryGetValue(ConfirmMsg, out tempStr))
        {
            Confirm.text = tempStr;
        }
    }

    /// <summary>
    /// 设置物件是否被显示出来
    /// </summary>
    /// <param name="isVisible">If set to <c>true</c> is visible</param>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.SetActive(true);
            InitShow();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void InitShow()
    {
        _showNationInfo();
    }

    private void _setSelectedNation(int index)
    {
        // Folds a circular list position onto the three nation entries, e.g. position 4 gives 1
        // and position 5 gives 2.
        _selectedNation = index % 3;
    }

    //显示各国家信息
    private void _showNationInfo()
    {
        if (_isShowed == false)
        {
            NationPic tempNp = null;
            for (int i = 0; i < NationCircular.OptionList.Count; i++)
            {
                tempNp = NationCircular.OptionList[i].GetComponent<NationPic>();
                if (tempNp != null)
                {
                    _nationPicList.Add(tempNp);
                    // Position i maps to nation entry i % 3, so positions 0, 3 and 6 show the same
                    // nation; a missing config leaves the name unset.
                    NationCfg nc = CfgMgr.Instance.GetFromUniqueDic<NationCfg>(CfgType.Nation, NationNInfoList[i % 3].nationId);
                    if (nc != null)
                    {
                        tempNp.SetNationName(nc.Name);
                    }

                    //该国家的等级
                    tempNp.SetLevel(Wars_Values.p_data.p_nationData[NationNInfoList[i % 3].nationId].nationLevel);

                    //选中的国家
                    if (i == NationCircular.GetSelectedIndex())
                    {
                        _setSelectedNation(i);
                        tempNp.SetEnable(true);
                        if (nc != null)
                        {
                            NationDesc.text = nc.Desc;
                        }
                    }
                    else
                    {
                        tempNp.SetEnable(false);
                    }
                }
            }
            _isShowed = true;
        }
    }

    public void AddDelegate()
    {
        // Server replies drive the flow: the unlock reply leads to ship creation, and the create
        // reply closes the panel.
        EventClass.AddListener(SToCEventCode.Player_UnLockClassType, _receiveUnLockClassType);
        EventClass.AddListener(SToCEventCode.ShipBuild_BuildNewShip, _receiveBuyNewShip);
        EventClass.AddErrorListener(SToCEventCode.ShipBuild_BuildNewShip, _receiveBuyNewShipError);

        NationCircular.RegistBeginDragCallback(_nationPicBeginDragCallback);
        NationCircular.RegistChoseButtonCallback(_choseNationCallback);
        UGUIListener.Get(ConfirmButton).onClick = _onClickConfirm;
    }

    private void RemoveDelegate()
    {
        EventClass.RemoveListener(SToCEventCode.Player_UnLockClassType, _receiveUnLockClassType);
        EventClass.RemoveListener(SToCEventCode.ShipBuild_BuildNewShip, _receiveBuyNewShip);
        EventClass.RemoveListener(SToCEventCode.ShipBuild_BuildNewShip, _receiveBuyNewShipError);
    }

	//解锁船类型成功后创建首艘船
    private void _receiveUnLockClassType(SessionData sd)
    {
        // Skips replies while the panel is inactive, including after _receiveBuyNewShip has hidden
        // it.
        if (gameObject.activeSelf == false) return;
        MsgClass.PlayerTechInfo tempInfo = sd.getData<MsgClass.PlayerTechInfo>();
        // Acts only while progress is below 2 and only for the selected nation's first ship class,
        // so unlock replies for the other classes sent by _onClickConfirm are passed over.
        if (tempInfo != null && Wars_Values.p_data.progress < 2 && tempInfo.shipClass == NationNInfoList[_selectedNation].firstShipClass)
        {
            DebugHandler.Log("解锁首艘船成功");

			//随机一个船名
            string shipName = RandomInputDefaultStr();
            // Creates the ship in dock 0 with a random name; the reply arrives at
            // _receiveBuyNewShip or _receiveBuyNewShipError.
            NetManager.Send(new MsgClass.Req_CreateNewShip() { dockID = 0, targetShipClass = NationNInfoList[_selectedNation].firstShipClass, shipName = shipName },
                CToSEventCode.ShipBuild_BuildNewShip);

            // Opens the waiting box for the create request, then advances the box shown for the
            // unlock request.
            Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.CreateNewShip);
            MessageBox.GotoNext(MessageBoxType.UnLockClassType);
        }
    }

	/// <summary>
	/// 为初期创建的船随机赋名
	/// </summary>	
	static Dictionary<int, RandomShipNameCfg>WarsDefaultNameDic = null;
    public static string RandomInputDefaultStr()
    {
        if (WarsDefaultNameDic == null)
        {
            WarsDefaultNameDic = CfgMgr.Instance.GetUniqueDic<RandomShipNameCfg>(CfgType.RandomShipName);
        }
        // Unity's integer Random.Range excludes the max, so with 5 names this draws a key from 1
        // to 5; the table is read as if keyed 1..Count.
        int tempRan = UnityEngine.Random.Range(1, WarsDefaultNameDic.Count + 1);
        string strName = WarsDefaultNameDic[tempRan].Name;
        return strName;
    }

	//创建新船成功，显示主菜单和新战舰
    private void _receiveBuyNewShip(SessionData sd)
    {
        if (gameObject.activeSelf == false) return;
        // Advances the create-ship box, then hides this panel and shows the main menu with ship
        // model (0, 0).
        MessageBox.GotoNext(MessageBoxType.CreateNewShip);
        SetVisible(false);
        UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowTheShipModel(0, 0);
    }

	//服务端返回错误消息
    private void _receiveBuyNewShipError(SessionData sd)
    {
        if (gameObject.activeSelf == false) return;
        DebugHandler.LogError("SelectNationPanel._receiveBuyNewShipError购买首艘船失败");
        // Only the message box advances; the panel stays visible.
        MessageBox.GotoNext(MessageBoxType.CreateNewShip);
    }

    void _nationPicBeginDragCallback()
    {
        // Dims the picture at _selectedNation while the list is dragged; _choseNationCallback
        // lights the chosen one afterwards.
        _nationPicList[_selectedNation].SetEnable(false);
    }

    /// <summary>
    /// 选择国家的回调
    /// </summary>
    /// <param name="index">Index.</param>
    void _choseNationCallback(int index, GameObject ob)
    {
        // Stores the nation, then highlights the picture at the same list position and shows that
        // nation's description.
        _setSelectedNation(index);
        for (int i = 0; i < _nationPicList.Count; i++)
        {
            if (_nationPicList[i] != null)
            {
                if (i == index)
                {
                    _nationPicList[i].SetEnable(true);
                    NationCfg nc = CfgMgr.Instance.GetFromUniqueDic<NationCfg>(CfgType.Nation, NationNInfoList[i % 3].nationId);
                    if (nc != null)
                    {
                        NationDesc.text = nc.Desc;
                    }
                }
                else
                {
                    _nationPicList[i].SetEnable(false);
                }
            }
        }

    }

	//"创建船"
    private void _onClickConfirm(GameObject obj)
    {
        // Confirm works only at progress 1; any other value makes the click do nothing.
        if (Wars_Values.p_data.progress == 1)
        {
            // Sends one unlock request for each nation entry whose first ship class has ship info,
            // not only for the selected one.
            for (int i = 0; i < NationNInfoList.Count; i++)
            {
                if (Wars_Values.ShipInfo(NationNInfoList[i].firstShipClass) != null)
                {
                    NetManager.Send(new MsgClass.Req_UnLockClassType()
                                    {
                                        targetClass = NationNInfoList[i].firstShipClass,
                                        moneyType = 2
                                    },
                                    CToSEventCode.Player_UnLockClassType);
                }
            }
            // One waiting box covers all the unlock requests sent above; _receiveUnLockClassType
            // advances it.
            Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.UnLockClassType);
        }
    }

/// <summary>
/// 用输入的船名创建首艘船，名字为空时不创建
/// </summary>
/// <returns><c>true</c>, if the ship was requested, <c>false</c> otherwise.</returns>
    private bool _onConfirmUnLock()
    {
        // An empty input logs an error, sends nothing and returns false; otherwise the typed name
        // is used instead of a random one.
        if (MessageBox.GetInputStr().Equals(string.Empty) == false)
        {
            NetManager.Send(new MsgClass.Req_CreateNewShip()
                            {
                                dockID = 0,
                                targetShipClass = NationNInfoList[_selectedNation].firstShipClass,//选中国家的首艘船类型
                                shipName = MessageBox.GetInputStr()	//船名
                            },
                            CToSEventCode.ShipBuild_BuildNewShip);
            Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.CreateNewShip);
            return true;
        }
        else
        {
            DebugHandler.LogError("错误:输入的船名为空");
            return false;
        }
    }

    void OnDestroy()
    {
        // Unhooks the server event listeners added in AddDelegate.
        RemoveDelegate();
    }
}
