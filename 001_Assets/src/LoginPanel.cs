// 自有登录界面: 账号密码登录/注册(Web), 选择服务器, 连接游戏服务器并发送 Req_Login
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Switches among four panels through ShowPart. A web login or register fills NetManager.loginInfo
/// and m_ServerList. Enter Game then connects to the chosen server, and LoginGameServer sends
/// Req_Login once the connect callback fires.
/// </summary>
public class LoginPanel : BaseUIClass
{
    public const int MGameId = 31065;

    public GameObject m_LoginPart;
    public GameObject m_RegisterNewPart;
    public GameObject m_SelectServerPart;
    public GameObject m_ServerPart;

    public InputField m_AccountInput;
    public InputField m_PasswordInput;
    public GameObject m_LoginBtn;
    public GameObject m_GoRegisterBtn;

    public InputField m_RegAccountInput;
    public InputField m_RegPasswordInput;
    public GameObject m_RegisterBtn;
    public GameObject m_RegBackBtn;

    public Text m_CurServerText;
    public GameObject m_ChangeServerBtn;
    public GameObject m_EnterGameBtn;

    public Transform m_ServerListParent;
    public Text m_ServerItemPrototype;

    private List<ServerInfo> m_ServerList = new List<ServerInfo>();
    /// <summary>
    /// Index into m_ServerList of the server named in m_CurServerText; only SelectServer sets it.
    /// </summary>
    private int m_CurServerIndex = 0;

