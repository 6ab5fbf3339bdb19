/*
 * Bootstraps a persistent game object. On Awake it stores itself in the static ins field, survives
 * scene loads, initialises the server-event and data managers, and applies saved or default player
 * settings from PlayerPrefs. Each frame it watches the Escape key to offer an exit dialog outside
 * the Logo and TitleWars scenes. It also runs the client version check: CheckGameVersion posts a
 * form to the login web server with a timeout and hands the reply to CheckNewVersionAPKResult.
 * That method parses the JSON, stores CDN URLs in GameSetting, and then either continues loading,
 * reloads for a resource mismatch or opens the tips panel for an upgrade. The m_IsFromLoad,
 * m_IsFromLoginError, m_IsMustUpdate and m_ErrorCode fields remember the last check's arguments so
 * the retry button can run it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Fabric;
using System.Collections.Generic;
using System.IO;
using NorneDor;
using LitJson;

/// <summary>
/// 游戏入口点
/// </summary>
public class NFLMain : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, and other code (including CheckNewVersionAPKResult) reaches the instance
    /// through this field; a second NFLMain would overwrite it with itself.
    /// </summary>
    public static NFLMain ins = null;
    void Awake()
    {
        ins = this;
        // Keeps this object alive across scene changes, so the force-back callback registered in
        // InitSetting stays valid until OnDestroy removes it.
        DontDestroyOnLoad(gameObject);
        Init();
    }
    /// <summary>
    /// 初始化游戏配置(通常一进入游戏就要设定好的全局性参数)
    /// </summary>
    private void Init()
    {
        // The server-event manager is set up before the data manager; OnDestroy destroys the
        // server-event manager again.
        Singleton<ServerEventMgr>.Instance.Init();
        Singleton<NFLDataMgr>.Instance.Init();

        InitSetting();
    }

    /// <summary>
    /// 读取游戏设置
    /// 1.画质
    /// 2.音乐
    /// 3.音效
    /// 4.海浪纹理特效
    /// </summary>
    private void InitSetting()
    {
        // Every setting below follows one pattern: use the saved value if the key exists,
        // otherwise write the default and save it so later reads find the key.
        int qualityLevel = 3;//默认画质为3
        if (PlayerPrefs.HasKey("NFLQuality"))
        {
            qualityLevel = PlayerPrefs.GetInt("NFLQuality");
        }
        else
        {
            PlayerPrefs.SetInt("NFLQuality", qualityLevel);
            PlayerPrefs.Save();
        }
        // The second argument false applies the level without immediately applying expensive
        // changes such as anti-aliasing.
        QualitySettings.SetQualityLevel(qualityLevel, false);

        int musicSwitch = 1;
        if (PlayerPrefs.HasKey("NFLMusic"))
        {
            musicSwitch = PlayerPrefs.GetInt("NFLMusic");
        }
        else
        {
            PlayerPrefs.SetInt("NFLMusic", musicSwitch);
            PlayerPrefs.Save();
        }
        //播放海浪背景声会在此事件检查
        if (EventClass.OnMusicSwitchChange != null)
        {
            EventClass.OnMusicSwitchChange(musicSwitch);
        }


        int audioSwitch = 1;
        if (PlayerPrefs.HasKey("NFLAudio"))
        {
            audioSwitch = PlayerPrefs.GetInt("NFLAudio");
        }
        else
        {
            PlayerPrefs.SetInt("NFLAudio", audioSwitch);
            PlayerPrefs.Save();
        }
        if (EventClass.OnAudioSwitchChange != null)
        {
            EventClass.OnAudioSwitchChange(audioSwitch);
        }

        // Unlike music and sound, which default to 1, the ocean effect level defaults to 0.
        int oceanSwitch = 0;
        if (PlayerPrefs.HasKey("NFLWaterFX"))
        {
            oceanSwitch = PlayerPrefs.GetInt("NFLWaterFX");
        }
        else
        {
            PlayerPrefs.SetInt("NFLWaterFX", oceanSwitch);
            PlayerPrefs.Save();
        }
        OceanControlSystem.SetOceacnQuality(oceanSwitch);

        //设置战斗操控方式
        if (!PlayerPrefs.HasKey("NFLShipOperateType"))
        {
            int opType = (int)(Wars_Values.defaultShipOperateType);
            PlayerPrefs.SetInt("NFLShipOperateType", opType);
            PlayerPrefs.Save();
        }
        //设置视野灵敏度设置
        if (!PlayerPrefs.HasKey("NFLSensitivity"))
        {
            // GameSetting.ins must already exist when this Awake runs, or this line throws.
            PlayerPrefs.SetFloat("NFLSensitivity", GameSetting.ins.m_DefaultSensitivity);
            PlayerPrefs.Save();
        }

        //网络
        NetManager.AddForceBackToTitleCallback(_forceBackToTitleCallback);
    }

    private void _forceBackToTitleCallback()
    {
        ChangeScenePanel.GoTo("TitleWars");
    }

    /// <summary>
    /// Undoes the server-event manager set-up and the force-back registration from InitSetting.
    /// </summary>
    void OnDestroy()
    {
        Singleton<ServerEventMgr>.Instance.Destroy();
        NetManager.RemoveForceBackToTitleCallback(_forceBackToTitleCallback);
    }
	// Update is called once per frame
	void Update () 
	{
        // Escape handling is the only work done every frame.
        DealExitGame();
    }

    public Transform m_CubeTrans;

    /// <summary>
    /// Casts a ray from the mouse through the main camera for up to 10000 units against only the
    /// ShipHitBox layer (mask 1 &lt;&lt; layer), then logs what it hit.
    /// </summary>
    void TestClickShip()
    {
        Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit _hit;
        //只检测ShipHitBox层
        int layer = LayerMask.NameToLayer("ShipHitBox");
        if (Physics.Raycast(_ray, out _hit, 10000, 1 << layer))
        {
            Debug.LogError(_hit.collider.name);

            //碰撞体的Layer为何
            Debug.LogError(_hit.collider.gameObject.layer);

            // The ship component is looked up on the collider's root transform, so hit boxes can
            // sit on child objects; if the root has none, nothing more is logged.
            Wars_ShipLocalValue _value =  _hit.collider.transform.root.GetComponent<Wars_ShipLocalValue>();
            if (_value == null)
            {
                return;
            }
            Debug.LogError(_value.name);
            Debug.LogError(_value.sunk);//是否已经沉了(隐了)
            Debug.LogError(_value.playerTeam);//战斗本地战队(友军敌军)

        }
    }

    /// <summary>
    /// 显示飞机界面
    /// </summary>
    void ShowAircraftPanel()
    {
        // Uses the ship in the currently selected dock slot; the panel opens only when that ship
        // class has at least one plane entry.
        int ShipClass = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;
        if (Wars_Values.ShipInfo(ShipClass).planeData == null || Wars_Values.ShipInfo(ShipClass).planeData.Length == 0)
        {
            return;
        }

        UIManager.ins.SetUIVisible<AircraftPanel>("AircraftPanel", true);
    }

    void Test2()
    {
        GameObject targetObj =  Singleton<CommonFunc>.Instance.GetClickedObj();
        string name =(targetObj==null) ? "无": targetObj.name;
        Debug.LogError(name);
    }

    Camera m_MainCam;
    /// <summary>
    /// Projects the mouse position onto the horizontal plane y = waveHeight and moves a marker cube
    /// to that point.
    /// </summary>
    void Test()
    {
        if (m_MainCam == null)
        {
            m_MainCam = Camera.main;
        }
        // The two points are where the mouse ray crosses the near and far clip planes, in world
        // space.
        Vector3 screen1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_MainCam.nearClipPlane);
        Vector3 screen2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_MainCam.farClipPlane);
        Vector3 vec1 = m_MainCam.ScreenToWorldPoint(screen1);
        Vector3 vec2 = m_MainCam.ScreenToWorldPoint(screen2);
        float waveHeight = OceanControlSystem.waveHeight;
        // If both points are almost the same height, the ray is nearly parallel to the water plane
        // and the division below would blow up, so nothing is done.
        if (Mathf.Abs(vec1.y - vec2.y) < 0.001f)
        {
            return;
        }
        // Interpolates along the near-far segment to where y equals waveHeight: x = (x1(h - y2) -
        // x2(h - y1)) / (y1 - y2). Example: (0,10,0) to (10,0,0) with h = 5 gives (0·5 - 10·(5 -
        // 10)) / 10 = 5.
        float x = (vec1.x * (waveHeight - vec2.y) - vec2.x * (waveHeight - vec1.y)) / (vec1.y - vec2.y);
        float z = (vec1.z * (waveHeight - vec2.y) - vec2.z * (waveHeight - vec1.y)) / (vec1.y - vec2.y);

        // Hits outside the square from -400 to 400 on x and z are rejected with an error message.
        if (x < -400 || x > 400 || z < -400 || z > 400)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg("点击位置无效,点出场景外了2");
            return;
        }

        // 计算射线与Plane(x-z) 的交点
        Vector3 vec3 = new Vector3(x, waveHeight, z);

        // When the ray meets the plane only if extended backwards (for example, clicking above the
        // horizon), the point lies behind the camera and its screen z is negative.
        Vector3 vec4 = m_MainCam.WorldToScreenPoint(vec3);
        if (vec4.z < 0.00001)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg("点击位置无效,点到天空盒上了3");
            Debug.LogError(vec4);
            return;
        }

        // The marker cube is created on first use at twice unit scale and reused afterwards.
        if (m_CubeTrans == null)
        {
            m_CubeTrans = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
            m_CubeTrans.localScale = 2 * Vector3.one;
            m_CubeTrans.eulerAngles = Vector3.zero;
            m_CubeTrans.gameObject.name = "CubeTarget";
        }
        m_CubeTrans.position = vec3;


    }

    /// <summary>
    /// On a right mouse click, runs every first name, second name and random ship name from the
    /// config tables through the bad-word filter. Each rejected entry is written, with the filter's
    /// output, to Name.txt under StreamingAssets and to the error log.
    /// </summary>
    void CheckSensitiveWords()
    {
        if (Input.GetMouseButtonDown(1))
        {
            //生成TextAsset
            FileStream fs = new FileStream(Application.streamingAssetsPath + "/Name.txt", FileMode.OpenOrCreate);
            StreamWriter sw = new StreamWriter(fs);
            Dictionary<int, NorneDor.FirstNameCfg> FirstNameDic = Singleton<CfgMgr>.Instance.GetUniqueDic<NorneDor.FirstNameCfg>(CfgType.FirstName);
            Dictionary<int, NorneDor.SecondNameCfg> SecondNameDic = Singleton<CfgMgr>.Instance.GetUniqueDic<NorneDor.SecondNameCfg>(CfgType.SecondName);
            Dictionary<int, NorneDor.RandomShipNameCfg> RandomShipNameDic = Singleton<CfgMgr>.Instance.GetUniqueDic<NorneDor.RandomShipNameCfg>(CfgType.RandomShipName);

            foreach (KeyValuePair<int, FirstNameCfg> kv in FirstNameDic)
            {
                string newStr = string.Empty;
                // An entry is reported only when the filter returns false; newStr carries the
                // filter's output string.
                if (!GamePlayUtility.BadWorldsFilter(kv.Value.FirstName, out newStr))
                {
                    string deal = "FirstNameCfg " + kv.Value.FirstName + ":" + newStr;
                    DebugHandler.LogError(deal);
                    sw.WriteLine(deal);
                }
            }
            foreach (KeyValuePair<int, SecondNameCfg> kv in SecondNameDic)
            {
                string newStr = string.Empty;
                if (!GamePlayUtility.BadWorldsFilter(kv.Value.SecondName, out newStr))
                {
                    string deal = "SecondNameCfg " + kv.Value.SecondName + ":" + newStr;
                    DebugHandler.LogError(deal);
                    sw.WriteLine(deal);
                }
            }
            foreach (KeyValuePair<int, RandomShipNameCfg> kv in RandomShipNameDic)
            {
                string newStr = string.Empty;
                if (!GamePlayUtility.BadWorldsFilter(kv.Value.Name, out newStr))
                {
                    string deal = "RandomShipNameCfg " + kv.Value.Name + ":" + newStr;
                    DebugHandler.LogError(deal);
                    sw.WriteLine(deal);
                }
            }


            // Closing the StreamWriter also closes the FileStream it wraps.
            sw.Close();
            sw.Dispose();
            sw = null;
            fs = null;
            DebugHandler.LogError("已完成敏感字的检查");
        }
    }

    void DealExitGame()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            string activeSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            if (!activeSceneName.Equals("Logo") &&
                !activeSceneName.Equals("TitleWars"))
            {
                // Escape opens the exit panel in every scene except Logo and TitleWars.
                MessageBox.ins.ShowExitPanel();
            }
        }
    }

    public void QuitGame()
    {
        // Reports a normal quit to analytics first; Application.Quit itself does nothing in the
        // editor.
        GameAnalysticsHandler._ins.QuitGameNormal();
        Application.Quit();
    }

    /// <summary>
    /// 是否要更新资源版本，是登录返回的资源版本不一致时用到，平时一般为false
    /// </summary>
    public bool IsUpdateResVersionFromLogin = false;

    /// <summary>
    /// 登录出错处理
    /// </summary>
    /// <param name="errorCode"></param>
    public void _receiveLoginGameError(int errorCode)
    {
        // Only these four codes are handled, and any other code is ignored. Two go straight to a
        // version check, with -101023 marking the update as mandatory. The other two first show
        // their configured error text and run a non-mandatory check when the player confirms.
        switch (errorCode)
        {
            case -101018:
                {
                    GetVersionInfoFromLoginError(isMustUpdate: false, errorCode: errorCode);
                }
                break;
            case -101023:
                {
                    GetVersionInfoFromLoginError(isMustUpdate: true, errorCode: errorCode);
                }
                break;
            case -101021:
                {
                    LoginGameErrorResVersionError(errorCode);
                }
                break;
            case -101024:
                {
                    LoginGameErrorResVersionError(errorCode);
                }
                break;
        }
    }
    /// <summary>
    /// Holds the error code between showing the message box and its confirm callback;
    /// LoginWebErrorResVersionError resets it to -1, so that later check carries no code.
    /// </summary>
    int m_LoginErrorCode = -1;
    void LoginGameErrorResVersionError(int errorCode)
    {
        m_LoginErrorCode = errorCode;
        // The message text comes from the CommonErrCode config table, keyed by the error code
        // itself.
        string str = Singleton<CfgMgr>.Instance.GetFromUniqueDic<CommonErrCodeCfg>(CfgType.CommonErrCode, errorCode).Value;
        MessageBox.Show(new MessageBoxInfo
        {
            contentStr = str,
            okDelegate = LoginErrorResVersionErrorConfirm
        });
    }

    public void LoginWebErrorResVersionError()
    {
        m_LoginErrorCode = -1;
        // Same flow as LoginGameErrorResVersionError, but for a web-login error, with the text
        // taken from the shared strings table.
        MessageBox.Show(new MessageBoxInfo
        {
            contentStr = Wars_Values.stringsDic[85],
            okDelegate = LoginErrorResVersionErrorConfirm,
        });
    }

    /// <summary>
    /// Confirm handler: starts a non-mandatory version check with the remembered code and returns
    /// true to the message box.
    /// </summary>
    bool LoginErrorResVersionErrorConfirm()
    {
        GetVersionInfoFromLoginError(false, m_LoginErrorCode);
        return true;
    }

    void GetVersionInfoFromLoginError(bool isMustUpdate = false, int errorCode = -1)
    {
        // Runs as a coroutine on this persistent object, so the check is not cut off by a scene
        // change.
        StartCoroutine(CheckGameVersion(isFromLoad: false, isFromLoginError: true, isMustUpdate: isMustUpdate, errorCode: errorCode));
    }

    /// <summary>
    /// 检查游戏版本(是否需要升级)
    /// </summary>
    /// <param name="isFromLoad">是否是在加载界面检查</param>
    /// <returns></returns>
    public IEnumerator CheckGameVersion(bool isFromLoad, bool isFromLoginError = false, bool isMustUpdate = false, int errorCode = -1)
    {
        // The arguments are copied into fields so the retry and cancel handlers can reuse them
        // after this coroutine has ended.
        m_IsFromLoad = isFromLoad;
        m_IsFromLoginError = isFromLoginError;
        m_IsMustUpdate = isMustUpdate;
        m_ErrorCode = errorCode;
        WWWForm linkForm = new WWWForm();
        linkForm.AddField("gameId", 31065);
        linkForm.AddField("channel", GameSetting.ins.ChannelName);
        linkForm.AddField("gameVersion", GameSetting.ins.version);
        string linkUrl = GameSetting.ins.LoginWebUrl + "/verControl/getVersionInfo";
        // The using block disposes the request on every normal exit, including each yield break.
        using (WWW linkWWW = new WWW(linkUrl, linkForm))
        {
            // Timing uses realtimeSinceStartup, so the timeout is not affected by Time.timeScale.
            float beginTime = Time.realtimeSinceStartup;
            bool isConnectOutOfTime = false;
            // Polls once per frame, and progress goes to the load panel only when the check runs
            // from the loading screen.
            while (!linkWWW.isDone && !isConnectOutOfTime)
            {
                if (isFromLoad)
                {
                    LoadPanel.ins.UpdateItemProgress(LoadItem.CheckNewVersion, linkWWW.progress, false);
                }
                float passedTime = Time.realtimeSinceStartup - beginTime;
                // After ConnectWebMaxTime seconds the request is abandoned and the same quit/retry
                // panel as for a network error is shown.
                if (passedTime > GameSetting.ins.ConnectWebMaxTime)
                {
                    isConnectOutOfTime = true; // 联接超时
                    linkWWW.Dispose();
                    //游戏联网超时
                    string returnStr = GameSetting.ins.CancelText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    string tryStr = GameSetting.ins.TryAgainText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    string gameTipsStr = GameSetting.ins.DisConnectTipsText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    ShowTips(returnStr, tryStr, gameTipsStr, OnQuitGame, OnContinueCheckGameVersion);
                    yield break;
                }
                yield return null;
            }
            if (linkWWW.isDone)
            {
                // A finished request with an error shows the quit/retry panel.
                if (linkWWW.error != null)
                {
                    Debug.LogError(linkWWW.error + ": " + linkUrl);
                    //游戏联网出错
                    string returnStr = GameSetting.ins.CancelText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    string tryStr = GameSetting.ins.TryAgainText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    string gameTipsStr = GameSetting.ins.DisConnectTipsText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    ShowTips(returnStr, tryStr, gameTipsStr, OnQuitGame, OnContinueCheckGameVersion);

                }
                else
                {
                    string loginWebInfo = linkWWW.text;
                    DebugHandler.Log("linkWWW.text" + linkWWW.text);
                    // A successful reply is handed on, and this coroutine waits until the parsing
                    // coroutine has finished.
                    yield return StartCoroutine(CheckNewVersionAPKResult(loginWebInfo, isFromLoginError, isMustUpdate, errorCode));
                }
            }
        }
    }

    void OnQuitGame(GameObject obj)
    {
        QuitGame();
    }


    /// <summary>
    /// Cancel handler for a recommended upgrade: hides the panel and, on the loading screen, marks
    /// the version step done and moves on to fetching notices. Outside loading it only hides the
    /// panel.
    /// </summary>
    void OnCancelUpdateToNewVersion(GameObject obj)
    {
        SetTipsRootDisActive();
        if (m_IsFromLoad)
        {
            LoadPanel.ins.UpdateItemProgress(LoadItem.CheckNewVersion, 1.0f, true);
            DebugHandler.Log("加载项一:检查APK版本更新已完成,建议升级,但玩家手动选择不升级");
            LoadPanel.ins.GotoGetNoticeContent();
        }
    }

    /// <summary>
    /// Retry handler: hides the panel and starts a new check with the arguments stored by the
    /// previous call.
    /// </summary>
    void OnContinueCheckGameVersion(GameObject obj)
    {
        m_TipsRoot.SetActive(false);
        StopCoroutine(CheckGameVersion(m_IsFromLoad, m_IsFromLoginError, m_IsMustUpdate, m_ErrorCode));
        StartCoroutine(CheckGameVersion(m_IsFromLoad, m_IsFromLoginError, m_IsMustUpdate, m_ErrorCode));
    }



    bool m_IsFromLoad = false;
    bool m_IsFromLoginError = false;
    bool m_IsMustUpdate = false;
    int m_ErrorCode = -1;
    string m_NewUrl = string.Empty;
    /// <summary>
    /// Parses the version-server reply. A missing field, or a ret other than 0, logs an error and
    /// ends the coroutine without showing any panel.
    /// </summary>
    IEnumerator CheckNewVersionAPKResult(string resultInfo, bool isFromLoginError = false, bool isMustUpdate = false, int errorCode = -1)
    {
        JsonData jd = JsonMapper.ToObject(resultInfo);
        int ret = -20000;
        // GetJsonInt returns false when ret cannot be read, and the reply is then dropped.
        if (!GamePlayUtility.GetJsonInt(ref ret, jd, "ret"))
        {
            DebugHandler.LogError("NFLMain:检查APK版本更新已完成,ret解析出错");
            yield break;
        }
        else
        {
            if (ret == 0)//请求成功
            {
                // A mandatory update from a login error skips every version comparison: the panel
                // offers only quitting or opening m_NewUrl.
                if (isMustUpdate)
                {
                    if (!GamePlayUtility.GetJsonString(ref m_NewUrl, jd, "upgradeInfo", "newUrl"))
                    {
                        DebugHandler.LogError("LoginPanel:检查APK版本更新已完成,必须升级,newUrl解析出错");
                        yield break;
                    }
                    DebugHandler.Log("LoginPanel:检查APK版本更新已完成,版本需要升级");
                    string returnStr = GameSetting.ins.CancelText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    string okStr = GameSetting.ins.ConfirmText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    string gameTipsStr = GameSetting.ins.HasLoginNewVersionText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    ShowTips(returnStr, okStr, gameTipsStr, OnQuitGame, OnOpenNewApkUrl);
                    yield break;
                }
                string newResourceVer = string.Empty;
                string newestAnnounceVer = string.Empty;
                string ResUrl = string.Empty;
                if (!GamePlayUtility.GetJsonString(ref newResourceVer, jd, "gameVersionInfo", "resourceVer"))
                {
                    DebugHandler.LogError("NFLMain.1:获取Bundle资源版本号出错");
                    yield break;
                }
                // The load panel receives the resource and notice versions only when the check
                // came from the loading screen.
                if (m_IsFromLoad)
                {
                    LoadPanel.ins.NewResourceVer = newResourceVer;
                }

                if (!GamePlayUtility.GetJsonString(ref newestAnnounceVer, jd, "gameVersionInfo", "announceVer"))
                {
                    DebugHandler.LogError("NFLMain.1:获取游戏公告版本号出错");
                    yield break;
                }
                if (m_IsFromLoad)
                {
                    LoadPanel.ins.NewestAnnounceVer = newestAnnounceVer;
                }

                if (!GamePlayUtility.GetJsonString(ref ResUrl, jd, "gameVersionInfo", "resUrl"))
                {
                    DebugHandler.LogError("NFLMain.1:获取CDN URL出错");
                    yield break;
                }

                // resUrl can hold several CDN base URLs separated by WebCdnUrlStrSplitChar; the
                // first two become the primary and secondary bundle URLs. Example: "a|b" split on
                // '|' gives BundleResourceWebUrl = a and BundleResourceWebUrl2 = b, while a single
                // entry leaves BundleResourceWebUrl2 unchanged.
                string[] cdnList = ResUrl.Split(GameSetting.ins.WebCdnUrlStrSplitChar);
                GameSetting.ins.BundleResourceWebUrl = cdnList[0];
                if (cdnList.Length > 1)
                {
                    GameSetting.ins.BundleResourceWebUrl2 = cdnList[1];
                }

                // Then chooses which of these URLs is active, preferring the one saved from an
                // earlier session.
                ins.GetNowUsingCdnUrl(ref cdnList);

                string newestVer = string.Empty;
                string recomUpdateVer = string.Empty;
                if (!GamePlayUtility.GetJsonString(ref newestVer, jd, "upgradeInfo", "newestVer"))
                {
                    DebugHandler.LogError("NFLMain:检查APK版本更新已完成,newestVer解析出错");
                    yield break;
                }
                if (!GamePlayUtility.GetJsonString(ref recomUpdateVer, jd, "upgradeInfo", "recomUpdateVer"))
                {
                    DebugHandler.LogError("NFLMain:检查APK版本更新已完成,recomUpdateVer解析出错");
                    yield break;
                }

                // Versions are compared as integers, so the strings must be purely numeric;
                // int.Parse throws on anything else, which ends the coroutine.
                int CurNum = int.Parse(GameSetting.ins.version);

                int NewNum = int.Parse(newestVer);
                // There are three outcomes. If current >= newest, or the build is 000000, no
                // upgrade is needed. If current equals recomUpdateVer exactly, an upgrade is
                // recommended, and anything else must upgrade. Example: newest 102 and recommended
                // 100 give a recommendation for 100, a forced upgrade for 99, and no upgrade for
                // 102 or 103.
                int recomUpdateNum = int.Parse(recomUpdateVer);
                //根据配置表t_gameversion，强制升级与建议升级(windows平台下打包程序版本为"000000")
                if (CurNum >= NewNum || GameSetting.ins.version.Equals("000000"))
                {
                    DebugHandler.Log("不用升级");
                    if (m_IsFromLoad)
                    {
                        LoadPanel.ins.UpdateItemProgress(LoadItem.CheckNewVersion, 1.0f, true);
                        DebugHandler.Log("加载项一:检查APK版本更新已完成,不用升级");
                        LoadPanel.ins.GotoGetNoticeContent();
                        // A client newer than the server's newest version also tells the load
                        // panel to skip the bundle check.
                        if (CurNum>NewNum)
                        {
                            LoadPanel.ins.IsSkipCheckBundle = true;
                        }
                    }
                    else
                    {
                        // Outside the loading screen, the local resource version is compared with
                        // the server's instead.
                        CheckResourceVersion(newResourceVer);
                    }

                    // Only login error -101018 gets its error message box here, after the check
                    // has found no upgrade needed.
                    if (isFromLoginError)
                    {
                        if (errorCode == -101018)
                        {
                            //游戏底层返回模块错误
                            Singleton<CommonFunc>.Instance.ShowErrorMsgBox(errorCode);
                        }
                    }

                }
                else if (CurNum == recomUpdateNum)//建议升级
                {
                    DebugHandler.Log("建议升级");
                    // When IsUpdateResVersionFromLogin is set, the recommendation is skipped and
                    // loading or the resource check continues as if no upgrade were needed.
                    if (IsUpdateResVersionFromLogin)
                    {
                        if (m_IsFromLoad)
                        {
                            LoadPanel.ins.UpdateItemProgress(LoadItem.CheckNewVersion, 1.0f, true);
                            DebugHandler.Log("加载项一:检查APK版本更新已完成,建议升级,但玩家自动选择不升级");
                            LoadPanel.ins.GotoGetNoticeContent();
                        }
                        else
                        {
                            CheckResourceVersion(newResourceVer);
                        }

                    }
                    else
                    {
                        if (!GamePlayUtility.GetJsonString(ref m_NewUrl, jd, "upgradeInfo", "newUrl"))
                        {
                            DebugHandler.LogError("LoginPanel:检查APK版本更新已完成,建议升级,newUrl解析出错");
                            yield break;
                        }
                        DebugHandler.Log("LoginPanel:检查APK版本更新已完成,版本建议升级");
                        string returnStr = GameSetting.ins.CancelText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                        string okStr = GameSetting.ins.ConfirmText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                        string gameTipsStr = GameSetting.ins.RecommendUpdateVersionText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                        // Unlike the forced case, cancel here continues loading instead of
                        // quitting.
                        ShowTips(returnStr, okStr, gameTipsStr, OnCancelUpdateToNewVersion, OnOpenNewApkUrl);
                    }
                }
                else
                {
                    // Forced upgrade: cancel quits the game and OK opens the new package URL.
                    if (!GamePlayUtility.GetJsonString(ref m_NewUrl, jd, "upgradeInfo", "newUrl"))
                    {
                        DebugHandler.LogError("LoginPanel:检查APK版本更新已完成,必须升级,newUrl解析出错");
                        yield break;
                    }
                    DebugHandler.Log("LoginPanel:检查APK版本更新已完成,版本需要升级");
                    string returnStr = GameSetting.ins.CancelText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    string okStr = GameSetting.ins.ConfirmText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    string gameTipsStr = GameSetting.ins.GameHasNewVersionText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
                    ShowTips(returnStr, okStr, gameTipsStr, OnQuitGame, OnOpenNewApkUrl);
                }
            }
            else
            {
                DebugHandler.LogError("NFLMain:检查APK版本更新已完成,出现错误:参数不全");
                yield break;
            }
        }
    }

    /// <summary>
    /// Picks the active CDN URL: the one saved under NFLUsingCDN if it is still in the list,
    /// otherwise the first entry. If the load panel exists, it is told whether the first URL is in
    /// use. The list must hold at least one entry.
    /// </summary>
    public void GetNowUsingCdnUrl(ref string[] cdnUrlList)
    {
        if (PlayerPrefs.HasKey("NFLUsingCDN"))
        {
            string url = PlayerPrefs.GetString("NFLUsingCDN");

            //该URL必须在正确的URL列表里
            bool isUrlCorrect = false;
            for (int i = 0; i < cdnUrlList.Length; i++)
            {
                if (url.Equals(cdnUrlList[i]))
                {
                    isUrlCorrect = true;
                    GameSetting.ins.NowUsingCdnUrl = url;

                    if (LoadPanel.ins != null)
                    {
                        LoadPanel.ins.ShowCurrentCDNName(i == 0);
                    }
                    break;
                }
            }
            //不是正确的URL
            if (!isUrlCorrect)
            {
                GameSetting.ins.NowUsingCdnUrl = cdnUrlList[0];

                if (LoadPanel.ins != null)
                {
                    LoadPanel.ins.ShowCurrentCDNName(true);
                }
            }

        }
        else
        {
            //第一个URL
            GameSetting.ins.NowUsingCdnUrl = cdnUrlList[0];

            if (LoadPanel.ins != null)
            {
                LoadPanel.ins.ShowCurrentCDNName(true);
            }
        }


        // Saved in every case, so a saved URL that is no longer listed is replaced by the
        // fallback.
        PlayerPrefs.SetString("NFLUsingCDN", GameSetting.ins.NowUsingCdnUrl);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Equal versions do nothing; a difference sends the game to the LogoCopy scene.
    /// </summary>
    void CheckResourceVersion(string newResourceVer)
    {
        if (!Wars_Values.resourceVer.Equals(newResourceVer))
        {
            ChangeScenePanel.GoTo("LogoCopy");
            return;
        }
    }


    //点击提示消息的确定按钮(用于打开新APK的URL)
    void OnOpenNewApkUrl(GameObject obj)
    {
        // m_NewUrl is filled by CheckNewVersionAPKResult before it shows a panel wired to this
        // handler.
        Application.OpenURL(m_NewUrl);
    }




    #region 提示面板
    public void ShowGatherTips()
    {
        StartCoroutine(GatherTips());
    }


    float MGatherTipsTime = 1f;
    /// <summary>
    /// Shows error message 10041 three times, MGatherTipsTime seconds apart.
    /// </summary>
    IEnumerator GatherTips()
    {
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10041);
        yield return new WaitForSeconds(MGatherTipsTime);
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10041);
        yield return new WaitForSeconds(MGatherTipsTime);
        MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(10041);
    }

    public void SetTipsRootDisActive()
    {
        m_TipsRoot.SetActive(false);
    }

    /// <summary>
    /// 显示提示面板
    /// </summary>
    /// <param name="cancelStr">取消按钮字符串</param>
    /// <param name="okStr">确认按钮字符串</param>
    /// <param name="contentStr">主内容字符串</param>
    /// <param name="cancelFunc">取消按钮响应函数</param>
    /// <param name="okFunc">确定按钮响应函数</param>
    public void ShowTips(string cancelStr, string okStr,
        string contentStr, UGUIListener.VoidDelegate cancelFunc, UGUIListener.VoidDelegate okFunc)
    {
        // Handlers are replaced only when non-null, so passing null keeps whatever an earlier call
        // assigned to that button.
        m_TipsCancelText.text = cancelStr;
        m_TipsOKText.text = okStr;
        m_TipsContentText.text = contentStr;
        m_TipsRoot.SetActive(true);
        if (cancelFunc != null)
        {
            UGUIListener.Get(m_TipsCancelBtn).onClickNoSound = cancelFunc;
        }
        if (okFunc != null)
        {
            UGUIListener.Get(m_TipsOKBtn).onClickNoSound = okFunc;
        }
    }
    //检查APK版本更新已完成,提示面板
    public GameObject m_TipsRoot;
    /// <summary>
    /// ShowTips and the tips handlers use these references without null checks, so they must be
    /// assigned.
    /// </summary>
    public Text m_TipsContentText;
    public GameObject m_TipsCancelBtn;
    public Text m_TipsCancelText;//返回
    public GameObject m_TipsOKBtn;
    public Text m_TipsOKText;//启动/重试
    #endregion
}
