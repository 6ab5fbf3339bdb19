/*
 * Drives the weapon selector: a main button that opens and closes a fan of buttons, one for each
 * non-empty gun set of the WeaponControl on "CtrlUI", plus an icon for the current weapon.
 * InitWeaponType resets the state, rebuilds the buttons through GetData, toggles the fan open
 * through ShowWeaponIcons, and then tells WeaponControl which weapon is current. Each button keeps
 * its gun-set index through UIContext. A click switches the weapon, calls
 * TargetingSystem.SetIsOverRangeMax, and redraws the highlights through SetWeaponIcon.
 * _nowWeaponType and _isInitButton carry state between these calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BattleWeaponIcon : MonoBehaviour
{
    public GameObject m_WeaponButton;
	public GameObject m_WeaponBtnsParent;
	public GameObject m_WeaponBtnPrefab;
	public Image m_CurWeapon;
	public Sprite[] m_WeaponIconSprites;
	public Sprite[] m_WeaponIconOnSprites;

	public Sprite[] m_AttackWeaponIconList;

	private List<GameObject> m_WeaponBtnsList = new List<GameObject>();
	/// <summary>
	/// Button spacing: the button for gun set i sits at x = -(i+1)*m_PerLength. With 135, set 0
	/// sits at -135 and set 2 at -405. A skipped empty set leaves a gap because the position uses
	/// i, not the button count.
	/// </summary>
	public float m_PerLength = 135f;
	private bool _isInitButton = false;
	/// <summary>
	/// Gun-set index that is highlighted. GetData reads it when it picks each new button's sprite.
	/// </summary>
	private int _nowWeaponType = 0;

	public Sprite SelectWeaponOpenPic;
	public Sprite SelectWeaponClosePic;
	public SpriteState SelectWeaponOpenState;
	public SpriteState SelectWeaponCloseState;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	void ResetWeaponBtnStatus()
	{
		UGUIListener.Get(m_WeaponButton).onClick = OnClickMainWeapon;
	    _nowWeaponType = 0;
	    _isInitButton = false;
	    // The fan starts hidden, so the ShowWeaponIcons toggle that comes next opens it.
	    m_WeaponBtnsParent.SetActive(false);
	}

	public void InitWeaponType(int initType)
	{
	    ResetWeaponBtnStatus();

	    if (initType == 0 || initType == 1)
	    {
	        UIManager.ins.GetCompByName<WeaponControl>("CtrlUI").SetGunUseType();
	    }

        GetData();
        ShowWeaponIcons();

		UIManager.ins.GetCompByName<WeaponControl>("CtrlUI").ChangeCurrentWeapon(initType);
	}

	void GetData()
	{
		List<Wars_NavalGun>[] gunSets = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI")._gunSets;

		// Old buttons are destroyed before the rebuild so that repeated calls don't stack
		// duplicates.
		for (int i = 0; i < m_WeaponBtnsList.Count; i++)
		{
			DestroyImmediate (m_WeaponBtnsList [i]);
			m_WeaponBtnsList [i] = null;
		}
		m_WeaponBtnsList.Clear ();

		// With no gun sets it returns before setting _isInitButton, so the next click on the main
		// button tries GetData again.
		if (gunSets == null) 
		{
			return;
		}

		for (int i = 0; i < gunSets.Length; i++)
		{
			if (gunSets[i].Count > 0)
			{
				GameObject obj = GameObject.Instantiate (m_WeaponBtnPrefab) as GameObject;
				obj.transform.SetParent (m_WeaponBtnsParent.transform);
				obj.transform.localScale = Vector3.one;
				obj.transform.localEulerAngles = Vector3.zero;
				obj.transform.localPosition = new Vector3 (-(i + 1) * m_PerLength, 0, 0);
				// Both sprite arrays are indexed by gun-set index, so they need an entry for every
				// set, not just the non-empty ones.
				if (_nowWeaponType == i)
				{
					obj.GetComponent<Image> ().sprite = m_WeaponIconOnSprites [i];
				} else {
					obj.GetComponent<Image> ().sprite = m_WeaponIconSprites [i];
				}

			    obj.SetActive(true);

                UIContext.Attach(obj, i);
				UGUIListener.Get (obj).onClick = OnClickOtherWeapon;
				m_WeaponBtnsList.Add (obj);
			}
		}
		_isInitButton = true;
	}

	void OnDestroy()
	{
	    if (m_WeaponButton != null)
	        UGUIListener.Get(m_WeaponButton).onClick = null;
	}

	void OnClickMainWeapon(GameObject obj)
	{
		// Builds the buttons on demand if they haven't been built, then toggles the fan.
		if (!_isInitButton)
			GetData ();
		ShowWeaponIcons ();
	}

	void ShowWeaponIcons()
	{
		// When the fan ends up closed, the main button shows its "open" picture. When the fan is
		// open, it shows its "close" picture.
		m_WeaponBtnsParent.SetActive (!m_WeaponBtnsParent.activeSelf);
		if (m_WeaponBtnsParent.activeSelf == false) {
			m_WeaponButton.GetComponent<Image> ().sprite = SelectWeaponOpenPic;
			m_WeaponButton.GetComponent<Button> ().spriteState = SelectWeaponOpenState;
		} 
		else
		{
			m_WeaponButton.GetComponent<Image> ().sprite = SelectWeaponClosePic;
			m_WeaponButton.GetComponent<Button> ().spriteState = SelectWeaponCloseState;
		}
	}

	void OnClickOtherWeapon(GameObject obj)
	{
		int whichType = UIContext.Get<int>(obj);
		UIManager.ins.GetCompByName<WeaponControl>("CtrlUI").ChangeCurrentWeapon(whichType);
        TargetingSystem.SetIsOverRangeMax();

        SetWeaponIcon (whichType);
	}

    /// <summary>
    /// Does the same thing as OnClickOtherWeapon, but is public so other code can drive it with one
    /// of the button objects.
    /// </summary>
    public void ClickWeapon(GameObject obj)
    {
        int whichType = UIContext.Get<int>(obj);
        UIManager.ins.GetCompByName<WeaponControl>("CtrlUI").ChangeCurrentWeapon(whichType);
        TargetingSystem.SetIsOverRangeMax();

        SetWeaponIcon(whichType);
    }

    /// <summary>
    /// Returns the live list field, so a later GetData rebuild changes what callers hold.
    /// </summary>
    public List<GameObject> GetClickWeapon()
    {
        return m_WeaponBtnsList;

    }

	/// <summary>
	/// Compares against each button's stored index, not its list position, because skipped sets
	/// shift the positions. For example, if only sets 0 and 2 exist, list positions 0 and 1 hold
	/// indices 0 and 2.
	/// </summary>
	public void SetWeaponIcon(int whichType)
	{
		_nowWeaponType = whichType;
		for (int i = 0; i < m_WeaponBtnsList.Count; i++)
		{
            int index = UIContext.Get<int>(m_WeaponBtnsList[i]);
            
			if (whichType == index)
			{
				m_WeaponBtnsList[i].GetComponent<Image> ().sprite = m_WeaponIconOnSprites[index];
			}
			else
				m_WeaponBtnsList[i].GetComponent<Image> ().sprite = m_WeaponIconSprites[index];
		}

		m_CurWeapon.sprite = m_AttackWeaponIconList [whichType];
	}

    /// <summary>
    /// Selects the first button, which is the lowest non-empty gun set. It does nothing when no
    /// buttons exist.
    /// </summary>
    public void ResetWeaponIcon()
    {
        if(m_WeaponBtnsList.Count != 0)
            OnClickOtherWeapon(m_WeaponBtnsList[0]);
    }
}
