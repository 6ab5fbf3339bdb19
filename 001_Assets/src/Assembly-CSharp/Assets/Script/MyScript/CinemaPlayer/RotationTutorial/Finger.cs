/*
 * Shows a bobbing pointer for the tutorial, and it hides itself once the pointer enters it.
 * SetFinger stores a base position, an axis and an amplitude, and it activates the object. Each
 * Update then offsets the RectTransform from that base along the x axis or the y axis.
 * Finger_RectTrans is fetched in OnEnable, so it is set before Update runs.
 */
using UnityEngine;

public class Finger : MonoBehaviour {

    private float _updownvalue;
    private RectTransform Finger_RectTrans;
    private Vector2 fingerPos;
    private bool isHirDir = false;
    private int _isDown = 2;
    /// <summary>
    /// 上下移動值
    /// </summary>
    public float MoveValue = 1;

    void Awake()
    {
        UGUIListener.Get(gameObject).onEnter += OnEnterFinger;
    }

    void OnDestroy()
    {
        UGUIListener.Get(gameObject).onEnter = null;
    }

    void OnEnable()
    {
        Finger_RectTrans = gameObject.GetComponent<RectTransform>();
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if(!this.gameObject.activeSelf)
        {
            return;
        }
        if (gameObject.activeSelf)
        {
            // The offset moves at 2 units per second. Starting from 0, it reaches 1 after about
            // 0.5 s, then falls to -1 over about 1 s, and so on. Each reversal happens on the
            // first frame past ±1, so it can overshoot by one frame's step.
            _updownvalue += Time.deltaTime * _isDown;
            if (_updownvalue >= 1f || _updownvalue <= -1f)
            {
                _isDown *= -1;
            }
            if (isHirDir)
            {
                Finger_RectTrans.position = new Vector2(fingerPos.x + MoveValue * _updownvalue, fingerPos.y);
            }
            else
            {
                Finger_RectTrans.position = new Vector2(fingerPos.x, fingerPos.y + MoveValue * _updownvalue);
            }
        }
	}
    /// <summary>
    /// Entering the finger with the pointer hides it, which also stops Update until SetFinger
    /// reactivates it.
    /// </summary>
    private void OnEnterFinger(GameObject ob)
    {
        gameObject.SetActive(false);
    }

    public void SetFinger(Vector3 fingerPos,bool isHirDir,float moveValue)
    {
        // Unlike the Vector2 overload, this one moves the transform at once. The other overload
        // waits for the next Update to place it.
        transform.position = fingerPos;
        this.fingerPos = fingerPos;
        this.isHirDir = isHirDir;
        MoveValue = moveValue;
        if(!gameObject.activeSelf)gameObject.SetActive(true);
    }

    public void SetFinger(Vector2 fingerPos, bool isHirDir, float moveValue)
    {
        this.fingerPos = fingerPos;
        this.isHirDir = isHirDir;
        MoveValue = moveValue;
        if (!gameObject.activeSelf) gameObject.SetActive(true);
    }
}
