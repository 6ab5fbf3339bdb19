/*
 * Keeps a single ocean controller that animates the sea shader, follows the battle camera and owns
 * the foam camera. Static entry points reach the instance through _ins, and CheckIns creates a new
 * OceanSystem object if none is alive. Each LateUpdate copies the inspector wave settings into the
 * static fields, advances the wave phases and pushes them to the ocean material. It also recentres
 * the ocean on the camera focus point and keeps the foam camera above the player. GetSeaHeight
 * evaluates a wave formula from those same static fields, so other code can sample the surface
 * height.
 */
using UnityEngine.Rendering;
using UnityEngine;
using UnityStandardAssets.Water;


//此脚本目前对于渲染系统的控制有:
// 1.用传入的Water水节点作为海水体,刷新海面Shader的波浪参数
// 2.设置海面泡沫图和泡沫摄像机FoamCam(SetFoamTexture())
// 3.设置场景雾,天空盒,地图物体,环境光

//目前外界读取的OceanSystem属性,也在此脚本中
//waveX,waveZ,waveHeight
//海浪可视化参数: speedX,speedZ,waveScaleX,waveScaleZ,waveAmplitude

public class OceanControlSystem : MonoBehaviour
{
    private static OceanControlSystem _ins;
    /// <summary>
    /// Set by OnQualityChange when a quality change arrives while no instance is alive.
    /// </summary>
    private static bool ChangedQualityNotProcess;

    public delegate void SetOceanEffect(bool onoff);
    /// <summary>
    /// SetOceacnQuality invokes this with true only for level 1.
    /// </summary>
    public static SetOceanEffect SetOceanEffectOnOff;

    public Renderer Ocean; //海面的Renderer
    public Light Sun;
    public Camera FoamCam;
    /// <summary>
    /// GetSeaHeight reads these static copies. LateUpdate overwrites them every frame from the
    /// instance fields below, so the instance values win over direct writes.
    /// </summary>
    public static float speedX = 0.5f;
    public static float speedZ = 0.5f;
    public static float waveScaleX = 50; //波浪间距
    public static float waveScaleZ = 35;
    public static float waveAmplitude = 0.5f; //波浪幅度

    public float _waveScaleX = 50; //波浪间距
    public float _waveScaleZ = 35;
    public float _waveAmplitude = 0.5f; //波浪幅度
    public float _speedX = 0.5f;
    public float _speedZ = 0.5f;

    public float _waveHeight = 0.0f;
    public static float waveHeight = 0.0f; //海面高度
    /// <summary>
    /// Wave phases that grow with time and wrap back into the range 0 to 5.
    /// </summary>
    public static float waveX = 0f;
    public static float waveZ = 0f;

    RenderTexture foamMap;

    Vector3 _oceanPos;
    Vector3 _foamCamPos;

    /// <summary>
    /// Seconds since the foam camera's target texture was last checked.
    /// </summary>
    float _CheckFoamTexTimer = 0;

    void Awake()
    {
        _ins = this;

        // Applies the stored water quality at startup. SetOceacnQuality returns early if Ocean is
        // not assigned yet.
        SetOceacnQuality(PlayerPrefs.GetInt("NFLWaterFX"));
        EventClass.OnQualityChange += OnQualityChange;
    }

    void OnDestroy()
    {
        if (_ins == this)
        {
            _ins = null;
        }
        EventClass.OnQualityChange -= OnQualityChange;
    }

    public void OnQualityChange(int quality)
    {
        // The change is recorded only when no instance is alive. A live instance does nothing
        // here.
        if (_ins == null)
        {
            OceanControlSystem.ChangedQualityNotProcess = true;
        }
    }

    static void CheckIns()
    {
        if (_ins == null)
        {
            // Adding the component runs Awake, which also assigns _ins.
            _ins = (new GameObject("OceanSystem", typeof(OceanControlSystem))).GetComponent<OceanControlSystem>();
        }
    }

    //其中,FoamMap是泡沫摄像机拍摄出来的RenderTexture
    //其中FoamCam是泡沫摄像机
    //刷入海面泡沫图,和泡沫摄像机图FoamCamera
    public static void SetFoamTexture(RenderTexture foamMap, Camera foamCam)
    {
        CheckIns();
        // The texture is written to the shared material, so every renderer using that material
        // receives it.
        _ins.Ocean.sharedMaterial.SetTexture("_FoamMap", foamMap);

        _ins.foamMap = foamMap;
        _ins.FoamCam = foamCam;

        var quaity = PlayerPrefs.GetInt("NFLWaterFX");

        // The foam camera is active for any non-zero quality setting and off for 0.
        _ins.FoamCam.gameObject.SetActive(quaity == 0 ? false : true);
    }

