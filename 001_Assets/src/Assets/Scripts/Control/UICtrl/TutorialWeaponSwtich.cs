/*
 * Builds and runs the weapon picker for one tutorial step. Clicking this object rebuilds one icon
 * button per non-empty gun set from the "CtrlUI" WeaponControl, shows them, and points the finger
 * hint at slot 2. Clicking an icon switches the weapon and swaps the main icon. Picking index 2
 * also closes the picker, removes the main click handler, hides the dialog, officer and finger,
 * and moves the tutorial on to Step11.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialWeaponSwtich : MonoBehaviour
{
    private Transform m_CurTrans;
    public GameObject m_CurWeapon;
    public GameObject m_WeaponBtnsParent;
    public GameObject m_WeaponBtnPrefab;
    public Sprite[] m_WeaponIconSprites;
    /// <summary>
    /// Gap between icon buttons: button i is placed at x = -(i+1)*m_PerLength, so with 138, index 0
    /// sits at -138 and index 2 at -414.
    /// </summary>
    public float m_PerLength = 138;

    private List<GameObject> m_WeaponBtnsList = new List<GameObject>();
    private Vector3 FingerPos;

    private TutorialManager m_tutorialManager;

    void OnEnable()
    {
        m_CurTrans = transform;
        UGUIListener.Get(m_CurTrans.gameObject).onClick = OnClickMainWeapon;
        // The cast throws if the scene manager instance is not a TutorialManager.
        m_tutorialManager = (TutorialManager)NFLSceneManager._instance;
    }

    void OnDisable()
    {
        UGUIListener.Get(m_CurTrans.gameObject).onClick = null;
    }

    void GetData()
    {
        List<Wars_NavalGun>[] gunSets = UIManager.ins.GetCompByName<WeaponControl>("CtrlUI")._gunSets;

        // Buttons from an earlier click are destroyed first, so repeated clicks do not stack
        // duplicates.
        for (int i = 0; i < m_WeaponBtnsList.Count; i++)
        {
            GameObject.DestroyImmediate(m_WeaponBtnsList[i]);
            m_WeaponBtnsList[i] = null;
        }

        m_WeaponBtnsList.Clear();

        if (gunSets == null) return;
        //开始绘制
        for (int i = 0; i < gunSets.Length; i++)
        {
            // Empty sets are skipped, but i still sets both the position and the sprite, which
            // leaves a gap; m_WeaponIconSprites needs an entry for every index shown.
            if (gunSets[i].Count > 0)
            {
                GameObject weaponObj = UnityEngine.Object.Instantiate(m_WeaponBtnPrefab);
                weaponObj.transform.SetParent(m_WeaponBtnsParent.transform);
                weaponObj.transform.localScale = Vector3.one;
                weaponObj.transform.localEulerAngles = Vector3.zero;
                weaponObj.transform.localPosition = new Vector3(-(i + 1) * m_PerLength, 0, 0);
                weaponObj.GetComponent<Image>().sprite = m_WeaponIconSprites[i];
                weaponObj.SetActive(true);
                if (i == 2)
                {
                    // FingerPos is set only when set 2 has guns; otherwise it keeps its previous
                    // value, which starts as zero. The y value is halved.
                    FingerPos = new Vector3(weaponObj.transform.position.x, weaponObj.transform.position.y*0.5f, weaponObj.transform.position.z);
                }
                // The index stored here is read back in OnClickOtherWeapon to pick both the weapon
                // and the icon.
                UIContext.Attach(weaponObj, i);
                UGUIListener.Get(weaponObj).onClick = OnClickOtherWeapon;
                
                m_WeaponBtnsList.Add(weaponObj);
             }
        }
        // Buttons stay hidden until ShowWeaponIcons, which OnClickMainWeapon calls next.
        m_WeaponBtnsParent.SetActive(false);
    }

    void OnClickMainWeapon(GameObject obj)
    {
        GetData();
        ShowWeaponIcons();
        UIManager.ins.ShowFinger(FingerPos);

    }    
    

    void ShowWeaponIcons()
    {
        m_WeaponBtnsParent.SetActive(true);
    }

    

    void OnClickOtherWeapon(GameObject obj)
    {
        int index = UIContext.Get<int>(obj);
        Debug.Log("BattleWeaponIcon.OnClickOtherWeapon: " + index);        
        UIManager.ins.GetCompByName<WeaponControl>("CtrlUI").ChangeCurrentWeapon(index);
        if (index == 2)
        {
            NFLSceneManager.singleScene = false;//可以调整角度
            m_WeaponBtnsParent.SetActive(false);
            UIManager.ins.HideFinger();
            //移除点击事件。
            UGUIListener.Get(m_CurTrans.gameObject).onClick = null;

            //操作提示和军官提示窗口消失
            TutorialDialog tutorialDialog = UIManager.ins.GetCompByName<TutorialDialog>("Dialog");
            tutorialDialog.SetDialogBack();

            
            TutorialOffiecrCtrl OfficerCtrl = UIManager.ins.GetCompByName<TutorialOffiecrCtrl>("Officer");
            OfficerCtrl.gameObject.SetActive(false);

            //手指隐藏
            UIManager.ins.HideFinger();
            //此时需要进入下一步
            m_tutorialManager.SetCurrentStep(1f, Step.Step11);
            Debug.Log("玩家已经选定了武器鱼雷，因此，此时由阶段10过渡到阶段11");
            

        }
        m_CurWeapon.GetComponent<Image>().sprite = m_WeaponIconSprites[index];
    }
}
