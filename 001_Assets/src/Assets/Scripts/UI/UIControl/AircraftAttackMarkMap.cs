/*
 * The same marker for the minimap. It projects through the minimap camera and recovers the
 * map-side attack entry.
 */
using UnityEngine;

public class AircraftAttackMarkMap : AircraftAttackMark
{
    protected override Camera ViewCamera { get { return MinimapCameraManager.ins.minimapCamera; } }

    protected override void RecoverData()
    {
        TorpedoLineMgr.ins.RecoverMapAttack(SquadIndex);
    }
}
