/*
 * Receives platform SDK results and turns them into game state and EventClass callbacks.
 * OnLoginFinished and OnSwitchAccountFinished parse a JSON string into a ZenUserInfo, store it as
 * Wars_Values.playerSDKInfo and raise a success event; failure and cancel codes raise their own
 * events. OnPayFinished forwards the payment info to the matching pay event. Query methods such as
 * GetImei return fixed values after logging them, and GetChannelName reads GameSetting when own
 * login is enabled. The instance registers as the static ins in Awake and persists across scenes.
 */
using UnityEngine;
using System;
using SimpleJson;

public class SDKHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; a later Awake overwrites it.
    /// </summary>
    public static SDKHandler ins = null;
    /// <summary>
    /// Return codes shared by all three result callbacks. Any value other than these three is
    /// logged as an error and raises no event.
    /// </summary>
    const int FAILED = 0;
    const int SUCCEED = 1;
    const int CANCEL = 2;

    void Awake()
    {
        ins = this;
        // Keeps the object across scene loads, so it stays reachable through ins.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // Runs in Start, after the Awake calls, and writes the device id into the player data, so
        // Wars_Values.p_data must already exist.
        Wars_Values.p_data.imei = GetImei();  //拿到手机设备号
    }

    /// <summary>
    /// 进行SDK登录
    /// param: null
    /// return : null
    /// </summary>
    public void Login()
    {
        DebugHandler.Log("SDKHandler.Login");
    }

    /// <summary>
    /// 切换账户
    /// param: null
    /// return : null
    /// </summary>
    public void SwitchAccount()
    {
        DebugHandler.Log("SDKHandler.SwitchAccount");
        
    }

    public void Pay()
    {
        // This parameterless overload writes only a log line, through Unity's Debug rather than
        // DebugHandler.
        Debug.Log("跳转到活动的充值界面");
    }

    /// <summary>
    /// 进行SDK支付
    /// param: payInfo-支付数据structure
    /// return : null
    /// </summary>
    public void Pay(ZenPayInfo payInfo)
    {

    }

    public void Pay(string payInfoStr)
    {
        DebugHandler.Log("SDKHandler.Pay.payInfoStr:" + payInfoStr);
    }

    public void AllPay(ZenPayInfo payInfo)
    {

    }

    /// <summary>
    /// 打开/退出论坛、客服中心、用户中心；
    /// </summary>
    /// <param name="type">1:打开论坛 2:打开客服中心 3:打开用户中心 4:退出论坛 5:退出客服中心 6:退出用户中心 7:打开论坛，直接进入断电求助专区 8: 打开论坛，直接进入FAQ讨论专区</param>
    /// <param name="param"></param>
    /// <param name="callbackId"></param>
    /// <returns></returns>
    public string Action(int type,string param,long callbackId)
    {
        // Returns an empty string whatever type, param and callbackId are passed.
        return string.Empty;
    }

    /// <summary>
    /// 获取手机设备号
    /// </summary>
    /// <returns></returns>
    public string GetImei()
    {
        string imei = null;
        // The null initializer is overwritten at once, so the method always logs and returns this
        // literal.
        imei="TestAndroidImei";
        DebugHandler.Log("SDKHandler.GetImei.imei:" + imei);
        return imei;
    }
    
    /// <summary>
    /// 进行SDK退出
    /// param: null
    /// return : 退出状态（0：未退出，1：已退出）
    /// </summary>
    public string ExitGame()
    {
        string returnCode = null;
        returnCode =  "0";
        DebugHandler.Log("SDKHandler.ExitGame.returnCode:" + returnCode);
        // Any code other than "0" or "1" is logged as an error but is still returned.
        if (!returnCode.Equals("0") && !returnCode.Equals("1"))
        {
            DebugHandler.LogError("Error:SDKHandler.ExitGame.returnCode is not 0 or 1");
        }
        return returnCode;
    }

    /// <summary>
    /// 获取apk版本名
    /// param: null
    /// return: apk版本名
    /// </summary>
    public string GetApkVersionName()
    {
        string versionName = null;
        versionName =  "TestAndroidApkVersionName";
        DebugHandler.Log("SDKHandler.GetApkVersionName():" + versionName);
        return versionName;
    }

    /// <summary>
    /// 获取APK的版本号
    /// param: null
    /// return: sdk的版本号
    /// </summary>
    public string GetApkVersionNum()
    {
        string versionNum = "-1";
        // Reassigns the same value, so "-1" is returned as text.
        versionNum = "-1";
        DebugHandler.Log("SDKHandler.GetApkVersionNum():" + versionNum);
        return versionNum;
    }
   
    /// <summary>
    /// 获取SDK版本
    /// param: null
    /// return: sdk的版本号
    /// </summary>
    public string GetSdkVersion()
    {
        string sdkVersion = null;
        sdkVersion="TestAndroidSdkVersion";
        DebugHandler.Log("SDKHandler.GetSdkVersion():" + sdkVersion);
        return sdkVersion;
    }

    /// <summary>
    /// 获取渠道名
    /// param: null
    /// return: 渠道名
    /// </summary>
    public string GetChannelName()
    {
        string channelName = null;
        // When own login is enabled, this returns the channel from GameSetting, the same value
        // GameAnalysticsHandler passes to OnStart; otherwise it returns a fixed literal.
        if (GameSetting.ins.IsUseOwnLogin == true)
        {
            channelName = GameSetting.ins.ChannelName;
        }
        else
        {
            channelName="TestAndroidChannelName";
        }
        DebugHandler.Log("SDKHandler.GetChannelName():" + channelName);
        return channelName;
    }
    
    /// <summary>
    /// 调取SDK的接口
    /// param: null
    /// return: null
    /// </summary>
    public void SendUCExtraData()
    {
    }

    /// <summary>
    /// 发送支付结果反馈给SDK
    /// </summary>
    /// <param name="str"></param>
    public void OnFinished(string str)
    {
    }

    void OnDestroy()
    {
    }

    #region SDKCTL提供的接口
    /// <summary>
    /// 用于SDKCTL接收登录接托调用结果的(SDK回调Unity的login接口)
    /// </summary>
    /// <param name="returnCode"> 0:登陆失败，1：登陆成功，2：登陆取消</param>
    /// <param name="data">json格式字符串</param>
    public void OnLoginFinished(int returnCode, string data)
    {
        DebugHandler.Log("returnCode:" + returnCode + ",SDKHandler.OnLoginFinished");
        // Matches returnCode against the class constants: 1 parses data, 0 raises OnSdkLoginError,
        // 2 raises OnSdkLoginCancel, and a value such as 5 only logs an error.
        switch (returnCode)
        {
            case SUCCEED:
                DebugHandler.Log("SDKHandler.OnLoginFinished.SUCCEED");
                ZenUserInfo loginedInfo = new ZenUserInfo();

                // Expects data to be a JSON object; the cast assumes the top-level value is an
                // object.
                JsonObject jsonObject = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(data);

                // Each field is copied only when its key is present, so absent keys keep the
                // ZenUserInfo defaults. Values pass through ToString, so a numeric time is stored
                // as its text form.
                if (jsonObject.ContainsKey("state") == true)
                {
                    loginedInfo.state = jsonObject["state"].ToString();
                }
                if (jsonObject.ContainsKey("ret") == true)
                {
                    loginedInfo.ret = jsonObject["ret"].ToString();
                }
                if (jsonObject.ContainsKey("msg") == true)
                {
                    loginedInfo.msg = jsonObject["msg"].ToString();
                }
                if (jsonObject.ContainsKey("state") == true)
                {
                    loginedInfo.state = jsonObject["state"].ToString();
                }
                if (jsonObject.ContainsKey("userId") == true)
                {
                    loginedInfo.userId = jsonObject["userId"].ToString();
                }
                if (jsonObject.ContainsKey("key") == true)
                {
                    loginedInfo.key = jsonObject["key"].ToString();
                }
                if (jsonObject.ContainsKey("time") == true)
                {
                    loginedInfo.time = jsonObject["time"].ToString();
                }
                if (jsonObject.ContainsKey("accountName") == true)
                {
                    loginedInfo.accountName = jsonObject["accountName"].ToString();
                }
                if (jsonObject.ContainsKey("nickName") == true)
                {
                    loginedInfo.nickName = jsonObject["nickName"].ToString();
                }
                if (jsonObject.ContainsKey("hallpoint") == true)
                {
                    loginedInfo.hallpoint = jsonObject["hallpoint"].ToString();
                }
                if (jsonObject.ContainsKey("platCoin") == true)
                {
                    loginedInfo.platCoin = jsonObject["platCoin"].ToString();
                }
                if (jsonObject.ContainsKey("platType") == true)
                {
                    loginedInfo.platType = jsonObject["platType"].ToString();
                }
                if (jsonObject.ContainsKey("platId") == true)
                {
                    loginedInfo.platId = jsonObject["platId"].ToString();
                }
                if (jsonObject.ContainsKey("gender") == true)
                {
                    loginedInfo.gender = jsonObject["gender"].ToString();
                }
                if (jsonObject.ContainsKey("icon") == true)
                {
                    loginedInfo.icon = jsonObject["icon"].ToString();
                }
                if (jsonObject.ContainsKey("iconUrl") == true)
                {
                    loginedInfo.iconUrl = jsonObject["iconUrl"].ToString();
                }
                if (jsonObject.ContainsKey("unauditedIconUrl") == true)
                {
                    loginedInfo.unauditedIconUrl = jsonObject["unauditedIconUrl"].ToString();
                }
                DebugHandler.Log("SDK登录解析Json成功");

                // Stored before OnSdkLogin is raised, so handlers can read the new user info from
                // Wars_Values.
                Wars_Values.playerSDKInfo = loginedInfo;
                DebugHandler.Log("loginedInfo.time: " + loginedInfo.time);


                
                // Each event is raised only if it has subscribers; a null delegate means nobody is
                // listening.
                if (EventClass.OnSdkLogin != null)
                {
                    EventClass.OnSdkLogin();
                }
                break;
            case FAILED:
                DebugHandler.Log("SDKHandler.OnLoginFinished.LOGIN_FAILED");
                if (EventClass.OnSdkLoginError != null)
                {
                    EventClass.OnSdkLoginError();
                }
                break;
            case CANCEL:
                DebugHandler.Log("SDKHandler.OnLoginFinished.LOGIN_CANCEL");
                if (EventClass.OnSdkLoginCancel != null)
                {
                    EventClass.OnSdkLoginCancel();
                }
                break;
            default:
                // An unknown code is logged as an error and raises no login event.
                DebugHandler.LogError("SDKHandler.OnLoginFinished的返回码中无" + returnCode + "这一项");
                break;

        }
    }

    /// <summary>
    /// 用于SDKCTL接收切换账户接口调用结果的(SDK回调Unity的switchAccount接口)
    /// </summary>
    /// <param name="returnCode">0:切换帐号失败，1：切换成功，2：切换帐号取消</param>
    /// <param name="data">json格式字符串</param>
    public void OnSwitchAccountFinished(int returnCode, string data)
    {
        DebugHandler.Log("returnCode:" + returnCode + ",SDKHandler.OnSwitchAccountFinished");
        // Uses the same code mapping as OnLoginFinished but raises the OnSdkSwitchCount family of
        // events.
        switch (returnCode)
        {
            case SUCCEED:
                DebugHandler.Log("SDKHandler.OnSwitchAccountFinished.SUCCEED");
                ZenUserInfo swithedInfo = new ZenUserInfo();
     
                // The parsing mirrors OnLoginFinished field for field, so a new field must be
                // added in both places to reach playerSDKInfo.
                JsonObject jsonObject = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(data);

                if(jsonObject.ContainsKey("state") == true){
                    swithedInfo.state = jsonObject["state"].ToString();
                }
                if(jsonObject.ContainsKey("ret") == true){
                    swithedInfo.ret = jsonObject["ret"].ToString();
                }
                if(jsonObject.ContainsKey("msg") == true){
                    swithedInfo.msg = jsonObject["msg"].ToString();
                }
                if(jsonObject.ContainsKey("state") == true){
                    swithedInfo.state = jsonObject["state"].ToString();
                }
                if(jsonObject.ContainsKey("userId") == true){
                    swithedInfo.userId = jsonObject["userId"].ToString();
                }
                if(jsonObject.ContainsKey("key") == true){
                    swithedInfo.key = jsonObject["key"].ToString();
                }
                if(jsonObject.ContainsKey("time") == true){
                    swithedInfo.time = jsonObject["time"].ToString();
                }
                if(jsonObject.ContainsKey("accountName") == true){
                    swithedInfo.accountName = jsonObject["accountName"].ToString();
                }
                if (jsonObject.ContainsKey("nickName") == true)
                {
                    swithedInfo.nickName = jsonObject["nickName"].ToString();
                }
                if (jsonObject.ContainsKey("hallpoint") == true)
                {
                    swithedInfo.hallpoint = jsonObject["hallpoint"].ToString();
                }
                if (jsonObject.ContainsKey("platCoin") == true)
                {
                    swithedInfo.platCoin = jsonObject["platCoin"].ToString();
                }
                if (jsonObject.ContainsKey("platType") == true)
                {
                    swithedInfo.platType = jsonObject["platType"].ToString();
                }
                if (jsonObject.ContainsKey("platId") == true)
                {
                    swithedInfo.platId = jsonObject["platId"].ToString();
                }
                if (jsonObject.ContainsKey("gender") == true)
                {
                    swithedInfo.gender = jsonObject["gender"].ToString();
                }
                if (jsonObject.ContainsKey("icon") == true)
                {
                    swithedInfo.icon = jsonObject["icon"].ToString();
                }
                if (jsonObject.ContainsKey("iconUrl") == true)
                {
                    swithedInfo.iconUrl = jsonObject["iconUrl"].ToString();
                }
                if (jsonObject.ContainsKey("unauditedIconUrl") == true)
                {
                    swithedInfo.unauditedIconUrl = jsonObject["unauditedIconUrl"].ToString();
                }
                DebugHandler.Log("SDK切换账号解析Json成功");

                // Replaces the stored player info with the switched account before listeners are
                // notified.
                Wars_Values.playerSDKInfo = swithedInfo;
                DebugHandler.Log("switchedInfo.time: " + swithedInfo.time);

                
                if (EventClass.OnSdkSwitchCount != null)
                {
                    EventClass.OnSdkSwitchCount();
                }
                break;
            case FAILED:
                DebugHandler.Log("SDKHandler.OnSwitchAccountFinished.SWITCH_ACCOUNT_FAILED");
                
                if (EventClass.OnSdkSwitchCountError != null)
                {
                    EventClass.OnSdkSwitchCountError();
                }                
                break;
            case CANCEL:
                DebugHandler.Log("SDKHandler.OnSwitchAccountFinished.SWITCH_ACCOUNT_CANCEL");
                if (EventClass.OnSdkSwitchCountCancel != null)
                {
                    EventClass.OnSdkSwitchCountCancel();
                }
                break;
            default:
                DebugHandler.LogError("SDKHandler.OnSwitchAccountFinished的返回码中无" + returnCode + "这一项");
                break;

        }
    }

    /// <summary>
    /// 用于SDKCTL接收充值接口调用结果的(SDK回调Unity的pay接口)
    /// </summary>
    /// <param name="returnCode">0：SDK充值失败，1：SDK充值成功，2：SDK充值取消</param>
    /// <param name="payInfo">充值商品信息ZenPayInfo</param>
    /// <param name="data">暂不能使用</param>
    public void OnPayFinished(int returnCode, ZenPayInfo payInfo, string data)
    {
        DebugHandler.Log("returnCode:" + returnCode + ",MySDKCallback.OnPayFinished.data:" + data + ",payInfo:" + payInfo);
        // Unlike the account callbacks, this does not parse data; the payInfo passed in is
        // forwarded unchanged to the matching event.
        switch (returnCode)
        {
            case SUCCEED:
                DebugHandler.Log("MySDKCallback.OnPayFinished.SUCCEED");
                if (EventClass.OnSdkPay != null)
                {
                    EventClass.OnSdkPay(payInfo);
                }
                break;

            case FAILED:
                DebugHandler.Log("MySDKCallback.OnPayFinished.SDK_PAY_FAILED");
                if (EventClass.OnSdkPayError != null)
                {
                    EventClass.OnSdkPayError(payInfo);
                }
                break;

            case CANCEL:
                DebugHandler.Log("MySDKCallback.OnPayFinished.SDK_PAY_CANCEL");
                if (EventClass.OnSdkPayCancel != null)
                {
                    EventClass.OnSdkPayCancel(payInfo);
                }
                break;
            default:
                // An unknown code is logged as an error, and no pay event is raised.
                DebugHandler.LogError("MySDKCallback.OnPayFinished的返回码中无" + returnCode + "这一项");
                break;
        }
    }
    #endregion

    /// <summary>
    /// JsonData同构
    /// </summary>
    class JsonData
    {
        //方法名
        public string methodName { get; set; }
        //回调ID
        public int callbackId { get; set; }
        //数据：方法名返回数据
        public string data { get; set; }
        //错误码：目前方法名使用
        public int errorCode { get; set; }
        //充值信息(JSON格式字符串)
        public string payInfo { get; set; }

    }
}
