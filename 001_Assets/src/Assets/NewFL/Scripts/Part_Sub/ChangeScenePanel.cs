/*
 * Handles scene changes by routing every switch through a "Loading" scene. GoTo does nothing if
 * the target is already the active scene; otherwise it stores the name in the static m_SceneName,
 * instantiates the ChangeScenePanel prefab from Resources, and clears SourceManager2's objects.
 * The new panel's Awake loads "Loading", where LoadingScene reads m_SceneName. When
 * EventClass.OnChangeScene fires, the panel unsubscribes and destroys itself after a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScenePanel : MonoBehaviour {
	public static string m_SceneName = string.Empty;
    public float m_HideChangeTime = 1.5f;

    //Life cycle
    void Awake()
    {
        // Without this, loading "Loading" would destroy the panel and its OnChangeScene
        // subscription before the event fires.
        DontDestroyOnLoad(this.gameObject);
        //當場景沒有loading sceen時，要改用同步模式Load Loading場景
        SyncLoadLoadingScene();
        EventClass.OnChangeScene += OnChangeScene;
    }

    //Sync load scene
    void SyncLoadLoadingScene()
    {
        SceneManager.LoadScene("Loading");
    }

    //On Change Scene
    void OnChangeScene()
    {
        EventClass.OnChangeScene -= OnChangeScene;
        // With the default 1.5 s the panel is destroyed 2.0 s after the event.
        Invoke("DestroySelf", m_HideChangeTime + 0.5f);
    }

    //DestroySelf
    void DestroySelf()
    {
        DestroyImmediate(this.gameObject);
    }


    //static function
    /// <summary>
    /// Goes to.
    /// </summary>
    /// <param name="targetSceneName">Target scene name.</param>
    public static void GoTo(string targetSceneName)
    {
        if(SceneManager.GetActiveScene().name.Equals(targetSceneName))
            return;
        // Set before Instantiate, because the panel's Awake starts the Loading scene, and
        // LoadingScene loads whatever name is stored here.
        m_SceneName = targetSceneName;
        GameObject changPanelTemplate = Resources.Load<GameObject>("Prefabs/UI/ChangeScenePanel");
        if(changPanelTemplate == null) {
            DebugHandler.LogError("Error:Do not have ChangeScenePanel prefab in Resources/Prefabs/UI/");
        }
        else {
            GameObject changPanelObj = Instantiate(changPanelTemplate) as GameObject;
        }
        if(SourceManager2.ins != null) {
            SourceManager2.ins.ClearAllSourceObjs();
        }
    }
        
    static void ClearDirty()
    {  
		Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

	public static string GetNowSceneName(){
		return SceneManager.GetActiveScene().name;
	}
}
