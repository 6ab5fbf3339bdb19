/*
 * An empty MonoBehaviour: Start and Update have no bodies.
 */
using UnityEngine;

public class Wars_Armor : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
