/*
 * Drives one smoke cloud: StartSmoking sets its team layer, radius scale and lifetime and shows
 * it, and Update counts the lifetime down and hides it at zero. The static totalSteamCount rises
 * with each start and falls with each expiry.
 */
using UnityEngine;

public class Wars_SmokeControl : MonoBehaviour {
	public int playerTeam;
	public static int totalSteamCount = 0; //場景煙霧總數

	private bool isSmoking = false;
	private float decayTimer = 0;
	private float radius;

	public Wars_SmokeControl(){
		
	}

	/// <summary>
	/// Each instance zeroes the shared count and hides itself on Awake.
	/// </summary>
	void Awake(){
		Wars_SmokeControl.totalSteamCount = 0;
		gameObject.SetActive(false);
	}

	public void StartSmoking(int playerTeam, float decayTime, float radius){//重新生成煙霧
		Wars_SmokeControl.totalSteamCount++;
		this.playerTeam = playerTeam;
		if (playerTeam == 0) gameObject.layer = 22;
		else if (playerTeam == 1) gameObject.layer = 23;
		decayTimer = 0;
		decayTimer = decayTime;
		this.radius = radius;
		isSmoking = true;
		transform.localScale = new Vector3(radius, transform.localScale.y, radius);
		if (!gameObject.activeSelf) gameObject.SetActive(true);
	}

	void Update () {
		if (!isSmoking)
			return;

		decayTimer -= Time.deltaTime;
		if (decayTimer <= 0){
			decayTimer = 0;
			gameObject.SetActive(false);
			isSmoking = false;
			Wars_SmokeControl.totalSteamCount--;
			return;
		}
	}
}