    public override void SetVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);
    }

    public void LoadSavedAccountAndPw()
    {
        // Reads the values OnWebLoginSuccess stores under the same two keys after a successful web
        // call.
        m_AccountInput.text = Singleton<NFLDataMgr>.Instance.GetString("NFLAcount");
        m_PasswordInput.text = Singleton<NFLDataMgr>.Instance.GetString("NFLPassword");
    }

    void Awake()
    {
        // Handlers bound here are cleared again in OnDestroy.
        UGUIListener.Get(m_LoginBtn).onClick = OnClickLoginBtn;
        UGUIListener.Get(m_GoRegisterBtn).onClick = OnClickGoRegisterBtn;
        UGUIListener.Get(m_RegisterBtn).onClick = OnClickRegisterBtn;
        UGUIListener.Get(m_RegBackBtn).onClick = OnClickRegBackBtn;
        UGUIListener.Get(m_ChangeServerBtn).onClick = OnClickChangeServerBtn;
        UGUIListener.Get(m_EnterGameBtn).onClick = OnClickEnterGameBtn;
    }

    void OnDestroy()
    {
        UGUIListener.Get(m_LoginBtn).onClick = null;
        UGUIListener.Get(m_GoRegisterBtn).onClick = null;
        UGUIListener.Get(m_RegisterBtn).onClick = null;
        UGUIListener.Get(m_RegBackBtn).onClick = null;
        UGUIListener.Get(m_ChangeServerBtn).onClick = null;
        UGUIListener.Get(m_EnterGameBtn).onClick = null;
    }

    void OnClickLoginBtn(GameObject obj)
    {
        StartCoroutine(WebLogin("/account/login", m_AccountInput.text, m_PasswordInput.text));
    }

    void OnClickGoRegisterBtn(GameObject obj)
    {
        ShowPart(m_RegisterNewPart);
    }

    void OnClickRegisterBtn(GameObject obj)
    {
        StartCoroutine(WebLogin("/account/register", m_RegAccountInput.text, m_RegPasswordInput.text));
    }

    void OnClickRegBackBtn(GameObject obj)
    {
        ShowPart(m_LoginPart);
    }

    void OnClickChangeServerBtn(GameObject obj)
    {
        // Clears the previous entries before rebuilding, so opening the list again does not add
        // duplicates. Unity defers Destroy to the end of the frame, so iterating the children
        // while destroying them is allowed.
        foreach (Transform item in m_ServerListParent)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < m_ServerList.Count; i++)
        {
            Text item = Instantiate(m_ServerItemPrototype, m_ServerListParent, false);
            item.text = m_ServerList[i].ServerName;
            item.gameObject.SetActive(true);
            // Stores the list index on the item so that OnClickServerItem can read it back with
            // UIContext.Get<int>.
            UIContext.Attach(item.gameObject, i);
            UGUIListener.Get(item.gameObject).onClick = OnClickServerItem;
        }
        ShowPart(m_ServerPart);
    }

    void OnClickServerItem(GameObject obj)
    {
        SelectServer(UIContext.Get<int>(obj));
        ShowPart(m_SelectServerPart);
    }

    void OnClickEnterGameBtn(GameObject obj)
    {
        ServerInfo server = m_ServerList[m_CurServerIndex];
        // Saves the chosen host and port to PlayerPrefs, and Save writes them out at once.
        PlayerPrefs.SetString("NFLServerIP", server.Host);
        PlayerPrefs.SetString("NFLServerPort", server.Port);
        PlayerPrefs.Save();
        // The same ServerID is stored both as an int and as the original string.
        Wars_Values.p_data.serverID = System.Convert.ToInt32(server.ServerID);
        Wars_Values.p_data.ServerId = server.ServerID;
        Wars_Values.p_data.ServerName = server.ServerName;
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.Login);
        // int.Parse throws FormatException on a non-numeric port. LoginGameServer runs as the
        // callback for this connect.
        NetManager.ConnectAsync(server.Host, int.Parse(server.Port), LoginGameServer, 0);
    }

    void ShowPart(GameObject part)
    {
        // Exactly one part ends up active; a part that matches none of the four hides them all.
        m_LoginPart.SetActive(part == m_LoginPart);
        m_RegisterNewPart.SetActive(part == m_RegisterNewPart);
        m_SelectServerPart.SetActive(part == m_SelectServerPart);
        m_ServerPart.SetActive(part == m_ServerPart);
    }

    void SelectServer(int index)
    {
        m_CurServerIndex = index;
        m_CurServerText.text = m_ServerList[index].ServerName;
    }

    //Web端登录或注册, 返回 {"code":0,"data":{"userId":..,"playerId":..,"key":..,"servers":[{"ServerID":..,"Host":..,"Port":..,"ServerName":..}]}}
    IEnumerator WebLogin(string action, string account, string password)
    {
        // An empty account or password ends the coroutine with no message and no request.
        if (account.Equals(string.Empty) || password.Equals(string.Empty))
        {
            yield break;
        }
        Singleton<CommonFunc>.Instance.ShowSendMsgBox(MessageBoxType.ConnectWeb);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("account", account);
        loginForm.AddField("password", password);
        loginForm.AddField("channel", GameSetting.ins.ChannelName);
        using (WWW loginWWW = new WWW(GameSetting.ins.LoginWebUrl + action, loginForm))
        {
            yield return loginWWW;
            // Advances the ConnectWeb box as soon as the response arrives, before any result is
            // checked.
            MessageBox.GotoNext(MessageBoxType.ConnectWeb);
            if (loginWWW.error != null)
            {
                Debug.LogError(loginWWW.error + ": " + action);
                // Picks the disconnect text by using the language enum's int value as the array
                // index.
                MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(GameSetting.ins.DisConnectTipsText[(int)Singleton<CommonFunc>.Instance.GetUsedLanguage()]);
                yield break;
            }
            JsonData jd = JsonMapper.ToObject(loginWWW.text);
            int code = -1;
            // A response with no readable "code" field ends here with no message.
            if (!GamePlayUtility.GetJsonInt(ref code, jd, "code"))
            {
                yield break;
            }
            if (code != 0)
            {
                // Any nonzero code is shown through ShowErrorMsgBox and stops the login.
                Singleton<CommonFunc>.Instance.ShowErrorMsgBox(code);
                yield break;
            }
            OnWebLoginSuccess(jd["data"], account, password);
        }
    }

    void OnWebLoginSuccess(JsonData data, string account, string password)
    {
        string userId = string.Empty;
        string playerId = string.Empty;
        string key = string.Empty;
        GamePlayUtility.GetJsonString(ref userId, data, "userId");
        GamePlayUtility.GetJsonString(ref playerId, data, "playerId");
        GamePlayUtility.GetJsonString(ref key, data, "key");
        // Fills the loginInfo fields that ServerEventMgr.SendLogin reads when it builds Req_Login.
        NetManager.loginInfo.key = key;
        NetManager.loginInfo.channel = GameSetting.ins.ChannelName;
        NetManager.loginInfo.imei = Wars_Values.p_data.imei;
        NetManager.loginInfo.version = GameSetting.ins.version;
        NetManager.loginInfo.resourceVer = Wars_Values.resourceVer;
        NetManager.loginInfo.userInfo.UserID = userId;
        GamePlayUtility.GetJsonString(ref NetManager.loginInfo.userInfo.Email, data, "email");
        GamePlayUtility.GetJsonString(ref NetManager.loginInfo.userInfo.EmailStatus, data, "emailStatus");
        NetManager.loginInfo.playerInfo.UserID = userId;
        NetManager.loginInfo.playerInfo.PlayerID = playerId;
        // Convert.ToInt32 turns "1024" into 1024 and throws FormatException on empty or
        // non-numeric text.
        Wars_Values.p_data.id = System.Convert.ToInt32(playerId);

        // Cleared first so that a second login replaces the list instead of adding to it.
        m_ServerList.Clear();
        JsonData servers = data["servers"];
        for (int i = 0; i < servers.Count; i++)
        {
            ServerInfo server = new ServerInfo();
            GamePlayUtility.GetJsonString(ref server.ServerID, servers[i], "ServerID");
            GamePlayUtility.GetJsonString(ref server.Host, servers[i], "Host");
            GamePlayUtility.GetJsonString(ref server.Port, servers[i], "Port");
            GamePlayUtility.GetJsonString(ref server.ServerName, servers[i], "ServerName");
            m_ServerList.Add(server);
        }

        // Saved only after the web call succeeds; LoadSavedAccountAndPw reads these keys.
        Singleton<NFLDataMgr>.Instance.SetString("NFLAcount", account);
        Singleton<NFLDataMgr>.Instance.SetString("NFLPassword", password);
        // Preselects the first server. If the servers list is empty, m_ServerList[0] throws
        // ArgumentOutOfRangeException.
        SelectServer(0);
        ShowPart(m_SelectServerPart);
    }

    //首次登录不带名字
    void LoginGameServer(SocketTcp socketTcp)
    {
        // Passes null, so the first login sends no name; ServerEventMgr._onSignalRecover resends
        // with the stored player name.
        Singleton<ServerEventMgr>.Instance.SendLogin(null);
    }
}
