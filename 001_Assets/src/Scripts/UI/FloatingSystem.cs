/*
 * Each frame, rolls two indicator images around the screen axis so they mirror the player ship's
 * tilt: Belt follows the negated pitch and Front the negated roll.
 */
using UnityEngine;

public class FloatingSystem : MonoBehaviour
{
    public GameObject Belt;
    public GameObject Front;

    Vector3 axisZ = new Vector3(0, 0, 1);
    void Start()
    {
    }

    void Update()
    {
        if (NFLSceneManager.player != null)
        {
            if (Belt != null)
            {
                // Euler angles lie in 0–360, so negating gives -360–0, which renders as the same
                // rotation in the opposite sense.
                Belt.transform.eulerAngles = new Vector3(0, 0, NFLSceneManager.player.gameObject.transform.eulerAngles.x * -1f);
            }
            if (Front != null)
            {
                Front.transform.eulerAngles = new Vector3(0, 0, NFLSceneManager.player.gameObject.transform.eulerAngles.z * -1f);
            }
        }
    }
}
