// Stand-in for the Photon client's enums StatusCode, ConnectionProtocol and DebugLevel (ExitGames.Client.Photon).
namespace ExitGames.Client.Photon
{
    public enum StatusCode
    {
        ExceptionOnConnect = 1023,
        Connect = 1024,
        Disconnect = 1025,
        TimeoutDisconnect = 1040,
        DisconnectByServer = 1041,
        DisconnectByServerUserLimit = 1042,
        DisconnectByServerLogic = 1043,
        EncryptionEstablished = 1048,
        EncryptionFailedToEstablish = 1049,
    }

    public enum ConnectionProtocol
    {
        Udp = 0,
    }

    /// <summary>
    /// Empty here; Photon's DebugLevel has levels such as ERROR.
    /// </summary>
    public enum DebugLevel
    {
    }
}
