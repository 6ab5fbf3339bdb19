/*
 * Runs a per-frame state machine that gets the game's asset bundles ready before play. It makes a
 * folder under the persistent data path and compares the version header of three BuildInfo lists:
 * the one packaged in Resources, the one saved in that folder, and one fetched from the CDN. From
 * that it decides, for each bundle, whether it loads from the packaged app assets or from the
 * folder, and it downloads missing bundles one at a time. It then loads core configuration and
 * logic data. Each step sets m_CurLoadState and clears m_IsLoading so that Update starts the next
 * step on a later frame. LoadObject and its coroutine form then map names to bundles through
 * BundleInfoDicWeb and BundleIsLoadFromStreamingDic, load dependencies first, cache bundles in
 * m_LoadedBundleDic and XOR-decode encrypted bundles.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

public class AssetBundleHandler : MonoBehaviour
{
    /// <summary>
    /// Extension without the dot. GetBundleLoadPath and GetBundleFilePath join it to the name with
    /// ".", so it must keep naming the same files as BundleFinallyExtension.
    /// </summary>
    public static string BundleExtention = "assetbundle";
    /// <summary>
    /// Extension with the leading dot. It is used when building download and save paths, and it is
    /// compared exactly against FileInfo.Extension when sandbox files are pruned.
    /// </summary>
    private static string BundleFinallyExtension = ".assetbundle";

    /// <summary>
    /// GetLoadingBundleProgress raises currentBundleLoadingSuccessEvent after each finished
    /// download while more remain. It raises allNeedBundlesLoadingSuccessEvent when the queue is
    /// empty or the last download has finished.
    /// </summary>
    public delegate void AllNeedBundlesLoadingSuccessEvent();
    public delegate void CurrentBundleLoadingSuccessEvent();
    
    public AssetBundleHandler.CurrentBundleLoadingSuccessEvent currentBundleLoadingSuccessEvent;
    public AssetBundleHandler.AllNeedBundlesLoadingSuccessEvent allNeedBundlesLoadingSuccessEvent;

    /// <summary>
    /// Static so other code can poll it without a reference to the handler. It is set only by
    /// LoadImportant and LoadImportantAsTest, and this class never sets it back to false.
    /// </summary>
    public static bool runLoadImportant = false;//标识这一啦加载操作是否已经完成

    /// <summary>
    /// On the normal path Update walks these states in numeric order. GoToSkip jumps from 2
    /// straight to 4, and DealIsGotoDownloadBundles jumps from 6 to 8 when nothing needs
    /// downloading.
    /// </summary>
    public enum LoadBundleState
    {
        CheckSBoxBundleRootFolder = 0,
        CheckSBoxBuildInfoFile = 1,
        CheckIsCanSkipConnectToCDN = 2,
        CopyWebBuildInfoToSBox = 3,
        ReadBuildInfos = 4,
        CompareAndGetNeedLoadBundleInfoList = 5,
        DealIsGotoDownloadBundles = 6,
        DownLoadNewBundles = 7,
        LoadImportant = 8,
        End = 9
    }

    #region Important

    /// <summary>
    /// The comma separates the columns of a BuildInfo row and the name and MD5 in
    /// HasDownloadBundles.Text. The plus sign separates dependency names inside column 3 of a
    /// BuildInfo row.
    /// </summary>
    private char MBundleItemSplitChar = ',';
    private char MBundleDpsSplitChar = '+';
   
    /// <summary>
    /// Queue of bundles to download. CompareAndGetNeedLoadBundleInfoList builds it, the download
    /// record prunes it, and the DownLoadNewBundles state consumes it by index m_LoadedCount.
    /// </summary>
    public List<LoadBundleType> needLoadBundleInfoList = new List<LoadBundleType>();

    /// <summary>
    /// Holds the formatted total download size. It is computed on the first ShowBundleUpdateTips
    /// call, so when the prompt is shown again after a retry the first total is reused.
    /// </summary>
    private string m_UpdateSizeStr = null;

    /// <summary>
    /// Maps a bundle name to true to load it from the packaged app assets, or to false to load it
    /// from the sandbox folder. LoadBundleFromFile refuses any name that is missing here. The
    /// compare step clears the map first because Add throws on a duplicate name.
    /// </summary>
    public Dictionary<string, bool> BundleIsLoadFromStreamingDic = new Dictionary<string, bool>(); 

    /// <summary>
    /// m_IsBeginRun gates Update. m_IsLoading stops a step from being started again on the next
    /// frame. A step that ends without clearing m_IsLoading holds the machine in place until a
    /// prompt callback clears it.
    /// </summary>
    private bool m_IsBeginRun;
    private bool m_IsLoading;
    private LoadBundleState m_CurLoadState = LoadBundleState.CheckSBoxBundleRootFolder;

    /// <summary>
    /// The total size in bytes of the queued bundles, taken from the web BuildInfo Size column. It
    /// is the denominator of the download percentage.
    /// </summary>
    private int m_InitNeedLoadBundleBytes;
    /// <summary>
    /// Grows by each finished bundle's Size from the web list and is shown against m_UpdateSizeStr.
    /// </summary>
    private int m_HasLoadedBundelBytes;
    /// <summary>
    /// Number of finished downloads. It is reset only when the machine restarts at
    /// CheckSBoxBundleRootFolder, and it is incremented only in UpdateBuildInfoFile.
    /// </summary>
    private int m_LoadedCount = 0;
    #endregion Important

    #region SBoxValues
    /// <summary>
    /// Parsed from BuildInfo.txt in the sandbox folder. Its version string is the first line of
    /// that file.
    /// </summary>
    public List<BundleInfo> BundleInfoListSBox = new List<BundleInfo>();
    string bundleSBoxVersion = string.Empty;
    #endregion SBoxValues

    #region WebValues
    /// <summary>
    /// Parsed from BuildInfoWebCopy.txt, the latest list saved from the CDN or copied in its place.
    /// It is the list that decides which bundles exist.
    /// </summary>
    public List<BundleInfo> BundleInfoListWeb = new List<BundleInfo>();
    string bundleWebVersion = string.Empty;
    #endregion WebValues

    #region ResValues
    /// <summary>
    /// Parsed from the BuildInfo TextAsset packaged in Resources, which describes the bundles
    /// shipped inside the app.
    /// </summary>
    public List<BundleInfo> BundleInfoListRes = new List<BundleInfo>();
    string bundleResVersion = string.Empty;
    #endregion ResValues

    /// <summary>
    /// Set by CheckSBoxBundleRootFolder with a trailing slash. Every sandbox path here is built by
    /// concatenating onto it, so that step has to run before any other file step.
    /// </summary>
    private string sBoxRootPath = string.Empty;

    /// <summary>
    /// Loaded from HasDownloadBundles.Text as bundle name mapped to MD5. A line is appended just
    /// before each download starts.
    /// </summary>
    private Dictionary<string, string> m_HasDownloadBundlesDic = new Dictionary<string, string>();
    /// <summary>
    /// Name from the last line of the download record, that is, the most recent download started.
    /// Because it may have been cut off, the compare step treats its file as incomplete.
    /// </summary>
    private string m_HasDownloadBundleLastOne = string.Empty;

    /// <summary>
    /// When set, Start loads the core data at once and the state machine is not started.
    /// </summary>
    public bool IsAsTest = false;

    private void Awake()
    {
        // The handler survives scene loads. Only the first instance registers itself in
        // Wars_Values.ab_handler; later instances do not replace it.
        DontDestroyOnLoad(this.gameObject);
        if (Wars_Values.ab_handler == null)
        {
            Wars_Values.ab_handler = this;
        }
    }

    public IEnumerator BeginRun()
    {
        // Reset sets m_IsBeginRun, so the next Update starts at CheckSBoxBundleRootFolder. The
        // yield only makes this method usable as a coroutine.
        Reset();
        yield return null;
    }

    /// <summary>
    /// 检测是否可以跳过连接CDN服务器读取BuildInfo
    /// </summary>
    private void CheckIsCanSkipConnectToResourceCDN()
    {
        #region GetResFirstLineStr
        // Decides whether the CDN BuildInfo download can be skipped. It compares the newest
        // resource version LoadPanel reports with the packaged version first and then with the
        // sandbox version. Every branch sets the next state itself.
        List<BundleInfo> lackListRes = null;
        // With the last argument true only the version line is read and the list is never touched,
        // so passing a null list is fine here.
        ReadBuildInfoFromRes(ref lackListRes, ref bundleResVersion, true);//获取Res文件夹的BuildInfo文件首行内容
        #endregion GetResFirstLineStr

        bool isResVerEqualNewest = LoadPanel.ins.NewResourceVer.Equals(bundleResVersion); //检测Res文件夹下的文件是不是最新版
        if (isResVerEqualNewest)//是最新版，直接进入后续读取
        {
            // The packaged list is already the newest, so GoToSkip(true) writes its content to
            // both sandbox files and moves on to ReadBuildInfos without any network access.
            GoToSkip(true);
        }
        else
        {
            string oldBuildInfoPath = this.sBoxRootPath + "BuildInfo.txt";
            #region GetLastSBoxFirstLineStr
            List<BundleInfo> oldBundleList = null;
           
            bool isLastVersionTooOld = false;//检测是否是过老的版本
            // Reads only the first line of the sandbox file. If that file has fewer than three
            // non-empty lines, ReadBuildInfoFromPath deletes it and bundleSBoxVersion keeps the
            // value it already had.
            ReadBuildInfoFromPath(oldBuildInfoPath, ref oldBundleList, ref this.bundleSBoxVersion, true);//获取沙盒内BuildInfo.txt文件的首行内容
          
            isLastVersionTooOld = IsSboxBuildInfoTextTooOld(this.bundleSBoxVersion, this.bundleResVersion);
            #endregion GetLastSBoxFirstLineStr

            // A sandbox list older than the packaged one is replaced by the packaged content
            // before the CDN copy is fetched, so later comparisons start from what the app ships
            // with.
            if (isLastVersionTooOld)//前往获取最新BuildInfo并更新
            {
                try
                {
                    string oldBuildInfoPath2 = this.sBoxRootPath + "BuildInfo.txt";
                    if (File.Exists(oldBuildInfoPath2))
                    {
                        File.Delete(oldBuildInfoPath2);
                    }
                    string resBuildInfoContent = GetResBuildInfoContent();
                    StreamWriter sw2;
                    FileInfo t2 = new FileInfo(oldBuildInfoPath2);
                    sw2 = t2.CreateText();
                    sw2.Write(resBuildInfoContent);
                    sw2.Close();
                    sw2.Dispose();
                    sw2 = null;
                    resBuildInfoContent = null;

                    m_CurLoadState = LoadBundleState.CopyWebBuildInfoToSBox;
                    m_IsLoading = false;;
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
            else//检测沙盒中的BuildInfo是否与web端的相同
            {           
                //获取沙盒内BuildInfo.txt文件首行的版本号
                bool isSBoxHasSameResVer = LoadPanel.ins.NewResourceVer.Equals(this.bundleSBoxVersion);
                // The sandbox list already carries the newest version, so GoToSkip(false) reuses
                // it as the web copy instead of downloading it again.
                if (isSBoxHasSameResVer)//如果和web端一致就跳过读取web端的BuildInfo txt
                {
                    GoToSkip(false);
                }
                else
                {
                    m_CurLoadState = LoadBundleState.CopyWebBuildInfoToSBox;
                    m_IsLoading = false;
                }
            }
        }
    }
        

    /// <summary>
    /// Both arguments are expected to be "version" followed by digits; Substring(7) drops those
    /// seven letters. For example, "version12" against "version15" gives 12 &lt; 15 and returns
    /// true, while "version20" against "version15" returns false. A sandbox line without "version",
    /// or with non-numeric digits, counts as too old. If the packaged line cannot be parsed, the
    /// error is logged and false is returned.
    /// </summary>
    private bool IsSboxBuildInfoTextTooOld(string sboxFirstLineStr,string apkResFirstLineStr)
    {
        bool show = false;
        if (!sboxFirstLineStr.Contains("version"))
        {
            show = true;
        }
        else
        {
            string sboxVersionStr = sboxFirstLineStr.Substring(7);
            int sboxVersion = -1;
            bool flag = int.TryParse(sboxVersionStr, out sboxVersion);
            if (!flag)
            {
                show = true;
            }
            else
            {
                int apkResVersion = 0;
                try
                {
                    apkResVersion = int.Parse(apkResFirstLineStr.Substring(7));
                    if (sboxVersion < apkResVersion)
                    {
                        show = true;
                    }
                }
                catch
                {
                    Debug.LogError("错误:APK Resources中BuildInfo.txt文件首行格式不是version1234格式");
                }
            }
        }
        return show;
    }

    private void GoToSkip(bool isWebSameAsRes)
    {
        // Both branches leave BuildInfo.txt and BuildInfoWebCopy.txt in the sandbox with identical
        // content, so ReadBuildInfos sees no difference between the web list and the sandbox list.
        if (isWebSameAsRes)
        {
            //copy Resources中的BuildInfo文件到沙盒中，即可作为最新的BuildInfo文件
            string localDestPath = this.sBoxRootPath + "BuildInfo.txt";
            // Both files are deleted first and then rewritten from the packaged Resources text.
            string copyWebDestPath = this.sBoxRootPath + "BuildInfoWebCopy.txt";
       
            try
            {
                if (File.Exists(localDestPath))
                {
                    File.Delete(localDestPath);
                }
                if (File.Exists(copyWebDestPath))
                {
                    File.Delete(copyWebDestPath);
                }
                string resBuildInfoContent = GetResBuildInfoContent();
                StreamWriter sw2;
                FileInfo t2 = new FileInfo(copyWebDestPath);
                sw2 = t2.CreateText();
                sw2.Write(resBuildInfoContent);
                sw2.Close();
                sw2.Dispose();

                StreamWriter sw3;
                FileInfo t3 = new FileInfo(localDestPath);
                sw3 = t3.CreateText();
                sw3.Write(resBuildInfoContent);
                sw3.Close();
                sw3.Dispose();

                sw2 = null;
                sw3 = null;
                resBuildInfoContent = null;

                LoadPanel.ins.UpdateItemProgress(LoadItem.WebBuildInfo, 1f, true);
                DebugHandler.Log("加载项三已完成");
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
        else
        {
            try
            {
                string localDestPath = this.sBoxRootPath + "BuildInfo.txt";
                string copyWebDestPath = this.sBoxRootPath + "BuildInfoWebCopy.txt";

                // Copies the sandbox BuildInfo over the web copy. The overwrite flag replaces any
                // copy left from an earlier run.
                File.Copy(localDestPath, copyWebDestPath, true);

                LoadPanel.ins.UpdateItemProgress(LoadItem.WebBuildInfo, 1f, true);
                DebugHandler.Log("加载项三已完成");
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
        // The state advances even when an exception above was only logged.
        m_CurLoadState = LoadBundleState.ReadBuildInfos;
        m_IsLoading = false;
    }

    private void Reset()
    {
        // Restarts the machine from the first step. Lists, dictionaries and byte counters are not
        // cleared here.
        m_IsBeginRun = true;
        m_IsLoading = false;  
        m_CurLoadState = LoadBundleState.CheckSBoxBundleRootFolder;      
    }

    private void OnDestroy()
    {
        // Clears the global reference unconditionally, even when another instance was the one
        // registered.
        Wars_Values.ab_handler = null;
    }
    IEnumerator LoadImportant()
    {
        // Runs once the sandbox bundles match the web list. It deletes the web copy and the
        // download record, which are no longer needed, and stores the CDN in use in PlayerPrefs.
        // It then loads config and logic data through LoadObject while moving the progress bar to
        // 20%, 60% and 100%. It leaves m_IsLoading true, so Update does not start this step again.
        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.LoadImportant_Begin);
        Wars_Values.resourceVer = LoadPanel.ins.NewResourceVer;
        LoadPanel.ins.SetBundleLoadActive(false);       
        LoadPanel.ins.SetSliderProgressGoto90Percent();

        string webInfoCopyPath = this.sBoxRootPath + "BuildInfoWebCopy.txt";
        FileInfo webInfoCopyFile = new FileInfo(webInfoCopyPath);
        if (webInfoCopyFile.Exists)
        {
            webInfoCopyFile.Delete();
        }

        string filePath = this.sBoxRootPath + "HasDownloadBundles.Text";
        FileInfo tempInfo = new FileInfo(filePath);
        if (tempInfo.Exists)
        {
            tempInfo.Delete();
        }

        PlayerPrefs.SetString("NFLUsingCDN", GameSetting.ins.NowUsingCdnUrl);
        PlayerPrefs.Save();

        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.LoadImportant_A);

        Singleton<NorneDor.CfgMgr>.Instance.Init();
        // LoadObject lowercases "DataPath" to "datapath". Unless a bundle of that name is listed,
        // the asset comes from the bundle named after the load type, "logic".
        Wars_Values.dataPath = (Wars_Values.ab_handler.LoadObject(LoadAssetType.logic, "DataPath", false) as GameObject).GetComponent<Wars_ResourcePath>();
        // The unlocked-ship flags are sized from the ship data just loaded, so this line must come
        // after dataPath is assigned.
        Wars_Values.p_data.p_unlockedShips = new bool[Wars_Values.dataPath.shipData.Length];
        Wars_Values.missionData = (Wars_Values.ab_handler.LoadObject(LoadAssetType.logic, "MissionData", false) as GameObject).GetComponent<Wars_MissionData>();

        LoadPanel.ins.UpdateItemProgress(LoadItem.ImportantAssets, 0.2f, false);

        // Yields one frame so the 20% progress can be drawn before the heavier info loading.
        yield return null;

        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.LoadImportant_B);

        Wars_Values.LoadTypesShipInfos();
        Wars_Values.LoadTypesPlaneInfos();
        LoadPanel.ins.UpdateItemProgress(LoadItem.ImportantAssets, 0.6f, false);
        Wars_Values.LoadTypesGunInfos();
        Wars_Values.LoadTypesPlaneWeaponInfos();

        LoadPanel.ins.UpdateItemProgress(LoadItem.ImportantAssets, 1f, true);
        DebugHandler.Log("加载项五已完成");
        runLoadImportant = true;

        // Runs only after all info tables are built, because they read from the bundles being
        // unloaded.
        UnloadNotUsedBundles();

        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.LoadImportant_End);
    }
    void UnloadNotUsedBundles()
    {
        // "cfg" is unloaded with true, which also destroys objects loaded from it. "data" and
        // "logic" are unloaded with false, so objects already taken from them, such as the
        // dataPath and missionData components, stay alive. Because each entry is removed from the
        // cache, a later LoadObject reads that bundle from file again.
        if (m_LoadedBundleDic.ContainsKey("cfg"))
        {
            m_LoadedBundleDic["cfg"].Unload(true);
            m_LoadedBundleDic["cfg"] = null;
            m_LoadedBundleDic.Remove("cfg");
        }
        if (m_LoadedBundleDic.ContainsKey("data"))
        {
            m_LoadedBundleDic["data"].Unload(false);
            m_LoadedBundleDic["data"] = null;
            m_LoadedBundleDic.Remove("data");
        }
        if (m_LoadedBundleDic.ContainsKey("logic"))
        {
            m_LoadedBundleDic["logic"].Unload(false);
            m_LoadedBundleDic["logic"] = null;
            m_LoadedBundleDic.Remove("logic");
        }

        // After the bundle unloads, unused assets are released and a garbage collection is forced.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 创建沙盒根文件夹
    /// </summary>
    public void CheckSBoxBundleRootFolder()
    {
        // Creates the folder "NFL" under the persistent data path when it is missing and stores
        // its path with a trailing slash in sBoxRootPath.
        string rootPath = Application.persistentDataPath + "/NFL";
        if (!Directory.Exists(rootPath))
        {
            Directory.CreateDirectory(rootPath);
        }
        this.sBoxRootPath = rootPath + "/";
    }

    /// <summary>
    /// 检测是否沙盒根文件夹下是否已经存在BuildInfo.txt文件，没有的话就创建并将Resources中当前的BuildInfo.txt写入；有的话自然不做处理
    /// </summary>
    public void CheckSBoxBuildInfoFile()
    {
        // Writes the packaged BuildInfo text only when the sandbox file is missing; an existing
        // file is kept whatever its version, and the following states judge it. If the Resources
        // asset is missing, the file is created empty, and ReadBuildInfoFromPath later deletes it
        // because it has fewer than three lines.
        string buildInfoPath = this.sBoxRootPath + "BuildInfo.txt";
        StreamWriter sw;
        FileInfo t = new FileInfo(buildInfoPath);
        if (!t.Exists)
        {
            sw = t.CreateText();
            string resBuildInfoContent = GetResBuildInfoContent();
            sw.Write(resBuildInfoContent);
            sw.Close();
            sw.Dispose();
            sw = null;
            resBuildInfoContent = null;
        }
    }

    string GetResBuildInfoContent()
    {
        string result = string.Empty;
        // Returns an empty string, after logging an error, when no TextAsset named BuildInfo is in
        // Resources.
        TextAsset bundleInfo = Resources.Load("BuildInfo") as TextAsset;
        if (bundleInfo == null)
        {
            Debug.LogError("Resource文件夹下不存在" + "BuildInfo" + "文件！");
        }
        else
        {
            result = bundleInfo.text;
        }
        return result;
    }

    /// <summary>
    /// 获取Web端URL最新资源路径
    /// </summary>
    /// <returns></returns>
    string GetWebNewVersionFolderUrl()
    {
        // Builds the CDN folder as NowUsingCdnUrl followed by channel, "/", app version, "/",
        // resource version and "/". With channel "ch", version "1.0" and resource version "r5" the
        // suffix is "ch/1.0/r5/". No slash is added after NowUsingCdnUrl, so that value must end
        // in one.
        string result = string.Empty;
        result = GameSetting.ins.NowUsingCdnUrl + GameSetting.ins.ChannelName + "/" + GameSetting.ins.version + "/" + LoadPanel.ins.NewResourceVer + "/";
        return result;
    }

    IEnumerator CopyWebBuildInfoToSBox()
    {
        // When LoadPanel says to skip the bundle check, the packaged BuildInfo stands in for the
        // CDN copy and no request is made.
        if (LoadPanel.ins.IsSkipCheckBundle)
        {
            string copyWebDestPath = this.sBoxRootPath + "BuildInfoWebCopy.txt";

            StreamWriter sw2;
            FileInfo t2 = new FileInfo(copyWebDestPath);
            if (t2.Exists)
            {
                t2.Delete();
            }
            sw2 = t2.CreateText();
            string resBuildInfoContent = GetResBuildInfoContent();
            sw2.Write(resBuildInfoContent);
            sw2.Close();
            sw2.Dispose();

            t2 = null;
            sw2 = null;
            resBuildInfoContent = null;

            LoadPanel.ins.UpdateItemProgress(LoadItem.WebBuildInfo, 1f, true);
            DebugHandler.Log("加载项三已完成");
            m_CurLoadState = LoadBundleState.ReadBuildInfos;
            m_IsLoading = false;
            yield break;
        }

        // The CDN list is saved as BuildInfoWebCopy.txt and is moved over BuildInfo.txt only after
        // the queued downloads finish, so an interrupted update leaves the older sandbox list in
        // place.
        string bundleInfoWebUrl = GetWebNewVersionFolderUrl() + "BuildInfo.txt";

        string copyToPath = this.sBoxRootPath + "BuildInfoWebCopy.txt";

        bool isDelayTimeBegin = false;
        float beginDalayTime = 0;
        using (WWW w = new WWW(bundleInfoWebUrl))
        {
            float beginTime = Time.realtimeSinceStartup;
            bool isConnectOutOfTime = false;
            float lastProgress = w.progress;

            while (!w.isDone && !isConnectOutOfTime)
            {
                LoadPanel.ins.UpdateItemProgress(LoadItem.WebBuildInfo, w.progress, false);
                // Stall detection: a progress change smaller than 0.005 between frames starts a
                // timer, and any larger change resets it. If progress stays near 0.40 for longer
                // than ConnectWebMaxTime seconds, the CDN prompt is shown and the coroutine exits.
                // The limit therefore applies to time without progress, not to the total download
                // time.
                if (Mathf.Abs(w.progress - lastProgress) < 0.005f)
                {
                    if (!isDelayTimeBegin)
                    {
                        isDelayTimeBegin = true;
                        beginDalayTime = Time.realtimeSinceStartup;
                    }
                    else
                    {
                        float delayTime = Time.realtimeSinceStartup - beginDalayTime;
                        if (delayTime > GameSetting.ins.ConnectWebMaxTime)
                        {
                            isConnectOutOfTime = true;
                            Debug.LogError("下载超时");
                            // m_IsLoading stays true, so the machine waits here until
                            // OnContinueCopyWebBuildInfoToSBox clears it.
                            LoadPanel.ins.ShowChangeCDN(true);
                            w.Dispose();
                            yield break;
                        }
                    }
                }
                else
                {
                    isDelayTimeBegin = false;
                }
                lastProgress = w.progress;
                // Waits one frame between progress checks.
                yield return new WaitForEndOfFrame();
            }

            if (w.isDone)
            {
                if (w.error != null)
                {
                    // A request error also shows the CDN prompt and leaves the state blocked in
                    // the same way as a timeout.
                    Debug.LogError(w.error + ": " + bundleInfoWebUrl);
                    LoadPanel.ins.ShowChangeCDN(true);
                }
                else
                {
                    LoadPanel.ins.UpdateItemProgress(LoadItem.WebBuildInfo, w.progress, true);
                    DebugHandler.Log("加载项三已完成");

                    // The bytes are written as received; any existing web copy is deleted first.
                    byte[] bundle = w.bytes;
                    int length = bundle.Length;
                    FileInfo t = new FileInfo(copyToPath);
                    if (t.Exists)
                    {
                        t.Delete();
                    }
                    Stream sw = t.Create();
                    sw.Write(bundle, 0, length);
                    sw.Close();
                    sw.Dispose();

                    bundle = null;
                    t = null;
                    sw = null;

                    m_CurLoadState = LoadBundleState.ReadBuildInfos;
                    m_IsLoading = false;
                }
            }
        }
    }

    /// <summary>
    /// Prompt callback. It hides the tips and re-enters the download state with m_IsLoading
    /// cleared, so the next Update starts a fresh request.
    /// </summary>
    public void OnContinueCopyWebBuildInfoToSBox(GameObject obj)
    {
        LoadPanel.ins.SetTipsRootDisActive();
        m_CurLoadState = LoadBundleState.CopyWebBuildInfoToSBox;
        m_IsLoading = false;
    }

    private void ReadBuildInfos()
    {
        string webBuildInfoPath = sBoxRootPath + "BuildInfoWebCopy.txt";
        // All three lists are fully parsed here, and each parse clears its list first. A missing
        // or too-short file leaves its list empty.
        ReadBuildInfoFromPath(webBuildInfoPath, ref BundleInfoListWeb, ref bundleWebVersion, false);

        string sBoxBuildInfoPath = sBoxRootPath + "BuildInfo.txt";
        ReadBuildInfoFromPath(sBoxBuildInfoPath, ref BundleInfoListSBox, ref bundleSBoxVersion, false);

        ReadBuildInfoFromRes(ref BundleInfoListRes, ref bundleResVersion, false);

        m_CurLoadState = LoadBundleState.CompareAndGetNeedLoadBundleInfoList;
        m_IsLoading = false;
    }

    /// <summary>
    /// Builds BundleInfoDicWeb, BundleIsLoadFromStreamingDic and the download queue from the three
    /// lists, deletes sandbox bundles that will not be used, and reconciles the queue with the
    /// download record.
    /// </summary>
    private void CompareAndGetNeedLoadBundleInfoList()
    {
        // These collections are cleared first because this step can run again, and Add would throw
        // on a repeated name.
        BundleIsLoadFromStreamingDic.Clear();
        BundleInfoDicWeb.Clear();
        if (needLoadBundleInfoList == null)
        {
            needLoadBundleInfoList = new List<LoadBundleType>();
        }
        needLoadBundleInfoList.Clear();

        bool b_isAllBundleFromRes = true;
       
        // The packaged list counts as identical only if it has the same number of entries and the
        // same name and MD5 at every index. The same entries in a different order therefore count
        // as different.
        if (BundleInfoListWeb.Count == BundleInfoListRes.Count)
        {
            for (int i = 0; i < BundleInfoListWeb.Count; i++)
            {
                if (!BundleInfoListWeb[i].Name.Equals(BundleInfoListRes[i].Name) || !BundleInfoListWeb[i].MD5.Equals(BundleInfoListRes[i].MD5))
                {
                    b_isAllBundleFromRes = false;
                    break;
                }
            }
        }
        else
        {
            b_isAllBundleFromRes = false;
        }

        if (b_isAllBundleFromRes)
        {
            // Every bundle can be read from the app package, so every file in the sandbox tree is
            // deleted, including both BuildInfo files and the download record. The queue stays
            // empty.
            string[] files = Directory.GetFiles(sBoxRootPath, "*.*", SearchOption.AllDirectories);
            for (int j = 0; j < files.Length; j++)
            {
                FileInfo t = new FileInfo(files[j]);
                t.Delete();
                t = null;
            }

            for (int i = 0; i < BundleInfoListWeb.Count; i++)
            {
                BundleInfoDicWeb.Add(BundleInfoListWeb[i].Name, BundleInfoListWeb[i]);
                BundleIsLoadFromStreamingDic.Add(BundleInfoListWeb[i].Name, true);
            }
            files = null;

            m_CurLoadState = LoadBundleState.DealIsGotoDownloadBundles;
            m_IsLoading = false;        
        }
        else
        {
            #region Delete unused Bundle Info in AppSBox
            // Deletes sandbox bundle files whose names no longer appear in the web list.
            for (int i = 0; i < BundleInfoListSBox.Count; i++)
            {
                string curBundleName = BundleInfoListSBox[i].Name;
                BundleInfo needBundleInfo = BundleInfoListWeb.Find(delegate (BundleInfo t) { return t.Name == curBundleName; });
                if (needBundleInfo == null)
                {
                    string curBundleSBoxPath = sBoxRootPath + curBundleName + BundleFinallyExtension;
                    FileInfo delteInfo = new FileInfo(curBundleSBoxPath);
                    if (delteInfo.Exists)
                    {
                        delteInfo.Delete();
                    }
                    delteInfo = null;
                }
            }
            #endregion

            // The file snapshot is taken after the removal above. DeleteNotUsedBundleInSBox later
            // deletes only files listed in this snapshot.
            string[] sBoxFilePaths = Directory.GetFiles(sBoxRootPath, "*.*", SearchOption.AllDirectories);

            // The record is loaded before the loop so that CheckIsBundleResHas can keep sandbox
            // files already downloaded with the current MD5.
            ReadHasDownloadBundlesToText();
            #region DelteNotUsedBundleToBuildInfoCDN
            List<string> notUsedBundleNamesList = new List<string>();

            for (int i = 0; i < BundleInfoListWeb.Count; i++)
            {
                BundleInfoDicWeb.Add(BundleInfoListWeb[i].Name, BundleInfoListWeb[i]);

                string webBundleName = BundleInfoListWeb[i].Name;
                string webBundleMD5 = BundleInfoListWeb[i].MD5;
                // For each web entry: if the sandbox list has the same MD5 and the packaged list
                // has it too, the bundle is loaded from the package and its sandbox copy is marked
                // for deletion. If the sandbox list has the same MD5 but the packaged list differs
                // or lacks the bundle, the sandbox file is used and is queued only if missing. A
                // sandbox entry with another MD5, or none at all, goes to CheckIsBundleResHas.
                BundleInfo lastBundleInfo = BundleInfoListSBox.Find(delegate (BundleInfo t) { return t.Name.Equals(webBundleName); });
                if (lastBundleInfo != null)
                {
                    if (lastBundleInfo.MD5.Equals(webBundleMD5))
                    {
                        BundleInfo resBundleInfo = BundleInfoListRes.Find(delegate (BundleInfo t) { return t.Name.Equals(webBundleName); });
                        if (resBundleInfo != null)
                        {
                            if (resBundleInfo.MD5.Equals(webBundleMD5))
                            {
                                //Sever BuildInfo Bundle Version equal Resources BuildInfo Bundle Version, Delete unused Local Bundle in AppSBox
                                BundleIsLoadFromStreamingDic.Add(webBundleName, true);
                                notUsedBundleNamesList.Add(webBundleName);
                            }
                            else
                            {
                                // Checks the sandbox path built from the lowercased name plus
                                // ".assetbundle".
                                if (CheckIsBundleFileExist(false, webBundleName))
                                {
                                    //Sever BuildInfo Bundle Version not equal Resources BuildInfo Bundle Version, But this bundle has already been downloaded in AppSBox, doesn't need download again
                                    BundleIsLoadFromStreamingDic.Add(webBundleName, false);
                                }
                                else
                                {
                                    //Sever BuildInfo Bundle Version not equal Resources BuildInfo Bundle Version,this bundle not is in sBox, should tell client need download from sever
                                    BundleIsLoadFromStreamingDic.Add(webBundleName, false);
                                    AddNeedDownloadBundleToList(webBundleName, false);
                                }
                            }

                        }
                        else
                        {
                            if (CheckIsBundleFileExist(false, webBundleName))
                            {
                                //Sever BuildInfo Bundle Version not equal Resources BuildInfo Bundle Version, But this bundle has already been downloaded in AppSBox, doesn't need download again
                                BundleIsLoadFromStreamingDic.Add(webBundleName, false);
                            }
                            else
                            {
                                //Sever BuildInfo Bundle Version not equal Resources BuildInfo Bundle Version,this bundle not is in sBox, should tell client need download from sever
                                BundleIsLoadFromStreamingDic.Add(webBundleName, false);
                                AddNeedDownloadBundleToList(webBundleName, false);
                            }
                        }
                    }
                    else
                    {
                        CheckIsBundleResHas(webBundleName, webBundleMD5, ref notUsedBundleNamesList, ref sBoxFilePaths);
                    }
                }
                else
                {
                    CheckIsBundleResHas(webBundleName, webBundleMD5, ref notUsedBundleNamesList, ref sBoxFilePaths);
                }
            }

            // Removes sandbox copies marked as unused. Queued bundles whose record MD5 did not
            // match are also in that list, so their stale files go before they are downloaded
            // again.
            DeleteNotUsedBundleInSBox(ref notUsedBundleNamesList, ref sBoxFilePaths);
            notUsedBundleNamesList.Clear();
            notUsedBundleNamesList = null;
            sBoxFilePaths = null;

            #endregion DelteNotUsedBundleToBuildInfoCDN

            #region 从hasDownLoadBundle.Text中读入下载过无效的bundle信息并删除对应的bundle文件
            // If any recorded bundle other than the last one lacks its sandbox file, the whole
            // record is distrusted. The record and every recorded file are deleted, and the queue
            // is left unchanged, so every queued bundle is downloaded again.
            bool isDeleteAll = false;
            foreach (KeyValuePair<string, string> item in m_HasDownloadBundlesDic)
            {
                if (!item.Key.Equals(this.m_HasDownloadBundleLastOne))
                {
                    string curBundleSBoxPath = sBoxRootPath + item.Key + BundleFinallyExtension;
                    if (!File.Exists(curBundleSBoxPath))
                    {
                        isDeleteAll = true;
                        break;
                    }
 
                }
            }

            if (isDeleteAll)
            {
                string hasDownLoadText = sBoxRootPath + "HasDownloadBundles.Text";
                FileInfo tempInfo = new FileInfo(hasDownLoadText);
                if (tempInfo.Exists)
                {
                    tempInfo.Delete();
                }

                foreach (KeyValuePair<string, string> item in m_HasDownloadBundlesDic)
                {
                    string curBundleSBoxPath = sBoxRootPath + item.Key + BundleFinallyExtension;
                    if (File.Exists(curBundleSBoxPath))
                    {
                        File.Delete(curBundleSBoxPath);
                    }
                }

                m_HasDownloadBundlesDic.Clear();
            }
            else
            {
                // Walks backwards so that RemoveAt does not shift entries not yet visited. The
                // last recorded bundle may be partial, so its file is deleted and it stays queued.
                // A recorded bundle with the current MD5 and an existing file leaves the queue. A
                // record entry with another MD5 loses its file and its record entry and stays
                // queued.
                for (int i = needLoadBundleInfoList.Count - 1; i >= 0; i--)
                {
                    string curBundleName = needLoadBundleInfoList[i].BundleName;
                    if (curBundleName.Equals(m_HasDownloadBundleLastOne))
                    {
                        string curBundleSBoxPath = sBoxRootPath + curBundleName + BundleFinallyExtension;
                        FileInfo tempInfo = new FileInfo(curBundleSBoxPath);
                        if (tempInfo.Exists)
                        {
                            tempInfo.Delete();
                        }
                        m_HasDownloadBundlesDic.Remove(curBundleName);
                    }
                    else if(m_HasDownloadBundlesDic.ContainsKey(curBundleName))
                    {
                        bool b_IsFileExist = false;
                        string curBundleSBoxPath = sBoxRootPath + curBundleName + BundleFinallyExtension;
                        FileInfo tempInfo = new FileInfo(curBundleSBoxPath);
                        b_IsFileExist = tempInfo.Exists;

                        // Every queued name came from the web list, so this lookup in
                        // BuildInfoDicWeb always finds a key.
                        if (m_HasDownloadBundlesDic[curBundleName].Equals(BundleInfoDicWeb[curBundleName].MD5))
                        {
                            if (b_IsFileExist)
                            {
                                needLoadBundleInfoList.RemoveAt(i);
                            }
                        }
                        else
                        {
                            if (b_IsFileExist)
                            {
                                tempInfo.Delete();
                            }
                            m_HasDownloadBundlesDic.Remove(curBundleName);
                        }
                    }
                }
                // Rewrites the record to match the pruning. If the dictionary is now empty, the
                // writer returns early and the old file stays.
                WriteHasDownloadBundlesText(ref m_HasDownloadBundlesDic);
            }
           
            #endregion

            m_CurLoadState = LoadBundleState.DealIsGotoDownloadBundles;
            m_IsLoading = false;
        }
    }

    void WriteHasDownloadBundlesText(ref Dictionary<string, string> nameMD5Dic)
    {
        // Replaces the record file with one "name,MD5" line per entry. The MD5 is taken from the
        // web list, and names missing from it are skipped.
        if (nameMD5Dic.Count <= 0) return;

        string hasDownLoadText = sBoxRootPath + "HasDownloadBundles.Text";
        if (File.Exists(hasDownLoadText))
        {
            File.Delete(hasDownLoadText);
        }

        FileInfo tempInfo = new FileInfo(hasDownLoadText);
        using (StreamWriter sw = tempInfo.CreateText())
        {
            string text = string.Empty;
            foreach (KeyValuePair<string, string> item in nameMD5Dic)
            {
                if (!BundleInfoDicWeb.ContainsKey(item.Key)) continue;
                text = item.Key + MBundleItemSplitChar + BundleInfoDicWeb[item.Key].MD5;
                sw.WriteLine(text);
            }
        }
        tempInfo = null;
    }

    bool CheckIsBundleFileExist(bool isCheckFromStreaming, string bundleName)
    {
        // Logs the checked path and the result for every call.
        string sourcePath = GetBundleFilePath(isCheckFromStreaming, bundleName);
        bool b_IsExist = File.Exists(sourcePath);
        DebugHandler.Log((b_IsExist ? "存在":"不存在") + "文件:" + sourcePath);
        return b_IsExist;
    }


    void AddNeedDownloadBundleToList(string bundleName,bool isLoadFromStreaming = false)
    {
        // All callers pass false, so queued bundles are downloaded from the CDN.
        // UpdateBuildInfoFile is attached as the entry's change callback, and it is the only place
        // that advances m_LoadedCount.
        LoadBundleType loadType = new LoadBundleType();
        loadType.BundleName = bundleName;
        loadType.IsLoadFromStreaming = isLoadFromStreaming;
        loadType.IsLoaded = false;
        loadType.onIsLoadValueChangeEvent = new LoadBundleType.IsLoadValueChangeEvent(UpdateBuildInfoFile);
        needLoadBundleInfoList.Add(loadType);
    }

    void DealIsGotoDownloadBundles()
    {
        // Reports progress and shows the prompt. m_IsLoading stays true until one of the prompt
        // buttons picks the next state.
        GetLoadingBundleProgress();
        ShowBundleUpdateTips();
    }

    void ShowBundleUpdateTips()
    {
        // The size string is computed only once, even if the prompt is shown again.
        if (m_UpdateSizeStr == null)
        {
            m_UpdateSizeStr = GetBundleUpdateSize();
        }
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            // The texts are indexed by the used-language enum, so each text array needs an entry
            // for every language value. Wi-Fi and mobile data both show the size and offer update
            // or quit; only the hint text differs.
            string text1 = GameSetting.ins.ThisUpdateSizeText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
            string text2 = GameSetting.ins.IsWifiText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];

            string text3 = text1 + m_UpdateSizeStr + ", " + text2;
            string text4 = GameSetting.ins.CancelText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
            string text5 = GameSetting.ins.UpdateText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
            LoadPanel.ins.ShowTips(text4, text5, text3, OnQuitGame, OnContinueDownloadBundles);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            string text1 = GameSetting.ins.ThisUpdateSizeText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
            string text2 = GameSetting.ins.IsNotWifiText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];

            string text3 = text1 + m_UpdateSizeStr + ", " + text2;
            string text4 = GameSetting.ins.CancelText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
            string text5 = GameSetting.ins.UpdateText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
            LoadPanel.ins.ShowTips(text4, text5, text3, OnQuitGame, OnContinueDownloadBundles);
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // With no network the confirm button re-enters DealIsGotoDownloadBundles, which checks
            // reachability again and shows the prompt again.
            string text1 = GameSetting.ins.CancelText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
            string text2 = GameSetting.ins.TryAgainText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
            string text3 = GameSetting.ins.DisConnectTipsText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()];
            LoadPanel.ins.ShowTips(text1, text2, text3, OnQuitGame, OnContinueDealIsGotoDownloadBundles);
        }
    }

    /// <summary>
    /// Clears m_IsLoading so the same state runs again on the next Update.
    /// </summary>
    private void OnContinueDealIsGotoDownloadBundles(GameObject obj)
    {
        LoadPanel.ins.SetTipsRootDisActive();
        m_CurLoadState = LoadBundleState.DealIsGotoDownloadBundles;
        m_IsLoading = false;
    }

    private void OnQuitGame(GameObject obj)
    {
        // Used as the cancel callback for every prompt shown by ShowBundleUpdateTips.
        NFLMain.ins.QuitGame();
    }

    private void OnContinueDownloadBundles(GameObject obj)
    {
        // Hides the prompt and starts the download loop.
        LoadPanel.ins.SetTipsRootDisActive();
        m_CurLoadState = LoadBundleState.DownLoadNewBundles;
        m_IsLoading = false;
    }

    private void Update()
    {
        // Each case starts its step only while m_IsLoading is false and sets it true first.
        // Synchronous steps advance the state themselves or through the lines here. Coroutine
        // steps clear the flag only when they finish or when a prompt button is pressed.
        if (m_IsBeginRun)
        {
            switch (m_CurLoadState)
            {
                case LoadBundleState.CheckSBoxBundleRootFolder:
                    if (!m_IsLoading)
                    {
                        m_IsLoading = true;
                        m_LoadedCount = 0;
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.CheckSBoxBundleRootFolder_Begin);
                        CheckSBoxBundleRootFolder();
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.CheckSBoxBundleRootFolder_End);
                        // Logged after the step has actually finished.
                        DebugHandler.Log("步骤1已完成");
                        m_CurLoadState = LoadBundleState.CheckSBoxBuildInfoFile;
                        m_IsLoading = false;
                    }
                    break;
                case LoadBundleState.CheckSBoxBuildInfoFile:
                    if (!m_IsLoading)
                    {
                        m_IsLoading = true;
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.CheckSBoxBuildInfoFile_Begin);
                        CheckSBoxBuildInfoFile();
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.CheckSBoxBuildInfoFile_End);
                        DebugHandler.Log("步骤2已完成");
                        m_CurLoadState = LoadBundleState.CheckIsCanSkipConnectToCDN;
                        m_IsLoading = false;
                    }
                    break;
                case LoadBundleState.CheckIsCanSkipConnectToCDN:
                    if (!m_IsLoading)
                    {
                        m_IsLoading = true;
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.CheckIsCanSkipConnectToCDN_Begin);
                        // The called method chooses the next state itself, so no state is set
                        // here.
                        CheckIsCanSkipConnectToResourceCDN();//检测是否可以跳过连接CDN服务器读取BuildInfo
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.CheckIsCanSkipConnectToCDN_End);
                    }
                    break;
                case LoadBundleState.CopyWebBuildInfoToSBox:
                    if (!m_IsLoading)
                    {
                        m_IsLoading = true;
                        StartCoroutine(CopyWebBuildInfoToSBox());
                        // Logged as soon as the coroutine starts, not when the download ends.
                        DebugHandler.Log("步骤4已完成");
                    }
                    break;
                case LoadBundleState.ReadBuildInfos:
                    if (!m_IsLoading)
                    {
                        m_IsLoading = true;
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.ReadBuildInfos_Begin);
                        ReadBuildInfos();
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.ReadBuildInfos_End);
                        DebugHandler.Log("步骤5已完成");
                    }
                    break;
                case LoadBundleState.CompareAndGetNeedLoadBundleInfoList:
                    if (!m_IsLoading)
                    {
                        m_IsLoading = true;
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.CompareAndGetNeedLoadBundleInfoList_Begin);
                        CompareAndGetNeedLoadBundleInfoList();
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.CompareAndGetNeedLoadBundleInfoList_End);
                        DebugHandler.Log("步骤6已完成");
                    }
                    break;
                case LoadBundleState.DealIsGotoDownloadBundles:
                    if (!m_IsLoading)
                    {
                        m_IsLoading = true;
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.DealIsGotoDownloadBundles_Begin);
                        // With an empty queue there is no prompt. The web copy becomes the sandbox
                        // BuildInfo at once and the state jumps to LoadImportant.
                        if (needLoadBundleInfoList.Count > 0)
                        {
                            DealIsGotoDownloadBundles();
                            DebugHandler.Log("步骤7已完成");
                        }
                        else
                        {
                            LoadPanel.ins.UpdateItemProgress(LoadItem.Bundle, 1f, true);
                            if (File.Exists(sBoxRootPath + "BuildInfoWebCopy.txt"))
                            {
                                File.Copy(sBoxRootPath + "BuildInfoWebCopy.txt", sBoxRootPath + "BuildInfo.txt", true);
                            }
                            m_CurLoadState = LoadBundleState.LoadImportant;
                            m_IsLoading = false;
                        }
                        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.DealIsGotoDownloadBundles_End);
                    }
                    break;
                case LoadBundleState.DownLoadNewBundles:
                    // Downloads one bundle at a time, indexed by m_LoadedCount. After the last
                    // one, UpdateBuildInfoFile switches the state to LoadImportant, so this case
                    // stops starting downloads.
                    if (!m_IsLoading && m_LoadedCount < needLoadBundleInfoList.Count)
                    {
                        m_IsLoading = true;
                        StartCoroutine(LoadAssetBundle(needLoadBundleInfoList[m_LoadedCount]));
                    }
                    break;
                case LoadBundleState.LoadImportant:
                    if (!m_IsLoading)
                    {
                        m_IsLoading = true;
                        StartCoroutine(LoadImportant());
                    }
                    break;
            }
        }
    }

    string GetBundleUpdateSize()
    {
        // Sums the Size column, in bytes, of the queued bundles. Entries that cannot be parsed or
        // are missing are logged and left out. The total becomes the denominator of the download
        // percentage.
        int totalSize = 0;
        for (int i = 0; i < needLoadBundleInfoList.Count; i++)
        {
            if (BundleInfoDicWeb.ContainsKey(needLoadBundleInfoList[i].BundleName))
            {
                int intSize = 0;
                bool flag = int.TryParse(BundleInfoDicWeb[needLoadBundleInfoList[i].BundleName].Size, out intSize);
                if (flag)
                {
                    totalSize += intSize;
                }
                else
                {
                    Debug.LogError("错误:BundleInfoDicWeb中" + needLoadBundleInfoList[i].BundleName + "这项的Bundle size 转换成int出错");
                }
            }
            else
            {
                Debug.LogError("错误:BundleInfoDicWeb中没有" + needLoadBundleInfoList[i].BundleName + "这项");
            }
        }

        m_InitNeedLoadBundleBytes = totalSize;
        return GetFileSizeStr(totalSize);
    }

    string GetFileSizeStr(int fileBytes)
    {
        string str = string.Empty;
        // Rounds up to whole kilobytes. 1500 bytes is 1.46 KB and shows as "2K"; 0 shows as "0K".
        // 3,000,000 bytes is 2930 KB, which is at least 1024, so it shows 2930 / 1024 as "2.86M".
        int kBCount = Mathf.CeilToInt(fileBytes / 1024f);
        if (kBCount < 1024)
        {
            str = kBCount + "K";
        }
        else
        {
            str = (kBCount / 1024f).ToString("F2") + "M";
        }
        return str;
    }

    IEnumerator LoadAssetBundle(LoadBundleType loadBundleType)
    {
        // The bundle is recorded before the download, so an interrupted download ends up as the
        // record's last line. If the name is not in the web list, the coroutine returns without
        // clearing m_IsLoading and no further download starts.
        if (!UpdateHasDownloadBundlesToText(loadBundleType.BundleName)) //m_HasDownloadBundlesDic，m_HasDownloadBundleLastOne更新记录下载过的Bundle，记录下载进度
        {
            yield break;
        }

        LoadPanel.ins.SetBundleLoadActive(true);

        UpdateShowBundleLoadedProgress();

        string FromPath = null;
       
        if (loadBundleType.IsLoadFromStreaming)
        {
            // Builds a path inside the packaged app assets. No shown caller queues a bundle with
            // IsLoadFromStreaming set.
            FromPath = "jar:file://" + Application.dataPath + "!/assets/Android/" + loadBundleType.BundleName + BundleFinallyExtension;
        }
        else
        {
            // CDN path: the version folder, "Android/", the bundle name as listed, and
            // ".assetbundle".
            FromPath = GetWebNewVersionFolderUrl() + GetBuildTargetName() + loadBundleType.BundleName + BundleFinallyExtension;
        }

        #region This can avoid loading bundle failed between "/"
        if (FromPath.Contains(" "))
        {
            // Spaces are percent-encoded so that the request URL stays valid.
            FromPath = FromPath.Replace(" ", "%20");
        }
        #endregion This can avoid loading bundle failed between "/"

        string ToPath = sBoxRootPath + loadBundleType.BundleName + BundleFinallyExtension;

        bool isDelayTimeBegin = false;
        float beginDalayTime = 0;
        using (WWW w = new WWW(FromPath))
        {
            DebugHandler.Log("FromPath: " + FromPath);

            float lastProgress = w.progress;
            bool isConnectOutOfTime = false;
            while (!w.isDone && !isConnectOutOfTime)
            {
                // Uses the same stall timer as CopyWebBuildInfoToSBox. On a timeout the CDN prompt
                // is shown and m_IsLoading stays true.
                if (Mathf.Abs(w.progress - lastProgress) < 0.005f)
                {
                    if (!isDelayTimeBegin)
                    {
                        isDelayTimeBegin = true;
                        beginDalayTime = Time.realtimeSinceStartup;
                    }
                    else
                    {
                        float delayTime = Time.realtimeSinceStartup - beginDalayTime;
                        if (delayTime > GameSetting.ins.ConnectWebMaxTime)
                        {
                            isConnectOutOfTime = true;
                            Debug.LogError("下载超时");
                            LoadPanel.ins.ShowChangeCDN(false);
                            w.Dispose();
                            yield break;
                        }
                    }
                }
                else
                {
                    isDelayTimeBegin = false;
                }
                lastProgress = w.progress;
                yield return new WaitForEndOfFrame();
            }

            //下载发生错误
            if (!isConnectOutOfTime && w.isDone)
            {
                // An error shows the CDN prompt and leaves the state blocked, as a timeout does.
                if (w.error != null)
                {
                    Debug.LogError(w.error + ": " + FromPath);
                    LoadPanel.ins.ShowChangeCDN(false);
                }
                else
                {
                    //下载成功保存文件到本地
                    byte[] bundle = w.bytes;
                    // Saves under the name as listed, unlike GetBundleLoadPath, which lowercases
                    // it. Sandbox loads therefore find these files only for lowercase names.
                    int length = bundle.Length;
                    FileInfo t = new FileInfo(ToPath);
                    if (t.Exists)
                    {
                        t.Delete();
                    }
                    Stream sw = t.Create();
                    sw.Write(bundle, 0, length);
                    sw.Close();
                    sw.Dispose();

                    t = null;
                    sw = null;

                    //加载下一个Bundle
                    yield return null;

                    if (loadBundleType != null)
                    {
                        if(loadBundleType.IsLoadFromStreaming)
                        {
                            DebugHandler.Log("需要从StreaingAsset文件夹下Copy的Bundle资源：" + loadBundleType.BundleName + "已经成功复制到沙盒的NFL文件夹中！");
                        }
                        else
                        {
                            DebugHandler.Log("需要从Web端加载的Bundle资源：" + loadBundleType.BundleName + "已经成功下载到沙盒的NFL文件夹中！");
                        }

                        // Marks the entry loaded; UpdateBuildInfoFile is the change callback
                        // attached to it.
                        loadBundleType.IsLoaded = true;

                        try
                        {
                            // Adds this bundle's listed Size to the running total. A missing entry
                            // or a bad number is logged and adds nothing.
                            m_HasLoadedBundelBytes = m_HasLoadedBundelBytes + int.Parse(BundleInfoDicWeb[loadBundleType.BundleName].Size);
                        }
                        catch
                        {
                            Debug.LogError("错误:BundleInfoDicWeb中没有" + loadBundleType.BundleName + "这项,或其在文本中的Size转换成int出错!");
                        }
                        
                        UpdateShowBundleLoadedProgress();

                        // Lets Update start the next queued bundle once m_LoadedCount has
                        // advanced.
                        m_IsLoading = false;
                    }
                }
            }
        }
    }

    void UpdateShowBundleLoadedProgress()
    {
        // With 512,000 of 2,048,000 bytes done, the text reads "500K/1.95M" and the progress reads
        // 0.25, shown as "25.00%".
        string sizeShowStr = GetFileSizeStr(m_HasLoadedBundelBytes) + "/" + m_UpdateSizeStr;
        float progress = m_HasLoadedBundelBytes / (float)m_InitNeedLoadBundleBytes;
        float progress2 = progress * 100;
        string progressShowStr = progress2.ToString("F2") + "%";
        LoadPanel.ins.UpdateBundleLoadProgress(progress, progressShowStr, sizeShowStr);
    }

    bool UpdateHasDownloadBundlesToText(string bundleName)
    {
        // A bundle already recorded returns true without writing, so a retried download does not
        // add a duplicate line.
        if (m_HasDownloadBundlesDic.ContainsKey(bundleName))
        {
            return true;
        }

        if(!BundleInfoDicWeb.ContainsKey(bundleName))
        {
            Debug.LogError("错误:BundleInfoDicWeb中没有" + bundleName + "这项");
            return false;
        }

        string hasDownLoadText = sBoxRootPath + "HasDownloadBundles.Text";
        FileInfo tempInfo = new FileInfo(hasDownLoadText);
        // AppendText creates the record file if it does not exist yet.
        using (StreamWriter sw = tempInfo.AppendText())
        {
            string text = bundleName + MBundleItemSplitChar + BundleInfoDicWeb[bundleName].MD5;
            sw.WriteLine(text);
        }
        tempInfo = null;
        m_HasDownloadBundlesDic.Add(bundleName, BundleInfoDicWeb[bundleName].MD5);
        return true;
    }

    void ReadHasDownloadBundlesToText()
    {
        // Each non-empty line is "name,MD5". The name on the last parsed line becomes
        // m_HasDownloadBundleLastOne. A duplicate name is logged, and Add then throws; a line
        // without a comma fails at strs[1]. Either failure drops the whole record and its file.
        m_HasDownloadBundlesDic.Clear();
        string hasDownLoadText = sBoxRootPath + "HasDownloadBundles.Text";
        FileInfo tempInfo = new FileInfo(hasDownLoadText);
        if (tempInfo.Exists)
        {
            bool isHasError = false;
            using (StreamReader sr = tempInfo.OpenText())
            {
                string readLine = string.Empty;
                while ((readLine = sr.ReadLine()) != null)
                {
                    if(!readLine.Equals(string.Empty))
                    {
                        try
                        {
                            string[] strs = readLine.Split(MBundleItemSplitChar);
                            m_HasDownloadBundleLastOne = strs[0];
                            if(m_HasDownloadBundlesDic.ContainsKey(strs[0]))
                            {
                                Debug.LogError("错误:HasDownloadBundles.Text中有重复项" + strs[0] + ",抛出异常");
                            }
                            m_HasDownloadBundlesDic.Add(strs[0],strs[1]);
                        }
                        catch
                        {
                            isHasError = true;
                            break;
                        }
                    }
                }
            }
            if (isHasError)
            {
                File.Delete(hasDownLoadText);
                m_HasDownloadBundlesDic.Clear();
                m_HasDownloadBundleLastOne = string.Empty;
            }
            else
            {
                DebugHandler.Log("HasDownloadBundleLastOne: " + m_HasDownloadBundleLastOne);
            }
        }
    }

    public void OnContinueDownLoad(GameObject obj)
    {
        // Public callback that runs the progress report and the update prompt again.
        DealIsGotoDownloadBundles();
    }


    static string GetBuildTargetName()
    {
        string targetName = string.Empty;
        // Always returns "Android/", trailing slash included, as the platform folder on the CDN.
        targetName = "Android/";
        return targetName;
    }

    public void ReadBuildInfoFromPath(string path, ref List<BundleInfo> bundleInfoList,ref string bundleVersion,bool isOnlyReadBundleVersion)
    {
        // Layout: the first non-empty line is the version, the second is skipped, and each later
        // line is one bundle row. Blank lines are dropped before counting. A full read clears the
        // list first, so a missing file leaves it empty. A file with fewer than three non-empty
        // lines is deleted, and both the list and the version stay as they are.
        if(!isOnlyReadBundleVersion)
        {
            bundleInfoList.Clear();
        }

        StreamReader m_BILocalReader = null;
        string readLine;
        List<string> lineList = new List<string>();
        
        try
        {
            // A file that cannot be opened is logged and ends the read; the version stays
            // unchanged.
            m_BILocalReader = File.OpenText(path);
        }
        catch (Exception)
        {
            Debug.LogError("未找到BundleInfo文件，路径:" + path);
            return;
        }

        while ((readLine = m_BILocalReader.ReadLine()) != null)
        {
            if (readLine.Equals(string.Empty))
            {
                continue;
            }
            lineList.Add(readLine);
        }

        m_BILocalReader.Close();
        m_BILocalReader.Dispose();

        if (lineList.Count < 3)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        else
        {
            // The version is the whole first line, "version" prefix included, and
            // IsSboxBuildInfoTextTooOld expects it in that form.
            bundleVersion = lineList[0];
            DebugHandler.Log("5.读取解析路径：" + path + "的Bundle版本号成功");
            if (!isOnlyReadBundleVersion)
            {
                for (int i = 2; i < lineList.Count; i++)
                {
                    AddBundleInfoToList(lineList[i], ref bundleInfoList,path);
                }
                DebugHandler.Log("5.读取解析路径：" + path + "的BuildInfo/BuildInfoWebCopy文件内容成功");
            }
        }

        lineList.Clear();
        lineList = null;
    }

    public void ReadBuildInfoFromRes(ref List<BundleInfo> bundleInfoList, ref string bundleVersion, bool isOnlyReadBundleVersion)
    {
        if (!isOnlyReadBundleVersion)
        {
            bundleInfoList.Clear();
        }

        // Unlike the file reader, this expects the TextAsset to exist, and it takes the version
        // and the skipped line by position, even if they are blank.
        TextAsset bundleInfo = Resources.Load("BuildInfo") as TextAsset;
        string allDatas = bundleInfo.text;

        //加了以后可以去掉\r
        allDatas = allDatas.Replace("\r", string.Empty);
        // "\r" is removed before splitting on "\n", so text with Windows line endings gives the
        // same lines.
        string[] lineStrs = allDatas.Split('\n');

        bundleVersion = lineStrs[0];
        DebugHandler.Log("5.读取解析Resources文件夹下的Bundle版本号成功！");

        if (!isOnlyReadBundleVersion)
        {
            // Bundle rows start at index 2, as in ReadBuildInfoFromPath, and blank rows are
            // skipped.
            for (int i = 2; i < lineStrs.Length; i++)
            {
                if (lineStrs[i].Equals(string.Empty))
                {
                    continue;
                }

                AddBundleInfoToList(lineStrs[i], ref bundleInfoList, string.Empty);
                
            }
            DebugHandler.Log("5.读取解析Resources文件夹下的BuildInfo文件内容成功！");
        }
        bundleInfo = null;
        allDatas = null;
        lineStrs = null;
    }

    void AddBundleInfoToList(string line, ref List<BundleInfo> bundleInfoList,string path)
    {
        if (line.Equals(string.Empty))
        {
            return;
        }

        // Columns: 0 name, 1 all-in-one flag ("1" means true), 2 MD5, 3 dependencies joined by
        // '+', 4 size in bytes. "ui,1,abc,common+fonts,2048" gives Name ui, IsAllInOne true, MD5
        // abc, Dependencies [common, fonts] and Size "2048".
        string[] columnStrs = line.Split(MBundleItemSplitChar);

        BundleInfo bundleInfo = new BundleInfo();

        try
        {
            bundleInfo.Name = columnStrs[0];
            bundleInfo.IsAllInOne = columnStrs[1].Equals("1");
            bundleInfo.MD5 = columnStrs[2];
            bundleInfo.Size = columnStrs[4];
        }
        catch
        {
            // For a row from a file, a row with too few columns deletes that file and adds
            // nothing. Rows from Resources pass an empty path and continue.
            if(!path.Equals(string.Empty))
            {
                FileInfo fileInfo = new FileInfo(path);
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                    return;
                }
            }
        }
      
        //split Dependencies
        if(string.IsNullOrEmpty(columnStrs[3]))
        {
            bundleInfo.Dependencies.Clear();
        }
        else
        {
            // Empty pieces, as in "a++b" or a trailing '+', are skipped, so only real names become
            // dependencies.
            string[] dependencyBundles = columnStrs[3].Split(MBundleDpsSplitChar);
            if (dependencyBundles.Length <= 0)
            {
                bundleInfo.Dependencies.Clear();
            }
            else
            {
                for (int i = 0; i < dependencyBundles.Length; i++)
                {
                    if (!string.IsNullOrEmpty(dependencyBundles[i]))
                    {
                        bundleInfo.Dependencies.Add(dependencyBundles[i]);
                    }

                }
            }
            dependencyBundles = null;
        }

        //add bundleInfo
        bundleInfoList.Add(bundleInfo);

        columnStrs = null;
    }

    public void UpdateBuildInfoFile()
    {
        // Runs through the change callback of a queued entry. It counts finished downloads and
        // reports progress.
        m_LoadedCount++;
        GetLoadingBundleProgress();

        // After the last download the web copy is moved over BuildInfo.txt, so the web copy no
        // longer exists and the sandbox list now records the new version. Stray bundles are
        // deleted and the state switches to LoadImportant.
        if (m_LoadedCount == needLoadBundleInfoList.Count)
        {
            string curLocalEndFile = sBoxRootPath + "BuildInfo.txt";
            string webCopyFileTemp = sBoxRootPath + "BuildInfoWebCopy.txt";
            FileInfo t = new FileInfo(curLocalEndFile);
            FileInfo t2 = new FileInfo(webCopyFileTemp);
            if (t.Exists)
            {
                t.Delete();
            }

            if (t2.Exists)
            {
                t2.MoveTo(curLocalEndFile);
            }

            DebugHandler.Log("在沙盒文件中的Bundle资源与服务端同步后，对沙盒文件中的BuildInfo文件进行更新维护成功！");

            DealAtLoadBundlesEnd();

            m_CurLoadState = LoadBundleState.LoadImportant;
            m_IsLoading = false;
        }
    }

    void DealAtLoadBundlesEnd()
    {
        // Deletes every sandbox file ending exactly in ".assetbundle" whose base name is not in
        // the web list. The extension is compared case-sensitively.
        string[] files = Directory.GetFiles(sBoxRootPath, "*.*", SearchOption.AllDirectories);
        for (int i = 0; i < files.Length; i++)
        {
            FileInfo info = new FileInfo(files[i]);
            if (info != null && info.Exists && info.Extension.Equals(BundleFinallyExtension))
            {
                string bundleName = Path.GetFileNameWithoutExtension(files[i]);
                if(!BundleInfoListWeb.Exists(delegate (BundleInfo t) { return t.Name.Equals(bundleName); }))
                {
                    info.Delete();
                }
            }
            info = null;
        }
    }

    void GetLoadingBundleProgress()
    {
        // An empty queue counts as complete and raises the all-done event.
        if (needLoadBundleInfoList.Count == 0)
        {
            LoadPanel.ins.UpdateItemProgress(LoadItem.Bundle, 1f, true);
            DebugHandler.Log("加载项四已完成");
            if (this.allNeedBundlesLoadingSuccessEvent != null)
            {
                this.allNeedBundlesLoadingSuccessEvent();
            }
        }
        else
        {
            float percent = 0;

            // With 3 of 4 bundles done the bar is set to 0.75 and the current-bundle event fires;
            // at 4 of 4 the item is marked done and the all-done event fires instead.
            percent = (float)m_LoadedCount / (float)needLoadBundleInfoList.Count;

            LoadPanel.ins.UpdateItemProgress(LoadItem.Bundle, percent, m_LoadedCount == needLoadBundleInfoList.Count);
            if (m_LoadedCount == needLoadBundleInfoList.Count)
            {
                DebugHandler.Log("加载项四:所有需要从Web下载的Bundle已下载完成");
            }

            if (m_LoadedCount < needLoadBundleInfoList.Count)
            {
                if (currentBundleLoadingSuccessEvent != null)
                {
                    currentBundleLoadingSuccessEvent();
                }
            }
            else if (m_LoadedCount == needLoadBundleInfoList.Count)
            {
                if (allNeedBundlesLoadingSuccessEvent != null)
                {
                    allNeedBundlesLoadingSuccessEvent();
                }
            }
        }
    }

    #region Old LoadBundleFunc
    /// <summary>
    /// Cache of opened bundles by name. LoadABundle_Coroutine inserts null before it starts
    /// loading, so that bundle is not loaded twice; a reader that arrives meanwhile gets null.
    /// </summary>
    public Dictionary<string, AssetBundle> m_LoadedBundleDic = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// The web list keyed by name, filled in CompareAndGetNeedLoadBundleInfoList. Its keys decide
    /// which names count as bundles in the LoadObject path.
    /// </summary>
    public Dictionary<string, BundleInfo> BundleInfoDicWeb = new Dictionary<string, BundleInfo>();
    /// <summary>
    /// 已经加载的资源包容器， 以Bundle名称为Key存储，方便调用
    /// </summary>
    public class BundleObject
    {
        /// <summary>
        /// Holds a coroutine's result; the caller reads obj after the coroutine has finished.
        /// </summary>
        public object obj;
    }

    /// <summary>
    /// 资源包类
    /// </summary>
    public class AssetBundleClass
    {
        /// <summary>
        /// AssetBundle对象
        /// </summary>
        public AssetBundle bundle;
    }

    public object LoadObject(LoadAssetType loadType, string objectName, bool isAutoUnload = false)
    {
        // Loads synchronously. The result is the asset itself, or a new instance for
        // LoadAssetType.objects, or null.
        return _loadObject(loadType, objectName, isAutoUnload);
    }


    /// <summary>
    /// 具体加载对象,返回一个Bundle对象obj
    /// </summary>
    private object _loadObject(LoadAssetType loadType, string objectName, bool isAutoUnload = false)
    {
        // The object name and the type name are lowercased. The object is looked up in a bundle of
        // the same name if one is listed, otherwise in the bundle named after the load type. With
        // LoadAssetType.logic and "MissionData" the bundle is "logic" unless "missiondata" is
        // listed.
        if (string.IsNullOrEmpty(objectName))
        {
            return null;
        }

        string loadTypeStr = loadType.ToString().ToLower();
        objectName = objectName.ToLower();
        string bundleName = BundleInfoDicWeb.ContainsKey(objectName) ? objectName : loadTypeStr;

        UnityEngine.Object obj = null;
        AssetBundle loadedBundle = null;
        if (!m_LoadedBundleDic.ContainsKey(bundleName))
        {
            loadedBundle = LoadABundle(bundleName);
        }
        else
        {
            loadedBundle = m_LoadedBundleDic[bundleName];
        }

        if (loadedBundle != null)
        {
            obj = loadedBundle.LoadAsset(objectName);
            // For objects a new instance is returned with zero rotation, unit scale and active
            // state; the prefab itself is not handed out.
            if (loadType == LoadAssetType.objects)
            {
                GameObject newObj = GameObject.Instantiate(obj as GameObject);
                newObj.transform.localEulerAngles = Vector3.zero;
                newObj.transform.localScale = Vector3.one;
                newObj.SetActive(true);
                obj = null;
                return newObj;
            }
            return obj;
        }

        DebugHandler.LogError("错误:未能Load名为" + objectName + "的Bundle对象");
        return null;
    }

    void UnloadBundles()
    {
    }

    private AssetBundle LoadABundle(string bundleName)
    {
        // Loads dependencies depth-first before the bundle itself, skipping any already cached.
        if (!BundleInfoDicWeb.ContainsKey(bundleName))
        {
            Debug.LogError("Can't Load bundle! name: " + bundleName);
            return null;
        }

        if (BundleInfoDicWeb[bundleName].Dependencies.Count > 0)
        {
            for (int n = 0; n < BundleInfoDicWeb[bundleName].Dependencies.Count; n++)
            {
                if (!m_LoadedBundleDic.ContainsKey(BundleInfoDicWeb[bundleName].Dependencies[n]))
                {
                    LoadABundle(BundleInfoDicWeb[bundleName].Dependencies[n]);
                }
            }
        }

        if (!m_LoadedBundleDic.ContainsKey(bundleName))
        {
            // A null result is cached too, so later calls return null without trying again.
            AssetBundle bundle = LoadBundleFromFile(bundleName);
            m_LoadedBundleDic.Add(bundleName, bundle);
            return bundle;
        }
        return m_LoadedBundleDic[bundleName];
    }

    AssetBundle LoadBundleFromFile(string bundleName)
    {
        if (!BundleIsLoadFromStreamingDic.ContainsKey(bundleName))
        {
            Debug.LogError("错误:finalBundleDic中没有" + bundleName + "这一项");
            return null;
        }
        // The streaming flag chosen in the compare step decides between the app package and the
        // sandbox folder.
        string ToPath = GetBundleLoadPath(BundleIsLoadFromStreamingDic[bundleName], bundleName);

        AssetBundle bundle = AssetBundle.LoadFromFile(ToPath);
        AssetBundle bundle1 = LoadBundleFromDecryption(bundle, bundleName);
        return bundle1;
    }

    string GetBundleLoadPath(bool isLoadFromStreaming, string bundleName)
    {
        string result = string.Empty;
        if (isLoadFromStreaming)
        {
            // The packaged path uses "!assets/Android" and the lowercased name. The sandbox path
            // also lowercases the name.
            result = Application.dataPath + "!assets/Android";
            result = result + "/" + bundleName.ToLower() + "." + BundleExtention;
        }
        else
        {
            result = sBoxRootPath + bundleName.ToLower() + "." + BundleExtention;
        }
        return result;
    }

    string GetBundleFilePath(bool isLoadFromStreaming, string bundleName)
    {
        string result = string.Empty;
        if (isLoadFromStreaming)
        {
            // Unlike GetBundleLoadPath, the packaged path keeps "!/" and the name's case. Shown
            // callers pass false, which gives the same sandbox path as the loader.
            result = Application.dataPath + "!/assets/Android/" + bundleName + BundleFinallyExtension;
        }
        else
        {
            result = sBoxRootPath + bundleName.ToLower() + "." + BundleExtention;
        }
        return result;
    }

    AssetBundle LoadBundleFromDecryption(AssetBundle bundle, string bundlename)
    {
        AssetBundle assetBundle = null;
        // When encryption is on, the bundle on disk only wraps a TextAsset named after the bundle,
        // whose bytes are the real bundle XOR-encoded. The wrapper is unloaded after decoding, and
        // the real bundle is opened from memory.
        if (GameSetting.ins.BundleIsEncrypted)
        {
            TextAsset txt = bundle.LoadAsset(bundlename) as TextAsset;
            byte[] content = txt.bytes;
            byte[] result = Decryption(content);

            bundle.Unload(true);
            bundle = null;
            assetBundle = AssetBundle.LoadFromMemory(result);
            content = null;
            result = null;
            txt = null;
        }
        else
        {
            assetBundle = bundle;
        }
        // A garbage collection is forced after each bundle load to release the temporary byte
        // arrays.
        System.GC.Collect();
        return assetBundle;
    }

    /// <summary>
    /// 加载对象(协成)
    /// </summary>
    public IEnumerator LoadObject_Coroutine(BundleObject bundleObj, LoadAssetType loadType, string objectName, bool isAutoUnload = false)
    {
        // The caller passes a BundleObject and reads its obj field after this completes. With an
        // empty name obj is left unset.
        yield return StartCoroutine(_loadObject_Coroutine(bundleObj, loadType, objectName, isAutoUnload));
    }
    IEnumerator _loadObject_Coroutine(BundleObject outObj, LoadAssetType loadType, string objectName, bool isAutoUnload = false)
    {
        if (string.IsNullOrEmpty(objectName))
        {
            outObj = null;
            yield break;
        }

        string loadTypeStr = loadType.ToString().ToLower();
        objectName = objectName.ToLower();
        string bundleName = BundleInfoDicWeb.ContainsKey(objectName) ? objectName : loadTypeStr;

        AssetBundle loadedBundle = null;
        if (!m_LoadedBundleDic.ContainsKey(bundleName))
        {
            // Waits for the bundle and its dependencies. Afterwards the cache entry may still be
            // null if the load failed.
            yield return StartCoroutine(LoadABundle_Coroutine(bundleName));

            if (m_LoadedBundleDic.ContainsKey(bundleName))
            {
                loadedBundle = m_LoadedBundleDic[bundleName];
            }

            if (loadedBundle == null)
            {
                Debug.LogError("错误:从缓存加载" + bundleName + "失败");
            }
        }
        else
        {
            loadedBundle = m_LoadedBundleDic[bundleName];
        }

        if (loadedBundle != null)
        {
            if (loadType == LoadAssetType.objects)
            {
                // Objects load asynchronously as a GameObject and are handed back as a new
                // instance with rotation and scale reset, like the synchronous path.
                AssetBundleRequest objRequest = loadedBundle.LoadAssetAsync<GameObject>(objectName);
                yield return objRequest;
                GameObject objPrefab = objRequest.asset as GameObject;
                GameObject returnObj = GameObject.Instantiate(objPrefab);
                returnObj.transform.localEulerAngles = Vector3.zero;
                returnObj.transform.localScale = Vector3.one;
                returnObj.SetActive(true);
                objPrefab = null;
                outObj.obj = returnObj;
            }
            else
            {
                AssetBundleRequest objRequest = loadedBundle.LoadAssetAsync(objectName);
                yield return objRequest;
                outObj.obj = objRequest.asset;
            }
        }
    }

    IEnumerator LoadABundle_Coroutine(string bundleName)
    {
        // Dependencies are loaded one after another, each waited on before the next starts.
        if (BundleInfoDicWeb[bundleName].Dependencies.Count > 0)
        {
            int n = 0;
            while (n < BundleInfoDicWeb[bundleName].Dependencies.Count)
            {
                if (!m_LoadedBundleDic.ContainsKey((BundleInfoDicWeb[bundleName].Dependencies[n])))
                {
                    yield return StartCoroutine(LoadABundle_Coroutine(BundleInfoDicWeb[bundleName].Dependencies[n]));
                }
                n++;
            }
        }

        AssetBundleClass loadedBundle = new AssetBundleClass();
        if (!m_LoadedBundleDic.ContainsKey(bundleName))
        {
            // The null placeholder marks this bundle as in progress before the first yield.
            m_LoadedBundleDic.Add(bundleName, null);
            yield return StartCoroutine(LoadBundleFromFile_Coroutine(bundleName, loadedBundle));
        }
    }

    IEnumerator LoadBundleFromFile_Coroutine(string bundleName, AssetBundleClass loadedBundle)
    {
        if (!BundleInfoDicWeb.ContainsKey(bundleName))
        {
            Debug.LogError("错误:finalBundleDic中没有" + bundleName + "这一项");
            yield break;
        }

        // Chooses the same path as the synchronous loader.
        string path = GetBundleLoadPath(BundleIsLoadFromStreamingDic[bundleName], bundleName);

        AssetBundleCreateRequest fileRequest = AssetBundle.LoadFromFileAsync(path);
        yield return fileRequest;
        
        yield return StartCoroutine(LoadBundleFromDecryption_Coroutine(fileRequest.assetBundle, bundleName, loadedBundle));
    }

    IEnumerator LoadBundleFromDecryption_Coroutine(AssetBundle bundle, string bundleName, AssetBundleClass loadedBundle)
    {
        // Decodes in the same way as LoadBundleFromDecryption but opens the decoded bytes
        // asynchronously. The cache entry is filled, replacing the placeholder, only at the end.
        if (GameSetting.ins.BundleIsEncrypted)
        {
            TextAsset txt = bundle.LoadAsset(bundleName) as TextAsset;
            byte[] content = txt.bytes;
            byte[] result = Decryption(content);
            bundle.Unload(true);
            AssetBundleCreateRequest memoryRequest = AssetBundle.LoadFromMemoryAsync(result);
            yield return memoryRequest;
            loadedBundle.bundle = memoryRequest.assetBundle;
            content = null;
            result = null;
        }
        else
        {
            loadedBundle.bundle = bundle;
        }

        System.GC.Collect();
        m_LoadedBundleDic[bundleName] = loadedBundle.bundle;
    }

    byte[] Decryption(byte[] data)
    {
        // Decodes in place and returns the same array.
        packXor(data, data.Length, GameSetting.ins.BundlePw);
        return data;
    }

    void packXor(byte[] _data, int _len, string _pstr)
    {
        int _iLen = _len;
        int _iPsrIndex = 0;
        // Only the first min(length, BundleEncryptAmount) bytes are XORed; the rest pass through
        // unchanged. With a 3-character key and an amount of 5, bytes 0 to 4 use key characters 0,
        // 1, 2, 0, 1. XOR undoes itself, so the same routine also encodes. Each key character is
        // cast to byte, which keeps only its low 8 bits.
        _iLen = (GameSetting.ins.BundleEncryptAmount > _iLen ? _iLen : GameSetting.ins.BundleEncryptAmount);
        for (int _iIndex = 0; _iIndex < _iLen; ++_iIndex)
        {
            if (_iPsrIndex >= _pstr.Length)//密码不够长循环使用前面的值
            {
                _iPsrIndex = 0;
            }
            _data[_iIndex] ^= (byte)_pstr[_iPsrIndex++];
        }
    }
    #endregion Old LoadBundleFunc

    private void Start()
    {
        // Test mode loads data directly from Start. LoadObject finds bundles only through
        // BundleInfoDicWeb and BundleIsLoadFromStreamingDic, which this class fills in its compare
        // step.
        if (IsAsTest)
        {
            LoadImportantAsTest();
        }
    }
    void LoadImportantAsTest()
    {
        // Loads the same data as LoadImportant but builds only the ship and gun info tables, shows
        // no progress and deletes no files.
        Singleton<NorneDor.CfgMgr>.Instance.Init();
        Wars_Values.dataPath = (Wars_Values.ab_handler.LoadObject(LoadAssetType.logic, "DataPath", false) as GameObject).GetComponent<Wars_ResourcePath>();
        Wars_Values.p_data.p_unlockedShips = new bool[Wars_Values.dataPath.shipData.Length];
        Wars_Values.missionData = (Wars_Values.ab_handler.LoadObject(LoadAssetType.logic, "MissionData", false) as GameObject).GetComponent<Wars_MissionData>();

        Wars_Values.LoadTypesShipInfos();
        Wars_Values.LoadTypesGunInfos();

        runLoadImportant = true;
        Debug.Log("LoadImportant finished!");
    }

    /// <summary>
    /// 查询当前Bundle文件在服务端的BuildInfo文件中是否有对应的Bundle信息
    /// </summary>
    /// <param name="webBundleName"></param>
    /// <param name="webBundleMD5"></param>
    /// <param name="notUsedBundleNamesList"></param>
    /// <param name="sBoxFilePaths"></param>
    void CheckIsBundleResHas(string webBundleName,string webBundleMD5,ref List<string> notUsedBundleNamesList,ref string[] sBoxFilePaths)
    {
        // If the packaged copy has the same MD5, the bundle is loaded from the package and its
        // sandbox file is marked for deletion. Otherwise the bundle is queued for download from
        // the sandbox, and its sandbox file is marked for deletion unless the record already holds
        // this name with the same MD5.
        BundleInfo resBundleInfo = BundleInfoListRes.Find(delegate (BundleInfo t) { return t.Name.Equals(webBundleName); });
        if (resBundleInfo != null)
        {
            if (resBundleInfo.MD5.Equals(webBundleMD5))
            {
                BundleIsLoadFromStreamingDic.Add(webBundleName, true);
                notUsedBundleNamesList.Add(webBundleName);
            }
            else
            {
                BundleIsLoadFromStreamingDic.Add(webBundleName, false);
                AddNeedDownloadBundleToList(webBundleName, false);

                if(m_HasDownloadBundlesDic.ContainsKey(webBundleName) && m_HasDownloadBundlesDic[webBundleName].Equals(webBundleMD5))
                {
                    return;
                }

                notUsedBundleNamesList.Add(webBundleName);
            }
        }
        else
        {
            BundleIsLoadFromStreamingDic.Add(webBundleName, false);
            AddNeedDownloadBundleToList(webBundleName, false);

            if (m_HasDownloadBundlesDic.ContainsKey(webBundleName) && m_HasDownloadBundlesDic[webBundleName].Equals(webBundleMD5))
            {
                return;
            }

            notUsedBundleNamesList.Add(webBundleName);
        }
    }

    void DeleteNotUsedBundleInSBox(ref List<string> notUsedBundleNamesList,ref string[] sBoxFilePaths)
    {
        // Scans only the snapshot paths. A file is deleted when it ends exactly in ".assetbundle"
        // and its base name is in the list.
        for (int j = 0; j < sBoxFilePaths.Length; j++)
        {
            FileInfo info = new FileInfo(sBoxFilePaths[j]);
            if (info != null && info.Exists && info.Extension.Equals(BundleFinallyExtension))
            {
                string bundleName = Path.GetFileNameWithoutExtension(sBoxFilePaths[j]);
                if (notUsedBundleNamesList.Contains(bundleName))
                {
                    info.Delete();
                }
            }
            info = null;
        }
    }
}
