/*
 * Pools plane objects behind a lazily created singleton. Animation holders are reused through Get
 * and Return, and plane models are kept in one list per PlaneID. LoadPlaneObject attaches a pooled
 * or newly loaded model to a holder, and ReturnPlaneObjectToPool parks it again. That second call
 * needs a list that loading already created for its PlaneID. Every static entry point except
 * ReturnPlaneObjectToPool creates a hidden loader when none exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Debug = UnityEngine.Debug;

public class NFL_BattlePlaneLoader : MonoBehaviour
{
    private Dictionary<int, GameObject> m_loadedPlanes;

    private static NFL_BattlePlaneLoader _ins;
    public List<NFL_PlaneAnimation> PlanePool;
    /// <summary>
    /// Indexed by PlaneID; slots stay null until LoadPlaneObject first uses that ID.
    /// </summary>
    public List<List<GameObject>> PlaneObjPool;
    private bool _init;
    private object _getPlane = new object();

    private void Awake()
    {
        // Only the first instance becomes the shared loader; a later one is never used by the
        // static methods.
        if (_ins == null)
        {
            _ins = this;
        }

        if (!_init)
        {
            Initialize();
        }
    }

    private static void CreatePlaneLoader()
    {
        _ins = new GameObject("PlanePoolLoader").AddComponent<NFL_BattlePlaneLoader>();
        _ins.gameObject.hideFlags = HideFlags.HideInHierarchy;
        // Guards against rebuilding the lists, which would drop pooled objects.
        if (!_ins._init)
        {
            _ins.Initialize();
        }
    }

    private void Initialize()
    {
        PlanePool = new List<NFL_PlaneAnimation>();
        PlaneObjPool = new List<List<GameObject>>();

        _init = true;
    }

    private void OnDestroy()
    {
        // With _ins cleared, the next static call builds a new loader.
        _ins = null;
    }

    public static NFL_PlaneAnimation GetPlanePlaneAnimationbject(string name)
    {

        if (_ins == null)
        {
            CreatePlaneLoader();
        }

        NFL_PlaneAnimation _plane = null;
        // Takes the oldest pooled holder, which keeps its old name; name applies only to new
        // holders.
        if (_ins.PlanePool.Count > 0)
        {
            _plane = _ins.PlanePool[0];
            _ins.PlanePool.RemoveAt(0);
        }
        else
        {
            _plane = new GameObject(name).AddComponent<NFL_PlaneAnimation>();
        }

        // Pooled holders sit inactive under the loader, so they are detached and reactivated.
        _plane.gameObject.transform.SetParent(null);
        if(!_plane.gameObject.activeSelf)
        {
            _plane.gameObject.SetActive(true);
        }
        return _plane;
    }


    public static void ReturnPlanePlaneAnimationbject(NFL_PlaneAnimation plane)
    {
        if (_ins == null)
        {
            CreatePlaneLoader();
        }

        _ins.PlanePool.Add(plane);
        plane.gameObject.transform.SetParent(_ins.transform);
        plane.gameObject.SetActive(false);
    }


    public static IEnumerator LoadPlaneObject(NFL_PlaneAnimation p_an , NFL_PlaneData planeData)
    {
        if (_ins == null)
        {
            CreatePlaneLoader();
        }

        GameObject getObj = null;


        //確定擺放的Index大小足以申請ID
        if (_ins.PlaneObjPool.Count <= planeData.PlaneID)
        {
            // Pads with null slots so PlaneID is a valid index: Count 2 and PlaneID 4 add indices
            // 2, 3 and 4.
            for(int i = _ins.PlaneObjPool.Count ; i < planeData.PlaneID + 1 ; i++)
            {//最安全的申請位置
                _ins.PlaneObjPool.Add(null);
            }
        }

        if(_ins.PlaneObjPool[planeData.PlaneID] == null)
        {
            _ins.PlaneObjPool[planeData.PlaneID] = new List<GameObject>();
        }

        // A holder that already has a model keeps it; only its pose is reset below, and getObj
        // stays null.
        if(p_an.PlaneElement == null)
        {
            if(_ins.PlaneObjPool[planeData.PlaneID].Count > 0)
            {
                getObj = _ins.PlaneObjPool[planeData.PlaneID][0];
                _ins.PlaneObjPool[planeData.PlaneID].RemoveAt(0);
            }
            else
            {
                getObj = Instantiate(Wars_Values.LoadObject(LoadAssetType.Ships, planeData.ObjectPath) as GameObject);
            }
                
            // The loaded model must carry NFL_PlaneSetup.
            p_an.PlaneElement = getObj.GetComponent<NFL_PlaneSetup>();
        }
        

        p_an.PlaneElement.transform.SetParent(p_an.transform);
        p_an.PlaneElement.transform.localPosition = Vector3.zero;
        p_an.PlaneElement.transform.localEulerAngles = Vector3.zero;

        if (getObj != null)
            getObj.SetActive(true);

        
        // All work happens before this only yield.
        yield return null;
    }

    public static void ReturnPlaneObjectToPool(NFL_PlaneData planeData , NFL_PlaneAnimation plane)
    {
        // Does not create a loader. A missing loader, ID slot or list only logs a warning, and the
        // model stays on the holder.
        if(_ins == null)
        {
            Debug.LogWarning("Loader is null but ReturnPlaneObjectToPool() has been called. (ReturnPlaneObjectToPool)");
            return;
        }

        if(_ins.PlaneObjPool.Count <= planeData.PlaneID)
        {
            Debug.LogWarning("Index out of range (ReturnPlaneObjectToPool) , planeID is too large.");
            return;
        }

        if(_ins.PlaneObjPool[planeData.PlaneID] == null)
        {
            Debug.LogWarning("Null exception error (ReturnPlaneObjectToPool), _ins.PlaneObjPool is null");
            return;
        }

        plane.PlaneElement.transform.SetParent(_ins.transform);
        plane.PlaneElement.gameObject.SetActive(false);
        _ins.PlaneObjPool[planeData.PlaneID].Add(plane.PlaneElement.gameObject);
        // Clearing this makes the next LoadPlaneObject take a model from the pool.
        plane.PlaneElement = null;
    }
   
}
