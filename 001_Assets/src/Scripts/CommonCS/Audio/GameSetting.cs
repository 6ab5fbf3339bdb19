/*
 * Holds startup settings edited in the Unity inspector, such as web and bundle URLs, tutorial and
 * SDK switches, the language choice, and texts for loading, update and CDN prompts, and publishes
 * itself through the static ins. Awake keeps the object across scenes, optionally wipes all
 * PlayerPrefs, keeps the app running in the background and caps the frame rate at 30.
 */
using NorneDor;
using UnityEngine;

public class GameSetting : MonoBehaviour
{
    public bool IsClearPlayerPrefs;
    public bool IsNeedTutorial = true;
    public bool IsUseOwnLogin = true;
    public bool IsOpenSDK = false;
    public float m_DefaultSensitivity = 5f;
    public string LoginWebUrl = "abc";        //HTTP Server位置在這邊設
    public string[] LoadingTipsText;
    public string[] DisConnectTipsText; 

    public string[] CancelText;
    public string[] ConfirmText;

    public string[] TryAgainText;

    public string[] GameHasNewVersionText; 
    public string[] RecommendUpdateVersionText; 
    public string[] HasLoginNewVersionText;

    public string[] UpdateText; 
    public string[] ThisUpdateSizeText;
    public string[] IsWifiText;
    public string[] IsNotWifiText;
    public string[] UpdateSizeText;
    public string[] UpdatingText;

    public string[] CdnChangeTips;

    public string[] Cdn1Text;
    public string[] Cdn2Text;

    public bool IsUseSystemLanguage = true;
    public SystemLanguage m_LanguageType = SystemLanguage.ChineseSimplified ;
    public bool isAllowedAnalytics = true;

	public string version = "000000";
    public string ChannelName = "10000";

    public int BundleEncryptAmount = 3;
    public string BundleResourceWebUrl = "abc";      //AssetBundle位置在這邊設
    public string BundleResourceWebUrl2 = "abc";      //AssetBundle位置在這邊設
    public string NowUsingCdnUrl = "abc";
    public string BundlePw = "abc";
    public string NflDataPw = "abcABCab";
    public bool BundleIsEncrypted = true;
    public float ConnectWebMaxTime = 30f;

    /// <summary>
    /// Null until this component's Awake runs; a later Awake on another copy replaces it.
    /// </summary>
    public static GameSetting ins = null;

	public const int MPartTypesCount = 4;
	public const int MPartLinesCount = 5;
    [HideInInspector]public char WebCdnUrlStrSplitChar = ',';

	void Awake() { 
		ins = this;
		DontDestroyOnLoad(this.gameObject);
        // With IsClearPlayerPrefs on, every run of this Awake deletes and saves, so stored
        // preferences start empty.
        if( IsClearPlayerPrefs ) {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
        Application.runInBackground = true;
        Application.targetFrameRate = 30;
	}
}
