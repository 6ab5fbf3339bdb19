/*
 * Keeps a per-instance copy of a capture point's table row and tracks that point's runtime status.
 * SetWarsCapturePointCfg2Value copies a parsed WarsCapturePointCfg into a fresh
 * WarsCapturePointCfg2 and stores it in capturePointCfg. The Status setter later reads PointID
 * from that copy when it notifies listeners. Call the copy method before assigning a changed
 * Status while a handler is attached.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using NorneDor;

/// <summary>
/// Holds the same data fields as WarsCapturePointCfg but has no parsing logic;
/// SetWarsCapturePointCfg2Value fills its instances.
/// </summary>
public class WarsCapturePointCfg2
{
    public int ID;
    public int PointID;
    public int Type;
    public int TeamID;
    public int IsContend;
    public int Deployable;
    public int HasHQ;
    public int HP;
    public int Radius;
    public int CaptureTime;
    public int LoseTime;
    public string Icon;
    public Vector3 Position = Vector3.zero;
    public List<int> scoreArr = new List<int>();
    public List<string> otherArr = new List<string>();
}

public class WarsCapturePointInfo
{
    public delegate void PointStatusChangeEvent(int pointID);

    public WarsCapturePointCfg2 capturePointCfg;

    /// <summary>
    /// Both start at -1, so a first assignment of -1 raises no event, while any other first value
    /// does.
    /// </summary>
    private int status = -1;
    private int lastStatus = -1;

    public int seatID = -1;
    public int ownerSeatID = -1;

    public Dictionary<ShipsInAndOutType, List<Wars_ShipLocalValue>> ShipsAfterDivsionDic = new Dictionary<ShipsInAndOutType, List<Wars_ShipLocalValue>>();

    public PointStatusChangeEvent onPointStatusChangeEvent;


    /// <summary>
    /// Builds a new object on every call, replacing any earlier capturePointCfg, and returns that
    /// same stored reference.
    /// </summary>
    public WarsCapturePointCfg2 SetWarsCapturePointCfg2Value(WarsCapturePointCfg bascCapturepointCfg)
    {
        capturePointCfg = new WarsCapturePointCfg2();
        capturePointCfg.ID = bascCapturepointCfg.ID;

        capturePointCfg.PointID = bascCapturepointCfg.PointID;
        capturePointCfg.Type = bascCapturepointCfg.Type;
        capturePointCfg.TeamID = bascCapturepointCfg.TeamID;
        capturePointCfg.IsContend = bascCapturepointCfg.IsContend;
        capturePointCfg.Deployable = bascCapturepointCfg.Deployable;
        capturePointCfg.HasHQ = bascCapturepointCfg.HasHQ;
        capturePointCfg.HP = bascCapturepointCfg.HP;
        capturePointCfg.Radius = bascCapturepointCfg.Radius;
        capturePointCfg.CaptureTime = bascCapturepointCfg.CaptureTime;
        capturePointCfg.LoseTime = bascCapturepointCfg.LoseTime;
        capturePointCfg.Position = bascCapturepointCfg.Position;

        // The lists are rebuilt element by element, so adding to or removing from these lists
        // leaves the source config's lists untouched.
        capturePointCfg.scoreArr.Clear();
        for (int i = 0; i < bascCapturepointCfg.scoreArr.Count; i++)
        {
            capturePointCfg.scoreArr.Add(bascCapturepointCfg.scoreArr[i]);
        }

        capturePointCfg.otherArr.Clear();
        for (int i = 0; i < bascCapturepointCfg.otherArr.Count; i++)
        {
            capturePointCfg.otherArr.Add(bascCapturepointCfg.otherArr[i]);
        }

        capturePointCfg.Icon = bascCapturepointCfg.Icon;


        return capturePointCfg;
    }

    public int Status
    {
        get { return status; }
        set
        {
            status = value;
            // lastStatus is overwritten with status after every set, so this compares against the
            // previous value. With status 1, setting 2 fires once with PointID, and setting 2
            // again fires nothing.
            if (lastStatus != status)
            {
                if (onPointStatusChangeEvent != null)
                {
                    onPointStatusChangeEvent(capturePointCfg.PointID);
                }

            }
            lastStatus = status;
        }
    }

}
