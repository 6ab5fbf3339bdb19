/*
 * Start screen. On Awake it clears personal data and either shows the start object, when the
 * game's own login is used, or starts SDK login. A click on the click region then opens the own
 * login part or retries SDK login.
 */
using UnityEngine;

public class StartGamePanel : MonoBehaviour
{
    public GameObject m_LoginPanelMask;
    public GameObject m_LoginPart;

    public GameObject m_StartGameObj;
    public GameObject m_StartGameBtn;

    public GameObject m_ClickRegionObj;

    void Awake()
    {
        AddDelegate();
        Wars_Values.ClearPersonalData();

        if (GameSetting.ins.IsUseOwnLogin)
        {
            m_StartGameObj.SetActive(true);
        }
        else
        {
            SDKHandler.ins.Login();
        }
    }

    void Start()
    {
        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.EnterStartGamePanel);
        MonoSingleton<Purchaser>.Instance.CreatePurchaserObj();
        SourceManager2.ins.PlayMusicSound2("login");
    }
    void AddDelegate()
    {
        // Plain assignment replaces any existing click handler, and OnDestroy sets it back to
        // null.
        UGUIListener.Get(m_ClickRegionObj).onClick = this.OnClickClickRegion;
    }
    void RemoveDelegate()
    {
        UGUIListener.Get(m_ClickRegionObj).onClick = null;
    }
    void OnDestroy()
    {
        RemoveDelegate();
    }
    void OnClickClickRegion( GameObject obj )
    {
        if (GameSetting.ins.IsUseOwnLogin)
        {
            NoticePanelCtrl._ins.SetVisible(false);
            Wars_Values.isFirsted = false;
            m_LoginPanelMask.SetActive( true );
            m_LoginPart.SetActive( true );
            m_StartGameObj.SetActive( false );
        }
        else
        {
            SDKHandler.ins.Login();
        }
    }
}