    //将海面物体传入OceanControlSystem脚本,用于设置海面参数
    public static void SetOceanObject(GameObject o)
    {
        CheckIns();

        if (o.GetComponent<Renderer>() == null)
        {
            return;
        }

        _ins.Ocean = o.GetComponent<Renderer>();
        // Detaches the ocean's children so they do not move when LateUpdate repositions the ocean.
        _ins.Ocean.transform.DetachChildren();

        SetOceacnQuality(PlayerPrefs.GetInt("NFLWaterFX"));
    }

    /// <summary>
    /// Applies a scene's look: fog, trilight ambient colours, spray tint, skybox and its cubemap
    /// reflection, a new foam camera with its render target, and the map object. It then refreshes
    /// environment lighting. It writes to _ins directly, without calling CheckIns.
    /// </summary>
    public static void ss(
        Color fogColor, float fogStart, float fogEnd, Color ambientSkyColor, Color ambientEquatorColor, Color ambientGroundColor, Color sprayColor,
        string skyBoxUse, string mapObject)
    {
        //fog
        //雾的颜色,雾的开始,雾的结束

        RenderSettings.fogColor = fogColor;
        RenderSettings.fogStartDistance = fogStart;
        RenderSettings.fogEndDistance = fogEnd;

        //环境光

        //环境色
        RenderSettings.ambientMode = AmbientMode.Trilight;
        RenderSettings.ambientSkyColor = ambientSkyColor;
        RenderSettings.ambientEquatorColor = ambientEquatorColor;
        RenderSettings.ambientGroundColor = ambientGroundColor;

        //SprayObject
        Material m = Wars_Values.LoadObject(LoadAssetType.included, "FoamU") as Material;
        m.SetColor("_TintColor", sprayColor);

        //SkyboxChange
        RenderSettings.skybox = Wars_Values.LoadObject(LoadAssetType.skybox, skyBoxUse) as Material;
        RenderSettings.defaultReflectionMode = DefaultReflectionMode.Custom;
        // Any failure while reading the skybox's _Tex texture is ignored, so the rest of the setup
        // still runs.
        try
        {
            RenderSettings.customReflection = RenderSettings.skybox.GetTexture("_Tex") as Cubemap;
        }
        catch
        {
        }

        //Foam拍摄用相机,在地图上空拍摄该地图
        RenderTexture foamMap = new RenderTexture(512, 512, 0, RenderTextureFormat.ARGB32);
        foamMap.name = "FoamMap";
        foamMap.isPowerOfTwo = true;
        foamMap.hideFlags = HideFlags.DontSave;

        GameObject foamCamObj = new GameObject("FoamCam");
        OceanControlSystem._ins.FoamCam = foamCamObj.AddComponent<Camera>();

        OceanControlSystem._ins.FoamCam.orthographic = true;
        OceanControlSystem._ins.FoamCam.aspect = 1.0f;
        OceanControlSystem._ins.FoamCam.orthographicSize = 150;
        OceanControlSystem._ins.FoamCam.clearFlags = CameraClearFlags.Color;
        // Areas with nothing on the two culled layers clear to this mid-grey.
        OceanControlSystem._ins.FoamCam.backgroundColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        // Only objects on the WaterSprayFX and IgnoreWater layers are drawn into the foam map.
        int layMask = (1 << LayerMask.NameToLayer("WaterSprayFX")) | (1 << LayerMask.NameToLayer("IgnoreWater"));
        OceanControlSystem._ins.FoamCam.cullingMask = layMask;

        // Depth -5 makes this camera render before cameras with a higher depth.
        OceanControlSystem._ins.FoamCam.depth = -5;

        OceanControlSystem._ins.FoamCam.targetTexture = foamMap;
        OceanControlSystem._ins.foamMap = foamMap;
        if (OceanControlSystem._ins.Ocean != null)
        {
            OceanControlSystem._ins.Ocean.sharedMaterial.SetTexture("_FoamMap", foamMap);
        }

        Wars_Values.LoadObject(LoadAssetType.objects, mapObject);

        DynamicGI.UpdateEnvironment();
    }

    public static void SetOceacnQuality(int level)
    {
        if (_ins == null)
        {
            return;
        }
        if (_ins.Ocean == null)
        {
            return;
        }

        // Adds a Water component if the ocean has none. Level 0 selects Simple mode and switches
        // the foam camera off; any other level selects Refractive mode and switches it on.
        Water mOceanWater = _ins.Ocean.GetComponent<Water>();
        if (mOceanWater == null)
        {
            mOceanWater = (_ins.Ocean.gameObject).AddComponent<Water>();
        }

        if (level == 0)
        {
            if (_ins.FoamCam != null)
            {
                _ins.FoamCam.gameObject.SetActive(false);
            }

            mOceanWater.waterMode = Water.WaterMode.Simple;
        }
        else
        {
            if (_ins.FoamCam != null)
            {
                _ins.FoamCam.gameObject.SetActive(true);
            }

            mOceanWater.waterMode = Water.WaterMode.Refractive;
        }

        if (SetOceanEffectOnOff != null)
        {
            SetOceanEffectOnOff(level == 1);
        }
    }

