/*
 * Caches three Text labels found by child name in Awake and overwrites them with strings from the
 * caller; any formatting is left to the caller.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 船信息提示
/// </summary>
public class TutorialShipInfoPrompt : MonoBehaviour
{
    Text DistanceText;
    Text ShipNameText;
    Text FleetNameText;
    void Awake()
    {
        DistanceText = transform.FindChild("Distance_Text").GetComponent<Text>();
        ShipNameText = transform.FindChild("ShipName_Text").GetComponent<Text>();
        FleetNameText = transform.FindChild("FleetName_Text").GetComponent<Text>();
    }

    /// <summary>
    /// 更新船舶信息
    /// </summary>
    /// <param name="Distance"></param>
    /// <param name="ShipName"></param>
    /// <param name="FleetName"></param>
    public void UpdateShipInfo(string Distance, string ShipName, string FleetName)
    {
        // Must run after Awake has cached the labels.
        DistanceText.text = Distance;
        ShipNameText.text = ShipName;
        FleetNameText.text = FleetName;
    }
}
