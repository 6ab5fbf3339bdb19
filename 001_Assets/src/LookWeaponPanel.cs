/*
 * Runs a weapon-browsing panel over the current ship. When it is shown, it saves the main camera,
 * sorts the ship's gun slots into four type lists, clones one floating label per slot, wires the
 * buttons and touch callbacks, and tweens the camera to a top-down view. Each frame `Update`
 * forwards touch input to the pan and pinch handlers, which move the camera within bounds. While
 * the mask is off, it also pins each label to its gun's screen position. Picking a type fills a
 * reused pool of gun buttons, and clicking one opens the refit panel and highlights its label.
 * Hiding destroys the labels, unhooks the listeners and resets the state, so the next show starts
 * fresh.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 查看武器界面
/// </summary>
public class LookWeaponPanel : BaseUIClass
{
    // public 引用公开属性
    /// <summary>
    /// 整备界面
    /// </summary>
    public RefitPanel m_RefitPanel;
    /// <summary>
    /// 炮台信息按钮
    /// </summary>
    public RectTransform m_SelectBKBtn;
    /// <summary>
    /// 战舰武器，循环显示
    /// </summary>
    public GameObject ShipGunPanel;
    /// <summary>
    /// 战舰武器预设
    /// </summary>
    public GameObject ShipGunPrefab;
    /// <summary>
    /// 武器标签Cell父物体。
    /// </summary>
    public GameObject m_LabelParentObj;
    /// <summary>
    /// 返回按钮。
    /// </summary>
    public GameObject m_ReturnBtnObj;
    /// <summary>
    /// 迅速获的金币快捷按钮。
    /// </summary>
    public GameObject m_FastGoldBtn;
    /// <summary>
    /// 迅速获得银币快捷按钮。
    /// </summary>
    public GameObject m_FastSilverBtn;
    /// <summary>
    /// 金币数量。
    /// </summary>
    public Text m_GoldValue;
    /// <summary>
    /// 银币数量。
    /// </summary>
    public Text m_SilverValue;
    /// <summary>
    /// 武器标签cell模板。
    /// </summary>
    public GameObject m_WeaponLabel;
    /// <summary>
    /// 武器类型物体数组。
    /// </summary>
    public GameObject[] m_WeaponTypeItems;
    /// <summary>
    /// 武器类型选择底图。
    /// </summary>
    public RectTransform m_SelectBKTrans;
    public RectTransform m_SelectGunBKTrans;
    /// <summary>
    /// 查看武器的类型。【目前是4种:主炮、副炮、导弹、防空炮】
    /// </summary>
    public class TypeSetsInfo
    {
        public string typeName = null;
        /// <summary>
        /// Indices into the ship's `shipData.gunSets`. The same numbers index `shipElements.gunPos`
        /// when labels follow guns, and they are passed on as slot ids to the refit panels.
        /// </summary>
        public List<int> setsList = new List<int>();
    }
    /// <summary>
    /// 武器类型对应的标签父物体数组。
    /// </summary>
    public GameObject[] m_AllLabelParent;
    /// <summary>
    /// 当屏幕按下
    /// </summary>
    private TouchDownReponse OnTouchDown;
    /// <summary>
    /// 当屏幕抬起
    /// </summary>
    private TouchUpReponse OnTouchUp;
    /// <summary>
    /// 当手指滑动
    /// </summary>
    private TouchMoveReponse OnTouchMove;
    /// <summary>
    /// 是否被点击
    /// </summary>
    private bool m_IsClickBn = false;
    /// <summary>
    /// 主相机位置。
    /// </summary>
    private Transform m_CamTrans = null;
    /// <summary>
    /// 摄像机父物体
    /// </summary>
    private Transform m_CamParentTrans = null;
    /// <summary>
    /// 主相机初始位置，退出武器浏览时，切换回去用。
    /// </summary>
    private Vector3 m_CamInitPos;
    /// <summary>
    /// 相机初始角度
    /// </summary>
    private Vector3 m_CamInitAngles;
    /// <summary>
    /// 相机
    /// </summary>
    public Camera UIcam;
    /// <summary>
    /// 当前编辑器选择的武器标签位置
    /// </summary>
    private int m_CurLabelIndex = 0;
    /// <summary>
    /// 武器颜色列表。
    /// </summary>
    public Color[] m_WeaponColorList;
    /// <summary>
    /// 武器图标列表。
    /// </summary>
    public Sprite[] m_WeaponIconList;

    /// <summary>
    /// 武器类型和武器序列对应，设置{武器类型：[0：主炮，1：副炮，2：导弹，3：防空炮], 武器序列}
    /// </summary>
    private Dictionary<int, TypeSetsInfo> m_TypesSetsInfoDic = new Dictionary<int, TypeSetsInfo>();
    /// <summary>
    /// 武器类型和武器标签对应，设置{武器类型：[0：主炮，1：副炮，2：导弹，3：防空炮], [武器标签0，...]}
    /// </summary>
    private Dictionary<int, List<WeaponLable>> m_TypesLabelObjDic = new Dictionary<int, List<WeaponLable>>();
    /// <summary>
    /// 当前选择的武器类型。
    /// </summary>
    private int m_CurSelectType = -1;
    /// <summary>
    /// 当前的武器数量。
    /// </summary>
    private int m_CurWeaponSets = -1;
    /// <summary>
    /// 主界面Cell标签体积「相对战舰标签」。
    /// </summary>
    public Vector3 m_WeaponLocalScale = Vector3.zero;
    /// <summary>
    /// 主界面标签旋转速度。
    /// </summary>
    public float m_RotateSpeed = 30.0f;
    /// <summary>
    /// 最小相机高度与战舰高度的差值（基础高度加上额外高度）。
    /// </summary>
    private float m_CamMinHeight;
    /// <summary>
    /// 最大相机高度与战舰高度的差值（基础高度加上额外高度）。
    /// </summary>
    private float m_CamMaxHeight;
    /// <summary>
    /// 最小相机X坐标。
    /// </summary>
    private float m_CamMinX;
    /// <summary>
    /// 最大相机X坐标。
    /// </summary>
    private float m_CamMaxX;
    /// <summary>
    /// 最小相机的Z坐标。
    /// </summary>
    private float m_CamMinZ;
    /// <summary>
    /// 最大相机的Z坐标。
    /// </summary>
    private float m_CamMaxZ;
    /// <summary>
    /// 在X轴上相机额外移动的坐标量。
    /// </summary>
    public float m_ExtraX = 1.5f;
    /// <summary>
    /// 在Z轴上相机额外移动的坐标量。
    /// </summary>
    public float m_ExtraZ = 5.0f;
    ///<summary>
    ///相机旋转欧拉角。
    ///</summary>
    private Quaternion m_CamTargetRotation;
    /// <summary>
    /// 相机到目标点改变的时间。（第一次）
    /// </summary>
    public float m_MainToThisTime = 2f;
    /// <summary>
    /// 相机到目标点改变的时间。（后续）
    /// </summary>
    public float m_ThisToNextTime = 2f;
    /// <summary>
    /// 最后一次选择的武器类型按钮对应的游戏物体
    /// </summary>
    private GameObject LastWeapTypeObj;
    /// <summary>
    /// 当前选中的武器信息
    /// </summary>
    private Wars_GlobalGunData m_CurrentGunInfo;
    /// <summary>
    /// 显示武器信息的数组
    /// </summary>
    private List<ShipGunWeap> m_shipbuttonList = new List<ShipGunWeap>();
    /// <summary>
    /// 默认第一次显示武器界面
    /// </summary>
    private int m_FirstShowTypeIndex = -1;
    /// <summary>
    /// 已经点击过的武器（再次点击该武器会开始修改武器）
    /// </summary>
    private ShipGunWeap LastClickGunObj;
    // 相机初始坐标点。
    private Vector3 m_CamTargetPos = Vector3.zero;

    /// <summary>
    /// Set only when a touch begins off the UI with exactly one finger, so a drag that starts on a
    /// button never pans the camera.
    /// </summary>
    private bool m_IsBegin1Touch = false;
    private bool m_IsBegin2Touch = false;
    /// <summary>
    /// Finger distance in pixels from the previous pinch step. It is overwritten after every move,
    /// so each height change uses only the distance gained or lost since the last frame.
    /// </summary>
    private float m_Init2VecDis = 0.0f;
    private float m_MinFloat = 0.1f;
    // 相机移动速度。
    public float m_MoveSpeed_XZ = 0.5f;
    public float m_MoveSpeed_Y = 0.2f;
    /// <summary>
    /// Scratch values reused by `OnDealTouchMove` on every move event.
    /// </summary>
    float thenX = 0f;
    float thenZ = 0f;
    float curVecDis = 0;
    float changeDic = 0;
    float thenHeight = 0f;

    // 上次选中的武器类型tag
    private int LastWeaponTypeItems = -1;
    /// <summary>
    /// Local position given to the selection marker each time it is re-parented under a clicked gun
    /// button.
    /// </summary>
    private Vector3 Orlvec = Vector3.zero;
    /// <summary>
    /// The gun button created at pool index 0. It is set only when `SetShipGunInfo` instantiates
    /// that first button, is returned by `GetAMainGunObj`, and is cleared by `RemoveLables`.
    /// </summary>
    public GameObject m_AMainGunObj;
    /// <summary>
    /// Text colours for the selected and unselected weapon-type buttons.
    /// </summary>
    private Color SelectCor = new Color(1f, 216f / 255f, 40f / 255f, 1f);
    private Color NotSelectCor = new Color(225f / 255, 225f / 255, 225f / 255, 1f);
    /// <summary>
    /// On hide, `RemoveLables` must run before `ResetValues`. `ResetValues` clears
    /// `m_TypesLabelObjDic`, and after that the label objects could no longer be found to destroy.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            Init();
            gameObject.SetActive(true);
        }
        else
        {
            RemoveLables();
            RemoveDelegate();
            ResetValues();
            m_RefitPanel.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 初始化值
    /// </summary>
    private void Init()
    {
        // The order matters. `SaveShipCamInfo` must capture the camera before `InitSetCamArgs`
        // detaches it. `InitData` must fill `m_TypesSetsInfoDic` and `m_FirstShowTypeIndex` before
        // `AddDelegate` reads them to hide empty types and `InitSetCamArgs` auto-selects the first
        // type. The mask enabled here makes `Update` skip label following and makes the return
        // button ignore clicks until `InitSetCamArgs` turns it off.
        UIMask.ins.SetEnable(true);
        m_RefitPanel.gameObject.SetActive(false);
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShipViewCamera.SetShipViewEnable(false);
        DebugHandler.Log("禁用主界面浏览船只的功能");
        m_SelectBKTrans.gameObject.SetActive(false);
        m_SelectBKBtn.gameObject.SetActive(false);
        SaveShipCamInfo();
        InitData();
        AddDelegate();
        InitSetCamArgs();
    }
    /// <summary>
    /// 初始化相机参数。
    /// </summary>
    private void InitSetCamArgs()
    {
        // The gun button panel stays hidden until the camera tween ends and `OnChangeCamOver`
        // shows it.
        ShipGunPanel.SetActive(false);
        Wars_ObjectData data = Singleton<CommonFunc>.Instance.GetCurShipObjectData();
        Wars_ShipLocalValue shipInfo = Singleton<CommonFunc>.Instance.GetCurShipLocalValue();
        Vector3 shipPos = shipInfo.transform.position;
        Vector3 localPos = data.CamViewLocalPos;
        Vector3 shipWorldPos = shipPos + localPos;

        // Detached so the tween and the touch handlers move the camera in world space.
        // `CloseThisPanel` re-attaches it to the saved parent.
        m_CamTrans.parent = null;
        m_CamMinHeight = data.CamViewMinHeight;
        m_CamMaxHeight = data.CamViewMaxHeight;
        // The start height is the midpoint of the ship's view heights. For example, min 10 and max
        // 30 put the camera 20 units above `shipWorldPos`.
        float defaultHeight = (m_CamMinHeight + m_CamMaxHeight) * 0.5f;
        m_CamTargetPos = (shipWorldPos + new Vector3(0, defaultHeight, 0));
        // Pan bounds are the target point plus or minus the ship's absolute extent plus a margin.
        // For example, target z 0, `floatPointsFront` -12 and `m_ExtraZ` 5 give a Z range of -17
        // to 17. Target x 0, `floatPointsLeftX` 4 and `m_ExtraX` 1.5 give -5.5 to 5.5.
        m_CamMinZ = m_CamTargetPos.z - Mathf.Abs(data.shipData[0].floatPointsFront) - m_ExtraZ;
        m_CamMaxZ = m_CamTargetPos.z + Mathf.Abs(data.shipData[0].floatPointsFront) + m_ExtraZ;
        m_CamMinX = m_CamTargetPos.x - Mathf.Abs(data.shipData[0].floatPointsLeftX) - m_ExtraX;
        m_CamMaxX = m_CamTargetPos.x + Mathf.Abs(data.shipData[0].floatPointsLeftX) + m_ExtraX;

        // The 90 degree pitch points the camera straight down. The 90 degree yaw is why
        // `OnDealTouchMove` maps vertical swipes to world X and horizontal swipes to world Z.
        Vector3 camTargetEulerAngles = new Vector3(90, 90, 0);
        Quaternion Rotation = Quaternion.Euler(camTargetEulerAngles);
        m_CamTargetRotation = Rotation;
        UIMask.ins.SetEnable(false);
        m_LabelParentObj.SetActive(true);
        // Runs only on the first show after a reset. It simulates a click on the first non-empty
        // type button, which sets `m_CurSelectType` through `SetSelectBK`. This relies on
        // `AddDelegate` having already attached the type index with `UIContext`. It also expects
        // `InitData` to have found at least one slot, so that `m_FirstShowTypeIndex` is not -1.
        // The selected type's labels are then hidden until the tween finishes.
        if (m_CurSelectType == -1)
        {
            OnClickWeaponTypeItem(m_WeaponTypeItems[m_FirstShowTypeIndex]);
            m_AllLabelParent[m_CurSelectType].SetActive(false);
        }
        // Tweens the camera over `m_MainToThisTime` seconds and calls `OnChangeCamOver` at the
        // end. `ReturnToThisPanel` uses the same target with a different integer argument and
        // duration.
        UITween.ins.MoveToTargetTrans(m_CamTrans, m_CamTargetPos, camTargetEulerAngles, 100, OnChangeCamOver, m_MainToThisTime);
    }
    /// <summary>
    /// Tween-completion callback shared by the first show and the return from the refit panel. It
    /// reveals the gun panel and the selected type's labels, then snaps the labels onto their guns
    /// at once instead of waiting for the next `Update`.
    /// </summary>
    void OnChangeCamOver(int id)
    {
        ShipGunPanel.SetActive(true);
        if (m_CurSelectType != -1)
        {
            m_AllLabelParent[m_CurSelectType].SetActive(true);
            foreach (var item in m_TypesLabelObjDic[m_CurSelectType])
            {
                item.gameObject.SetActive(true);
            }
            GunUpdate(m_TypesLabelObjDic[m_CurSelectType], m_TypesSetsInfoDic[m_CurSelectType].setsList);
        }
    }

    /// <summary>
    /// 显示武器参数。
    /// </summary>
    void Update()
    {
        // Touch events are dispatched every frame. After `RemoveDelegate` the three handlers are
        // null.
        Singleton<CommonFunc>.Instance.SendTouchEvent(OnTouchDown, OnTouchUp, OnTouchMove);
        if (!UIMask.ins.IsActive)
        {
            // The all-types branch is reached only while no type is selected. It shows every label
            // parent and moves each type's labels, with types indexed 0 to 3 as in `InitData`.
            if (m_CurSelectType == -1)
            {
                for (int i = 0; i < m_TypesSetsInfoDic.Count; i++)
                {
                    m_AllLabelParent[i].SetActive(true);
                    GunUpdate(m_TypesLabelObjDic[i], m_TypesSetsInfoDic[i].setsList);
                }
            }
            else
            {
                GunUpdate(m_TypesLabelObjDic[m_CurSelectType], m_TypesSetsInfoDic[m_CurSelectType].setsList);
            }
        }
    }
    /// <summary>
    /// 保存战舰相机信息
    /// </summary>
    private void SaveShipCamInfo()
    {
        // The main camera's parent, world position and Euler angles are kept so that
        // `CloseThisPanel` can hand them back to the main menu panel.
        m_CamTrans = Camera.main.transform;
        m_CamParentTrans = m_CamTrans.parent;
        m_CamInitPos = m_CamTrans.position;
        m_CamInitAngles = m_CamTrans.eulerAngles;
    }

    /// <summary>
    /// 初始化船武器数据。
    /// </summary>
    void InitData()
    {
        // `GetCurShipWeapons` must run first, because the loop reads `m_TypesSetsInfoDic` keys 0
        // to 3, the four `e_GunType` keys added there. Each type gets a fresh label list, cloned
        // one label per slot under that type's own parent.
        GetCurShipWeapons(Singleton<CommonFunc>.Instance.GetCurShipLocalValue());
        m_TypesLabelObjDic.Clear();
        for (int i = 0; i < 4; i++)
        {
            m_TypesLabelObjDic.Add(i, new List<WeaponLable>());
            CloneWeaponLabels(i, m_WeaponLabel, m_TypesSetsInfoDic[i].setsList,
                      m_TypesLabelObjDic[i], string.Empty, m_AllLabelParent[i]);
        }
        // Shows the player's current gold and silver amounts.
        m_GoldValue.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverValue.text = Wars_Values.p_data.p_moneyN.ToString();
    }

    /// <summary>
    /// 得到当前船的武器设置。
    /// </summary>
    /// <param name="curShipInfo"></param>
    private void GetCurShipWeapons(Wars_ShipLocalValue curShipInfo)
    {
        // A slot can land in more than one list. `availableType[0]` sends it to main or secondary
        // depending on `mainGun`, but the missile test (flags 4, 1 or 5) and the anti-air test
        // (flag 3) are independent. `m_FirstShowTypeIndex` takes the type of the first match in
        // slot order. For example, if slot 0 has only flag 3 and slot 1 is a main gun with flag 0,
        // anti-air is shown first.
        m_TypesSetsInfoDic.Clear();
        TypeSetsInfo MainGunsInfo = new TypeSetsInfo();
        TypeSetsInfo SecondaryGunsInfo = new TypeSetsInfo();
        TypeSetsInfo MissileGunsInfo = new TypeSetsInfo();
        TypeSetsInfo AntiAircraftGun = new TypeSetsInfo();
        m_FirstShowTypeIndex = -1;
        for (int i = 0; i < curShipInfo.shipData.gunSets.Length; i++)
        {
            if (curShipInfo.shipData.gunSets[i].mainGun && curShipInfo.shipData.gunSets[i].availableType[0])
            {
                MainGunsInfo.setsList.Add(i);
                if (m_FirstShowTypeIndex == -1)
                {
                    m_FirstShowTypeIndex = (int)e_GunType.mainGun;
                }
            }
            //secondary guns
            if (curShipInfo.shipData.gunSets[i].availableType[0] && !curShipInfo.shipData.gunSets[i].mainGun)
            {
                SecondaryGunsInfo.setsList.Add(i);
                if (m_FirstShowTypeIndex == -1)
                {
                    m_FirstShowTypeIndex = (int)e_GunType.SubGun;
                }
            }
            if (curShipInfo.shipData.gunSets[i].availableType[4] || curShipInfo.shipData.gunSets[i].availableType[1] || curShipInfo.shipData.gunSets[i].availableType[5])
            {
                MissileGunsInfo.setsList.Add(i);
                if (m_FirstShowTypeIndex == -1)
                {
                    m_FirstShowTypeIndex = (int)e_GunType.Missile;
                }
            }
            if (curShipInfo.shipData.gunSets[i].availableType[3])
            {
                AntiAircraftGun.setsList.Add(i);
                if (m_FirstShowTypeIndex == -1)
                {
                    m_FirstShowTypeIndex = (int)e_GunType.AntiAirGun;
                }
            }
        }
        MainGunsInfo.typeName = Wars_Values.stringsDic[403];
        SecondaryGunsInfo.typeName = Wars_Values.stringsDic[404];
        MissileGunsInfo.typeName = Wars_Values.stringsDic[405];
        AntiAircraftGun.typeName = Wars_Values.stringsDic[408];
        m_TypesSetsInfoDic.Add((int)e_GunType.mainGun, MainGunsInfo);
        m_TypesSetsInfoDic.Add((int)e_GunType.SubGun, SecondaryGunsInfo);
        m_TypesSetsInfoDic.Add((int)e_GunType.Missile, MissileGunsInfo);
        m_TypesSetsInfoDic.Add((int)e_GunType.AntiAirGun, AntiAircraftGun);
    }
    /// <summary>
    ///  重置值。
    /// </summary>
    void ResetValues()
    {
        // Restores the first-show state. With `m_CurSelectType` at -1, `InitSetCamArgs`
        // auto-selects again. With `LastWeapTypeObj` null, the same-button guard in
        // `OnClickWeaponTypeItem` does not swallow that automatic click.
        m_TypesSetsInfoDic.Clear();
        m_TypesLabelObjDic.Clear();
        m_CurLabelIndex = 0;
        m_IsClickBn = false;
        m_CurSelectType = -1;
        // Resets the previously highlighted type button's text, including when the text object is
        // inactive.
        if (this.LastWeaponTypeItems >= 0)
        {
            this.m_WeaponTypeItems[this.LastWeaponTypeItems].GetComponentInChildren<Text>(true).color = NotSelectCor;
        }
        this.LastWeaponTypeItems = -1;
        this.LastWeapTypeObj = null;
        this.LastWeapTypeObj = null;
    }
    /// <summary>
    /// 添加事件。
    /// </summary>
    void AddDelegate()
    {
        // The return button uses the no-sound click event because `OnClickReturnBtn` plays its own
        // sound. Type buttons whose list is empty are hidden and get no listener. Each remaining
        // button carries its type index through `UIContext` for the click handler. The loop reads
        // `m_TypesSetsInfoDic[i]` for every button, so it needs a dictionary entry for each index.
        UGUIListener.Get(m_ReturnBtnObj).onClickNoSound += OnClickReturnBtn;
        for (int i = 0; i < m_WeaponTypeItems.Length; i++)
        {
            if (m_TypesSetsInfoDic[i].setsList.Count <= 0)
            { m_WeaponTypeItems[i].gameObject.SetActive(false); continue; }
            m_WeaponTypeItems[i].gameObject.SetActive(true);
            UGUIListener.Get(m_WeaponTypeItems[i]).onClick += OnClickWeaponTypeItem;
            UIContext.Attach(m_WeaponTypeItems[i], i);
        }
        // These delegates are what `Update` passes to `SendTouchEvent`, so gestures only act while
        // they are assigned.
        OnTouchDown = OnDealTouchDown;
        OnTouchMove = OnDealTouchMove;
        OnTouchUp = OnDealTouchUp;
        // The quick-purchase handlers are assigned with `=`, replacing any earlier handler, while
        // the other listeners use `+=` and `-=`.
        UGUIListener.Get(m_FastGoldBtn).onClick = OnClickFastGoldBtn;
        UGUIListener.Get(m_FastSilverBtn).onClick = OnClickFastSilverBtn;
    }
    /// <summary>
    /// 移除事件。
    /// </summary>
    void RemoveDelegate()
    {
        // Every type button is deactivated here. `AddDelegate` reactivates only the non-empty ones
        // on the next show.
        UGUIListener.Get(m_ReturnBtnObj).onClickNoSound -= OnClickReturnBtn;
        for (int i = 0; i < m_WeaponTypeItems.Length; i++)
        {
            UGUIListener.Get(m_WeaponTypeItems[i]).onClick -= OnClickWeaponTypeItem;
            UIContext.Dettach(m_WeaponTypeItems[i]);
            m_WeaponTypeItems[i].SetActive(false);
        }
        OnTouchDown = null;
        OnTouchMove = null;
        OnTouchUp = null;
        UGUIListener.Get(m_FastGoldBtn).onClick = null;
        UGUIListener.Get(m_FastSilverBtn).onClick = null;
    }
    /// <summary>
    /// 删除所有标签。
    /// </summary>
    void RemoveLables()
    {
        // `DestroyImmediate` removes the labels at once. This matters because `CloneWeaponLabels`
        // only fills empty lists, and a later `InitData` starts from the cleared dictionary. The
        // pooled gun buttons in `m_shipbuttonList` are kept for reuse.
        m_AMainGunObj = null;
        foreach (var wlList in m_TypesLabelObjDic)
        {
            for (int i = 0; i < wlList.Value.Count; i++)
            {
                GameObject.DestroyImmediate(wlList.Value[i].gameObject);
            }
        }
        m_TypesLabelObjDic.Clear();
    }
    /// <summary>
    /// 点击武器标签。
    /// </summary>
    void OnClickWeaponLabel(GameObject obj)
    {
        // The context value packs the type and the label position as type * 1000 + position. For
        // example, 2003 gives type 2 and label 3, and the slot id is then read from that type's
        // list.
        int val = UIContext.Get<int>(obj);
        m_CurLabelIndex = val % 1000;
        int label = val / 1000;
        int curWeaponSets = m_TypesSetsInfoDic[label].setsList[m_CurLabelIndex];
        DebugHandler.Log("OnClickWeaponLabel.curWeaponSets:" + curWeaponSets);
        // 传递武器组信息
        UIManager.ins.GetCompByName<RefitWeaponPanel>("RefitWeaponPanel").TransmitShipWeaponSets(m_TypesSetsInfoDic[label].setsList, curWeaponSets,
                                                                                                 label, m_CurLabelIndex, true);
        // 切换摄像机到武器位置。
        Vector3 targetPos = Vector3.zero;
        Vector3 targetEulerAngles = Vector3.zero;
        Transform gunActTrans = null;
        Vector3 m_GunActRelativePos = Vector3.zero;
        // Fills the camera target position, angles, gun transform and relative offset for the
        // chosen slot.
        Singleton<CommonFunc>.Instance._getTargetCameraPos(curWeaponSets, ref targetPos, ref targetEulerAngles, ref gunActTrans, ref m_GunActRelativePos);
        UIManager.ins.GetCompByName<RefitWeaponPanel>("RefitWeaponPanel").ChangeCam(m_CamTrans, targetPos, targetEulerAngles, m_ThisToNextTime, m_GunActRelativePos);
        // The refit panel has been given the slot data and the camera move, so this panel now
        // hides itself without resetting its state.
        GoToRefitWeaponPanel();
    }

    /// <summary>
    /// 每帧更新标签坐标、数。
    /// </summary>
    /// <param name="labelObjects"></param>
    private void GunUpdate(List<WeaponLable> labelObjects, List<int> setsList)
    {
        // Labels and slots are paired by list position, since `CloneWeaponLabels` builds exactly
        // one label per entry of the same list.
        for (int i = 0; i < labelObjects.Count; i++)
        {
            FollowGunPos(labelObjects[i].transform, setsList[i]);
        }
    }
    /// <summary>
    /// 得到数字的UI坐标，并赋值为标签坐标。
    /// </summary>
    /// <param name="followTarget"></param>
    /// <param name="sets"></param>
    void FollowGunPos(Transform followTarget, int sets)
    {
        // World gun position, then the main camera's screen point, then a local point in the label
        // parent's rect through `UIcam`. If the conversion fails, the label keeps its previous
        // position. Z is set to 0 to stay on the canvas plane.
        Vector3 gunPos = Singleton<CommonFunc>.Instance.GetCurShipLocalValue().shipElements.gunPos[sets].position;
        RectTransform pRectTransform = followTarget.parent.GetComponent<RectTransform>();
        Vector3 _ScreenPos = UnityEngine.Camera.main.WorldToScreenPoint(gunPos);
        Vector2 _ScreenPos2 = new Vector2(_ScreenPos.x, _ScreenPos.y);
        Vector2 localPoint;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(pRectTransform, _ScreenPos2, UIcam, out localPoint))
        {
            followTarget.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(localPoint.x, localPoint.y, 0);
        }
    }

    /// <summary>
    /// 克隆武器标签信息。
    /// </summary>
    /// <param name="typeIndex">对应类型</param>
    /// <param name="labelPrefab">标签克隆模板</param>
    /// <param name="weaponSetsList">武器set列表</param>
    /// <param name="weaponLabelList">武器标签列表</param>
    /// <param name="labelName"></param>
    /// <param name="labelParent"></param>
    private void CloneWeaponLabels(int typeIndex, GameObject labelPrefab, List<int> weaponSetsList, List<WeaponLable> weaponLabelList, string labelName, GameObject labelParent)
    {
        // Clones only into an empty label list, so calling this again with a filled list adds
        // nothing.
        if (weaponLabelList == null || weaponLabelList.Count == 0)
        {
            if (weaponSetsList != null && weaponSetsList.Count > 0)
            {
                // The counter advances at the bottom of the loop. Each clone is shown with its
                // type's colour and icon, the shared scale and rotation speed, and its list
                // position `i`.
                for (int i = 0; i < weaponSetsList.Count; )
                {
                    GameObject clone = GameObject.Instantiate(labelPrefab);
                    clone.transform.SetParent(labelParent.transform);
                    // `SetParent` keeps the world scale by default, so the local scale is reset to
                    // one after re-parenting.
                    clone.transform.localScale = Vector3.one;
                    clone.GetComponent<WeaponLable>().Show(m_WeaponColorList[typeIndex], ref m_WeaponIconList[typeIndex], m_WeaponLocalScale, m_RotateSpeed, i);
                    weaponLabelList.Add(clone.GetComponent<WeaponLable>());
                    i++;
                }
            }
        }
    }
    /// <summary>
    /// 菜单点击时。显示对应的列表
    /// </summary>
    /// <param name="ob"></param>
    private void OnClickWeaponTypeItem(GameObject ob)
    {
        // A repeat click on the current type button is ignored. `LastWeapTypeObj` is updated
        // before the empty-list check.
        if (object.ReferenceEquals(LastWeapTypeObj, ob))
        {
            return;
        }
        LastWeapTypeObj = ob;
        int val = UIContext.Get<int>(ob);
        if (this.m_TypesSetsInfoDic[val].setsList.Count <= 0)
        {
            return;
        }
        // `SetSelectBK` is what sets `m_CurSelectType` to the clicked type, so the lines after it
        // depend on running in this order. `ShowATypeWeapons` sets `m_IsClickBn` to true, so the
        // check at the end passes on this path and the labels are placed immediately.
        SetShipGunInfo(val);
        if (this.LastWeaponTypeItems != -1 && this.LastWeaponTypeItems != val)
        {
            this.m_WeaponTypeItems[this.LastWeaponTypeItems].GetComponentInChildren<Text>().color = NotSelectCor;
        }
        this.m_WeaponTypeItems[val].GetComponentInChildren<Text>(true).color = SelectCor;
        this.LastWeaponTypeItems = val;
        SetSelectBK(m_CurSelectType, val, ob);
        // Takes the first slot of the selected type, or -1 if the list is empty.
        m_CurWeaponSets = m_TypesSetsInfoDic[m_CurSelectType].setsList.Count > 0 ? m_TypesSetsInfoDic[m_CurSelectType].setsList[0] : -1;
        ShowATypeWeapons(m_CurSelectType);
        DebugHandler.Log("显示" + m_TypesSetsInfoDic[m_CurSelectType].typeName);
        for (int i = 0; i < m_TypesLabelObjDic[m_CurSelectType].Count; i++)
        {
            m_TypesLabelObjDic[m_CurSelectType][i].gameObject.SetActive(true);
            // `ShowLast` resets each label's look, clearing a highlight left from an earlier gun
            // click.
            m_TypesLabelObjDic[m_CurSelectType][i].ShowLast();
        }
        if (m_IsClickBn)
        {
            GunUpdate(m_TypesLabelObjDic[m_CurSelectType], m_TypesSetsInfoDic[m_CurSelectType].setsList);
        }
    }
    /// <summary>
    /// 根据当前选中的类型。设置船只武器信息
    /// </summary>
    /// <param name="newSelectType"></param>
    public void SetShipGunInfo(int newSelectType)
    {
        // Keeps a pool of gun buttons, reusing, adding or hiding entries. For example, a pool of 3
        // with 5 slots refreshes 3 and instantiates 2 more, named "3" and "4". A pool of 5 with 2
        // slots refreshes 2 and hides 3. An equal count takes the first branch and creates
        // nothing.
        int shipGunNum = m_TypesSetsInfoDic[newSelectType].setsList.Count;
        bool isNull = false;
        if (m_shipbuttonList.Count <= shipGunNum)
        {
            for (int i = 0; i < m_shipbuttonList.Count; i++)
            {
                m_CurrentGunInfo = Singleton<CommonFunc>.Instance.GetCurSetsWeaponData(m_TypesSetsInfoDic[newSelectType].setsList[i]);
                isNull = m_CurrentGunInfo == null;
                m_shipbuttonList[i].gameObject.SetActive(true);
                m_shipbuttonList[i].SetInfo(m_CurrentGunInfo, i, m_TypesSetsInfoDic[newSelectType].setsList[i], newSelectType, m_TypesSetsInfoDic[newSelectType]);
            }
            for (int i = m_shipbuttonList.Count; i < shipGunNum; i++)
            {
                m_CurrentGunInfo = Singleton<CommonFunc>.Instance.GetCurSetsWeaponData(m_TypesSetsInfoDic[newSelectType].setsList[i]);
                isNull = m_CurrentGunInfo == null;
                // New buttons are cloned next to the prefab under the same parent and get the
                // gun-icon click handler.
                GameObject temp = GameObject.Instantiate(ShipGunPrefab, ShipGunPrefab.transform.parent);
                temp.name = i.ToString();
                this.m_shipbuttonList.Add(temp.GetComponent<ShipGunWeap>());
                temp.SetActive(true);
                UGUIListener.Get(temp).onClick = OnClickShipGunIcon;
                m_shipbuttonList[i].SetInfo(m_CurrentGunInfo, i, m_TypesSetsInfoDic[newSelectType].setsList[i], newSelectType, m_TypesSetsInfoDic[newSelectType]);
                if (i == 0)
                {
                    m_AMainGunObj = temp;
                }
            }
        }
        else
        {
            for (int i = 0; i < shipGunNum; i++)
            {
                m_CurrentGunInfo = Singleton<CommonFunc>.Instance.GetCurSetsWeaponData(m_TypesSetsInfoDic[newSelectType].setsList[i]);
                isNull = m_CurrentGunInfo == null;
                this.m_shipbuttonList[i].gameObject.SetActive(true);
                m_shipbuttonList[i].SetInfo(m_CurrentGunInfo, i, m_TypesSetsInfoDic[newSelectType].setsList[i], newSelectType, m_TypesSetsInfoDic[newSelectType]);
            }
            for (int i = shipGunNum; i < m_shipbuttonList.Count; i++)
            {
                this.m_shipbuttonList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Maps the panel's type numbering to another scale: main and secondary give 0, missile 1,
    /// anti-air 3, and anything else -1. Each returned number is one of the `availableType` indices
    /// that `GetCurShipWeapons` tests for that group.
    /// </summary>
    public int GetSelectedGunType()
    {
        switch (m_CurSelectType)
        {
            case (int)e_GunType.mainGun:
            case (int)e_GunType.SubGun:
                return 0;
            case (int)e_GunType.Missile:
                return 1;
            case (int)e_GunType.AntiAirGun:
                return 3;
            case (int)e_GunType.None:
            default:
                return -1;
        }
    }

    /// <summary>
    /// 点击了船上的武器图标
    /// </summary>
    /// <param name="Obj"></param>
    private void OnClickShipGunIcon(GameObject Obj)
    {
        ShipGunWeap ThisClickGunObj = Obj.GetComponent<ShipGunWeap>();
        // Clicking the same button again while the refit panel is open does nothing.
        if (m_RefitPanel.gameObject.activeSelf && object.ReferenceEquals(this.LastClickGunObj, ThisClickGunObj) && this.LastClickGunObj.CurGunType == ThisClickGunObj.CurGunType)
        {
            return;
        }
        m_SelectBKBtn.gameObject.SetActive(true);
        // Moves the selection marker under the clicked button at the saved local origin.
        this.m_SelectBKBtn.SetParent(Obj.transform);
        this.m_SelectBKBtn.transform.localPosition = Orlvec;
        // The refit panel's toggle and sound flag are reset only when the panel is being opened,
        // not when switching guns while it is already open.
        if (!m_RefitPanel.gameObject.activeSelf)
        {
            m_RefitPanel.AllSetbtn.isOn = false;
            m_RefitPanel.SoundIsOne = true;
        }
        m_RefitPanel.InitPanel(ThisClickGunObj);
        // Restores the previously clicked gun's label. The bounds check covers a previous click
        // whose index is not present in its type's current label list.
        if (this.LastClickGunObj != null && this.LastClickGunObj.CurGunNum < m_TypesLabelObjDic[LastClickGunObj.CurGunType].Count)
        {
            m_TypesLabelObjDic[LastClickGunObj.CurGunType][LastClickGunObj.CurGunNum].GetComponent<WeaponLable>().ShowLast();
        }
        // Highlights the clicked gun's label, found by that button's type and position, with
        // colour entry 5.
        this.m_TypesLabelObjDic[ThisClickGunObj.CurGunType][ThisClickGunObj.CurGunNum].GetComponent<WeaponLable>().ShowSelect(m_WeaponColorList[5]);
        this.LastClickGunObj = ThisClickGunObj;
    }
    /// <summary>
    ///  设置红色武器底板位置
    /// </summary>
    /// <param name="preSelectItem"></param>
    /// <param name="curSelectItem"></param>
    void SetSelectBK(int preSelectItem, int curSelectItem, GameObject obj)
    {
        // Moves the selection backdrop under the chosen type button, normalises it and centres it.
        // It hides the gun selection marker and records the new type.
        this.m_SelectBKTrans.SetParent(obj.transform);
        Singleton<CommonFunc>.Instance.NormalizeTrans(this.m_SelectBKTrans);
        this.m_SelectBKTrans.anchoredPosition = Vector3.zero;
        m_SelectBKTrans.gameObject.SetActive(true);
        m_SelectBKBtn.gameObject.SetActive(false);
        m_CurSelectType = curSelectItem;
    }
    /// <summary>
    ///  显示某一类武器。
    /// </summary>
    /// <param name="index">武器类型索引</param>
    void ShowATypeWeapons(int index)
    {
        // Resets the label cursor and marks that a type has been chosen, which
        // `OnClickWeaponTypeItem` checks right after.
        m_CurLabelIndex = 0;
        m_IsClickBn = true;
        ShowWeaponLabel(index);
    }
    /// <summary>
    /// 显示武器的标签
    /// </summary>
    /// <param name="index"></param>
    void ShowWeaponLabel(int index)
    {
        // Only the chosen type's label parent stays active.
        for (int i = 0; i < m_AllLabelParent.Length; i++)
        {
            m_AllLabelParent[i].SetActive(index == i);
        }
    }
    /// <summary>
    /// 关闭本界面。
    /// </summary>
    void CloseThisPanel()
    {
        // The camera is re-attached to its saved parent before the main menu panel tweens it back
        // to the saved position and angles. This panel is then hidden through `UIManager`.
        m_IsClickBn = false;
        m_CurLabelIndex = 0;
        if (m_CamParentTrans != null)
        {
            m_CamTrans.SetParent(m_CamParentTrans);
        }
        UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").ShowFromLookWeapon(m_CamTrans, m_CamInitPos, m_CamInitAngles, m_MinFloat, m_MainToThisTime);
        UIManager.ins.SetUIVisible<LookWeaponPanel>("LookWeaponPanel", false);
    }
    /// <summary>
    /// 点击返回按钮回调。
    /// </summary>
    /// <param name="obj"></param>
    void OnClickReturnBtn(GameObject obj)
    {
        // Ignored while the mask is active.
        if (!UIMask.ins.IsActive)
        {
            DebugHandler.Log("OnClickReturnBtn");
            CloseThisPanel();
            SourceManager2.ins.PlayAudioSound("Click2");
        }
    }
    /// <summary>
    /// 整备武装界面调用，这一界面收回
    /// </summary>
    void GoToRefitWeaponPanel()
    {
        // Deactivating the object stops `Update` and the touch handling. The listeners, labels and
        // selection stay in place for `ReturnToThisPanel`.
        gameObject.SetActive(false);
        UIMask.ins.SetEnable(true);
        m_LabelParentObj.SetActive(false);
    }
    /// <summary>
    /// 从整备界面回到本体。
    /// </summary>
    public void ReturnToThisPanel()
    {
        // Rebuilds the slot lists for the current ship, then tweens the camera back to the
        // `m_CamTargetPos` computed in `InitSetCamArgs`. `OnChangeCamOver` re-shows the panel and
        // labels when the tween ends.
        gameObject.SetActive(true);
        GetCurShipWeapons(Singleton<CommonFunc>.Instance.GetCurShipLocalValue());
        Vector3 camTargetEulerAngles = new Vector3(90, 90, 0);
        UITween.ins.MoveToTargetTrans(m_CamTrans, m_CamTargetPos, camTargetEulerAngles, -200, OnChangeCamOver, m_ThisToNextTime);
    }
    /// <summary>
    /// 处理手指按下的情况
    /// </summary>
    /// <param name="id"></param>
    /// <param name="fingerId"></param>
    /// <param name="position"></param>
    /// <param name="isOverUI"></param>
    void OnDealTouchDown(int id, int fingerId, Vector3 position, bool isOverUI)
    {
        // Gestures start only off the UI. One finger arms panning, and two fingers arm pinching
        // with their starting distance.
        if (!isOverUI)
        {
            if (Input.touchCount == 1)
            {
                DebugHandler.Log("LookWeaponPanel.OnDealTouchDown.Begin1Touch");
                m_IsBegin1Touch = true;
            }
            else if (Input.touchCount == 2)
            {
                DebugHandler.Log("LookWeaponPanel.OnDealTouchDown.Begin2Touch");
                Vector2 center = Input.touches[0].position - Input.touches[1].position;
                float vecDis = center.magnitude;
                m_Init2VecDis = vecDis;
                m_IsBegin2Touch = true;
            }
        }
    }
    /// <summary>
    /// 处理手指移动的情况——>移动相机位置和高度
    /// </summary>
    /// <param name="id"></param>
    /// <param name="fingerId"></param>
    /// <param name="position"></param>
    /// <param name="deltaPos"></param>
    /// <param name="isOverUI"></param>
    void OnDealTouchMove(int id, int fingerId, Vector3 position, Vector3 deltaPos, bool isOverUI)
    {

        if (Input.touchCount == 1)
        {
            if (m_IsBegin1Touch)
            {
                DebugHandler.Log("LookWeaponPanel.单手指拖动");
                // Vertical swipes move world X and horizontal swipes move world Z, matching the
                // rotated top-down camera. For example, with speed 0.5 and a delta of (10, -4), X
                // rises by 2 and Z by 5.
                thenX = this.m_CamTrans.position.x - m_MoveSpeed_XZ * deltaPos.y;
                thenZ = this.m_CamTrans.position.z + m_MoveSpeed_XZ * deltaPos.x;
                // Each axis is checked on its own against an open interval. A step that would
                // leave the bounds keeps the old value rather than clamping. For example, with a
                // max X of 5.5 and current X 5.0, a target of 6 leaves X at 5.0.
                thenX = thenX > m_CamMinX && thenX < m_CamMaxX ? thenX : this.m_CamTrans.position.x;
                thenZ = thenZ > m_CamMinZ && thenZ < m_CamMaxZ ? thenZ : this.m_CamTrans.position.z;
                m_CamTrans.position = new Vector3(thenX, m_CamTrans.position.y, thenZ);
            }
        }
        else if (Input.touchCount == 2)
        {
            if (m_IsBegin2Touch)
            {
                DebugHandler.Log("LookWeaponPanel.双手指拖动");
                curVecDis = (Input.touches[0].position - Input.touches[1].position).magnitude;
                changeDic = curVecDis - m_Init2VecDis;
                // Spreading the fingers lowers the camera. For example, with speed 0.2, a distance
                // going from 200 to 250 lowers it by 10 before it is clamped to the stored view
                // heights.
                thenHeight = this.m_CamTrans.position.y - m_MoveSpeed_Y * changeDic;
                float clampedHeight = Mathf.Clamp(thenHeight, m_CamMinHeight, m_CamMaxHeight);
                this.m_CamTrans.position = new Vector3(this.m_CamTrans.position.x, clampedHeight, this.m_CamTrans.position.z);
                // The baseline moves to the current distance, so the next move event only measures
                // new finger travel.
                m_Init2VecDis = curVecDis;
            }
        }
    }
    /// <summary>
    /// 处理手指抬起的情况。
    /// </summary>
    /// <param name="id"></param>
    /// <param name="fingerId"></param>
    /// <param name="position"></param>
    /// <param name="isOverUI"></param>
    void OnDealTouchUp(int id, int fingerId, Vector3 position, bool isOverUI)
    {
        DebugHandler.Log("LookWeaponPanel.OnDealTouchUp, Input.touchCount->" + Input.touchCount);
        // With two or fewer touches reported, pinching stops. With one or fewer, panning stops
        // too.
        if (Input.touchCount <= 2)
        {
            m_IsBegin2Touch = false;
        }
        if (Input.touchCount <= 1)
        {
            m_IsBegin1Touch = false;
        }
    }

    /// <summary>
    /// 获取第一个武器按钮物体
    /// </summary>
    /// <returns></returns>
    public GameObject GetAMainGunObj()
    {
        // Null after `RemoveLables`, or if the pool already existed when buttons were last filled.
        return this.m_AMainGunObj;
    }


    #region 快捷况购买操作
    /// <summary>
    ///金币快捷购买 
    /// </summary>
    /// <param name="obj"></param>
    void OnClickFastGoldBtn(GameObject obj)
    {

        // Opens the store's quick gold purchase and passes this panel to it.
        UIManager.ins.GetCompByName<GameStorePanel>("GameStorePanel").FastBuyGold(this);
    }

    /// <summary>
    /// 银币快速购买
    /// </summary>
    /// <param name="obj"></param>
    void OnClickFastSilverBtn(GameObject obj)
    {
    }
    #endregion
}
