/*
 * Toggles a system menu and its background, both from Escape and from clicks on this object. The
 * exit button quits through NFLMain and the return button hides the menu. Click handlers are
 * assigned in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class ExitLogin : MonoBehaviour {

	public GameObject SystemMenu;
	public GameObject SystemMenuBK;
	public GameObject Exit;
	public GameObject RetrurnGame;

	void Awake(){
		UGUIListener.Get (base.gameObject).onClick = _onEscClick;
		UGUIListener.Get (Exit).onClick = _onClickExit;
		UGUIListener.Get (RetrurnGame).onClick = _onRetrurnGameClick;
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape goes through the same handler as a click, so either one opens or closes the
			// menu.
			_onEscClick (base.gameObject);
		}
	}

	void OnDestroy(){
		UGUIListener.Get (base.gameObject).onClick = null;
		UGUIListener.Get (Exit).onClick = null;
		UGUIListener.Get (RetrurnGame).onClick = null;
	}

	void _onEscClick(GameObject obj){
		if (SystemMenu.activeSelf == true) {
			SystemMenu.SetActive (false);
			SystemMenuBK.SetActive (false);
		} else {
			SystemMenu.SetActive (true);
			SystemMenuBK.SetActive (true);
			// Only opening animates: the menu scales from 0 to 1 over 0.1 s.
			UITween.ins.ScaleA (SystemMenu.transform, 0, 1, 0.1f);
		}
	}

	void _onClickExit(GameObject obj){
		NFLMain.ins.QuitGame ();
	}

	void _onRetrurnGameClick(GameObject obj){
		SystemMenu.SetActive (false);
		SystemMenuBK.SetActive (false);
	}
}
