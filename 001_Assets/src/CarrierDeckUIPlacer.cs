/*
 * Keeps one scene instance reachable through a static reference. Through it, a ship gets its
 * carrier deck UI created once under TargetParent and then bound to it. It also holds the colours
 * that CarrierDeckUI paints hangar counts with.
 */
using UnityEngine;

public class CarrierDeckUIPlacer : MonoBehaviour {
    private static CarrierDeckUIPlacer _ins;
    public Color NormalColor;
    public Color AvailableColor;
    public Color InvalidColor;
    public Color HangerUsingColor;
    public Color TakeoffColor;
    public Color LandingColor;


    public Transform TargetParent;
	
    public CarrierDeckUI DeckUI;

    public void Awake() {
        _ins = this;
    }

    void OnDestroy() {
        _ins = null;
    }

    public static void PreparePlayerDeckUI(Wars_ShipLocalValue ship) {
        // Without a live placer in the scene the call does nothing.
        if (_ins == null) {
            return;
        }
        _ins.PlaceDeckUI(ship);
    }

    public void PlaceDeckUI(Wars_ShipLocalValue ship) {
        try {
            // The prefab is loaded and placed only the first time; later calls rebind the same UI
            // to the given ship.
            if (DeckUI == null) {
                DeckUI = (Instantiate(Wars_Values.LoadObject(LoadAssetType.Ships, ship.shipData.planeData[0].DeckUIpath) as GameObject)).GetComponent<CarrierDeckUI>();
                DeckUI.transform.SetParent(TargetParent);
                DeckUI.transform.localPosition = Vector3.zero;
                DeckUI.transform.localScale = Vector3.one;
            }
            DeckUI.InitializeDeckUI(ship, this);
        } catch { }
    }
}
