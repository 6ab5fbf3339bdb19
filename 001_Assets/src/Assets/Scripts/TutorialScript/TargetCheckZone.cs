/*
 * A tutorial target marker. Starting it activates it at a fixed local offset. Each LateUpdate
 * keeps a flashing screen-space arrow over it. When a collider whose parent is named "DD1" enters
 * its trigger, it can stop the player's ship, calls the registered callbacks and ends its own
 * cinema step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
public class TargetCheckZone : CinemaPlayer {

	
	public Vector3 DefaultPosOffset2;
	
	public RectTransform targetZonePrompt;
    public GameObject targetZonePrompt2;
	
	public delegate void TargetZoneEnterDel();
	
	private float flashTimer;
    
	/// <summary>
	/// A multicast delegate; each added handler runs once per entry.
	/// </summary>
	private TargetZoneEnterDel _onZoneEnterHandler;
	
	private int dir = 1;

    public bool NeedStopShip;
    public SpeedControl speedCtrl;

    private bool isAllowed = true;
	

	/// <summary>
	/// Re-enabling restarts the flash from transparent and resets the cinema state.
	/// </summary>
	void OnEnable(){
		flashTimer = 0;
		isAllowed = true;
		ResetCinema();
	}

    public override void StartCinema()
	{
		base.StartCinema();
		gameObject.SetActive(true);

        if (targetZonePrompt2 != null)
        {
            targetZonePrompt2.SetActive(true);
        }

        Vector3 p = new Vector3(
			DefaultPosOffset2.x,
			DefaultPosOffset2.y,
			DefaultPosOffset2.z);
		transform.localPosition = p;
	}

    public override void EndCinema()
	{
        if (targetZonePrompt2 != null)
        {
            targetZonePrompt2.SetActive(false);
        }
        base.EndCinema();
	}
	
	public void AddZoneEnterCallback(TargetZoneEnterDel func)
	{
		_onZoneEnterHandler += func;
	}
	
	public void RemoveZoneEnterCallback(TargetZoneEnterDel func)
	{
		_onZoneEnterHandler -= func;
	}
	
	void Update()
	{
		CheckPlay();
	}
	
	void LateUpdate() {
		ShowTargetZoneArrow();
	}
	
	void ShowTargetZoneArrow()
	{
		Vector3 p = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		
		// A positive z means the point is in front of the camera. Behind the camera the arrow is
		// hidden, because the projection would mirror it.
		if(p.z > 0){
			targetZonePrompt.gameObject.SetActive(true);
		}else{
			targetZonePrompt.gameObject.SetActive(false);
		}
		
		if(targetZonePrompt.gameObject.activeSelf){
            // Raising y by 30% lifts the arrow above the marker. For example, a screen y of 400
            // becomes 520.
            Vector2 p2 = new Vector2(p.x, p.y * 1.3f);
            targetZonePrompt.position = p2;
			
			if (isAllowed)
			{
				// Alpha moves at 10 units per second, so one fade from 0 to 1 takes about 0.1 s.
				// It can overshoot 1 or 0 by one frame before dir flips.
				flashTimer += Time.deltaTime * dir * 10;
				
				if(flashTimer >= 1)
				{
					dir = -1;
				}
				else if(flashTimer <= 0)
				{
					dir = 1;
				}
				
				Image temp = targetZonePrompt.GetComponent<Image>();
				temp.color = new Color(temp.color.r, temp.color.g, temp.color.b, flashTimer);
			}
		}
	}

	void OnDisable(){
		if(targetZonePrompt == null){
			return;
		}

		if(targetZonePrompt.gameObject.activeSelf){
			targetZonePrompt.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// This assumes the entering collider has a parent transform.
		if (collider != null && collider.transform.parent.gameObject.name == "DD1")
        {
            if (NeedStopShip)
            {
                NFLSceneManager.player.shipManager.ChangeShipSpeed(0f);
                if (speedCtrl != null)
                {
                    speedCtrl.SetTargetSpeed(0f);
                }
            }

            if(_onZoneEnterHandler != null)
			    _onZoneEnterHandler();
			
			// Callbacks run before EndCinema, so they see the step still active.
			EndCinema();
		}
	}
}
