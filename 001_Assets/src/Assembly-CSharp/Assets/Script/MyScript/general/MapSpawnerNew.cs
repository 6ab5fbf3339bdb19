/*
 * Sets up only the ocean part of a map on Start. It registers the sea transform already in the
 * scene, sends the foam camera into a 512×512 render texture for the ocean system, and recomputes
 * environment lighting. Unlike MapSpawner, it does not load mission data, fog, ambient or skybox.
 */
using UnityEngine;

public class MapSpawnerNew : MonoBehaviour
{


    public Camera foamCam; //the camera used to render the whitecaps
    public Transform sea;

    void Start()
    {
        SetStageCondition();
    }

    void SetStageCondition()
    {
        OceanControlSystem.SetOceanObject(sea.gameObject);

        RenderTexture hd_foamMapU = new RenderTexture(512, 512, 0, RenderTextureFormat.ARGB32);
        hd_foamMapU.name = "_foamMap" + GetInstanceID();
        hd_foamMapU.isPowerOfTwo = true;
        hd_foamMapU.hideFlags = HideFlags.DontSave;

        foamCam.aspect = 1.0f;
        foamCam.orthographicSize = 150.0f;
        foamCam.targetTexture = hd_foamMapU;
        OceanControlSystem.SetFoamTexture(hd_foamMapU, foamCam);
   

        DynamicGI.synchronousMode = true;
        DynamicGI.UpdateEnvironment();


    }



}