    void LateUpdate()
    {
        OceanControlSystem.speedX = _speedX;
        OceanControlSystem.speedZ = _speedZ;
        OceanControlSystem.waveScaleX = _waveScaleX;
        OceanControlSystem.waveScaleZ = _waveScaleZ;
        OceanControlSystem.waveAmplitude = _waveAmplitude;
        OceanControlSystem.waveHeight = _waveHeight;

        //更新波浪系数
        if (OceanControlSystem.waveScaleX != 0)
        {
            OceanControlSystem.waveX += Time.deltaTime * OceanControlSystem.speedX;
            if (OceanControlSystem.waveX >= 5)
            {
                OceanControlSystem.waveX -= 5;
            }
        }
        if (OceanControlSystem.waveScaleZ != 0)
        {
            OceanControlSystem.waveZ += Time.deltaTime * OceanControlSystem.speedZ;
            if (OceanControlSystem.waveZ >= 5)
            {
                OceanControlSystem.waveZ -= 5;
            }
        }

        if (this.Ocean == null)
        {
            return;
        }

        //刷新海面的shader
        this.Ocean.sharedMaterial.SetFloat("_useTimeX", OceanControlSystem.waveX);
        this.Ocean.sharedMaterial.SetFloat("_useTimeZ", OceanControlSystem.waveZ);
        this.Ocean.sharedMaterial.SetFloat("_scaleFoctorX", OceanControlSystem.waveScaleX);
        this.Ocean.sharedMaterial.SetFloat("_scaleFoctorZ", OceanControlSystem.waveScaleZ);
        this.Ocean.sharedMaterial.SetFloat("_am", OceanControlSystem.waveAmplitude);
        this.Ocean.sharedMaterial.SetFloat("_seaHeight", OceanControlSystem.waveHeight);

        // The ocean is kept centred under the camera focus point at y 0.
        _oceanPos = BattleCamera.CameraFocusPoint;
        _oceanPos.y = 0;
        Ocean.transform.position = _oceanPos;

        if (FoamCam != null && FoamCam.gameObject.activeInHierarchy)
        {
            // The foam camera's x and z position and its doubled orthographic size give the world
            // area its texture covers; for example, a size of 150 spans 300 units.
            this.Ocean.sharedMaterial.SetFloat("_FoamCamX", FoamCam.transform.position.x);
            this.Ocean.sharedMaterial.SetFloat("_FoamCamY", FoamCam.transform.position.z);
            this.Ocean.sharedMaterial.SetFloat("_FoamSize", FoamCam.orthographicSize * 2);

            _CheckFoamTexTimer += Time.deltaTime;
            // Every 5 seconds, a target texture that has gone missing is restored to foamMap.
            if (_CheckFoamTexTimer > 5)
            {
                _CheckFoamTexTimer = 0;
                if (FoamCam.targetTexture == null)
                {
                    FoamCam.backgroundColor = new Color(0.5f, 0.5f, 0.5f);
                    FoamCam.targetTexture = foamMap;
                }
            }

            if (NFLSceneManager.player != null)
            {
                _foamCamPos = NFLSceneManager.player.transform.position;
                // The foam camera is kept 100 units above the player's position.
                _foamCamPos.y = 100;
                FoamCam.transform.position = _foamCamPos;
            }
        }
    }

    /// <summary>
    /// Returns sin(phase X) * cos(phase Z) * 0.5 * waveAmplitude + waveHeight, where each phase is
    /// (wave phase / 5 + position / scale) turns. For example, with waveX and waveZ at 0, a point
    /// at x = waveScaleX / 4 and z = 0 gives sin 90° * cos 0° = 1, so the height is 0.5 *
    /// waveAmplitude + waveHeight.
    /// </summary>
    public static float GetSeaHeight(Vector3 worldPos)
    {
        return Mathf.Sin(waveX / 5 * 360 * Mathf.Deg2Rad + (worldPos.x / waveScaleX) * 360 * Mathf.Deg2Rad) *
               Mathf.Cos(waveZ / 5 * 360 * Mathf.Deg2Rad + (worldPos.z / waveScaleZ) * 360 * Mathf.Deg2Rad) * 0.5f *
                waveAmplitude + waveHeight;
    }

}
