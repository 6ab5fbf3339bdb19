/*
 * Singleton that runs coroutine tweens: CanvasGroup alpha fades, a fade-out/fade-in handover
 * between two objects, uniform scaling, anchored position and rotation moves, and a combined world
 * position and rotation move. Public methods only start a coroutine on this object, which
 * DontDestroyOnLoad keeps across scene loads. The alpha helpers find or add a CanvasGroup on the
 * target first. Optional callbacks fire after the value has been snapped to its end. Time comes
 * from Time.deltaTime, except in the unscaled scale variant.
 */
using UnityEngine;
using System.Collections;

public class UITween : MonoBehaviour
{
    public static UITween ins = null;

    void Awake()
    {
        ins = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Fades from the current alpha, scaling the duration by the remaining distance. From 0.25 to 1
    /// with changeTime 2, the fade lasts 1.5 seconds; a fade already at its target finishes at
    /// once.
    /// </summary>
    public void NowToAlpha(GameObject a, float targetAlpha, float changeTime)
    {
        CanvasGroup gp = GetCanvasGroup(a);
        float value = Mathf.Abs(gp.alpha - targetAlpha);
        changeTime = value * changeTime;
        ShowAFromTo(gp, gp.alpha, targetAlpha, changeTime);
    }

    /// <summary>
    /// Like NowToAlpha but from an explicit start. The duration is changeTime times the absolute
    /// alpha difference, so a 0-to-1 fade takes exactly changeTime.
    /// </summary>
    public void ChangeObjAlpha(GameObject a, float beginAlpha, float endAlpha, float changeTime)
    {
        CanvasGroup gp = GetCanvasGroup(a);
        float value = Mathf.Abs(beginAlpha - endAlpha);
        changeTime = value * changeTime;
        ShowAFromTo(gp, beginAlpha, endAlpha, changeTime);
    }

    /// <summary>
    /// show A from 0.
    /// </summary>
    public void ShowA(GameObject a, float targetAlpha, float changeTime, DelegateVoid delVoid = null)
    {
        ShowAFromTo(a, 0, targetAlpha, changeTime, delVoid);
    }

    public void ShowA(GameObject a, float beginAlpha, float targetAlpha, float changeTime, DelegateVoid delVoid = null)
    {
        ShowAFromTo(a, beginAlpha, targetAlpha, changeTime, delVoid);
    }

    /// <summary>
    /// Yielding on this from another coroutine waits until the fade ends and its callback has run.
    /// </summary>
    public IEnumerator ShowA_Cor(GameObject a, float beginAlpha, float targetAlpha, float changeTime, DelegateVoid delVoid = null)
    {
        yield return StartCoroutine(ShowAFromTo_Cor(a, beginAlpha, targetAlpha, changeTime, delVoid));
    }

    /// <summary>
    /// Both objects get a CanvasGroup here, and the coroutine destroys each one when its half
    /// finishes.
    /// </summary>
    public void HideAThenShowB(GameObject a, float hideTime, GameObject b, float beginTime, float showTime, DelegateVoid delVoid = null)
    {
        CanvasGroup agp = GetCanvasGroup(a);
        CanvasGroup bgp = GetCanvasGroup(b);
        StartCoroutine(CorHideAThenShowB(agp, hideTime, bgp, beginTime, showTime, delVoid));
    }

    public void ScaleA(Transform aTrans, float fromScale, float toScale,float changeTime)
    {
        StartCoroutine(CorScaleA(aTrans,fromScale,toScale,changeTime));
    }

    /// <summary>
    /// Uses unscaled time, so the scale still advances while Time.timeScale is 0.
    /// </summary>
    public void UnscaledTimeScaleA(Transform aTrans, float fromScale, float toScale, float changeTime)
    {
        StartCoroutine(CorScaleA(aTrans, fromScale, toScale, changeTime, true));
    }

    /// <summary>
    /// Moves anchoredPosition linearly and passes changeID to overDelegate at the end, letting one
    /// callback tell several tweens apart.
    /// </summary>
    public void TweenPos(RectTransform rectTrans,Vector2 fromPos, Vector2 toPos, float moveTime, DelegateInt overDelegate = null, int changeID = 0)
    {
        StartCoroutine(TweenPosFunc(rectTrans, fromPos, toPos, moveTime, overDelegate, changeID));
    }

    public void TweenRotate(RectTransform rectTrans, Vector3 fromEulerAngle, Vector3 toEulerAngle, float moveTime, float delayTime)
    {
        StartCoroutine(TweenRotateFunc(rectTrans, fromEulerAngle, toEulerAngle, moveTime, delayTime));
    }

    /// <summary>
    /// Activates the object, then eases alpha with SmoothDamp, using the remaining time as the
    /// smooth time so it tends to arrive near the end of changeTime. A changeTime of 0 or less
    /// skips the loop and jumps straight to the target.
    /// </summary>
    IEnumerator CorShowA(CanvasGroup uiGroup, float beginAlpha, float targetAlpha, float changeTime, DelegateVoid delVoid = null)
    {
        uiGroup.alpha = beginAlpha;
        if (!uiGroup.gameObject.activeSelf)
        {
            uiGroup.gameObject.SetActive(true);
        }
        float countTime = 0.0f;
        float changeVelocity = 0.0f;
        while (countTime < changeTime)
        {
            countTime += Time.deltaTime;
            // Stops quietly if the CanvasGroup was destroyed mid-fade; the callback is then
            // skipped.
            if (uiGroup == null)
            {
                break;
            }
            float tempAlpha = Mathf.SmoothDamp(uiGroup.alpha, targetAlpha, ref changeVelocity, changeTime - countTime);
            uiGroup.alpha = tempAlpha;
            yield return null;
        }
        if (uiGroup != null)
        {
            uiGroup.alpha = targetAlpha;
            // Waits one frame after setting the final alpha before calling back.
            yield return null;
            if (delVoid != null)
            {
                delVoid();
                delVoid = null;
            }
        }
    }

    /// <summary>
    /// Fades A out linearly over hideTime, and fades B in over showTime once total elapsed time
    /// passes beginTime, so the two can overlap. For example, hideTime 0.5, beginTime 0.3 and
    /// showTime 0.5 start B while A is still fading and end after about 0.8 seconds. Input is
    /// blocked on both groups during the handover, and the callback runs after both finish.
    /// </summary>
    IEnumerator CorHideAThenShowB(CanvasGroup aGroup, float hideTime, CanvasGroup bGroup, float beginTime, float showTime, DelegateVoid delVoid)
    {
        aGroup.gameObject.SetActive(true);
        bGroup.gameObject.SetActive(false);
        float countTimeA = 0;
        float countTimeB = 0;
        bool isOver = false;
        float countTime = 0;
        bool isAChangeOver = false;
        bool isBChangeOver = false;

        aGroup.interactable = false;
        bGroup.interactable = false;
        aGroup.blocksRaycasts = false;
        bGroup.blocksRaycasts = false;
        while (!isOver)
        {
            countTime += Time.deltaTime;
            if (!isAChangeOver)
            {
                if (countTimeA < hideTime)
                {
                    countTimeA += Time.deltaTime;
                    float persent = countTimeA / hideTime;
                    float tempValue = Mathf.Lerp(1, 0, persent);
                    aGroup.alpha = tempValue;
                }
                else
                {
                    isAChangeOver = true;
                    aGroup.alpha = 0.0f;
                    aGroup.interactable = true;
                    aGroup.blocksRaycasts = true;
                    aGroup.gameObject.SetActive(false);
                    // A is deactivated and its CanvasGroup removed only after its interaction
                    // flags are restored; later alpha helpers will add a fresh group.
                    DestroyImmediate(aGroup);
                }
            }
            if (!isBChangeOver && countTime > beginTime)
            {
                bGroup.gameObject.SetActive(true);
                // Reset every frame, but overwritten right away by the Lerp below or by 1 on the
                // last step.
                bGroup.alpha = 0;
                if (countTimeB < showTime)
                {
                    countTimeB += Time.deltaTime;
                    float persent = countTimeB / showTime;
                    float tempValue = Mathf.Lerp(0, 1, persent);
                    bGroup.alpha = tempValue;
                }
                else
                {
                    isBChangeOver = true;
                    bGroup.alpha = 1.0f;
                    bGroup.interactable = true;
                    bGroup.blocksRaycasts = true;
                    // B stays active at full opacity with no CanvasGroup left on it.
                    DestroyImmediate(bGroup);
                }
            }
            if (isAChangeOver && isBChangeOver)
            {
                isOver = true;
            }
            yield return null;
        }
        if (delVoid != null)
        {
            delVoid();
            delVoid = null;
        }
    }

    /// <summary>
    /// Reuses an existing CanvasGroup or adds one, so the alpha helpers work on any object.
    /// </summary>
    private CanvasGroup GetCanvasGroup(GameObject obj)
    {
        CanvasGroup comp = obj.GetComponent<CanvasGroup>();
        if (comp != null)
        {
            return comp;
        }
        return obj.AddComponent<CanvasGroup>();
    }

    private void ShowAFromTo(GameObject a, float beginAlpha, float targetAlpha, float changeTime, DelegateVoid delVoid = null)
    {
        CanvasGroup uiCanvasGroup = GetCanvasGroup(a);
        StartCoroutine(CorShowA(uiCanvasGroup, beginAlpha, targetAlpha, changeTime, delVoid));
    }

    private IEnumerator ShowAFromTo_Cor(GameObject a, float beginAlpha, float targetAlpha, float changeTime, DelegateVoid delVoid = null)
    {
        CanvasGroup uiCanvasGroup = GetCanvasGroup(a);
        yield return StartCoroutine(CorShowA(uiCanvasGroup, beginAlpha, targetAlpha, changeTime, delVoid));
    }

    private void ShowAFromTo(CanvasGroup group, float beginAlpha, float targetAlpha, float changeTime)
    {
        StartCoroutine(CorShowA(group, beginAlpha, targetAlpha, changeTime, null));
    }

    /// <summary>
    /// Linear uniform scale on scaled time. Mathf.Lerp clamps the fraction, so a frame that
    /// overshoots changeTime never scales past toScale, and the end value is then set exactly.
    /// </summary>
    IEnumerator CorScaleA(Transform aTrans, float fromScale, float toScale, float changeTime)
    {
        aTrans.localScale = new Vector3(fromScale, fromScale, fromScale);
        float countTime = 0.0f;
        float changeVelocity = 0.0f;
        while (countTime < changeTime)
        {
            countTime += Time.deltaTime;
            float persent = countTime / changeTime;
            float curScale = Mathf.Lerp(fromScale, toScale, persent);
            aTrans.localScale = new Vector3(curScale, curScale, curScale);
            yield return null;
        }
        aTrans.localScale = new Vector3(toScale, toScale, toScale);
        yield return null;
    }

    /// <summary>
    /// Overload used by UnscaledTimeScaleA; with isUnscaled false it behaves like the four-argument
    /// version.
    /// </summary>
    IEnumerator CorScaleA(Transform aTrans, float fromScale, float toScale, float changeTime, bool isUnscaled)
    {
        aTrans.localScale = new Vector3(fromScale, fromScale, fromScale);
        float countTime = 0.0f;
        float changeVelocity = 0.0f;
        while (countTime < changeTime)
        {
            if (isUnscaled)
            {
                countTime += Time.unscaledDeltaTime;
            }
            else
            {
                countTime += Time.deltaTime;
            }
            
            float persent = countTime / changeTime;
            float curScale = Mathf.Lerp(fromScale, toScale, persent);
            aTrans.localScale = new Vector3(curScale, curScale, curScale);
            yield return null;
        }
        aTrans.localScale = new Vector3(toScale, toScale, toScale);
        yield return null;
    }

    IEnumerator TweenPosFunc(RectTransform rectTrans,Vector2 fromPos, Vector2 toPos, float moveTime, DelegateInt overDelegate = null, int changeID = 0)
    {
        rectTrans.anchoredPosition = fromPos;
        float countTime = 0.0f;
        while(countTime < moveTime)
        {
            countTime += Time.deltaTime;
            float persent = countTime / moveTime;
            Vector2 tweenPosX = Vector2.Lerp(fromPos, toPos, persent);
            rectTrans.anchoredPosition = tweenPosX;
            yield return null;
        }
        rectTrans.anchoredPosition = toPos;
        if (overDelegate != null)
        {
            overDelegate(changeID);
            overDelegate = null;
        }
        yield return null;
    }

    /// <summary>
    /// Sets the start rotation at once, waits delayTime, then lerps world Euler angles component by
    /// component. This turns through the numeric difference rather than the shortest arc.
    /// </summary>
    IEnumerator TweenRotateFunc(RectTransform rectTrans, Vector3 fromEulerAngle, Vector3 toEulerAngle, float moveTime, float delayTime)
    {
        rectTrans.eulerAngles = fromEulerAngle;
        while (delayTime > 0)
        {
            delayTime -= Time.deltaTime;
            yield return null;
        }
        float countTime = 0.0f;
        while (countTime < moveTime)
        {
            // delayTime is now zero or negative, and its overshoot is subtracted on the first
            // frame only. For example, a 0.1 delay with 0.06-second frames leaves -0.02, so the
            // first step adds 0.04.
            countTime += Time.deltaTime + delayTime;
            delayTime = 0;
            float persent = countTime / moveTime;
            Vector3 tweenEuler = Vector3.Lerp(fromEulerAngle, toEulerAngle, persent);
            rectTrans.eulerAngles = tweenEuler;
            yield return null;
        }
        rectTrans.eulerAngles = toEulerAngle;
        yield return null;
    }

    public void MoveToTargetTrans(Transform objTrans, Vector3 targetPos, Vector3 targetEulers,  int changeID = -1, DelegateInt overDelegate = null, float changeTime = 2.0f)
    {
        StartCoroutine(MoveToTarget(objTrans, targetPos, targetEulers, changeID, overDelegate, changeTime));
    }

    /// <summary>
    /// Normalizes the current and target Euler angles with GetLimitedAngle so both lie in about
    /// -180 to 180 before interpolating. It then lerps world position and each angle over
    /// changeTime, snaps to the target, and passes changeID to the callback. Transform.eulerAngles
    /// reports 0 to 360, so a current 270 becomes -90 here.
    /// </summary>
    IEnumerator MoveToTarget(Transform objTrans, Vector3 targetPos,Vector3 targetEulers, int changeID = -1, DelegateInt overDelegate = null,float changeTime = 2.0f)
    {
        float srcAngleX = GetLimitedAngle(objTrans.eulerAngles.x);
        float srcAngleY = GetLimitedAngle(objTrans.eulerAngles.y);
        float srcAngleZ = GetLimitedAngle(objTrans.eulerAngles.z);

        float desAngleX = GetLimitedAngle(targetEulers.x);
        float desAngleY = GetLimitedAngle(targetEulers.y);
        float desAngleZ = GetLimitedAngle(targetEulers.z);
        targetEulers = new Vector3(desAngleX, desAngleY, desAngleZ);

        Vector3 fromPos = objTrans.position;
        Vector3 fromEulers = new Vector3(srcAngleX, srcAngleY, srcAngleZ);
        float countTime = 0;
        while (countTime < changeTime)
        {
            countTime += Time.deltaTime;
            float persent = countTime / changeTime;
            objTrans.position = Vector3.Lerp(fromPos, targetPos, persent);
            float newAngleX = Mathf.Lerp(fromEulers.x, targetEulers.x, persent);
            float newAngleY = Mathf.Lerp(fromEulers.y, targetEulers.y, persent);
            float newAngleZ = Mathf.Lerp(fromEulers.z, targetEulers.z, persent);
            Vector3 newAngle = new Vector3(newAngleX,newAngleY,newAngleZ);
            objTrans.eulerAngles = newAngle;
            yield return null;
        }
        objTrans.position = targetPos;
        objTrans.eulerAngles = targetEulers;
        if (overDelegate != null)
        {
            overDelegate(changeID);
            overDelegate = null;
        }
    }

    /// <summary>
    /// Wraps an angle into roughly -180 to 180 with a small tolerance; values already inside are
    /// returned unchanged.
    /// </summary>
    float GetLimitedAngle(float srcAngle)
    {
        if (Mathf.Abs(srcAngle) - 180 > 0.0001f)
        {
            if (srcAngle > 0.0001f)
            {
                //540 参考的值，足够大
                if (srcAngle - 540 > 0.0001f)
                {
                    // Removes whole turns, then one more if still above 180. For example, 1000
                    // drops by 720 to 280 and then to -80.
                    srcAngle = srcAngle - (((int)((srcAngle - 180.00002f) / 360.0f)) * 360);
                    if (srcAngle - 180.00002f > 0.0001f)
                    {
                        srcAngle = srcAngle - 360.0f;
                    }
                    return srcAngle;
                }
                // Between 180 and 540 one turn is enough; for example, 270 becomes -90.
                srcAngle -= 360.0f;
                return srcAngle;
            }
            else
            {
                if (srcAngle + 540.0f < 0.0001f)
                {
                    // Mirror of the positive case. For example, -1000 rises by 720 to -280 and
                    // then to 80.
                    srcAngle = srcAngle + ((int)((-180.00002f - srcAngle) / 360.0f)) * 360;
                    if (srcAngle + 180.00002f < 0.0001f)
                    {
                        srcAngle = srcAngle + 360.0f;
                    }
                    return srcAngle;
                }
                // For example, -270 becomes 90.
                srcAngle += 360.0f;
                return srcAngle;
            }
        }
        else
        {
            return srcAngle;
        }
    }
}
