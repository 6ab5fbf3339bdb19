/*
 * Fills a ship detail panel for the ship in the currently selected dock each time it is shown. It
 * lists currency totals, displacement, computed max speed, battle counts, service time, build date
 * and one icon item per officer. Awake loads the officer item prefab from Resources and binds the
 * return and sell buttons; SetVisible(true) then rebuilds everything through Init and InitShow.
 */
using UnityEngine;
using NorneDor;
using UnityEngine.UI;

public class ShipStatePanel : BaseUIClass {
	public GameObject m_ReturnObj;
	public Text m_GoldValue;
	public Text m_SilverValue;
	public Text m_ShipName;
	/// <summary>
	/// InitShow writes indices 0 to 14, so this array needs at least fifteen entries.
	/// </summary>
	public Text[] m_PropertyValueList;
	public GameObject m_SellBtn;
	public Text m_WeightText;
	public Text m_SpeedText;
	public Text m_WinAmountText;
	public Text m_KillShipsCountText;
	public Text m_BeKilledScoreText;
	public Text m_GameTimeText;
	public Text m_CreatTimeTestText;
	public GameObject m_SeamansText;
	public Transform m_ItemParentTrans;

	/// <summary>
	/// Loaded once in Awake; ShowSeamans clones it for every officer.
	/// </summary>
	private GameObject m_SeamanItemPrefab;

	void Awake() {
		m_SeamanItemPrefab = Resources.Load("Prefabs/UI/SeamanItem") as GameObject;
		AddDelegate();
	}

	void AddDelegate() {
		UGUIListener.Get(m_ReturnObj).onClick = OnClickReturnBtn;
		UGUIListener.Get(m_SellBtn).onClick = OnClickSellBtn;
	}

	void RemoveDelegate() {
		UGUIListener.Get(m_ReturnObj).onClick = null;
		UGUIListener.Get(m_SellBtn).onClick = null;
	}

	void OnDestroy() {
		RemoveDelegate();
	}

	public override void SetVisible(bool isVisible) {
		if (isVisible) {
			gameObject.SetActive(true);
			Init();
		}
		else {
			gameObject.SetActive(false);
		}
	}

	void Init() {
		PlayerData.PLAYERSHIP main = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()];
		InitShow(main);
	}
    // 显示
    void InitShow(PlayerData.PLAYERSHIP info)
    {
        m_GoldValue.text = Wars_Values.p_data.p_moneyG.ToString();
        m_SilverValue.text = Wars_Values.p_data.p_moneyN.ToString();
        m_WeightText.text = CommonFunc.Instance.GetCurrentShipDis(true).ToString(); //船重量<排水量
        m_SpeedText.text = CountShipMaxSpeed(Wars_Values.ShipInfo(info.shipClass), CommonFunc.Instance.GetCurShipLocalValue()).ToString("F2");
        m_WinAmountText.text = info.win.ToString();
        m_KillShipsCountText.text = info.shipSunk.ToString();
        m_BeKilledScoreText.text = Wars_Values.ShipInfo(info.shipClass).score.ToString();
        // serviceTime is in seconds and is split into whole hours and minutes rounded up; for
        // example, 7265 gives 2 hours and ceil(65 / 60) = 2 minutes. For a non-negative time,
        // minute is never negative, so the minute part is always appended, even when it is 0.
        int time = info.serviceTime;
        int hour = time / 3600;
        int minute = Mathf.CeilToInt((time % 3600) / 60.0f);
        string timeStr = string.Empty;
        if (hour > 0) {
            timeStr += hour.ToString() + Wars_Values.stringsDic[810];
        }
        if (minute >= 0) {
            timeStr += minute.ToString() + Wars_Values.stringsDic[811];
        }
        m_GameTimeText.text = timeStr;
        m_CreatTimeTestText.text = info.buildDate.ToString();

        #region 属性
        m_ShipName.text = info.shipName;
        m_PropertyValueList[0].text = "xxx";
        m_PropertyValueList[1].text = "xxx";
        m_PropertyValueList[2].text = "xxx";
        m_PropertyValueList[3].text = "xxx";
        m_PropertyValueList[4].text = CountShipMaxSpeed(Wars_Values.ShipInfo(info.shipClass), CommonFunc.Instance.GetCurShipLocalValue()).ToString("F2");
        m_PropertyValueList[5].text = CommonFunc.Instance.GetCurrentShipDis(true).ToString();
        m_PropertyValueList[6].text = "xxx";
        m_PropertyValueList[7].text = "xxx";
        m_PropertyValueList[8].text = "xxx";
        m_PropertyValueList[9].text = "xxx";
        m_PropertyValueList[10].text = info.win.ToString();
        m_PropertyValueList[11].text = info.shipSunk.ToString();
        m_PropertyValueList[12].text = Wars_Values.ShipInfo(info.shipClass).score.ToString();
        m_PropertyValueList[13].text = timeStr;
        m_PropertyValueList[14].text = info.buildDate.ToString();
        #endregion

        WarsOfficerInfo[] seamans = info.officers.ToArray();
        ShowSeamans(seamans);
        if (seamans.Length <= 0) {
            m_SeamansText.SetActive(false);
        }
    }

    void OnClickReturnBtn(GameObject obj) {
        UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", true);
    }

    void OnClickSellBtn(GameObject obj) {
        Debug.LogError("OnClickSellBtn");
    }

    #region SeamanItem

    /// <summary>
    /// Children are destroyed from the last index down with DestroyImmediate, so each removal takes
    /// effect at once and the remaining indices stay valid; the items created next are then the
    /// only children.
    /// </summary>
    void ShowSeamans(WarsOfficerInfo[] infoList) {
        // 销毁子物体
        int count = m_ItemParentTrans.childCount;
        for (int i = count - 1; i >= 0; i--) {
            GameObject.DestroyImmediate(m_ItemParentTrans.GetChild(i).gameObject);
        }

        // 实例化
        for (int i = 0; i < infoList.Length; i++) {
            GameObject obj = GameObject.Instantiate(m_SeamanItemPrefab);
            // SetParent keeps the world transform by default, so local scale and rotation are
            // reset afterwards to make the item match the parent's space.
            obj.transform.SetParent(m_ItemParentTrans);
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            // Officers with ID 0 or below still get an item, but its icon is left as it is in the
            // prefab.
            if (infoList[i].ID > 0) {
                obj.GetComponent<SeamanItem>().Show(infoList[i]);
            }
        }
    }

    #endregion

    /// <summary>
    /// Interpolates between full and loaded speed by displacement: maxSpeed·(1 − f) + maxSpeed·f·(1
    /// − (dis − minDisplace)/(maxDisplace − minDisplace)), where f is fullLoadSpeed and dis comes
    /// from GetCurrentShipDis. With maxSpeed 30, f 0.4 and displacement 1500 between 1000 and 2000,
    /// that is 18 + 6 = 24. maxDisplace must differ from minDisplace.
    /// </summary>
    float CountShipMaxSpeed(Wars_ObjectData shipData, Wars_ShipLocalValue shipValue) {
        float v = shipData.maxSpeed * (1 - shipData.shipData[0].fullLoadSpeed) +
                shipData.maxSpeed * shipData.shipData[0].fullLoadSpeed * (1 - (float)(CommonFunc.Instance.GetCurrentShipDis(true) - shipData.shipData[0].minDisplace) / (shipData.shipData[0].maxDisplace - shipData.shipData[0].minDisplace));
        return v;
    }
}
