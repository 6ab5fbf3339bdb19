/*
 * Draws a screen-space marker over one ship. SetTargetMarker picks the ship, colors the marker by
 * team, sets the name label and hides the detail line. After that, LateUpdate projects the ship
 * through the main camera each frame, moves the sign to that point and refreshes the distance
 * label. ShowTargetDetails shows or hides the line.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class TutorialMaker : MonoBehaviour
{
    /// <summary>
    /// While this is null, LateUpdate does nothing, so the marker stays where it was last placed.
    /// </summary>
    public Wars_ShipLocalValue targetShip;

    public Text Distance;
    public Text ShipName;
    public Text PlayerName;

    public Image Sign;
    public RawImage Line;

    public Color EnemyColor;
    public Color EnemyTextColor;
    public Color FriendlyColor;
    public Color FriendlyTextColor;
    public Color SquadColor;
    public Color SquadTextColor;
    public Color FleetColor;
    public Color FleetTextColor;

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    void LateUpdate()
    {
        if (targetShip != null)
        {
            // WorldToScreenPoint returns pixel x and y, and z as the depth along the camera's
            // forward axis.
            Vector3 pos = Camera.main.WorldToScreenPoint(((targetShip.transform as Transform).position));

            // A negative z means the ship is behind the camera, where the projected x and y would
            // place the sign at a mirrored, wrong spot, so the sign is hidden.
            if (pos.z < 0f)
            {
                (Sign as Component).gameObject.SetActive(false);
            }
            else
            {
                (Sign as Component).gameObject.SetActive(true);
            }

            (Sign.rectTransform as RectTransform).position = new Vector3(pos.x, pos.y, 0);

            // The distance label is refreshed only while it is active. Hiding it stops the write
            // below.
            if ((Distance as Component).gameObject.activeSelf)
            {
                // A fixed 12.5 is stored on the ship before formatting, so the label always reads
                // "12.50 km".
                targetShip.CameraDistance = 12.5f;
                Distance.text = (targetShip.CameraDistance).ToString("F2") + " km";
            }
        }
    }

    public void SetTargetMarker(Wars_ShipLocalValue targetShip)
    {
        this.targetShip = targetShip;

        // Team 1 gets the enemy colors and team 0 the friendly ones. Any other team value keeps
        // whatever colors were set before.
        if (targetShip.playerTeam == 1)
        {
            SetColor(EnemyColor, EnemyTextColor);
        }
        else if (targetShip.playerTeam == 0)
        {
            SetColor(FriendlyColor, FriendlyTextColor);
        }

        string shipName = null;
        // Unity names instantiated objects after their prefab plus "(Clone)", so only clones of
        // these prefabs match. Keys 108 to 123 follow the case order. A name with no match leaves
        // shipName null.
        switch (targetShip.gameObject.name)
        {
            case "WoErKe(USA)(Clone)":
                shipName = Wars_Values.shipNameDic[108];
                break;
            case "GeWen(USA)(Clone)":
                shipName = Wars_Values.shipNameDic[109];
                break;
            case "PuLeiSiDun(USA)(Clone)":
                shipName = Wars_Values.shipNameDic[110];
                break;
            case "BenHaMu(USA)(Clone)":
                shipName = Wars_Values.shipNameDic[111];
                break;
            case "HuaShengDun(USA)(Clone)":
                shipName = Wars_Values.shipNameDic[112];
                break;
            case "NanDe(USA)(Clone)":
                shipName = Wars_Values.shipNameDic[113];
                break;
            case "NeiChuan(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[114];
                break;
            case "ChuiXue(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[115];
                break;
            case "FuBo(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[116];
                break;
            case "ChangLiang(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[117];
                break;
            case "DianChuiXue(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[118];
                break;
            case "BaiLu(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[119];
                break;
            case "LingBo(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[120];
                break;
            case "WuDao(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[121];
                break;
            case "GaoXiong(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[122];
                break;
            case "AiDan(JAPAN)(Clone)":
                shipName = Wars_Values.shipNameDic[123];
                break;
        }
        ShipName.text = shipName;
        // The player label is cleared and the detail line starts hidden until
        // ShowTargetDetails(true) is called.
        PlayerName.text = string.Empty;

        (Line as Component).gameObject.SetActive(false);
    }

    static Dictionary<string, int> nw;

    public void ShowTargetDetails(bool show)
    {
        if (show)
        {
            (Line as Component).gameObject.SetActive(true);
        }
        else
        {
            (Line as Component).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The sign and the line take the marker color, and the three text labels take the text color.
    /// </summary>
    void SetColor(Color color, Color textColor)
    {
        Distance.color = textColor;
        Sign.color = color;
        ShipName.color = textColor;
        PlayerName.color = textColor;
        Line.color = color;
    }
}
