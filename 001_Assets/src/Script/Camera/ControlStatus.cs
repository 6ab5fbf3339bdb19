/*
 * Holds a targeted-area flag and a position, with no behaviour.
 */
using UnityEngine;

public class ControlStatus : MonoBehaviour {

    public bool IsTargetedArea = false;
    public Vector3 TargetedPos = Vector3.zero;
}
