/*
 * Shows a popup that steps through advertisement pictures. It appears only when the player data's
 * isPop flag is set and progress is at least 2. ShowPopNotice loads the textures from the
 * WarsAdsPic config and fades in the first one. The Next button advances through them until the
 * last picture, which swaps in the Go and Close buttons. Go opens ActivityPanel and hides the main
 * menu. Close can first point ActivityPanel at a monthly sign reward activity. Both clear isPop,
 * so a later ShowPopNotice(true) keeps the popup hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using NorneDor;

public class PopNoticePanel : BaseUIClass
{

    public GameObject ButSetting;
    public GameObject Choiced;
    public GameObject ButClose;
    public GameObject ButNext;
    public GameObject PopPanel;
    public RawImage Bg;
    public GameObject ButGo;
    public GameObject PicObj;

    private List<Texture> curAdsPicList = new List<Texture>();
    /// <summary>
    /// Index into curAdsPicList of the picture on screen; ShowPopNotice resets it to 0.
    /// </summary>
    private int curAdsIndex;

    /// <summary>
    /// Filled by InitCurSetValue from the "NFLPop" PlayerPrefs key, falling back to m_DefaultSet.
    /// </summary>
    private string m_CurSet = string.Empty;

    public string m_DefaultSet = "day";

    void Awake()
    {
        AddDelegate();
    }
    void OnDestroy()
    {
        RemoveDelegate();
    }

    private void AddDelegate()
    {
        UGUIListener.Get(ButClose).onClick = OnButCloseClickEvent;
        UGUIListener.Get(ButGo).onClick = OnButGoClickEvent;
        UGUIListener.Get(ButNext).onClick = OnButNextClickEvent;
    }

    private void RemoveDelegate()
    {
        UGUIListener.Get(ButClose).onClick = null;
        UGUIListener.Get(ButGo).onClick = null;
        UGUIListener.Get(ButNext).onClick = null;
    }


    void Start()
    {


    }

    private void OnButGoClickEvent(GameObject obj)
    {
        // Clearing isPop means later ShowPopNotice calls skip the popup.
        Wars_Values.p_data.isPop = false;
        PopPanel.SetActive(false);
        UIManager.ins.SetUIVisible<ActivityPanel>("ActivityPanel", true);
        UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", false);
    }

    private void OnButSettingClickEvent(GameObject obj)
    {
        if (Choiced.activeSelf)
        {
            Choiced.SetActive(false);
        }
        else
        {
            Choiced.SetActive(true);
        }
    }

    private void OnButCloseClickEvent(GameObject obj)
    {
        // The redirect happens only when ActivityManager returns a positive reward id and
        // ActivityPanel exists. That id then becomes the chosen activity before ActivityPanel.Init
        // runs.
        if (ActivityManager.ins != null && ActivityManager.ins.GetMonSignActReward() > 0
            && UIManager.ins != null && UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel") != null)
        {
            Wars_Values.p_data.curActivityChoiced_ActivityID = ActivityManager.ins.GetMonSignActReward();
            UIManager.ins.GetCompByName<ActivityPanel>("ActivityPanel").Init();
            UIManager.ins.SetUIVisible<MainMenuPanel>("MainMenuPanel", false);

        }

        Wars_Values.p_data.isPop = false;
        PopPanel.SetActive(false);
    }

    private void OnButNextClickEvent(GameObject obj)
    {
        curAdsIndex++;
        // Next is active only while the index is below the last one, so this increment stays in
        // range.
        Bg.texture = curAdsPicList[curAdsIndex];
        // The fade-in restarts for each new picture.
        UITween.ins.ChangeObjAlpha(Bg.gameObject, 0, 1, 1);

        // With 3 pictures, the first Next shows index 1 and the second reaches index 2, which is
        // Count - 1, so Next gives way to Go and Close.
        if (curAdsIndex == curAdsPicList.Count - 1)
        {
            ButGo.SetActive(true);
            ButClose.SetActive(true);
            ButNext.SetActive(false);
        }
    }

    public void ShowPopNotice(bool isVisible)
    {

        // The panel turns itself on even for isVisible false, so only the PopPanel child decides
        // what shows.
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }

        if (isVisible)
        {
            if (Wars_Values.p_data.isPop && Wars_Values.p_data.progress >= 2)
            {
                PopPanel.SetActive(true);
				curAdsPicList = LoadAdsPics();
				Bg.texture = curAdsPicList[0];
				UITween.ins.ChangeObjAlpha(Bg.gameObject, 0, 1, 1);
				curAdsIndex = 0;
				// A single picture shows Go and Close at once; with more, only Next shows, so the
				// player has to page through all of them.
				if (curAdsPicList.Count == 1)
				{
					ButGo.SetActive(true);
					ButClose.SetActive(true);
					ButNext.SetActive(false);
				}
				else if (curAdsPicList.Count > 1)
				{
					ButGo.SetActive(false);
					ButClose.SetActive(false);
					ButNext.SetActive(true);
				}

                // The Choiced marker is hidden every time the popup opens.
                Choiced.SetActive(false);
            }
            else
            {
                PopPanel.SetActive(false);
            }
        }
        else
        {
            PopPanel.SetActive(false);

        }
    }


    private List<Texture> LoadAdsPics()
	{
		List<Texture> texList = new List<Texture>();


		Dictionary<int, NorneDor.WarsAdsPicCfg> cfgDic = Singleton<CfgMgr>.Instance.GetUniqueDic<WarsAdsPicCfg>(CfgType.WarsAdsPic);

		// Reads keys 1 through Count, so the keys have to be contiguous from 1; that order is the
		// display order.
		for (int i = 1; i <= cfgDic.Count; i += 1)
		{
			NorneDor.WarsAdsPicCfg cfgData = cfgDic[i];


			// Loaded through the Item icon type by the config's Value; a null result is still
			// added to the list.
			Texture t = GamePlayUtility.LoadIcon(GamePlayUtility.LoadIconType.Item, cfgData.Value) as Texture;
			texList.Add(t);
		}
		return texList;
	}

    private string GetCurDayValue()
    {
        double curTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
        // Returns the local day of the month as an unpadded string, such as "7".
        DateTime dateTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(curTime);

        string dayValue = dateTime.Day.ToString();
        return dayValue;
    }

    private void InitCurSetValue()
    {
        // On the first call the default is stored and saved, so later runs read the saved value
        // instead.
        if (PlayerPrefs.HasKey("NFLPop"))
        {
            m_CurSet = PlayerPrefs.GetString("NFLPop");
        }
        else
        {
            m_CurSet = m_DefaultSet;
            PlayerPrefs.SetString("NFLPop", m_CurSet);
            PlayerPrefs.Save();
        }
    }

    private void SetCurSetValue(string curDayValue)
    {
        // Writes only once the key exists, that is, after InitCurSetValue has stored it.
        if (PlayerPrefs.HasKey("NFLPop"))
        {
            PlayerPrefs.SetString("NFLPop", curDayValue);
            PlayerPrefs.Save();
        }
    }

    public override void SetVisible(bool isVisible)
    {
        if (isVisible)
            this.gameObject.SetActive(true);
        else
            this.gameObject.SetActive(false);
    }
}
