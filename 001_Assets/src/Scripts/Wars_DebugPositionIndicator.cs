using UnityEngine;

public class Wars_DebugPositionIndicator : MonoBehaviour {

	public Wars_DebugPositionIndicator() {
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Runs in the editor for every instance, selected or not: a 35-unit forward line and a 15-unit
	/// wire sphere.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.DrawLine(this.gameObject.transform.position, this.gameObject.transform.position + this.gameObject.transform.forward * 35.0f);
		Gizmos.DrawWireSphere(this.gameObject.transform.position, 15.0f);
	}
}
