/*
 * Collects ship and gun data assets in the inspector and, on request, records their names into a
 * Wars_ResourcePath and stamps each asset with its index. Ticking loadData works as a one-shot
 * trigger. OnValidate clears it at once, then rebuilds pathUse.shipData and pathUse.gunData to
 * match ShipInfo and GunInfo in order.
 */
using UnityEngine;

public class GameResourcesCollector : MonoBehaviour
{
    public Wars_ObjectData[] ShipInfo;
    public Wars_GlobalGunData[] GunInfo;
    public NFL_PlaneData[] PlaneInfo;
    public NFL_PlaneWeapon[] PlaneWeaponInfo;

    public bool SetGunIDs;
    public bool ResetGunsData;
    public bool CheckGunsData;

    public Wars_ResourcePath pathUse;

    public bool exportShipInfo;

    [Header("武器配置表路径", order = 1)]
    public string WeaponExcel = string.Empty;

    [Header("武器塗裝表路径", order = 2)]
    public string GunCamoExcel = string.Empty;

    [Header("船只配置表路径", order = 3)]
    public string ShipExcel = string.Empty;

    [Header("船上炮座配置表路径", order = 4)]
    public string GunSetExcel = string.Empty;

    [Header("船只舰载机配置表路径", order = 5)]
    public string ShipCarrierExcel = string.Empty;

    [Header("船只机库配置表路径", order = 6)]
    public string ShipHangerExcel = string.Empty;

    [Header("船只跑道配置表路径", order = 7)]
    public string ShipRunwayExcel = string.Empty;

    [Header("飛機配置表路径", order = 8)]
    public string PlaneExcel = string.Empty;

    [Header("飛機武器配置表路径", order = 9)]
    public string PlaneWeaponExcel = string.Empty;

    public string SaveString = string.Empty;

    public bool loadData;

    void OnValidate()
    {
        if (!loadData)
            return;
        // Cleared first, so the copy runs once per tick of the box.
        loadData = false;
        SaveString = string.Empty;
        if (ShipInfo != null)
        {
            // pathUse must be assigned. The name array is sized to ShipInfo so indices match, and
            // null slots become empty strings. ShipInfo[2] stores its GameObject name at
            // shipData[2] and gets objectNum 2, which GetShipData(2) later loads back by that
            // name.
            pathUse.shipData = new string[ShipInfo.Length];
            for (int i = 0; i < ShipInfo.Length; i++)
            {
                if (ShipInfo[i] != null)
                {
                    pathUse.shipData[i] = ShipInfo[i].gameObject.name;
                    ShipInfo[i].objectNum = i;
                }
                else
                {
                    pathUse.shipData[i] = string.Empty;
                }
            }
        }
        if (GunInfo != null)
        {
            pathUse.gunData = new string[GunInfo.Length];
            for (int i = 0; i < GunInfo.Length; i++)
            {
                if (GunInfo[i] != null)
                {
                    pathUse.gunData[i] = GunInfo[i].gameObject.name;
                    // gunID equals the asset's slot in gunData, the index GetGunData uses to load
                    // it.
                    GunInfo[i].gunID = i;
                }
                else
                {
                    pathUse.gunData[i] = string.Empty;
                }

            }
        }
    }
}
