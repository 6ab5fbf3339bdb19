/*
 * Keeps a UI marker over a world object by projecting the object's position through the minimap
 * camera every frame, with depth set to 0.
 */
using UnityEngine;

public class MiniPromptSelfCtrl : MonoBehaviour {

	//小地图摄像机组件
	private Camera miniCamera;
	private GameObject prompt;
	
	/// <summary>
	/// Activates the marker and places it at once, so it is positioned before the first Update.
	/// </summary>
	public void SetMapPrompt(GameObject promptObj, Camera minimapCamera) {
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }
		miniCamera = minimapCamera;
		prompt = promptObj;
		Vector3 worldPos = miniCamera.WorldToScreenPoint(prompt.transform.position);
        transform.GetComponent<RectTransform>().position = new Vector3(worldPos.x, worldPos.y, 0);
	}
	
	void Update () {
		// Does nothing until SetMapPrompt has given a target.
		if (prompt == null) {
			return;
		}
		Vector3 worldPos = miniCamera.WorldToScreenPoint(prompt.transform.position);
        transform.GetComponent<RectTransform>().position = new Vector3(worldPos.x, worldPos.y, 0);
    }
}
