using UnityEngine;
using UnityEngine.UI;

//动态规划UI，主页面动态浮动ui类
public class AnimatedUI : MonoBehaviour {

    public Vector2 Tiles;
    public float PlaySpeed = 1.0f;
    public bool isLoop = true;
    public bool isRun;
    public bool isOverstop;
    public float animateTimer;
    public float DelayTime;
    public bool isTimeUnscaled;
    private RawImage image;
    private Rect _tmpRect = new Rect();

    //开始播放
    public void StartPlay()
    {
        isRun = true;
        animateTimer = 0f;
        // First set the image back to the inital position.
        if(image != null)
        {
            // These values last only until the next Update, which recomputes the frame from a
            // timer of 0.
            _tmpRect.x = 0;
            _tmpRect.y = 1;
            _tmpRect.width = image.uvRect.width;
            _tmpRect.height = image.uvRect.height;
            image.uvRect = _tmpRect;
        }
    }

    void Awake()
    {
        // If it has no RawImage atached to it, delete itself.
        if (GetComponent<RawImage>() == null)
        {
            // Destroy is deferred, so the next line still runs; image is then assigned null.
            Destroy(this);
        }
        image = GetComponent<RawImage>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isRun) return;

        // Get the current animation time value depending on speed.
        if (!isTimeUnscaled)
        {
            animateTimer += Time.deltaTime * PlaySpeed;
        }
        else
        {
            animateTimer += Time.unscaledDeltaTime * PlaySpeed;
        }

        if(DelayTime > 0)
        {
            // While the delay lasts, each frame's timer advance is subtracted from DelayTime and
            // the timer is held at 0.
            DelayTime -= animateTimer;
            if(DelayTime > 0)
            {
                animateTimer = 0f;
                return;
            }
            else
            {
                animateTimer += DelayTime * -1f;
                DelayTime = 0f;
            }
        }


        if (animateTimer >= 1f)
        {
            if (!isLoop)
            {
                // This path returns before the UV update, so the last drawn frame stays on screen.
                // The object is also deactivated unless isOverstop is set.
                animateTimer = 0f;
                isRun = false;
                if(!isOverstop)
                {
                    gameObject.SetActive(false);
                }
                return;
            }
            else
            {
                // Check if the timer needs to be reset back to 0.
                animateTimer = animateTimer % 1f;
            }
        }

        // set offset depending on animated timer;
        int offsetX = (int)((animateTimer / image.uvRect.height % 1f) / image.uvRect.width);

        // Example: uvRect 0.25x0.25 (a 4x4 sheet) with timer 0.35 gives 0.35/0.25 = 1.4, so row 1.
        // The column is 0.4/0.25 = 1.6, so column 1 and x = 0.25. The row is then flipped to 4-1-1
        // = 2, so y = 0.5.
        _tmpRect.x = offsetX * image.uvRect.width;

        int offsetY = (int)(animateTimer / image.uvRect.height);
        // Inverse lines (down->up, not up->down).
        offsetY = Mathf.RoundToInt(1f / image.uvRect.height) - offsetY - 1;
        _tmpRect.y = offsetY * image.uvRect.height;
        _tmpRect.width = image.uvRect.width;
        _tmpRect.height = image.uvRect.height;
        image.uvRect = _tmpRect;
    }

    private float Check01(float i)
    {
        return i;
    }
}
