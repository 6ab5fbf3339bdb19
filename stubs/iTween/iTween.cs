// Stand-in for iTween (Pixelplacement iTween): MoveTo moves the object's position to the target over the given time, easing out as iTween does by default.
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 _from;
    private Vector3 _to;
    private float _time;
    private float _elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        foreach (iTween running in target.GetComponents<iTween>()) Destroy(running);
        iTween tween = target.AddComponent<iTween>();
        tween._from = target.transform.position;
        tween._to = position;
        tween._time = time;
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        float t = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
        float eased = t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t); // easeOutExpo
        transform.position = _from + (_to - _from) * eased;
        if (t >= 1f) Destroy(this);
    }
}
