/*
 * Spawns an anti-air gun from the prefab named by AAGunsFileName and places it at this marker's
 * position under the marker's parent. It then copies the traverse limits and LOD renderer onto the
 * gun and initializes it for the given ship.
 */
using UnityEngine;

//此為防空炮裝置部分
//真正的防空炮行為，必須要由NFL_AntiAirGuns搭配NFL_AntiAirGunPlacer兩個Class組成。
//-----------------------------------
//用在戰艦上的防空炮
//設置異名同模型防空炮
//實際上主要行為是設置NewFormationLogic裡的防空炮，設置包含 A.防空炮Prefab 讀取

public class NFL_AntiAirGunPlacer : MonoBehaviour
{
    public string AAGunsFileName;
    public Renderer ParentLodObject;

    public float MaxRotY = 60;
    public float MaxRotX = 85;

    public NFL_AntiAirGuns LoadAAGunsObject(Wars_ShipLocalValue ship)
    {
        NFL_AntiAirGuns _raa = null;
        // Any failure is caught and logged. If it happens before GetComponent returns, null is
        // returned; if later, a partly set up gun is returned.
        try
        {
            _raa = Instantiate(Wars_Values.LoadObject(LoadAssetType.Ships, AAGunsFileName) as GameObject).GetComponent<NFL_AntiAirGuns>();
            _raa.transform.position = transform.position;
            _raa.transform.eulerAngles = transform.localEulerAngles;
            _raa.transform.SetParent(transform.parent);

            _raa.MaxRotX = MaxRotX;
            _raa.MaxRotY = MaxRotY;

            // Must be set before Initialization, which destroys the gun when this is null.
            _raa.ParentLodObject = ParentLodObject;
            _raa.Initialization(ship);

        }
        catch
        {
            Debug.LogError("無法加載AA炮模型 : " + AAGunsFileName);
        }

        return _raa;
    }
}
