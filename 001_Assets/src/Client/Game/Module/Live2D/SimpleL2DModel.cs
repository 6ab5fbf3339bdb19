/*
 * Drives one Live2D model from a moc file, its textures and a list of motion files. Start
 * initializes Live2D, builds the model and loads the motions into a list indexed by MotionType.
 * Each Update chooses the next motion when the current one ends: after _maxLoopCount Idle plays, a
 * random Stretched motion plays. Update then applies motion parameters, recomputes the model
 * matrix from the transform, and draws in DRAW_MESH mode. In DRAW_MESH_NOW mode, drawing happens
 * in OnRenderObject instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleL2DModel : MonoBehaviour
{
    /// <summary>
    /// The enum values double as indices into mtnFile, so the order of the motion files must match
    /// this order.
    /// </summary>
    public enum MotionType { Idle, Stretched, Stretched1, Stretched2, Head, Chest, Body }
    public TextAsset mocFile;
    public Texture2D[] texture;
    public List<TextAsset> mtnFile;

    private live2d.Live2DModelUnity _L2DModel;
    private live2d.MotionQueueManager _motionMgr = new live2d.MotionQueueManager();
    private List<live2d.Live2DMotion> _motion = new List<live2d.Live2DMotion>();
    private Matrix4x4 _live2DCanvasPos;
    private int _loopCount;
    /// <summary>
    /// Number of Idle plays between random Stretched motions. With 1, the sequence runs Idle,
    /// Stretched, Idle, Stretched, and so on.
    /// </summary>
    private int _maxLoopCount = 1;

    private GameObject _renderTarget;
    private Vector3 _tmpVec3 = Vector3.zero;
    private Vector3 _originalScale = Vector3.zero;

    /// <summary>
    /// Ignores types with no loaded motion, either past the end of the list or a null entry.
    /// Resetting _loopCount means Idle plays once after this motion before the next Stretched one.
    /// </summary>
    public void PlayMotion(MotionType type)
    {
        if ((int)type >= _motion.Count || _motion[(int)type] == null)
        {
            return;
        }

        _motionMgr.startMotion(_motion[(int)type], false);
        _loopCount = 0;
    }

    /// <summary>
    /// Scales relative to the scale captured in Awake, so repeated calls don't compound, and z
    /// keeps its original value. Example: an original scale of (2,2,1) with rate 1.5 gives (3,3,1).
    /// </summary>
    public void SetScale(float rate)
    {
        _tmpVec3.x = rate * _originalScale.x;
        _tmpVec3.y = rate * _originalScale.y;
        _tmpVec3.z = _originalScale.z;
        transform.localScale = _tmpVec3;
    }

    public void SetRenderTarget(GameObject obj)
    {
        _renderTarget = obj;
    }

    public void ReleaseModel()
    {
        if (_L2DModel != null)
        {
            _L2DModel.releaseModel();
            _L2DModel = null;
        }
    }

    private live2d.Live2DModelUnity _createModel()
    {
        live2d.Live2DModelUnity avatar_model = live2d.Live2DModelUnity.loadModel(mocFile.bytes);

        avatar_model.setRenderMode(live2d.Live2D.L2D_RENDER_DRAW_MESH);

        for (int i = 0; i < texture.Length; i++)
        {
            avatar_model.setTexture(i, texture[i]);
        }

        avatar_model.setLayer(5);
        float width = avatar_model.getCanvasWidth();
        // Maps canvas coordinates 0..width to clip space with y flipped, so 0 is the top. It is
        // combined with localToWorldMatrix here and again in every Update.
        _live2DCanvasPos = Matrix4x4.Ortho(0, width, width, 0, -50, 200);
        avatar_model.setMatrix(transform.localToWorldMatrix * _live2DCanvasPos);

        return avatar_model;
    }

    private void _render()
    {
        _L2DModel.draw();
    }

    void Awake()
    {
        // Awake runs on Instantiate, before CreateModel calls SetScale, so scaling is always
        // relative to the prefab's own scale.
        _originalScale.x = transform.localScale.x;
        _originalScale.y = transform.localScale.y;
        _originalScale.z = transform.localScale.z;
    }

    void Start()
    {
        live2d.Live2D.init();

        _L2DModel = _createModel();

        // Null placeholders keep each loaded motion at its MotionType index.
        for (int i = 0; i < mtnFile.Count; ++i)
        {
            if (mtnFile[i] != null)
            {
                _motion.Add(live2d.Live2DMotion.loadMotion(mtnFile[i].bytes));
            }
            else
            {
                _motion.Add(null);
            }
        }
    }

    void Update()
    {
        if (_renderTarget != null)
        {
            // This can only switch the object off, because Update stops running while the object
            // is inactive. Turning it back on comes from L2DObject.Update.
            if (gameObject.activeSelf != _renderTarget.activeInHierarchy)
            {
                gameObject.SetActive(_renderTarget.activeInHierarchy);
            }
        }

        if (_L2DModel == null) return;

        if (_motionMgr.isFinished() && _loopCount == _maxLoopCount)
        {
            // The int overload of Random.Range excludes its upper bound, so the +1 lets Stretched2
            // be picked. The loop then steps down past motions that are missing.
            int i = Random.Range((int)MotionType.Stretched, (int)MotionType.Stretched2 + 1);

            while (i >= _motion.Count || _motion[i] == null)
            {
                --i;
            }

            _motionMgr.startMotion(_motion[i], false);
            _loopCount = 0;
        }
        else if (_motionMgr.isFinished())
        {
            _motionMgr.startMotion(_motion[(int)MotionType.Idle], false);
            ++_loopCount;
        }

        if (_L2DModel != null)
        {
            // Refreshing the matrix every frame applies any move or SetScale change to the drawn
            // model.
            _L2DModel.setMatrix(transform.localToWorldMatrix * _live2DCanvasPos);
            _motionMgr.updateParam(_L2DModel);
            _L2DModel.update();
            if (_L2DModel.getRenderMode() == live2d.Live2D.L2D_RENDER_DRAW_MESH)
            {
                _render();
            }
        }
    }

    /// <summary>
    /// Only DRAW_MESH_NOW models draw here, and DRAW_MESH models draw in Update, so each mode draws
    /// once per frame.
    /// </summary>
    void OnRenderObject()
    {
        if (_L2DModel != null)
        {
            if (_L2DModel.getRenderMode() == live2d.Live2D.L2D_RENDER_DRAW_MESH_NOW)
            {
                _L2DModel.draw();
            }
        }
    }

    /// <summary>
    /// ReleaseModel nulls the field, so a model already released through DestroyModel is not
    /// released again here.
    /// </summary>
    void OnDestroy()
    {
        if (_L2DModel != null)
        {
            _L2DModel.releaseModel();
        }
    }
}
