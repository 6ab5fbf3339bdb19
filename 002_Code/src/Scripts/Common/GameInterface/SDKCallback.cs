/// <summary>
/// Callbacks for login, account switch and payment results, each carrying an integer code and
/// string data.
/// </summary>
public interface SDKCallback
{
    void OnLoginFinished(int code, string data);

    void OnSwitchAccountFinished(int code, string data);

    void OnPayFinished(int code, ZenPayInfo payInfo, string data);
}
