/*
 * Edits the aircraft loadout of the ship in the selected dock: a fixed number of plane slots, each
 * holding one plane type and a count, plus a count per aircraft weapon type. Opening the panel
 * deep-clones the ship's slot list into m_PlaneInfoList and builds m_WeaponNowShowList, and every
 * click edits only these working copies. Clicking a slot rebuilds the plane-type list and replays
 * a click on the slot's fitted type, which updates the slot, the weapon list and the totals.
 * Confirm checks displacement, space, count and duplicate types against the ship's limits, then
 * sends the request. Player data is overwritten only when the server's modify-plane event arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AircraftPanel : BaseUIClass
{
    /// <summary>
    /// Area for speed, flight time, attack and defence; ShowPlaneProperty hides it when the empty
    /// entry is selected.
    /// </summary>
    public GameObject m_UpRightObj;

    public GameObject m_PlaneItemPrefab;
    public Transform m_PlaneItemGrid;
    /// <summary>
    /// Highlight that is re-parented under whichever plane-type item was clicked last.
    /// </summary>
    public RectTransform m_PlaneItemSelectBkTrans;
    public GameObject m_PlaneNumMinus, m_PlaneNumAdd;
    public Text m_PlaneNumValue;

    public Text m_Speed;
    public Text m_FlyTime;
    public Text m_Attack;
    public Text m_Protect;
    public Text m_CanUsedWeaponText;
    /// <summary>
    /// One label per weapon a plane can carry. A plane with more weapons than labels logs an error,
    /// and its extra weapons are not listed.
    /// </summary>
    public Text[] m_CanUsedWeaponTextList;

    public GameObject m_InfoObj;
    public Text m_PlaneTypeName;
    public Text m_PlaneState;
    /// <summary>
    /// Shown in place of m_InfoObj while the selected slot is empty.
    /// </summary>
    public GameObject m_InfoEmptyObj;

    public GameObject m_PlaneSetPrefab;
    public Transform m_PlaneSetGrid;
    /// <summary>
    /// Highlight that is re-parented under the clicked slot item.
    /// </summary>
    public RectTransform m_PlaneSetSelectBkTrans;

    public Text m_Displacement;
    public Text m_Space;
    public Text m_PlaneAmount;

    public GameObject m_PlaneWeaponPrefab;
    public Transform m_PlaneWeaponGrid;

    public GameObject m_Confirm;

    public Text m_DisplacementText;
    public Text m_PlaneSpaceText;
    public Text m_PlaneAmountText;

    /// <summary>
    /// Upper bound for the + button, read from the ship's planeData[0].MaxPlaneCount. It limits one
    /// slot; the total over all slots is checked only at confirm.
    /// </summary>
    private int m_MaxPlaneCount;
    private int m_CurPlaneNum;//当前选中的飞机数

    /// <summary>
    /// Both stay -1 until InitData reads the selected dock and its ship class.
    /// </summary>
    private int m_CurDockID = -1;
    private int m_CurShipClass = -1;

    /// <summary>
    /// Working copy of the ship's slots, indexed by slot. After InitData no entry is null, and
    /// planeID -1 with count 0 marks an empty slot.
    /// </summary>
    private List<MsgClass.PlaneInfo> m_PlaneInfoList = new List<MsgClass.PlaneInfo>(0);

    /// <summary>
    /// Item 0 is the "no plane" entry (ID -1); item i stands for AvailablePlanes[i - 1].
    /// </summary>
    private List<GameObject> m_PlaneItemObjList = new List<GameObject>(0);
    /// <summary>
    /// Plane type that the +/- buttons write into the current slot along with the count.
    /// </summary>
    private int m_CurSelectedPlaneId = -1;


    /// <summary>
    /// Mutable weapon-type/count pair, so counts in m_WeaponNowShowList can be changed in place.
    /// </summary>
    public class IdCountClass
    {
        public int Id;
        public int Count;
    }

    /// <summary>
    /// Runs once, so listeners are registered a single time per panel instance and removed again in
    /// OnDestroy.
    /// </summary>
    private void Awake()
    {
        m_DisplacementText.text = Wars_Values.stringsDic[802] + ":";
        m_PlaneSpaceText.text = Wars_Values.stringsDic[10308] + ":";
        m_PlaneAmountText.text = Wars_Values.stringsDic[10309] + ":";
        AddDelegate();
    }
    /// <summary>
    /// onClick is assigned, not added, so calling this twice would not double the handlers. The
    /// server event calls _receiveModifyPlane, which commits the working copy.
    /// </summary>
    private void AddDelegate()
    {
        UGUIListener ul;

        ul = UGUIListener.Get(m_PlaneNumMinus);
        ul.onClick = OnClickPlaneNumMinus;
        ul = UGUIListener.Get(m_PlaneNumAdd);
        ul.onClick = OnClickPlaneNumAdd;
        ul = UGUIListener.Get(m_Confirm);
        ul.onClick = OnClickConfirm;

        EventClass.AddListener(SToCEventCode._msgModifyPlane, _receiveModifyPlane);
    }
    private void RemoveDelegate()
    {
        UGUIListener ul;

        ul = UGUIListener.Get(m_PlaneNumMinus);
        ul.onClick = null;
        ul = UGUIListener.Get(m_PlaneNumAdd);
        ul.onClick = null;
        ul = UGUIListener.Get(m_Confirm);
        ul.onClick = null;

        EventClass.RemoveListener(SToCEventCode._msgModifyPlane, _receiveModifyPlane);
    }
    private void OnDestroy()
    {
        RemoveDelegate();
    }
    /// <summary>
    /// Each opening runs Init, so unconfirmed edits from an earlier opening are dropped when the
    /// working copies are rebuilt.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
        {
            base.gameObject.SetActive(true);
            UIManager.ins.GetCompByName<ReturnPanel>("ReturnPanel").SetOpenTypeAndOpen(ReturnPanel.OpenPanelType.Aircraft, UIManager.ins.GetCompByName<AircraftPanel>("AircraftPanel"));

            Init();
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    private void Init()
    {
        InitData();
        StartCoroutine(InitShow());
    }
    /// <summary>
    /// The deep clone keeps edits away from the player's saved slots until the server confirms
    /// them.
    /// </summary>
    private void InitData()
    {
        m_CurDockID = Wars_Values.p_data.GetDockSelected();
        // p_ships is indexed by the dock ID, and only the first planeData entry of the ship class
        // is used for limits.
        m_CurShipClass = Wars_Values.p_data.p_ships[m_CurDockID].shipClass;

        m_MaxPlaneCount = Wars_Values.ShipInfo(m_CurShipClass).planeData[0].MaxPlaneCount;
        int maxPlaneSet = Wars_Values.ShipInfo(m_CurShipClass).planeData[0].MaxPlaneSets;

        m_PlaneInfoList = Singleton<CommonFunc>.Instance.DeepClone(Wars_Values.p_data.p_ships[m_CurDockID].planeInfoList);
        // Null slots become empty entries, so later code can read planeID directly. For example,
        // [{5,3}, null] becomes [{5,3}, {-1,0}].
        for (int i = 0; i < m_PlaneInfoList.Count; i++)
        {
            if (m_PlaneInfoList[i] == null)
            {
                MsgClass.PlaneInfo p = new MsgClass.PlaneInfo();
                p.planeID = -1;
                p.planeCount = 0;
                m_PlaneInfoList[i] = p;
            }
        }
    }

    /// <summary>
    /// The coroutine spreads setup over frames. Slot items come first; weapon counts need the
    /// working slots; selecting slot 0 needs the weapon list, since it prunes and extends that
    /// list; a final UpdateShow refreshes the totals.
    /// </summary>
    IEnumerator InitShow()
    {
        Wars_ObjectData wod = Wars_Values.ShipInfo(m_CurShipClass);
        // With no ship data the coroutine stops before anything is shown.
        if (wod == null)
        {
            yield break;
        }
        int planeSetCount = wod.planeData[0].MaxPlaneSets;
        // The loop below hides any item beyond planeSetCount. m_PlaneInfoList must have at least
        // planeSetCount entries, because it is indexed by slot here.
        Singleton<CommonFunc>.Instance.CloneItem(m_PlaneSetItemObjList, m_PlaneSetGrid, planeSetCount, m_PlaneSetPrefab);
        for (int a = 0; a < m_PlaneSetItemObjList.Count; a++)
        {
            Transform tran = m_PlaneSetItemObjList[a].transform;
            if (a < planeSetCount)
            {
                tran.gameObject.SetActive(true);

                if (m_PlaneInfoList[a].planeID >= 0)
                {
                    tran.Find("Temp/Null").gameObject.SetActive(false);
                    string planeImgPath = Wars_Values.PlaneInfo(m_PlaneInfoList[a].planeID).IconPath;
                    tran.Find("Temp/Icon").gameObject.SetActive(true);
                    tran.Find("Temp/Icon").GetComponent<RawImage>().texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, planeImgPath) as Texture;
                }
                else
                {
                    tran.Find("Temp/Null").gameObject.SetActive(true);
                    tran.Find("Temp/Icon").gameObject.SetActive(false);
                }
               

                tran.Find("Temp/Index").GetComponent<Text>().text = (a + 1).ToString();
                GameObject itemBK = tran.Find("Temp/BK").gameObject;
                // Stores the slot index on the item background so OnClickPlaneSetItem can read it
                // back.
                UIContext.Attach(itemBK, a);
                UGUIListener ul = UGUIListener.Get(itemBK);
                ul.onClick = OnClickPlaneSetItem;
            }
            else
            {
                m_PlaneSetItemObjList[a].SetActive(false);
            }
        }

        yield return null;
        InitShowWeaponCounts(true);//init only

        yield return null;
        // Needs at least one slot item; the click handler then reads the index from the item
        // itself.
        m_CurSelectPlaneSet = 0;
        OnClickPlaneSetItem(m_PlaneSetItemObjList[0].transform.Find("Temp/BK").gameObject);

        yield return null;
        UpdateShow();
    }

    /// <summary>
    /// With isAtInit true, rebuilds the list from the ship's saved weapon dictionary. It then adds
    /// a zero-count entry for every weapon used by a fitted plane but missing from that dictionary,
    /// and writes the same zero entries into the player's dictionary. With false, it only sorts and
    /// redraws the current list.
    /// </summary>
    private void InitShowWeaponCounts(bool isAtInit)
    {
        if (isAtInit)
        {
            m_WeaponNowShowList.Clear();
            foreach (var kv in Wars_Values.p_data.p_ships[m_CurDockID].planeWeaponsDic)
            {
                IdCountClass idCount = new IdCountClass();
                idCount.Id = kv.Key;
                idCount.Count = kv.Value;
                m_WeaponNowShowList.Add(idCount);
            }

            List<int> weaponTypeIDList = new List<int>(0);
            for (int i = 0; i < m_PlaneInfoList.Count; i++)
            {
                if (m_PlaneInfoList[i] != null && m_PlaneInfoList[i].planeID>=0)
                {
                    NFL_PlaneData PlaneData = Wars_Values.PlaneInfo(m_PlaneInfoList[i].planeID);
                    for (int j = 0; j < PlaneData.WeaponUsed.Length; j++)
                    {
                        if (!weaponTypeIDList.Contains(PlaneData.WeaponUsed[j]))
                        {
                            weaponTypeIDList.Add(PlaneData.WeaponUsed[j]);
                        }
                    }
                }
            }

            // Example: saved {3:10} with fitted planes using weapons 3 and 7 gives the list [3:10,
            // 7:0] and adds 7:0 to the saved dictionary.
            for (int i = 0; i < weaponTypeIDList.Count; i++)
            {
                if (!Wars_Values.p_data.p_ships[m_CurDockID].planeWeaponsDic.ContainsKey(weaponTypeIDList[i]))
                {
                    int weaponId = weaponTypeIDList[i];
                    int count = 0;
                    Wars_Values.p_data.p_ships[m_CurDockID].planeWeaponsDic.Add(weaponId, count);


                    IdCountClass idCount = new IdCountClass();
                    idCount.Id = weaponId;
                    idCount.Count = count;

                    m_WeaponNowShowList.Add(idCount);
                }
            }
            weaponTypeIDList.Clear();
            weaponTypeIDList = null;
        }
        
        // Items are ordered by weapon ID ascending, both at init and after each plane change.
        m_WeaponNowShowList.Sort((x, y) =>
        {
            return x.Id.CompareTo(y.Id);
        });

        Singleton<CommonFunc>.Instance.CloneItem(m_PlaneWeaponItemObjList, m_PlaneWeaponGrid, m_WeaponNowShowList.Count, m_PlaneWeaponPrefab);

        for (int i = 0; i < m_PlaneWeaponItemObjList.Count; i++)
        {
            if (i < m_WeaponNowShowList.Count)
            {
                m_PlaneWeaponItemObjList[i].SetActive(true);
                m_PlaneWeaponItemObjList[i].GetComponent<AircraftWeaponItem>().Show(m_WeaponNowShowList[i].Id, m_WeaponNowShowList[i].Count);
            }
            else
            {
                m_PlaneWeaponItemObjList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// m_CurSelectPlaneSet indexes both m_PlaneInfoList and m_PlaneSetItemObjList.
    /// </summary>
    private List<GameObject> m_PlaneSetItemObjList = new List<GameObject>(0);
    private List<GameObject> m_PlaneWeaponItemObjList = new List<GameObject>(0);

    private int m_CurSelectPlaneSet = -1;
    /// <summary>
    /// Working weapon counts, one entry per weapon type. Every entry, including zero counts, is
    /// sent at confirm.
    /// </summary>
    private List<IdCountClass> m_WeaponNowShowList = new List<IdCountClass>();

    /// <summary>
    /// Totals cached by UpdateShow; OnClickConfirm checks these cached values, not fresh ones.
    /// </summary>
    private int m_NowShipDis;
    private int m_PlaneTotalSpace;
    private int m_PlaneTotalCount;
    /// <summary>
    /// Each label reads current/max. The current value turns red only when it is strictly greater
    /// than the max, so a value equal to the max stays white.
    /// </summary>
    private void UpdateShow()
    {
        m_NowShipDis = GetNowShipDisplacement(out m_PlaneTotalSpace, out m_PlaneTotalCount);

        int maxDis = Wars_Values.ShipInfo(m_CurShipClass).shipData[0].maxDisplace;
        string disLeftStr = GetLeftStr(m_NowShipDis, m_NowShipDis > maxDis);
        m_Displacement.text = disLeftStr + "/" + maxDis.ToString();


        int MaxPlaneSpace = Wars_Values.ShipInfo(m_CurShipClass).planeData[0].MaxPlaneSpace;
        string spaceLeftStr = GetLeftStr(m_PlaneTotalSpace, m_PlaneTotalSpace > MaxPlaneSpace);
        m_Space.text = spaceLeftStr + "/" + MaxPlaneSpace.ToString();

        int maxPlaneCount = Wars_Values.ShipInfo(m_CurShipClass).planeData[0].MaxPlaneCount;
        string amountLeftStr = GetLeftStr(m_PlaneTotalCount, m_PlaneTotalCount > maxPlaneCount);
        m_PlaneAmount.text = amountLeftStr + "/" + maxPlaneCount.ToString();
    }

    /// <summary>
    /// Wraps the value in a rich-text colour tag, e.g. (120, true) gives
    /// "&lt;color=#ff2f30&gt;120&lt;/color&gt;".
    /// </summary>
    private string GetLeftStr(int leftValue, bool isOver)
    {
        string disLeftStr = string.Empty;
        if (isOver)
        {
            disLeftStr = "<color=#ff2f30>" + leftValue.ToString() + "</color>";
        }
        else
        {
            disLeftStr = "<color=#ffffff>" + leftValue.ToString() + "</color>";
        }
        return disLeftStr;
    }

    /// <summary>
    /// Starts from GetCurrentShipDis(false) and adds, in units of 1000, the weight of each fitted
    /// plane times its count plus each weapon's weight times its count. The sum is then rounded up.
    /// Example: base 5000, planes 2000×3 and weapons 500×5 give 8500/1000 = 8.5, so the result is
    /// 5009. Space and count include only planes, and slots with planeID below 0 are skipped.
    /// </summary>
    private int GetNowShipDisplacement(out int planeTotalSpace, out int planeTotalCount)
    {
        planeTotalSpace = 0;
        planeTotalCount = 0;
        int nowDisplacement = Singleton<CommonFunc>.Instance.GetCurrentShipDis(false);

        int planeTotalWeight = 0;
        for (int i = 0; i < m_PlaneInfoList.Count; i++)
        {
            if (m_PlaneInfoList[i] != null && m_PlaneInfoList[i].planeID >= 0)
            {
                planeTotalWeight += Wars_Values.PlaneInfo(m_PlaneInfoList[i].planeID).Weight * m_PlaneInfoList[i].planeCount;
                planeTotalSpace += Wars_Values.PlaneInfo(m_PlaneInfoList[i].planeID).PlaneSpace * m_PlaneInfoList[i].planeCount;
                planeTotalCount += m_PlaneInfoList[i].planeCount;
            }
        }
        for (int i = 0; i < m_WeaponNowShowList.Count; i++)
        {
            planeTotalWeight += Wars_Values.PlaneWeaponInfo(m_WeaponNowShowList[i].Id).Weight * m_WeaponNowShowList[i].Count;
        }
        nowDisplacement = Mathf.CeilToInt(nowDisplacement + (float)planeTotalWeight / 1000f);
        return nowDisplacement;
    }

    /// <summary>
    /// -1000 matches no plane ID, not even the empty -1, so the first item click after switching
    /// slots is always processed.
    /// </summary>
    private int m_LastSetSelectedPlaneID = -1000;
    /// <summary>
    /// Rejects a type already fitted in another slot (error 10328) and ignores a repeat click on
    /// the same type. Otherwise it writes the type and count into the current slot, then refreshes
    /// the info area, weapon list, totals and slot icon.
    /// </summary>
    private void OnClickPlaneItem(GameObject obj)
    {
        int planeID = UIContext.Get<int>(obj);

        for (int i = 0; i < m_PlaneInfoList.Count; i++)
        {
            if (i != m_CurSelectPlaneSet && m_PlaneInfoList[i] != null && m_PlaneInfoList[i].planeID != -1 && m_PlaneInfoList[i].planeID == planeID)
            {
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10328);
                return;
            }
        }

        if (planeID == m_LastSetSelectedPlaneID)
        {
            return;
        }
        m_LastSetSelectedPlaneID = planeID;


        m_PlaneItemSelectBkTrans.SetParent(obj.transform);
        m_PlaneItemSelectBkTrans.anchoredPosition = Vector2.zero;
        m_PlaneItemSelectBkTrans.localEulerAngles = Vector3.zero;
        m_PlaneItemSelectBkTrans.localScale = Vector3.one;

        m_CurSelectedPlaneId = planeID;
        ShowPlaneProperty(planeID);

        // Example: the slot holds plane 4 with count 6. Clicking 4 keeps 6, while clicking 9 takes
        // the default display count for 9 from the ship's AvailablePlanes table.
        if (m_PlaneInfoList[m_CurSelectPlaneSet].planeID != planeID)
        {
            m_CurPlaneNum = GetDefaultPlaneCount(planeID);
        }
        else
        {
            m_CurPlaneNum = (planeID < 0) ? 0 : m_PlaneInfoList[m_CurSelectPlaneSet].planeCount;
        }
        m_PlaneNumValue.text = m_CurPlaneNum.ToString();

        if (planeID == -1)
        {
            if (m_PlaneInfoList[m_CurSelectPlaneSet] != null)
            {
                m_PlaneInfoList[m_CurSelectPlaneSet].planeID = -1;
                m_PlaneInfoList[m_CurSelectPlaneSet].planeCount = 0;
            }
            else
            {
                MsgClass.PlaneInfo p = new MsgClass.PlaneInfo();
                p.planeID = -1;
                p.planeCount = 0;
                m_PlaneInfoList[m_CurSelectPlaneSet] = p;
            }

            m_InfoEmptyObj.SetActive(true);
            m_InfoObj.SetActive(false);
        }
        else
        {
            if (m_PlaneInfoList[m_CurSelectPlaneSet] != null)
            {
                m_PlaneInfoList[m_CurSelectPlaneSet].planeID = planeID;
                m_PlaneInfoList[m_CurSelectPlaneSet].planeCount = m_CurPlaneNum;
            }
            else
            {
                MsgClass.PlaneInfo p = new MsgClass.PlaneInfo();
                p.planeID = planeID;
                p.planeCount = m_CurPlaneNum;
                m_PlaneInfoList[m_CurSelectPlaneSet] = p;
            }

            m_InfoEmptyObj.SetActive(false);
            m_InfoObj.SetActive(true);
            m_PlaneTypeName.text = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.PlaneNameCfg>(NorneDor.CfgType.PlaneName, planeID).Name;

            // Compares with the player's saved slot, not the working copy, so the state text tells
            // whether this type is what the server last accepted for the slot.
            bool IsUsed = false;
            if (Wars_Values.p_data.p_ships[m_CurDockID].planeInfoList[m_CurSelectPlaneSet] != null)
            {
                IsUsed = Wars_Values.p_data.p_ships[m_CurDockID].planeInfoList[m_CurSelectPlaneSet].planeID == planeID;
            }
            m_PlaneState.text = IsUsed ? Wars_Values.stringsDic[413] : Wars_Values.stringsDic[10329];
        }

        // This order matters: the weapon list is pruned and extended first, then sorted and
        // redrawn, and only then does UpdateShow add the new weapons' weight.
        UpdateNowShowList(planeID);
        InitShowWeaponCounts(false);
        UpdateShow();

        //icon on planeset
        if (m_PlaneInfoList[m_CurSelectPlaneSet].planeID >= 0)
        {
            m_PlaneSetItemObjList[m_CurSelectPlaneSet].transform.Find("Temp/Null").gameObject.SetActive(false);
            m_PlaneSetItemObjList[m_CurSelectPlaneSet].transform.Find("Temp/Icon").gameObject.SetActive(true);
            string planeImgPath = Wars_Values.PlaneInfo(m_PlaneInfoList[m_CurSelectPlaneSet].planeID).IconPath;
            m_PlaneSetItemObjList[m_CurSelectPlaneSet].transform.Find("Temp/Icon").GetComponent<RawImage>().texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, planeImgPath) as Texture;
        }
        else
        {
            m_PlaneSetItemObjList[m_CurSelectPlaneSet].transform.Find("Temp/Null").gameObject.SetActive(true);
            m_PlaneSetItemObjList[m_CurSelectPlaneSet].transform.Find("Temp/Icon").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The working slot already holds the new type when this runs. Weapons no fitted plane uses are
    /// removed, and the new plane's missing weapons are added with default counts, while existing
    /// entries keep their counts. Example: a slot changes from a plane using {1,2} to one using
    /// {2,5} and no other slot uses weapons, so 1 is removed, 2 kept and 5 added.
    /// </summary>
    private void UpdateNowShowList(int newSelectPlaneID)
    {
        List<int> planeWeaponIdList = new List<int>(0);
        for (int i = 0; i < m_PlaneInfoList.Count; i++)
        {
            if (m_PlaneInfoList[i] != null && m_PlaneInfoList[i].planeID >= 0)
            {
                NFL_PlaneData PlaneData = Wars_Values.PlaneInfo(m_PlaneInfoList[i].planeID);
                for (int j = 0; j < PlaneData.WeaponUsed.Length; j++)
                {
                    if (!planeWeaponIdList.Contains(PlaneData.WeaponUsed[j]))
                    {
                        planeWeaponIdList.Add(PlaneData.WeaponUsed[j]);
                    }
                }
            }
        }

        for (int i = m_WeaponNowShowList.Count - 1; i >= 0; i--)
        {
            if (!planeWeaponIdList.Contains(m_WeaponNowShowList[i].Id))
            {
                m_WeaponNowShowList.RemoveAt(i);
            }
        }

        if (newSelectPlaneID != -1)
        {
            NFL_PlaneData newPlaneData = Wars_Values.PlaneInfo(newSelectPlaneID);

            for (int i = 0; i < newPlaneData.WeaponUsed.Length; i++)
            {
                int countIndex = m_WeaponNowShowList.FindIndex(t =>
                {
                    return t.Id == newPlaneData.WeaponUsed[i];
                });

                if (countIndex==-1)
                {
                    IdCountClass idCount = new IdCountClass();
                    idCount.Id = newPlaneData.WeaponUsed[i];
                    idCount.Count = GetDefaultWeaponCount(newSelectPlaneID, newPlaneData.WeaponUsed[i]);
                    m_WeaponNowShowList.Add(idCount);
                }
            }
        }
    }


    /// <summary>
    /// Count never goes below 0. The weapon list is not touched, so weapon counts are kept when
    /// plane counts change.
    /// </summary>
    private void OnClickPlaneNumMinus(GameObject obj)
    {
        if (m_CurPlaneNum - 1 < 0)//0才是最小
        {
            return;
        }
        m_CurPlaneNum--;
        m_PlaneNumValue.text = m_CurPlaneNum.ToString();

        if (m_PlaneInfoList[m_CurSelectPlaneSet] != null)
        {
            m_PlaneInfoList[m_CurSelectPlaneSet].planeID = m_CurSelectedPlaneId;//regular follw itemclick
            m_PlaneInfoList[m_CurSelectPlaneSet].planeCount = m_CurPlaneNum;
        }
        else
        {
            Debug.LogError("错误");
        }

        UpdateShow();
    }
    /// <summary>
    /// Caps the slot at m_MaxPlaneCount; the sum over all slots can still exceed the ship limit
    /// until confirm rejects it.
    /// </summary>
    private void OnClickPlaneNumAdd(GameObject obj)
    {
        if (m_CurPlaneNum + 1 > m_MaxPlaneCount)
        {
            return;
        }
        m_CurPlaneNum++;
        m_PlaneNumValue.text = m_CurPlaneNum.ToString();

        if (m_PlaneInfoList[m_CurSelectPlaneSet] != null)
        {
            m_PlaneInfoList[m_CurSelectPlaneSet].planeID = m_CurSelectedPlaneId;//regular follw itemclick
            m_PlaneInfoList[m_CurSelectPlaneSet].planeCount = m_CurPlaneNum;
        }
        else
        {
            Debug.LogError("错误");
        }

        UpdateShow();
    }

    /// <summary>
    /// For -1, hides the property area and returns. Otherwise it fills the stats and shows one
    /// weapon name per label, hiding unused labels.
    /// </summary>
    private void ShowPlaneProperty(int planeID)
    {
        bool isNull = (-1 == planeID);
        NFL_PlaneData PlaneData = null;

        if (!isNull)
        {
            m_UpRightObj.SetActive(true);
            PlaneData = Wars_Values.PlaneInfo(planeID);
        }
        else
        {
            m_UpRightObj.SetActive(false);
            return;
        }

        m_Speed.text = PlaneData.MaxSpeed.ToString() + Wars_Values.stringsDic[128] + "/" + Wars_Values.stringsDic[810];
        m_FlyTime.text = PlaneData.FlightTime.ToString() + Wars_Values.stringsDic[1045];
        m_Attack.text = PlaneData.PlaneAttack.ToString();
        m_Protect.text = PlaneData.PlaneDefence.ToString();
        m_CanUsedWeaponText.text = Wars_Values.stringsDic[10307] + ":";
        if (PlaneData.WeaponUsed.Length > m_CanUsedWeaponTextList.Length)
        {
            Debug.LogError("错误");
        }
        for (int i = 0; i < m_CanUsedWeaponTextList.Length; i++)
        {
            if (i < PlaneData.WeaponUsed.Length)
            {

                m_CanUsedWeaponTextList[i].gameObject.SetActive(true);
                int weaponTypeID = PlaneData.WeaponUsed[i];
                string weaponName = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.PlaneWeaponNameCfg>(NorneDor.CfgType.PlaneWeaponName, weaponTypeID).Name;

                m_CanUsedWeaponTextList[i].text = weaponName;
            }
            else
            {
                m_CanUsedWeaponTextList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets the repeat-click guard, moves the highlight, rebuilds the type list and replays a
    /// click on the item for the slot's fitted type, or on item 0 when the slot is empty.
    /// </summary>
    private void OnClickPlaneSetItem(GameObject obj)
    {
        m_CurSelectPlaneSet = UIContext.Get<int>(obj);
        m_LastSetSelectedPlaneID = -1000;
        m_PlaneSetSelectBkTrans.SetParent(obj.transform);
        m_PlaneSetSelectBkTrans.anchoredPosition = Vector2.zero;
        m_PlaneSetSelectBkTrans.localEulerAngles = Vector3.zero;
        m_PlaneSetSelectBkTrans.localScale = Vector3.one;

        int itemCount = ShowPlaneItemList();

        if (m_PlaneInfoList[m_CurSelectPlaneSet] != null)
        {
            int planeID = m_PlaneInfoList[m_CurSelectPlaneSet].planeID;
            if (planeID >= 0)
            {
                m_CurSelectedPlaneId = planeID;
                bool isIn = false;
                // The search starts at 1 because child 0 is the empty entry, and it relies on grid
                // child order matching the order ShowPlaneItemList built. If the fitted type is
                // not in the ship's available list, only an error is logged and the info area
                // keeps its previous content.
                for (int i = 1; i < itemCount; i++)
                {
                    GameObject itemBK = m_PlaneItemGrid.GetChild(i).Find("Temp/BK").gameObject;
                    if (planeID == UIContext.Get<int>(itemBK))
                    {
                        isIn = true;
                        OnClickPlaneItem(itemBK);
                        break;
                    }
                }

                if (!isIn)
                {
                    Debug.LogError("错误:从已显示的PlaneItem中没找到与当前PlaneSet已安装的飞机类型!");
                }
            }
            else
            {
                m_CurSelectedPlaneId = -1;
                OnClickPlaneItem(m_PlaneItemGrid.GetChild(0).Find("Temp/BK").gameObject);
            }
        }
        else
        {
            m_CurSelectedPlaneId = -1;
            OnClickPlaneItem(m_PlaneItemGrid.GetChild(0).Find("Temp/BK").gameObject);
        }
    }

    /// <summary>
    /// Builds one more item than there are available planes and returns that count. Example:
    /// available [11, 12] gives three items with IDs -1, 11 and 12.
    /// </summary>
    private int ShowPlaneItemList()
    {
        int[] availablePlanes = Wars_Values.ShipInfo(m_CurShipClass).planeData[0].AvailablePlanes;

        Singleton<CommonFunc>.Instance.CloneItem(m_PlaneItemObjList, m_PlaneItemGrid, availablePlanes.Length + 1, m_PlaneItemPrefab);
        for (int i = 0; i < m_PlaneItemObjList.Count; i++)
        {
            if (i <= availablePlanes.Length)
            {
                m_PlaneItemObjList[i].SetActive(true);
                Transform tran = m_PlaneItemObjList[i].transform;

                if (i == 0)
                {
                    tran.Find("Temp/Null").gameObject.SetActive(true);
                    tran.Find("Temp/Icon").gameObject.SetActive(false);
                }
                else
                {
                    tran.Find("Temp/Null").gameObject.SetActive(false);
                    tran.Find("Temp/Icon").gameObject.SetActive(true);
                    string planeImgPath = Wars_Values.PlaneInfo(availablePlanes[i - 1]).IconPath;
                    tran.Find("Temp/Icon").GetComponent<RawImage>().texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, planeImgPath) as Texture;
                }

                GameObject itemBK = tran.Find("Temp/BK").gameObject;
                int planeID = (i == 0) ? -1 : availablePlanes[i - 1];
                UIContext.Attach(itemBK, planeID);

                UGUIListener ul = UGUIListener.Get(itemBK);
                ul.onClick = OnClickPlaneItem;
            }
            else
            {
                m_PlaneItemObjList[i].SetActive(false);
            }
        }
        return availablePlanes.Length + 1;
    }


    /// <summary>
    /// Any non-negative target count is accepted. The callback gets the new count first, then the
    /// working list and totals are updated.
    /// </summary>
    public void OnClickWeaponMinus(int weaponTypeID, int willAcount, DelegateInt successCall)
    {
        if (willAcount < 0)
        {
            return;
        }

        bool canChange = false;
        canChange = true;


        if (canChange)
        {
            //regist count change
            if (successCall != null)
            {
                successCall(willAcount);
            }


            UpdateWeaponCount(weaponTypeID, willAcount);
            UpdateShow();
        }
    }
    /// <summary>
    /// No bound is checked here; an oversized count can only push the displacement over its limit,
    /// which confirm rejects.
    /// </summary>
    public void OnClickWeaponAdd(int weaponTypeID, int willAcount, DelegateInt successCall)
    {
        bool canChange = false;

        canChange = true;

        if (canChange)
        {
            //regist count change
            if (successCall != null)
            {
                successCall(willAcount);
            }

            UpdateWeaponCount(weaponTypeID, willAcount);//update ui list data
            UpdateShow();
        }
    }

    /// <summary>
    /// Sets the first entry with that weapon ID. An ID not in the list only logs an error, and the
    /// count is lost.
    /// </summary>
    private void UpdateWeaponCount(int weaponTypeID,int willAcount)
    {
        bool exists = false;

        for (int i = 0; i < m_WeaponNowShowList.Count; i++)
        {
            if (weaponTypeID == m_WeaponNowShowList[i].Id)
            {
                exists = true;
                m_WeaponNowShowList[i].Count = willAcount;
                break;
            }
        }
        if (!exists)
        {
            Debug.LogError("错误:从m_WeaponNowShowList中找不到武器类型" + weaponTypeID);
        }
    }

    /// <summary>
    /// Checks the cached totals in order: displacement (10330), space (10331), then count (10332);
    /// the first failure shows its message and stops. The request is then built from the working
    /// copy, and player data stays unchanged until the server event arrives.
    /// </summary>
    private void OnClickConfirm(GameObject obj)
    {
        //do some check first

        if (m_NowShipDis > Wars_Values.ShipInfo(m_CurShipClass).shipData[0].maxDisplace)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10330);
            return;
        }
        if (m_PlaneTotalSpace > Wars_Values.ShipInfo(m_CurShipClass).planeData[0].MaxPlaneSpace)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10331);
            return;
        }
        if (m_PlaneTotalCount > Wars_Values.ShipInfo(m_CurShipClass).planeData[0].MaxPlaneCount)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10332);
            return;
        }
        MsgClass.Req_ModifyPlane r = new MsgClass.Req_ModifyPlane();
        r.dockID = Wars_Values.p_data.GetDockSelected();
        for (int i = 0; i < m_PlaneInfoList.Count; i++)
        {
            if (m_PlaneInfoList[i] == null)
            {
                Debug.LogError("错误");
                return;//Cannot be here;
            }
            else
            {
                try
                {
                    // Counts slots with the same real plane ID; more than one means a type is
                    // fitted twice. For example, slots [4, -1, 4] are rejected at i = 0 with
                    // 10328.
                    if (m_PlaneInfoList[i].planeID >= 0 && m_PlaneInfoList.FindAll(t =>
                {
                    return t.planeID == m_PlaneInfoList[i].planeID;
                }).Count > 1)
                    {
                        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10328);
                        return;
                    }
                }
                catch
                {
                    Debug.LogError("错误");
                    return;
                }

            }

            MsgClass.PlaneInfo p = new MsgClass.PlaneInfo();
            p.planeID = m_PlaneInfoList[i].planeID;
            p.planeCount = m_PlaneInfoList[i].planeCount;
            r.planeInfo.Add(p);
        }

        // Every weapon entry is sent, including those with count 0.
        for (int i = 0; i < m_WeaponNowShowList.Count; i++)
        {
            MsgClass.PlaneWeaponInfo pw = new MsgClass.PlaneWeaponInfo();
            pw.planeWeaponID = m_WeaponNowShowList[i].Id;
            pw.planeWeaponCount = m_WeaponNowShowList[i].Count;

            r.planeWeaponInfo.Add(pw);
        }
        NetManager.Send(r, CToSEventCode._msgModifyPlane);
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ModifyPlane);
    }

    /// <summary>
    /// The session data is not read; receiving the event is enough to commit the working copy.
    /// </summary>
    private void _receiveModifyPlane(SessionData sd)
    {
        UpdatePlayerPlaneWeaponData();
    }

    /// <summary>
    /// Stores a fresh deep clone, so later edits in the panel do not reach the saved slots. The
    /// weapon dictionary is rebuilt from the list, and a repeated ID is logged and skipped.
    /// </summary>
    private void UpdatePlayerPlaneWeaponData()
    {
        Wars_Values.p_data.p_ships[m_CurDockID].planeInfoList.Clear();
        Wars_Values.p_data.p_ships[m_CurDockID].planeInfoList = Singleton<CommonFunc>.Instance.DeepClone(m_PlaneInfoList);

        Wars_Values.p_data.p_ships[m_CurDockID].planeWeaponsDic.Clear();
        for (int i = 0; i < m_WeaponNowShowList.Count; i++)
        {
            if (Wars_Values.p_data.p_ships[m_CurDockID].planeWeaponsDic.ContainsKey(m_WeaponNowShowList[i].Id))
            {
                Debug.LogError("错误:飞机武器ID重复添加");
            }
            else
            {
                Wars_Values.p_data.p_ships[m_CurDockID].planeWeaponsDic.Add(m_WeaponNowShowList[i].Id, m_WeaponNowShowList[i].Count);
            }
        }
    }

    /// <summary>
    /// planeID is looked up in AvailablePlanes, and the value at the same index in
    /// AvailablePlanesDisplayCount is returned. Example: [11,12] with [6,4] gives 4 for plane 12. A
    /// negative ID returns 0, and an unlisted one logs an error and returns 0.
    /// </summary>
    private int GetDefaultPlaneCount(int planeID)
    {
        if (planeID < 0)
        {
            return 0;
        }
        int count =0;
        for (int i = 0; i < Wars_Values.ShipInfo(m_CurShipClass).planeData[0].AvailablePlanes.Length; i++)
        {
            if (planeID == Wars_Values.ShipInfo(m_CurShipClass).planeData[0].AvailablePlanes[i])
            {
                return Wars_Values.ShipInfo(m_CurShipClass).planeData[0].AvailablePlanesDisplayCount[i];
            }
        }
        Debug.LogError("错误");
        return count;
    }

    /// <summary>
    /// Same parallel-array lookup on the plane's WeaponUsed and WeaponDisplayCount. A weapon the
    /// plane does not use logs an error and returns 0.
    /// </summary>
    private int GetDefaultWeaponCount(int planeID,int weaponID)
    {
        int count = 0;
        for (int i = 0; i < Wars_Values.PlaneInfo(planeID).WeaponUsed.Length; i++)
        {
            if (weaponID == Wars_Values.PlaneInfo(planeID).WeaponUsed[i])
            {
                return Wars_Values.PlaneInfo(planeID).WeaponDisplayCount[i];
            }
        }
        Debug.LogError("错误");
        return count;
    }
}
