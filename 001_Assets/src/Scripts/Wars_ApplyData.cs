using UnityEngine;
using UnityEngine.UI;


/*This script is just in charge of giving data to the object*/
public class Wars_ApplyData : MonoBehaviour {
	/*Data For each Prefabs
	 * 每個預置體的資料
	 * */
	public Wars_LocalGunData.GunData[] gundata;

	/// <summary>
	/// Keeps exactly one GunData: extras beyond the first are dropped and null becomes one default
	/// entry. An empty array is left empty.
	/// </summary>
	void OnValidate () {
		if (gundata != null) {
			if (gundata.Length > 1) { 
				Wars_LocalGunData.GunData buf = gundata[0];
				gundata = new Wars_LocalGunData.GunData[1];
				//fill with buffer
				gundata[0] = buf;
			}

		} else {
			gundata = new Wars_LocalGunData.GunData[1];
			gundata[0] = new Wars_LocalGunData.GunData();
		}
	}

	/*丟入目標物件*/
	public void ApplyObjects(Transform target){
		Destroy (this);//Destroy myself
	}

	public void ApplyDataToObject(Transform target){//Called once in a script to set the data for an object
		Destroy (this);//Destroy myself
	}

	/// <summary>
	/// target must carry Wars_LocalGunData, and gundata must hold at least one entry.
	/// </summary>
	public void ApplyGunData(Transform target){//Used to set the gun data for a hierarchy
		transform.parent = target;
		// The chained assignment zeroes both local position and local rotation.
		transform.localPosition = transform.localEulerAngles = Vector3.zero;
		target.GetComponent<Wars_LocalGunData>().data = gundata[0];
		// Removes only this component; the GameObject stays parented under target.
		Destroy (this);
	}
}
