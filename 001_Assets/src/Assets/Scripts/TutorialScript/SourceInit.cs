/*
 * Start and Update have empty bodies, so this component does no per-frame work.
 */
using UnityEngine;

public class SourceInit : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
	
	}
}
