/*
 * Shows one member's player name, ship name and ship picture; Init blanks all three, and each
 * setter fills one of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MemberIcon : MonoBehaviour {

    public RawImage ShipMod;
    public Text     PlayerName;
    public Text     ShipName;

    void Awake() {
    }

    // Use this for initialization
    public void Init() {
        PlayerName.text = string.Empty;
        ShipName.text = string.Empty;
        ShipMod.texture = null;
    }

    public void SetShipPic(Texture file) {
        ShipMod.texture = file;
        // A Unity Object tests false when it is null or destroyed, so a missing texture hides the
        // picture instead of showing an empty image.
        if (file) {
            ShipMod.gameObject.SetActive(true);
            Debug.Log("true");
        }
        else {
            ShipMod.gameObject.SetActive(false);
            Debug.Log("false");
        }

    }

    public void SetPlayerName(string name) {
        PlayerName.text = name;
    }

    public void SetShipName(string name) {
        ShipName.text = name;
    }
}
