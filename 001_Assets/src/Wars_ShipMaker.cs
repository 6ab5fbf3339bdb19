/*
 * Component holding an array of Unity GUIText markers.
 */
using UnityEngine;

public class Wars_ShipMaker : MonoBehaviour
{
    public GUIText[] markers;
}
