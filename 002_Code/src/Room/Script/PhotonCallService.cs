/*
 * Services PhotonGlobal.PS each fixed step and disconnects it on application quit.
 */
using UnityEngine;

public class PhotonCallService : MonoBehaviour
{
    void FixedUpdate()
    {
        PhotonGlobal.PS.Service();
        PhotonGlobal.NeedBgThread = 0;
    }

    void OnApplicationQuit()
    {
        PhotonGlobal.EndGame = true;
        PhotonGlobal.PS.Disconnect();
    }
}
