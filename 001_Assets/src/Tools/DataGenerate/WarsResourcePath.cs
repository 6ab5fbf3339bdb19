/*
 * Stores resource names and an experience table, edits that table from the inspector, and loads
 * ship and gun data assets by index. OnValidate rewrites tonew from startLevel up to endLevel when
 * useAuto is set. GetShipData and GetGunData turn an index into a Resources.Load path.
 */
using UnityEngine;

public class Wars_ResourcePath : MonoBehaviour
{
    public string[] shipData;
    public string[] gunData;
    public string[] planeData;
    public string[] planeWeaponData;
    public string[] bulletData;
    public string[] sprayData;
    public string[] hitMetalData;
    public string[] hitGroundData;

    public string[] gunFire;
    public string[] soundEffect;
    public string[] shipSteam;
    public string[] bgmPath;
    public string[] sailorSoundPath;

    public int[] tonew;
    public int[] fleetLevel;

    public bool useAuto;

    public bool newEXP;
    public bool report;

    public int startLevel;
    public int endLevel;
    public int startExp;
    public float newPercent;

    public float increasePercent;

    void OnValidate()
    {
        if (tonew == null)
            return;

        if (tonew.Length > 3)
        {
            int startCount = startExp;
            // Clamps the last level to the table: endLevel 50 with 40 entries stops at index 39.
            int endCount = endLevel + 1 > tonew.Length ? tonew.Length : endLevel + 1;
            int temp = 0;
            for (int i = startLevel; i < endCount; i++)
            {
                if (useAuto)
                {
                    // Builds a geometric series: startExp 100 with newPercent 1.5 gives 100, 150,
                    // 225, each product truncated to int.
                    if (newEXP)
                    {
                        tonew[i] = 0;
                        tonew[i] += startCount;
                        startCount = (int)(startCount * newPercent);
                    }
                    else
                    {
                        // Scales existing values: 1000 with increasePercent 10 becomes 1100.
                        tonew[i] = (int)(tonew[i] * (1 + increasePercent / 100));
                    }
                }
                if (report)
                    temp += tonew[i];
            }
            // Clearing useAuto makes the percentage scaling apply once per toggle rather than on
            // every later validation.
            if (useAuto && !newEXP)
                useAuto = false;
            if (report)
                Debug.Log(temp);
        }
    }

    public Wars_ObjectData GetShipData(int pos)
    {
        if (shipData.Length > pos)
        {
            // The path is "Data/" plus the game mode string plus the stored name; null is returned
            // when pos is at or past the end.
            return Resources.Load<Wars_ObjectData>("Data/" + Wars_Values.GetGameModeString() + shipData[pos]);
        }
        return null;
    }

    public Wars_GlobalGunData GetGunData(int pos)
    {
        if (gunData.Length > pos)
        {
            return Resources.Load<Wars_GlobalGunData>(gunData[pos]);
        }
        return null;
    }
}
