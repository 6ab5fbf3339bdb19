/*
 * Moves an AnimatedUI effect to the position of each touch-down from fingerId 0 and replays it
 * there. It subscribes to the touch input manager in Awake and unsubscribes on destroy.
 */
using UnityEngine;

/// <summary>
/// 全局点击效果脚本
/// </summary>
public class ClickEffect : MonoBehaviour
{
    [SerializeField]
    private AnimatedUI _effectObj;

    private void _onTouchDown(int id, int fingerId, Vector3 position, bool isOverUI)
    {
        // 只有手指1的按下触发UI的表现
        if(fingerId == 0)
        {
            var trans = _effectObj.transform as RectTransform;
            trans.position = position;
            _effectObj.gameObject.SetActive(true);
            _effectObj.StartPlay();
        }
    }

    private void Awake()
    {
        MonoSingleton<TouchInputMgr>.Instance.AddTouchDownListener(_onTouchDown);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnDestroy()
    {
        // Unsubscribes only when the manager instance is non-null, passing the same method
        // reference that Awake registered.
        if(MonoSingleton<TouchInputMgr>.Instance != null)
        {
            MonoSingleton<TouchInputMgr>.Instance.RemoveTouchDownListener(_onTouchDown);
        }
    }
}
