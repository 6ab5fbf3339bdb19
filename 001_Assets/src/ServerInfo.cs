/// <summary>
/// Plain data holder for one server's details, with every field kept as a string.
/// </summary>
public class ServerInfo
{
    public string ServerID;
    public string Host;
    public string Port;
    public string ServerName;
    public string Time;
    public string Num;
    public string RealStatus;
    public string ManualStatus;
    public string GameID;
    public string Version;
}
