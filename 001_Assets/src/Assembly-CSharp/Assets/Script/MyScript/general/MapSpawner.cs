/*
 * Builds the environment for a mission map on Start. It loads the shared mission data if it is not
 * already loaded, then applies one entry of conditions. That entry instantiates a sea prefab and
 * hands it to the ocean system, and sets fog, trilight ambient colors, the spray tint and the
 * skybox. Reflections come from the skybox cubemap. A 512×512 render texture receives the foam
 * camera's output. The map object at mapID is then loaded, and lighting is recomputed from the new
 * environment.
 */
using UnityEngine;

public class MapSpawner : MonoBehaviour {
	
	public int mapID;
	public int conditionID;

	public Camera foamCam; //the camera used to render the whitecaps
	private Material sprayColor; 

	void Start () {

		if(Wars_Values.missionData==null)
		{
			// The mission data is cached in a static field, so only the first spawner loads it.
			Wars_Values.missionData = (Wars_Values.LoadObject(LoadAssetType.logic,"MissionData") as GameObject).GetComponent<Wars_MissionData>();
		}

		SetStageCondition(conditionID,mapID);

	}
	
	void SetStageCondition(int conNum, int mObject)
	{

		Transform seaCondition =  Instantiate( Wars_Values.LoadObject(LoadAssetType.conditions,Wars_Values.missionData.conditions[conNum].seaLight) as GameObject ).transform;

		OceanControlSystem.SetOceanObject ( seaCondition.gameObject );

		RenderSettings.fogColor = Wars_Values.missionData.conditions[conNum].fogColor;
		RenderSettings.fogStartDistance = Wars_Values.missionData.conditions[conNum].nearFog;
		RenderSettings.fogEndDistance = Wars_Values.missionData.conditions[conNum].farFog;

		RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;	
		// All three ambient colors are applied only if the array has at least three entries.
		// Otherwise the ambient mode is still Trilight but keeps the colors already set.
		if((Wars_Values.missionData.conditions[conNum].AmbientColor != null) && (Wars_Values.missionData.conditions[conNum].AmbientColor.Length >2) )
		{
			RenderSettings.ambientSkyColor = Wars_Values.missionData.conditions[conNum].AmbientColor[0];
			RenderSettings.ambientEquatorColor = Wars_Values.missionData.conditions[conNum].AmbientColor[1];
			RenderSettings.ambientGroundColor = Wars_Values.missionData.conditions[conNum].AmbientColor[2];
		}

		// _TintColor is set on the loaded material object itself. Nothing here makes a copy first.
		sprayColor = (Wars_Values.LoadObject(LoadAssetType.included,"FoamU") as Material);
		sprayColor.SetColor("_TintColor", Wars_Values.missionData.conditions[conNum].sprayColor );
	
		RenderSettings.skybox = Wars_Values.LoadObject(LoadAssetType.skybox, Wars_Values.missionData.conditions[conNum].skyBoxUse) as Material;

		RenderSettings.defaultReflectionMode =UnityEngine.Rendering.DefaultReflectionMode.Custom;

		try{

			// Any exception, such as a null skybox, is swallowed, and the custom reflection keeps
			// its previous value. A _Tex that is not a Cubemap is assigned as null by the as cast.
			RenderSettings.customReflection = ( RenderSettings.skybox.GetTexture("_Tex") as Cubemap);

		}catch(System.Exception)
		{


		}

		// Square 512×512 ARGB32 texture with no depth buffer. DontSave keeps it out of saved
		// scenes.
		RenderTexture hd_foamMapU = new RenderTexture(512, 512, 0, RenderTextureFormat.ARGB32);
		hd_foamMapU.name = "_foamMap" + GetInstanceID();
		hd_foamMapU.isPowerOfTwo = true;
		hd_foamMapU.hideFlags = HideFlags.DontSave;

		// Aspect 1 matches the square texture. An orthographic size of 150 covers a 300×300 unit
		// area.
		foamCam.aspect = 1.0f;
		foamCam.orthographicSize = 150.0f;
		foamCam.targetTexture = hd_foamMapU;
		OceanControlSystem.SetFoamTexture(hd_foamMapU,  foamCam);

		Wars_Values.LoadObject(LoadAssetType.objects,Wars_Values.missionData.mapObjects[mObject]);

		// Synchronous mode makes the environment lighting update complete before the call returns,
		// so the new skybox and ambient take effect at once.
		DynamicGI.synchronousMode = true;
		DynamicGI.UpdateEnvironment();
		
	}

	// Update is called once per frame
	void Update () {
	}
	
}
