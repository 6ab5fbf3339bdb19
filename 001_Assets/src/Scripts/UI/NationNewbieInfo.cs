/*
 * Serializable data for one nation: id, icon, name index, and first ship class (-1 by default).
 */
using UnityEngine;

[System.Serializable]
public class NationNewbieInfo
{
    public int nationId;
    public Sprite nationIcon;
    public int nationNameIndex;
    public int firstShipClass = -1;
}
