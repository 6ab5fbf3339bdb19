/// <summary>
/// Static state shared across scripts: one PhotonService plus EndGame and NeedBgThread.
/// </summary>
public static class PhotonGlobal
{
    public static PhotonService PS = new PhotonService();
    public static bool EndGame = false;
    public static int NeedBgThread = 0;
}
