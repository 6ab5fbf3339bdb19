/*
 * Drives the Loading scene. Awake keeps the object across loads and picks a random background.
 * Start unloads every cached AssetBundle, shows a random tip, and loads
 * ChangeScenePanel.m_SceneName asynchronously with activation held back while the progress bar
 * fills. When EventClass.OnChangeScene fires, the object unsubscribes, waits 1 s, fades out, and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

public class LoadingScene : MonoBehaviour {
    public string m_TextureAddr = string.Empty;
    public int m_TextureCount = 3;
    public RawImage m_BKImage;
    public float m_ShowFromAlpha = 0.5f;
    public float m_ShowToAlpha = 1;
    public float m_ShowChangeTime = 1;
    public float m_HideFromAlpha = 1;
    public float m_HideToAlpha;
    public float m_HideChangeTime = 1.5f;
    Texture m_LoadedTexture;
    public static LoadingScene _ins;

    //myLoadingScene process
    public Slider progressSlider;
	public Text promptText;
	AsyncOperation asyncObj;
    
	int loadingProgress = 0;
	public int LoadingProgress {
		get { return loadingProgress; }
		set {
			loadingProgress = value;
			// The slider takes a 0–1 value, so a progress of 50 shows as 0.5.
			progressSlider.value = loadingProgress / 100f;
		}
	}

    //Life Cycle
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        _ins = this;
        SetBKImage();
    }

    void Start()
    {
		ClearDirty();
		promptText.text = GetPromptText ();
        StartCoroutine(AsyncLoadTargetScene());
        EventClass.OnChangeScene += OnChangeScene;
    }

	string GetPromptText(){
		string promptText = null;
        var allWarsTipsCfgs = Singleton<NorneDor.CfgMgr>.Instance.GetUniqueDic<NorneDor.WarsTipsCfg>(NorneDor.CfgType.WarsTips);
        // Random.Range with ints excludes its upper bound, so with 5 tips the key is 1 through 5.
        int textCount = UnityEngine.Random.Range(1, allWarsTipsCfgs.Count + 1);

        NorneDor.WarsTipsCfg tipsCfgItem = Singleton<NorneDor.CfgMgr>.Instance.GetFromUniqueDic<NorneDor.WarsTipsCfg>(NorneDor.CfgType.WarsTips, textCount);
		promptText = tipsCfgItem.Descr;
		
		return promptText;
	}

    //On Change Scene
    void OnChangeScene()
    {
        EventClass.OnChangeScene -= OnChangeScene;
        StartCoroutine(HideThisUI());
    }

    IEnumerator HideThisUI()
    {
        yield return new WaitForSeconds(1f);

        // Waiting on the fade makes destruction happen only after it finishes (by default alpha 1
        // to 0 over 1.5 s).
        yield return StartCoroutine(UITween.ins.ShowA_Cor(this.gameObject, m_HideFromAlpha, m_HideToAlpha, m_HideChangeTime, null));

        // With the defaults, the object is removed about 3 s after the event: 1 s wait, 1.5 s
        // fade, 0.5 s delay.
        Invoke("DestroySelf", 0.5f);
    }

    //DestroySelf
    void DestroySelf()
    {
        DestroyImmediate(this.gameObject);
    }

    //Clear dictory
    static void ClearDirty()
    {
        foreach(KeyValuePair<string, AssetBundle> ab in Wars_Values.ab_handler.m_LoadedBundleDic)
        {
            // Unload(false) frees the bundle data but keeps assets already loaded from it.
            ab.Value.Unload(false);
        }
        // The dictionary is cleared after the loop, because removing entries while enumerating it
        // would throw.
        Wars_Values.ab_handler.m_LoadedBundleDic.Clear();
    }

    /// <summary>
    /// Sets the background image.
    /// </summary>
    void SetBKImage()
    {
        //load background image!
        string texturePath = m_TextureAddr + UnityEngine.Random.Range(1, m_TextureCount + 1).ToString();
        m_LoadedTexture = Resources.Load<Texture>(texturePath);
        if(m_LoadedTexture == null)
        {
            DebugHandler.LogError("Error:" + texturePath + " Texture is not find!");
        }
        else {
            m_BKImage.texture = m_LoadedTexture;
        }
    }

    //[Async]Load target Scene
    IEnumerator AsyncLoadTargetScene()
	{
		int targetProgress = 0;
        asyncObj = SceneManager.LoadSceneAsync(ChangeScenePanel.m_SceneName);
        // Holding activation keeps the current scene visible until the bar reaches 100.
        asyncObj.allowSceneActivation = false;
        targetProgress = 100;

		// The bar advances one step per frame regardless of asyncObj.progress, so it always takes
		// about 100 frames.
		while(LoadingProgress < targetProgress){
			LoadingProgress++;
			yield return new WaitForEndOfFrame();
		}

        asyncObj.allowSceneActivation = true;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
