/*
 * Drives the startup loading screen. A coroutine state machine checks the game version, fetches a
 * notice text and then starts bundle loading. Meanwhile Update eases a progress bar toward a
 * weighted total and switches scene once every item is done. In BeginLoad, m_IsLoading acts as a
 * lock so that each state's work starts only once; callbacks such as OnContinueCheckGameVersion or
 * GotoGetNoticeContent choose the next state and clear the lock. A separate CDN picker sets
 * GameSetting.ins.NowUsingCdnUrl, saves it and resumes the bundle handler's download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全量资源加载面板
/// </summary>
public class LoadPanel : MonoBehaviour
{
    /// <summary>
    /// 下载新包内容到本地后的跳转场景名
    /// </summary>
	public string TargetScene = "TitleWars";
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. ShowChangeCDN reaches the panel through this field.
	/// </summary>
	public static LoadPanel ins = null;
    /// <summary>
    /// 临时显示对象
    /// </summary>
	public GameObject m_TempObj;
    /// <summary>
    /// 加载时显示的提示文本
    /// </summary>
	public Text m_LoadingText;
    /// <summary>
    /// 加载进度条
    /// </summary>
	public Slider m_Slider;
    /// <summary>
    /// 总体加载对象
    /// </summary>
	public GameObject m_TotalLoadObj;
    /// <summary>
    /// 加载进度百分比
    /// </summary>
	public Text m_ProgressPercent;
    /// <summary>
    /// 进度轨道上的数量显示
    /// </summary>
	public Text m_ProgressNum;
    /// <summary>
    /// 加载进度小船飞机的父节点
    /// </summary>
	public RectTransform m_ParticleTrans;

    /// <summary>
    /// 出网包和bundle的加载对象
    /// </summary>
	public GameObject m_BundleLoadObj;
    /// <summary>
    /// 待更新资源内容大小文本
    /// </summary>
	public Text m_BundleLoadUpdateSizeText;
    /// <summary>
    /// 待更新资源更新进度文本
    /// </summary>
	public Text m_BundleLoadProgressText;
    /// <summary>
    /// 待更新资源已加载大小文本
    /// </summary>
	public Text m_BundleLoadLoadedSizeText;
    /// <summary>
    /// "更新中..."文本
    /// </summary>
	public Text m_BundleLoadUpdatingText;

    /// <summary>
    /// 当前加载状态
    /// </summary>
	LoadState m_CurLoadState = LoadState.CheckGameVersion;
    /// <summary>
    /// 加载锁
    /// </summary>
	bool m_IsLoading = false;

    /// <summary>
    /// 仅在加载面板提供给SplashPanel用
    /// </summary>
	[HideInInspector]
	public bool IsSkipCheckBundle = false;

    /// <summary>
    /// 提示框根节点
    /// </summary>
	public GameObject m_TipsRoot;
    /// <summary>
    /// 提示框提示文本
    /// </summary>
	public Text m_TipsContentText;
    /// <summary>
    /// 提示框取消按钮对象
    /// </summary>
	public GameObject m_TipsCancelBtn;
    /// <summary>
    /// 提示框取消按钮文本
    /// </summary>
	public Text m_TipsCancelText;
    /// <summary>
    /// 提示框ok按钮对象
    /// </summary>
	public GameObject m_TipsOKBtn;
    /// <summary>
    /// 提示框ok按钮文本
    /// </summary>
	public Text m_TipsOKText;

	[HideInInspector]
	public string NewResourceVer = string.Empty;
	/// <summary>
	/// Used as part of the notice file URL in GetNoticeContent, so it must be set before the notice
	/// state runs.
	/// </summary>
	[HideInInspector]
	public string NewestAnnounceVer = string.Empty;

    //粒子爬升值修改
    /// <summary>
    /// 加载时进度条飞机粒子左侧位置
    /// </summary>
	float m_ParticleLeftPosX = -450.7f;
    /// <summary>
    /// 加载时进度条飞机粒子右侧位置
    /// </summary>
	float m_ParticleRightPosX = 441.4f;
    /// <summary>
    /// 加载完成后切换场景，防止重复
    /// </summary>
	bool m_IsChangedScene;

	[HideInInspector]
	public int MTryConnectWebTime = 3;

    /// <summary>
    /// 继续连接版本信息文件
    /// </summary>
    /// <param name="obj"></param>
	void OnContinueCheckGameVersion(GameObject obj)
	{
		// Hides the prompt and re-arms the version check. Clearing m_IsLoading is what lets
		// BeginLoad's next pass start the check again; without it the loop would keep yielding.
		m_TipsRoot.SetActive( false );
		m_CurLoadState = LoadState.CheckGameVersion;
		m_IsLoading = false;
	}

    /// <summary>
    /// 继续连接公告
    /// </summary>
    /// <param name="obj"></param>
	void OnContinueGetNoticeContent( GameObject obj )				//断点公告
	{
		// Same retry pattern as the version check, but for the notice download.
		m_TipsRoot.SetActive( false );
		m_CurLoadState = LoadState.GetNoticeContent;
		m_IsLoading = false;
	}

    /// <summary>
    /// 隐藏提示根节点
    /// </summary>
	public void SetTipsRootDisActive()
	{
		m_TipsRoot.SetActive( false );
	}

    /// <summary>
    /// 显示提示根节点，设置文本，绑定按钮点击回调
    /// </summary>
    /// <param name="cancelStr"></param>
    /// <param name="okStr"></param>
    /// <param name="contentStr"></param>
    /// <param name="cancelFunc"></param>
    /// <param name="okFunc"></param>
	public void ShowTips( string cancelStr, string okStr, string contentStr, UGUIListener.VoidDelegate cancelFunc, UGUIListener.VoidDelegate okFunc )
	{
		m_TipsCancelText.text = cancelStr;
		m_TipsOKText.text = okStr;
		m_TipsContentText.text = contentStr;
		m_TipsRoot.SetActive( true );
		// A handler is replaced only when a non-null one is passed, so a null argument keeps
		// whatever handler an earlier ShowTips bound to that button.
		if(cancelFunc != null)
			UGUIListener.Get( m_TipsCancelBtn ).onClickNoSound = cancelFunc;
		if(okFunc != null)
			UGUIListener.Get( m_TipsOKBtn ).onClickNoSound = okFunc;
	}

    /// <summary>
    /// 所有Bundle加载成功事件
    /// </summary>
	void AllNeedBundlesLoadingSuccessEvent()
	{
		DebugHandler.Log( "LoadPanel.AllNeedBundlesLoadingSuccessEvent" );
	}

    /// <summary>
    /// 单个Bundle加载成功事件
    /// </summary>
	void CurrentBundleLoadingSuccessEvent()
	{

	}

    /// <summary>
    /// 协程开始加载，根据枚举值来控制当前内容
    /// </summary>
    /// <returns></returns>
	IEnumerator BeginLoad()
	{
		IsSkipCheckBundle = false;
		// Each pass either starts the current state's work once or yields a frame while that work
		// is in progress, so the loop picks up state changes made by callbacks. It ends only when
		// some state sets End.
		while(m_CurLoadState != LoadState.End)
		{
			switch(m_CurLoadState)
			{
				case LoadState.CheckGameVersion:
					{
						if(!m_IsLoading)
						{
							// The lock is taken before yielding, and nothing here advances the
							// state after the check returns. The loop stays in this state until
							// other code changes m_CurLoadState and clears m_IsLoading.
							m_IsLoading = true;
							GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.GetVersionInfo_Begin);
							//界面请求设为true
							yield return StartCoroutine(NFLMain.ins.CheckGameVersion(true,false,false,-1));
							GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.GetVersionInfo_End);
						}
						else
						{
							yield return null;
						}
					}
					break;
				case LoadState.GetNoticeContent:
					{
						if(!m_IsLoading)
						{
							m_IsLoading = true;
							GameAnalysticsHandler._ins.SetEvent( GameAnalysticsHandler.EventEnum.GetNotice_Begin );
							yield return StartCoroutine( GetNoticeContent() );
							GameAnalysticsHandler._ins.SetEvent( GameAnalysticsHandler.EventEnum.GetNotice_End );
						}
						else
						{
							yield return null;
						}
					}
					break;
				case LoadState.LoadBundles:
					{
						if(!m_IsLoading)
						{
							m_IsLoading = true;
							// Setting End before starting makes this the last pass: the loop exits
							// as soon as the BeginRun coroutine completes.
							m_CurLoadState = LoadState.End;
							GameAnalysticsHandler._ins.SetEvent( GameAnalysticsHandler.EventEnum.BeginCheckBundle );

							yield return StartCoroutine( Wars_Values.ab_handler.BeginRun() );
						}
						else
						{
							yield return null;
						}
					}
					break;
			}  
		}
	}

	bool m_IsDownLoadWebBuildInfo = false;

    /// <summary>
    /// 显示更换CDN
    /// </summary>
    /// <param name="isDownLoadWebBuildInfo"></param>
	public void ShowChangeCDN(bool isDownLoadWebBuildInfo)
	{
		// Remembered so that OnClickChangeCDNTryAgain knows which download step to resume.
		m_IsDownLoadWebBuildInfo = isDownLoadWebBuildInfo;
		m_ChangeCdnObj.SetActive( true );
		// Highlights whichever of the two configured URLs is in use. Any other URL is treated as
		// the first one, and NowUsingCdnUrl is reset to it.
		if(GameSetting.ins.NowUsingCdnUrl.Equals( GameSetting.ins.BundleResourceWebUrl ))
		{
			m_Cdn1Image.sprite = m_NotShowBright.sprite;
			m_Cdn1Text.color = m_CdnTextSelectColor;
			m_Cdn2Image.sprite = m_NotShowGray.sprite;
			m_Cdn2Text.color = m_CdnTextNormalColor;
		}
		else if(GameSetting.ins.NowUsingCdnUrl.Equals( GameSetting.ins.BundleResourceWebUrl2 ))
		{
			m_Cdn1Image.sprite = m_NotShowGray.sprite;
			m_Cdn1Text.color = m_CdnTextNormalColor;
			m_Cdn2Image.sprite = m_NotShowBright.sprite;
			m_Cdn2Text.color = m_CdnTextSelectColor;
		}
		else
		{
			m_Cdn1Image.sprite = m_NotShowBright.sprite;
			m_Cdn1Text.color = m_CdnTextSelectColor;
			m_Cdn2Image.sprite = m_NotShowGray.sprite;
			m_Cdn2Text.color = m_CdnTextNormalColor;
			GameSetting.ins.NowUsingCdnUrl = GameSetting.ins.BundleResourceWebUrl;
			ins.ShowCurrentCDNName(true);
		}
	}

    /// <summary>
    /// 点击CDN1回调
    /// </summary>
    /// <param name="obj"></param>
	void OnClickCDN1(GameObject obj)
	{
		// Choosing a CDN only changes the URL, the label and the highlight; nothing is retried
		// until Try Again is clicked.
		GameSetting.ins.NowUsingCdnUrl = GameSetting.ins.BundleResourceWebUrl;
		ins.ShowCurrentCDNName(true);
		m_Cdn1Image.sprite = m_NotShowBright.sprite;
		m_Cdn1Text.color = m_CdnTextSelectColor;
		m_Cdn2Image.sprite = m_NotShowGray.sprite;
		m_Cdn2Text.color = m_CdnTextNormalColor;
	}

    /// <summary>
    /// 点击CDN2回调
    /// </summary>
    /// <param name="obj"></param>
	void OnClickCDN2(GameObject obj)
	{
		GameSetting.ins.NowUsingCdnUrl = GameSetting.ins.BundleResourceWebUrl2;
		ins.ShowCurrentCDNName(false);
		m_Cdn1Image.sprite = m_NotShowGray.sprite;
		m_Cdn1Text.color = m_CdnTextNormalColor;
		m_Cdn2Image.sprite = m_NotShowBright.sprite;
		m_Cdn2Text.color = m_CdnTextSelectColor;
	}

    /// <summary>
    /// 点击更换CDN取消回调
    /// </summary>
    /// <param name="obj"></param>
	void OnClickChangeCDNCancel(GameObject obj)
	{
		// Cancelling the CDN picker quits the game.
		NFLMain.ins.QuitGame();
	}

    /// <summary>
    /// 点击更换CDN确定回调
    /// </summary>
    /// <param name="obj"></param>
	void OnClickChangeCDNTryAgain(GameObject obj)
	{
		// 记录当前使用CDN
		PlayerPrefs.SetString("NFLUsingCDN", GameSetting.ins.NowUsingCdnUrl);
		// Saved right away, so the chosen CDN stays stored even if the retry fails or the app
		// quits.
		PlayerPrefs.Save();
		m_ChangeCdnObj.SetActive( false );
		//尝试更换CDN后登陆游戏
		if(m_IsDownLoadWebBuildInfo) // 下载buildInfo
			Wars_Values.ab_handler.OnContinueCopyWebBuildInfoToSBox( null );
		else
			Wars_Values.ab_handler.OnContinueDownLoad( null );
	}

    /// <summary>
    /// 显示当前使用的CDN名
    /// </summary>
    /// <param name="isGlobalCdn"></param>
	public void ShowCurrentCDNName(bool isGlobalCdn)
	{
		// The localized label is picked by the language's enum value cast to int, so the Cdn1Text
		// and Cdn2Text arrays must be ordered and sized to match that enum.
		string cdnStr = isGlobalCdn ? GameSetting.ins.Cdn1Text[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()] : GameSetting.ins.Cdn2Text[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
		m_CurrentCdnName.text = "(" + cdnStr + ")";
	}

    #region 连接web获取公告内容
    /// <summary>
    /// 连接获取公告文件，获取公告内容
    /// </summary>
    /// <returns></returns>
	IEnumerator GetNoticeContent()
	{
		string noticeStr = "_" + Singleton<CommonFunc>.Instance.GetUsedLanguage();
		// The URL is built as CDN root + channel + "/" + version + "/" + announce version + "_" +
		// language + ".txt". For example, a root R, channel C, version V, announce version A and
		// language L give R + C/V/A_L.txt.
		string webNoticeFileUrl = GameSetting.ins.NowUsingCdnUrl + GameSetting.ins.ChannelName + "/" + GameSetting.ins.version + "/" + NewestAnnounceVer + noticeStr + ".txt";
		using(WWW w = new WWW(webNoticeFileUrl))
		{
			DebugHandler.Log( "webNoticeFileUrl: " + webNoticeFileUrl );
			// Real time is used so that the timeout is not affected by Time.timeScale.
			float beginTime = Time.realtimeSinceStartup;
			bool isConnectOutOfTime = false;
			while(!w.isDone && !isConnectOutOfTime)
			{
				UpdateItemProgress( LoadItem.GetNotice, w.progress );
				float passedTime = Time.realtimeSinceStartup - beginTime;
				// On timeout the notice is treated as empty, the item is marked finished at 100%,
				// and loading moves on to bundles, so a slow notice server can't hold up startup.
				if(passedTime > GameSetting.ins.ConnectWebMaxTime)
				{
					//超时
					UpdateItemProgress( LoadItem.GetNotice, 1f, true );
					DebugHandler.Log( "加载项二已完成" );
					Wars_Values.content = string.Empty;
					Wars_Values.isFirsted = true;
					m_CurLoadState = LoadState.LoadBundles;
					m_IsLoading = false;
					isConnectOutOfTime = true;
					w.Dispose();
					yield break;
				}
				yield return null;
			}
			if(w.isDone)
			{
				// A failed request is handled like a timeout: empty notice, item finished, next
				// state LoadBundles.
				if(w.error != null)
				{
					UpdateItemProgress( LoadItem.GetNotice, 1f, true );
					DebugHandler.Log( "加载项二已完成" );
					Wars_Values.content = string.Empty;
					Wars_Values.isFirsted = true;
					m_CurLoadState = LoadState.LoadBundles;
					m_IsLoading = false;
				}
				else
				{
					UpdateItemProgress( LoadItem.GetNotice, w.progress, true );
					DebugHandler.Log( "加载项二已完成" );
					// On success the downloaded text is stored in Wars_Values.content.
					Wars_Values.content = w.text;
					Wars_Values.isFirsted = true;
					m_CurLoadState = LoadState.LoadBundles;
					m_IsLoading = false;
				}
			}
		}
	}

    /// <summary>
    /// 试图重新连接获取游戏内公告
    /// </summary>
	public void GotoGetNoticeContent()
	{
		// This only has an effect while BeginLoad is still looping, that is, before any state has
		// set End.
		m_CurLoadState = LoadState.GetNoticeContent;
		m_IsLoading = false;
	}
    #endregion

    #region 加载项权重及进度处理
    /// <summary>
    /// 加载项的权重和进度
    /// </summary>
    public class LoadItemInfo
	{
		public LoadItem itemType;
		public float weight;
		public bool isLoaded;
		/// <summary>
		/// Expected to lie between 0 and 1; weight scales it into TotalProgress.
		/// </summary>
		public float progress;
		public LoadItemInfo( LoadItem itemType, float weight )
		{
			this.itemType = itemType;
			this.weight = weight;
		}
	}
	///<summary>
	///需要不同的加载项目，例如更新的tips和对应的进度条
	///</summary>
	private List<LoadItemInfo> m_LoadItemInfoList = new List<LoadItemInfo>();
	/// <summary>
	/// The most the slider may change per second in Update. At 1, the bar needs at least one second
	/// to go from empty to full.
	/// </summary>
	float m_MoveSpeed = 1f;
	/// <summary>
	/// 总体加载进度
	/// </summary>
	float m_TotalProgress;

    /// <summary>
    /// 初始化各加载项权重
    /// </summary>
	void InitItemWeights()
	{
		m_LoadItemInfoList.Clear();
		// The weights are version 0.1, notice 0.1, web build info 0.1, bundles 0.6 and important
		// assets 0.1. They sum to 1, so TotalProgress peaks at 1.
		LoadItemInfo checkVersionItemInfo = new LoadItemInfo( LoadItem.CheckNewVersion, 0.1f );
		LoadItemInfo getNoticeItemInfo = new LoadItemInfo( LoadItem.GetNotice, 0.1f );
		LoadItemInfo getWebBuildInfo = new LoadItemInfo( LoadItem.WebBuildInfo, 0.1f );
		LoadItemInfo loadABItemInfo = new LoadItemInfo( LoadItem.Bundle, 0.6f );
		LoadItemInfo importantAssetItemInfo = new LoadItemInfo( LoadItem.ImportantAssets, 0.1f );
		m_LoadItemInfoList.Add( checkVersionItemInfo );
		m_LoadItemInfoList.Add( getNoticeItemInfo );
		m_LoadItemInfoList.Add( getWebBuildInfo );
		m_LoadItemInfoList.Add( loadABItemInfo );
		m_LoadItemInfoList.Add( importantAssetItemInfo );
		float allWeight = 0f;
		for(int i = 0; i < m_LoadItemInfoList.Count; i++)
		{
			allWeight += m_LoadItemInfoList[i].weight;
		}
		// Approximately allows for float rounding in the sum. A mismatch only logs an error and
		// does not stop loading.
		if(!Mathf.Approximately( allWeight, 1f ))
			Debug.LogError( "错误:各加载项的权重之和不为1" );
	}

    /// <summary>
    /// 根据加载项更新进度
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="itemProgress"></param>
    /// <param name="isFinished"></param>
	public void UpdateItemProgress( LoadItem itemType, float itemProgress, bool isFinished = false )
	{
		// Only the first entry with a matching type is updated; a type that isn't in the list is
		// silently ignored.
		for(int i = 0; i < m_LoadItemInfoList.Count; i++)
		{
			if(m_LoadItemInfoList[i].itemType == itemType)
			{
				m_LoadItemInfoList[i].progress = itemProgress;
				// isLoaded is only ever set to true here, so a later call can't mark a finished
				// item as unfinished.
				if(isFinished)
					m_LoadItemInfoList[i].isLoaded = isFinished;
				break;
			}
		}
	}
	/// <summary>
	/// 所有加载项的总体进度
	/// </summary>
	float TotalProgress
	{
		get
		{
			// Recomputed on every read as the sum of weight × progress. For example, version and
			// notice done (1 each) with bundles at 0.5 give 0.1 + 0.1 + 0.6 × 0.5 = 0.5.
			m_TotalProgress = 0f;
			for(int i = 0; i < m_LoadItemInfoList.Count; i++)
			{
				m_TotalProgress += m_LoadItemInfoList[i].weight * m_LoadItemInfoList[i].progress;
			}
			return m_TotalProgress;
		}
	}

    /// <summary>
    /// 检查是否所有的加载项都已完成
    /// </summary>
    /// <returns></returns>
	bool IsLoadedAllItems()
	{
		// An empty list counts as all loaded.
		bool isLoaded = true;
		for(int i = 0; i < m_LoadItemInfoList.Count; i++)
		{
			if(!m_LoadItemInfoList[i].isLoaded)
			{
				isLoaded = false;
				break;
			}
		}
		return isLoaded;
	}
    #endregion

	#region Bundle加载进度处理
    /// <summary>
    /// 设置Bundle加载对象显示状态
    /// </summary>
    /// <param name="isActive"></param>
	public void SetBundleLoadActive( bool isActive )
	{
		// Swaps between the bundle-download view and the total-progress view. Update only animates
		// the total bar while the bundle view is hidden.
		if(isActive)
		{
			if(!m_BundleLoadObj.activeSelf)
				m_BundleLoadObj.SetActive( true );
			if(m_TotalLoadObj.activeSelf)
				m_TotalLoadObj.SetActive( false );
		}
		else
		{
			if(m_BundleLoadObj.activeSelf)
				m_BundleLoadObj.SetActive( false );
			if(!m_TotalLoadObj.activeSelf)
				m_TotalLoadObj.SetActive( true );
		}
	}

    /// <summary>
    /// 更新Bundle加载进度
    /// </summary>
    /// <param name="progress">进度值</param>
    /// <param name="progressStr">进度文本"3/8"</param>
    /// <param name="loadedSizeStr">已下载大小文本"30kb"</param>
	public void UpdateBundleLoadProgress( float progress, string progressStr, string loadedSizeStr )
	{
		m_BundleLoadProgressText.text = progressStr;
		m_BundleLoadLoadedSizeText.text = loadedSizeStr;
		// Maps progress linearly onto the track: 0 gives -450.7, 1 gives 441.4, and 0.5 gives
		// -450.7 + 892.1 × 0.5 = -4.65.
		float x = m_ParticleLeftPosX + (m_ParticleRightPosX - m_ParticleLeftPosX) * progress;
		m_ParticleTrans.anchoredPosition = new Vector2( x, m_ParticleTrans.anchoredPosition.y );
		// Sets the shared slider directly, bypassing Update's smoothing.
		m_Slider.value = progress;
	}

    /// <summary>
    /// 加载成功，设置进度条值为90%
    /// </summary>
	public void SetSliderProgressGoto90Percent()
	{
		m_Slider.value = 0.9f;
	}
	#endregion

    /// <summary>
    /// 开始加载，设置各提示文本，启动加载协程
    /// </summary>
	void Start()
	{
		AddDelegate();
		// Every localized text array is indexed by the language's enum value, so each array has to
		// cover every value of that enum.
		m_LoadingText.text = GameSetting.ins.LoadingTipsText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];

		m_BundleLoadUpdateSizeText.text = GameSetting.ins.UpdateSizeText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
		m_BundleLoadUpdatingText.text = GameSetting.ins.UpdatingText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
		// CDN选择界面
		m_CdnChangeTips.text = GameSetting.ins.CdnChangeTips[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
		m_Cdn1Text.text = GameSetting.ins.Cdn1Text[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
		m_Cdn2Text.text = GameSetting.ins.Cdn2Text[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
		m_CdnCancelText.text = GameSetting.ins.CancelText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
		m_CdnTryAgainText.text = GameSetting.ins.TryAgainText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];

		// By the time Start runs, Awake has already filled m_LoadItemInfoList, which
		// UpdateItemProgress searches.
		StartCoroutine( BeginLoad() );
	}

    /// <summary>
    /// 设置单例，初始化各加载项权重
    /// </summary>
	void Awake()
	{
		ins = this;
		InitItemWeights();
	}

    /// <summary>
    /// 删除代理绑定
    /// </summary>
	void OnDestroy()
	{
		NFLMain.ins.IsUpdateResVersionFromLogin = false;
		RemoveDelegate();
		ins = null;
	}

    /// <summary>
    /// 添加回调
    /// </summary>
	void AddDelegate()
	{
		// Bundle events are subscribed only when the handler exists, and RemoveDelegate repeats
		// that check before unsubscribing.
		if(Wars_Values.ab_handler != null)
		{
			Wars_Values.ab_handler.allNeedBundlesLoadingSuccessEvent += AllNeedBundlesLoadingSuccessEvent;
			Wars_Values.ab_handler.currentBundleLoadingSuccessEvent += CurrentBundleLoadingSuccessEvent;
		}
		// Click handlers are assigned rather than added, so each one replaces any earlier handler
		// on that button; RemoveDelegate sets them back to null.
		UGUIListener.Get( m_Cdn1Image.gameObject ).onClickNoSound = OnClickCDN1;
		UGUIListener.Get( m_Cdn2Image.gameObject ).onClickNoSound = OnClickCDN2;
		UGUIListener.Get( m_CdnCancel ).onClickNoSound = OnClickChangeCDNCancel;
		UGUIListener.Get( m_CdnTryAgain ).onClickNoSound = OnClickChangeCDNTryAgain;
	}

    /// <summary>
    /// 移除回调
    /// </summary>
	void RemoveDelegate()
	{
		if(Wars_Values.ab_handler != null)
		{
			Wars_Values.ab_handler.allNeedBundlesLoadingSuccessEvent -= AllNeedBundlesLoadingSuccessEvent;
			Wars_Values.ab_handler.currentBundleLoadingSuccessEvent -= CurrentBundleLoadingSuccessEvent;
		}
		UGUIListener.Get( m_Cdn1Image.gameObject ).onClickNoSound = null;
		UGUIListener.Get( m_Cdn2Image.gameObject ).onClickNoSound = null;
		UGUIListener.Get( m_CdnCancel ).onClickNoSound = null;
		UGUIListener.Get( m_CdnTryAgain ).onClickNoSound = null;
	}

    /// <summary>
    /// 加载进度处理，更新进度条和文本
    /// </summary>
	void Update()
	{
		// Skipped while the bundle view is shown, because UpdateBundleLoadProgress drives the
		// slider during that time.
		if(!m_BundleLoadObj.activeSelf)
		{
			// Moves toward TotalProgress by at most deltaTime × m_MoveSpeed per frame without
			// overshooting. At 60 fps with speed 1, that is about 0.0167 per frame.
			float value = Mathf.MoveTowards( m_Slider.value, TotalProgress, Time.deltaTime * m_MoveSpeed );
			float x = m_ParticleLeftPosX + (m_ParticleRightPosX - m_ParticleLeftPosX) * value;
			m_ParticleTrans.anchoredPosition = new Vector2( x, m_ParticleTrans.anchoredPosition.y );

			m_Slider.value = value;
			// Two decimals, so for example 0.5 becomes "50.00%".
			m_ProgressPercent.text = (value * 100).ToString( "F2" ) + "%";

			//完成加载并且进度值大于99%的时候转换场景
			if(!m_IsChangedScene && IsLoadedAllItems() && value > 0.99f)
			{
				// The flag is set before GoTo so that later frames don't ask for the scene change
				// again. The 0.99 threshold waits until the eased bar has nearly caught up with a
				// total close to 1.
				m_IsChangedScene = true; 
				ChangeScenePanel.GoTo( TargetScene );
			}
		}
	}

    /// <summary>
    /// CDN选择界面根节点
    /// </summary>
	public GameObject m_ChangeCdnObj;
    /// <summary>
    /// 显示当前使用的CDN名
    /// </summary>
	public Text m_CurrentCdnName;
    /// <summary>
    /// CDN1文本
    /// </summary>
	public Text m_Cdn1Text;
    /// <summary>
    /// CDN2文本
    /// </summary>
	public Text m_Cdn2Text;
    /// <summary>
    /// CDN选择提示
    /// </summary>
	public Text m_CdnChangeTips;
    /// <summary>
    /// CDN选择取消按钮文本
    /// </summary>
	public Text m_CdnCancelText;
    /// <summary>
    /// CDN选择确定按钮文本
    /// </summary>
	public Text m_CdnTryAgainText;
    /// <summary>
    /// CDN1选择图
    /// </summary>
	public Image m_Cdn1Image;
    /// <summary>
    /// CDN2选择图
    /// </summary>
	public Image m_Cdn2Image;
    /// <summary>
    /// CDN选择取消按钮
    /// </summary>
	public GameObject m_CdnCancel;
    /// <summary>
    /// CDN选择确定按钮
    /// </summary>
	public GameObject m_CdnTryAgain;
    /// <summary>
    /// 灰色sprite
    /// </summary>
	public Image m_NotShowGray;
    /// <summary>
    /// 高亮sprite
    /// </summary>
	public Image m_NotShowBright;
	/// <summary>
	/// Colour for the CDN label that is not selected; the selected label is white.
	/// </summary>
	Color m_CdnTextNormalColor = new Color( 0.655f, 0.6863f, 0.702f );
	Color m_CdnTextSelectColor = new Color( 1f, 1f, 1f );
}
