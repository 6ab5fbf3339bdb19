/*
 * Fills one ship-part entry in a list. Awake caches child objects by fixed paths under ClickBK,
 * Start hooks the click handler and OnDestroy clears it. Show sets the icon, name, installed
 * marker and lock state from a part config, then attaches a PartBoxInfo to the click area. Show
 * also clears the caller's isTopShip flag when the part is not installed.
 */
using UnityEngine;
using UnityEngine.UI;
using NorneDor;

public class ShipPartItem : MonoBehaviour {
    private GameObject m_ClickBK;
    private GameObject m_NotInstalled;
    private GameObject m_Installed;
    private RawImage m_Icon;
    private Text m_Name;
    private GameObject m_Mask;
    private GameObject m_Lock;
    private Image m_JinDuImage;

    /// <summary>
    /// Name colour for parts that are not installed; installed parts use m_OtherColor instead.
    /// </summary>
    private Color m_BlackColor = new Color(200f / 255, 215f / 255, 222f / 255);
    private Color m_OtherColor = new Color(106f / 255, 192f / 255, 224f / 255);
    private void Awake()
    {
        // These paths must match the prefab; if a child is missing, Find returns null and the
        // .gameObject or GetComponent call that follows throws.
        m_ClickBK = transform.Find("ClickBK").gameObject;
		m_NotInstalled = transform.Find("ClickBK/NotInstalled").gameObject;
        m_Installed = transform.Find("ClickBK/Installed").gameObject;
		m_Icon = transform.Find("ClickBK/Icon").GetComponent<RawImage>();
		m_Name = transform.Find("ClickBK/Name").GetComponent<Text>();
		m_Mask = transform.Find("ClickBK/Mask").gameObject;
		m_Lock = transform.Find("ClickBK/Lock").gameObject;
		m_JinDuImage = transform.Find("ClickBK/JinDu/Image").GetComponent<Image>();
    }

	// Use this for initialization
	void Start () 
    {
		AddDelegate ();
	}

    private void AddDelegate()
    {
        UGUIListener.Get(m_ClickBK).onClick = OnClickPartIcon;
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(m_ClickBK).onClick = null;
    }

    private void OnDestroy()
    {
        RemoveDelegate();
    }

	private void OnClickPartIcon(GameObject obj)
    {
    }
	public void Show(int m_CurShipClass, WarsPartCfg curPartCfg,bool isInstalled, ref bool isTopShip)
	{
        m_ClickBK.SetActive(true);
		m_Icon.texture = Wars_Values.LoadObject (LoadAssetType.icons, curPartCfg.Icon) as Texture;
        m_Installed.SetActive(isInstalled);
		m_Name.text = curPartCfg.PartName;
        m_Name.color = isInstalled ? m_OtherColor : m_BlackColor;
		if(isInstalled)
		{
			m_Lock.SetActive(false);
			m_Mask.SetActive (false);
		}
		else
        {
            // isTopShip is passed by ref, so once a part shown with it is not installed, the
            // caller's variable becomes false and stays false for later calls that pass it.
            if (isTopShip)
            {
                isTopShip = false;
            }
			// The part is locked when the nation owning this ship class is below the part's
			// required level. For example, nation level 3 against RequiredNationLv 5 shows both
			// lock and mask, while level 5 or more hides both.
			int nationLevel = Wars_Values.p_data.p_nationData[Wars_Values.ShipInfo (m_CurShipClass).nationID].nationLevel;
			bool isUnLocked = nationLevel >= curPartCfg.RequiredNationLv;
			if(isUnLocked)
			{
				m_Lock.SetActive (false);
				m_Mask.SetActive (false);
			}
			else
			{
				m_Lock.SetActive (true);
				m_Mask.SetActive (true);
			}
		}
        // A new PartBoxInfo is attached on every Show, so anything reading m_ClickBK's context
        // gets the latest config and installed state.
        PartBoxInfo partInfo = new PartBoxInfo();
        partInfo.isInstalled = isInstalled;
        partInfo.partCfg = curPartCfg;
        UIContext.Attach(m_ClickBK, partInfo);
	}
}
/// <summary>
/// Context data attached to a part's click area: the config that was shown and whether the part was
/// installed at that time.
/// </summary>
public class PartBoxInfo
{
    public bool isInstalled = false;
    public NorneDor.WarsPartCfg partCfg;

}
