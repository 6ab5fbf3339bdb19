/*
 * One weapon row of the aircraft loadout. Show fills the icon, name, damage, weight and amount
 * from Wars_Values.PlaneWeaponInfo and the PlaneWeaponName config, and keeps the type ID and
 * amount. The minus and add buttons ask the panel registered as "AircraftPanel" for an amount one
 * lower or higher, passing OnSuccessChangeCall. The row changes its stored amount and text only
 * when that callback runs.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class AircraftWeaponItem : MonoBehaviour
{
    // 图标
    public RawImage m_Icon;
    // 类型名字
    public Text m_TypeNameText;
    // 伤害
    public Text m_DamageText;
    // 重量
    public Text m_WeightText;
    // 数量
    public Text m_AmountText;
    // 减
    public GameObject m_Minus;
    // 加
    public GameObject m_Add;

    /// <summary>
    /// Both stay -1 until Show; a click before then sends type -1 with an amount of -2 or 0.
    /// </summary>
    private int m_WeaponTypeID = -1;
    private int m_WeaponAmount = -1;

    void Start()
    {
        AddDelegate();
    }

    #region 按钮监听
    private void AddDelegate()
    {
        UGUIListener.Get(m_Minus).onClick = OnClickMinusBtn;
        UGUIListener.Get(m_Add).onClick = OnClickAddBtn;
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(m_Minus).onClick = null;
        UGUIListener.Get(m_Add).onClick = null;
    }

    private void OnDestroy()
    {
        RemoveDelegate();
    }
    #endregion


    #region 显示数据
    // 初始化
    public void Show(int weaponTypeID,int amount)
    {
        m_WeaponTypeID = weaponTypeID;
        m_WeaponAmount = amount;
        NFL_PlaneWeapon nflData = Wars_Values.PlaneWeaponInfo(weaponTypeID);
        m_Icon.texture = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, nflData.IconPath) as Texture;
        m_TypeNameText.text = Singleton<CfgMgr>.Instance.GetFromUniqueDic<PlaneWeaponNameCfg>(CfgType.PlaneWeaponName, weaponTypeID).Name;
        m_DamageText.text = nflData.Damage.ToString();
        m_WeightText.text = nflData.Weight.ToString();
        m_AmountText.text = amount.ToString();
    }
    #endregion

    private void OnClickMinusBtn(GameObject obj)
    {
        // Sends the stored amount minus one, e.g. 3 becomes a request for 2; the row sets no lower
        // bound itself.
        UIManager.ins.GetCompByName<AircraftPanel>("AircraftPanel").OnClickWeaponMinus(m_WeaponTypeID,m_WeaponAmount-1, OnSuccessChangeCall);
    }

    private void OnClickAddBtn(GameObject obj)
    {
        UIManager.ins.GetCompByName<AircraftPanel>("AircraftPanel").OnClickWeaponAdd(m_WeaponTypeID, m_WeaponAmount + 1, OnSuccessChangeCall);
    }

    private void OnSuccessChangeCall(int nextAmount)
    {
        // Keeps the value the callback gives, so the next click starts from it rather than from
        // the requested one.
        m_WeaponAmount = nextAmount;
        m_AmountText.text = m_WeaponAmount.ToString();
    }
}
