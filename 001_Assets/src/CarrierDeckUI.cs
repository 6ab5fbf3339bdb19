/*
 * Shows, for each hangar slot of a carrier, how many of the currently selected planes would go
 * there, using the colours held by CarrierDeckUIPlacer. A plane-count event or a runway change
 * reruns CheckAvailableDeck, which asks the ship which hangars can take the selected plane and how
 * many fit in total. SetPlaneCount then repaints every slot. InitializeDeckUI must run first: it
 * creates the hangar list, links this UI to the ship and subscribes to the event that OnDestroy
 * later removes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class CarrierDeckUI : MonoBehaviour {
    [Serializable]
    public class FlightDeckElement {
        public Text HangerCountText;
        public Text LandingText;
        public Text TakeoffText;
        public Image HangerStatus;
    }
    public FlightDeckElement[] HangersUI;
    public CarrierDeckUIPlacer Placer;
    public Wars_ShipLocalValue shipValue;
    public NFL_PlaneData UsingPlaneData;

    /// <summary>
    /// Indices of hangars that may take the selected plane; passed to the ship in
    /// CheckAvailableDeck and pruned by PlaneLandingOnRunway.
    /// </summary>
    private List<int> m_availableHangers;
    /// <summary>
    /// Total capacity returned by the ship; a selection above it turns the counts InvalidColor.
    /// </summary>
    private int m_maxAvailablePos;
    private int m_currentSelectedCount;

    private bool _init = false;
    private float _timer = 0;
    private Color SetColor;
    // Use this for initialization
    public void InitializeDeckUI(Wars_ShipLocalValue ship, CarrierDeckUIPlacer p) {
        shipValue = ship;
        Placer = p;
        // Replacing the list here drops any hangars left over from an earlier ship.
        m_availableHangers = new List<int>();
        ship.deckUI = this;
        EventClass.OnPlaneCountCallback += InputPlaneSettingChange;
    }

    void OnDestroy() {
        EventClass.OnPlaneCountCallback -= InputPlaneSettingChange;
        // Only clear the ship's link if no other deck UI has taken it over.
        if (shipValue.deckUI == this) {
            shipValue.deckUI = null;
        }
    }

    private void Update() {
        if (!_init) {
            return;
        }
    }

    private void SetPlaneCount() {
        // temp counts planes not yet placed, and hangars are filled greedily in index order.
        // Example: 5 planes, hangars 0 and 1 available with 3 slots each: hangar 0 shows 3/3 and
        // temp becomes 2, then hangar 1 shows 2/3 and temp becomes -1.
        int temp = m_currentSelectedCount;
        // Once a hangar is neither available nor in use, lockAll stays true for it and every later
        // index, so those slots show the landing label instead of a count.
        bool lockAll = false;
        for (int i = 0; i < HangersUI.Length; i++) {
            if (m_availableHangers.Contains(i)) {     //被允许使用的库容, 可能会被使用
                if (temp > 0) {                                                                                 //如果还有飞机, 则计算有多少能装下
                    if (temp <= shipValue.shipData.planeData[0].Hangers[i].MaxPlaneStoppingPos) {
                        HangersUI[i].HangerCountText.text = temp + "/" + shipValue.shipData.planeData[0].Hangers[i].MaxPlaneStoppingPos.ToString();
                    } else {
                        HangersUI[i].HangerCountText.text = shipValue.shipData.planeData[0].Hangers[i].MaxPlaneStoppingPos.ToString() + "/" + shipValue.shipData.planeData[0].Hangers[i].MaxPlaneStoppingPos.ToString();
                    }
                    // The colour depends on the whole selection, not this hangar: every filled
                    // slot turns InvalidColor when the total exceeds capacity.
                    if (m_currentSelectedCount > m_maxAvailablePos) {
                        HangersUI[i].HangerCountText.color = Placer.InvalidColor;
                    } else {
                        HangersUI[i].HangerCountText.color = Placer.AvailableColor;
                    }
                } else {
                    HangersUI[i].HangerCountText.text = 0 + "/" + shipValue.shipData.planeData[0].Hangers[i].MaxPlaneStoppingPos.ToString();
                    HangersUI[i].HangerCountText.color = Placer.NormalColor;
                }
                // Subtracted even when temp is already zero or negative; after that only its sign
                // matters.
                temp -= shipValue.shipData.planeData[0].Hangers[i].MaxPlaneStoppingPos;
            } else if (shipValue.HangerDistribution[i] > 0) {   //此库容正在被使用
                HangersUI[i].HangerCountText.text = shipValue.HangerDistribution[i] + "/" + shipValue.shipData.planeData[0].Hangers[i].MaxPlaneStoppingPos.ToString();
                HangersUI[i].HangerCountText.color = Placer.HangerUsingColor;
            } else {
                lockAll = true;
            }
            if (lockAll && !HangersUI[i].LandingText.gameObject.activeSelf) {
                HangersUI[i].LandingText.gameObject.SetActive(true);
                HangersUI[i].HangerCountText.gameObject.SetActive(false);
            } else if (!lockAll && HangersUI[i].LandingText.gameObject.activeSelf) {
                HangersUI[i].LandingText.gameObject.SetActive(false);
                HangersUI[i].HangerCountText.gameObject.SetActive(true);
            }
        }
    }

    private void CheckAvailableDeck() {
        // The hangar list is handed to the ship together with the selected plane data, and the
        // returned number becomes the capacity that SetPlaneCount compares the selection against.
        m_maxAvailablePos = shipValue.ReturnAvailableHanger(UsingPlaneData, m_availableHangers);
    }

    public void InputPlaneSettingChange(int planeID, int count) {
        UsingPlaneData = Wars_Values.PlaneInfo(planeID);
        // An unknown plane ID is ignored, leaving the previous selection and display untouched.
        if (UsingPlaneData != null) {
            m_currentSelectedCount = count;
            CheckAvailableDeck();
            SetPlaneCount();
        }
    }

    public void RunwayStatusChanged(){
        // Skips hidden UI and calls made before any plane has been selected, when there is nothing
        // to recompute.
        if (!gameObject.activeInHierarchy) {
            return;
        }
        if (UsingPlaneData == null) {
            return;
        }
        
        
        CheckAvailableDeck();
        SetPlaneCount();
	}

    /// <summary> 飞机正在降落到跑道 </summary>
    /// <param name="runway"> 哪个跑道 </param>
    public void PlaneLandingOnRunway(int runway) {
        // Removes this runway's landing hangars from the available set; the display changes only
        // on the next SetPlaneCount.
        for (int i = 0; i < shipValue.shipData.planeData[0].Runway[runway].LandingUseHangerID.Length; i++) {
            m_availableHangers.Remove(shipValue.shipData.planeData[0].Runway[runway].LandingUseHangerID[i]);
        }
    }
}
