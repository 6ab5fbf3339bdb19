/*
 * Shows a Live2D model inside a UI RawImage. CreateModel loads and instantiates the model prefab
 * by name and places it relative to the given camera. It then points that camera and the RawImage
 * at one render texture. Render textures come from a static queue shared by all instances:
 * CreateModel takes one, and OnDestroy gives it back for later instances to reuse. Awake wires
 * clicks on the head, chest and body parts, and those clicks are forwarded to one registered
 * callback. Each frame, Update keeps the model's active state matched to the RawImage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class L2DObject : MonoBehaviour
{
    public delegate void OnLive2DClickDel(SimpleL2DModel.MotionType type);

    /// <summary>
    /// Pool shared by all instances: CreateModel takes from it and OnDestroy refills it, so a later
    /// CreateModel can skip allocating a texture.
    /// </summary>
    private static Queue<RenderTexture> _rTextureList = new Queue<RenderTexture>();

    public string L2DFileName;
    public UnityEngine.UI.RawImage RenderTarget;
    public GameObject PartHead;
    public GameObject PartChest;
    public GameObject PartBody;
    /// <summary>
    /// World-space offset added to the camera position when placing the model; the default puts it
    /// 13 units below the camera on the y axis.
    /// </summary>
    public Vector3 PositionOffset = new Vector3(0.0f, -13.0f, 0.0f);

    private SimpleL2DModel _L2DModle;
    private RenderTexture _rTexture;
    private OnLive2DClickDel _onClickL2DHandler;

    public void CreateModel(Camera cam)
    {
        this.CreateModel(cam, 1.0f);
    }

    /// <summary>
    /// Returns early with an error log if the camera or the loaded object is null, and then leaves
    /// _L2DModle as it was. The scale multiplies the prefab's own x and y scale, so 1.0 keeps the
    /// prefab size.
    /// </summary>
    public void CreateModel(Camera cam, float scale)
    {
        if (cam == null)
        {
            Debug.LogError("Can't find the live2D camera!!");
            return;
        }

        GameObject Live2Dobj = GameObject.Instantiate((GameObject)Wars_Values.ab_handler.
            LoadObject(LoadAssetType.icons, L2DFileName, false)) as GameObject;

        if (Live2Dobj == null)
        {
            Debug.LogError("Can't load the live2D model!!");
            return;
        }

        _L2DModle = Live2Dobj.GetComponent<SimpleL2DModel>();
        _L2DModle.transform.position = cam.transform.position + PositionOffset;
        _L2DModle.SetScale(scale);

        // Uses a pooled texture when one is free; otherwise it allocates a square 1346x1346 ARGB32
        // texture with a 24-bit depth buffer.
        if (_rTextureList.Count > 0)
        {
            _rTexture = _rTextureList.Dequeue();
        }
        else
        {
            _rTexture = new RenderTexture(1346, 1346, 24, RenderTextureFormat.ARGB32);
        }

        // The camera draws into the texture and the RawImage displays it. SetRenderTarget lets the
        // model also follow the RawImage's active state.
        cam.targetTexture = _rTexture;
        RenderTarget.texture = _rTexture;
        _L2DModle.SetRenderTarget(RenderTarget.gameObject);
    }

    public void SetModelActive(bool visible)
    {
        _L2DModle.gameObject.SetActive(visible);
    }

    public void RegistL2DClickCallback(OnLive2DClickDel func)
    {
        _onClickL2DHandler = func;
    }

    /// <summary>
    /// Releases the Live2D data before destroying the model object. The render texture stays with
    /// this object until OnDestroy returns it to the pool.
    /// </summary>
    public void DestroyModel()
    {
        _L2DModle.ReleaseModel();
        GameObject.Destroy(_L2DModle.gameObject);
    }

    /// <summary>
    /// Assigns handlers rather than adding them, so each part has one onClick from this object.
    /// Parts left unassigned in the inspector are skipped.
    /// </summary>
    private void _addDelegate()
    {
        if (PartHead != null)
        {
            UGUIListener.Get(PartHead).onClick = _clickHead;
        }

        if (PartChest != null)
        {
            UGUIListener.Get(PartChest).onClick = _clickChest;
        }

        if (PartBody != null)
        {
            UGUIListener.Get(PartBody).onClick = _clickBody;
        }
    }

    private void _removeDelegate()
    {
        if (PartHead != null)
        {
            UGUIListener.Get(PartHead).onClick = null;
        }

        if (PartChest != null)
        {
            UGUIListener.Get(PartChest).onClick = null;
        }

        if (PartBody != null)
        {
            UGUIListener.Get(PartBody).onClick = null;
        }
    }

    private void _clickHead(GameObject obj)
    {
        this._playMotion(SimpleL2DModel.MotionType.Head);

        if(_onClickL2DHandler != null)
        {
            _onClickL2DHandler.Invoke(SimpleL2DModel.MotionType.Head);
        }
        
    }

    private void _clickChest(GameObject obj)
    {
        this._playMotion(SimpleL2DModel.MotionType.Chest);

        if (_onClickL2DHandler != null)
        {
            _onClickL2DHandler.Invoke(SimpleL2DModel.MotionType.Chest);
        }
    }

    /// <summary>
    /// Body clicks only notify the callback; no motion is started here.
    /// </summary>
    private void _clickBody(GameObject obj)
    {
        if (_onClickL2DHandler != null)
        {
            _onClickL2DHandler.Invoke(SimpleL2DModel.MotionType.Body);
        }
    }

    private void _playMotion(SimpleL2DModel.MotionType type)
    {
        _L2DModle.PlayMotion(type);
    }

    void Awake()
    {
        _addDelegate();
    }

    void Start()
    {

    }

    /// <summary>
    /// Copies RenderTarget's hierarchy visibility onto the model. On every change it restarts the
    /// Idle motion, so a model shown again starts from idle.
    /// </summary>
    void Update()
    {
        if (_L2DModle == null) return;

        if (RenderTarget.gameObject.activeInHierarchy != _L2DModle.gameObject.activeSelf)
        {
            _L2DModle.gameObject.SetActive(RenderTarget.gameObject.activeInHierarchy);
            _L2DModle.PlayMotion(SimpleL2DModel.MotionType.Idle);
        }
    }

    /// <summary>
    /// Returns the texture to the shared pool and clears the field. The model object itself is not
    /// destroyed here.
    /// </summary>
    private void OnDestroy()
    {
        _removeDelegate();

        if (_rTexture != null)
        {
            _rTextureList.Enqueue(_rTexture);
            _rTexture = null;
        }
    }
}
