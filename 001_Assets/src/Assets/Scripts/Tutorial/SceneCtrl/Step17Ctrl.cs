using UnityEngine;

/// <summary>
/// Step 17 controller. It has no setup or per-frame work.
/// </summary>
public class Step17Ctrl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}

    // Update is called once per frame
    void Update ()
    {
		
	}
}
