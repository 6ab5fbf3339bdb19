/*
 * On enable, turns the UI mask off and has the login panel load the saved account and password.
 * Start logs an analytics event.
 */
using UnityEngine;

public class LoginPart : MonoBehaviour
{
    public LoginPanel m_LoginPanel;
    
    
    void Start()
    {
        GameAnalysticsHandler._ins.SetEvent(GameAnalysticsHandler.EventEnum.EnterLoginPanel);
    }
    
    void OnEnable()
    {
        UIMask.ins.SetEnable(false);
        m_LoginPanel.LoadSavedAccountAndPw();
    }
    void OnDisable()
    {
        
    }
}
