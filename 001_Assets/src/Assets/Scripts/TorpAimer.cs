/*
 * Resizes a cooldown bar sprite. SetCDRate writes the rate times 20 into the bar's y scale and
 * keeps its x and z scale, so a rate of 0.5 gives a y scale of 10.
 */
using UnityEngine;

public class TorpAimer : MonoBehaviour {
	
	public SpriteRenderer AimSprite;
	public SpriteRenderer CDBar;

	[HideInInspector]
	public Wars_NavalGun GunUse;

	private float _CDBarlength=20f;
	private Vector3 tmpVector3=new Vector3();
	
	public void SetCDRate(float rate) {
		tmpVector3.x=CDBar.gameObject.transform.localScale.x;
		tmpVector3.y=rate*_CDBarlength;
		tmpVector3.z=CDBar.gameObject.transform.localScale.z;
		CDBar.gameObject.transform.localScale=tmpVector3;
	}
}
