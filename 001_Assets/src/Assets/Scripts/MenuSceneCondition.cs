/*
 * Picks a random environment condition for the menu scene and applies it: ocean object, fog,
 * trilight ambient colours, skybox and menu music. Awake draws one entry from RandomConditionList
 * and uses it as an index into Wars_Values.missionData.conditions, so every listed number must be
 * a valid index there. DynamicGI.UpdateEnvironment then refreshes the environment lighting.
 * Conditions 0, 1 and 2 each choose a music track; any other number leaves the track name null.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSceneCondition : MonoBehaviour
{
    public int[] RandomConditionList;
    void Awake()
    {
        // The int overload of Random.Range excludes its upper bound, so a 3-entry array yields
        // index 0, 1 or 2. An empty array throws here.
        SetStageCondition(RandomConditionList[UnityEngine.Random.Range(0, RandomConditionList.Length)]);
    }

    //===============================================


    void SetStageCondition(int conNum)
    {
        // The loaded condition prefab is instantiated and registered as the scene's ocean object.
        Transform ocean = GameObject.Instantiate(Wars_Values.LoadObject(LoadAssetType.conditions, Wars_Values.missionData.conditions[conNum].seaLight) as GameObject).transform;
        OceanControlSystem.SetOceanObject(ocean.gameObject);

        RenderSettings.fogColor = Wars_Values.missionData.conditions[conNum].fogColor;
        RenderSettings.fogStartDistance = Wars_Values.missionData.conditions[conNum].nearFog;
        RenderSettings.fogEndDistance = Wars_Values.missionData.conditions[conNum].farFog;

        // Trilight mode makes the sky, equator and ground colours below take effect, so
        // AmbientColor needs at least three entries.
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
        RenderSettings.ambientSkyColor = Wars_Values.missionData.conditions[conNum].AmbientColor[0];
        RenderSettings.ambientEquatorColor = Wars_Values.missionData.conditions[conNum].AmbientColor[1];
        RenderSettings.ambientGroundColor = Wars_Values.missionData.conditions[conNum].AmbientColor[2];

        RenderSettings.skybox = Wars_Values.LoadObject(LoadAssetType.skybox, Wars_Values.missionData.conditions[conNum].skyBoxUse) as Material;

        // Recomputes environment lighting after the fog, ambient and skybox changes above.
        DynamicGI.UpdateEnvironment();

        

        string menu_musicName = null;
        switch (conNum)
        {
            //day
            case 0:
                menu_musicName = "main03";
                break;
            //night
            case 1:
                menu_musicName = "main02";
                break;
            //evening   
            case 2:
                menu_musicName = "main01";
                break;
            default:
                break;
        }
        // The track name is stored on SourceManager2 and then played; for an unlisted condition
        // the null name is stored and passed on.
        SourceManager2.ins.MenuMusicName = menu_musicName;
        SourceManager2.ins.PlayMusicSound2(menu_musicName);
        SourceManager2.ins.PlayAudioSound("Amb_port0");
        SourceManager2.ins.PlayAudioSound("Amb_sea0");
        SourceManager2.ins.PlayAudioSound("Amb_wind_normal");

    }
}
