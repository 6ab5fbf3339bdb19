/*
 * An empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

public class Wars_PlaneManager : MonoBehaviour {



}
