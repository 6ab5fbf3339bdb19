// SDK 登录/切换账号返回的玩家信息
public class ZenUserInfo
{
    /// <summary>
    /// Every field is a public string, even ones whose names suggest numbers, so readers parse them
    /// themselves.
    /// </summary>
    public string state;
    public string ret;
    public string msg;
    public string userId;
    public string key;
    public string time;
    public string accountName;
    public string nickName;
    public string hallpoint;
    public string platCoin;
    public string platType;
    public string platId;
    public string gender;
    public string icon;
    public string iconUrl;
    public string unauditedIconUrl;
}
