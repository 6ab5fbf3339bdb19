/*
 * Keeps a UI marker over the target of one flying squad's attack. Each frame it moves the marker
 * to the target's screen position through ViewCamera. While the TorpedoLineMgr entry for the squad
 * is in use and the squad is escorting, bombing, torpedoing or in air-to-air attack, the marker
 * follows. Otherwise RecoverData hands the entry back. Subclasses change the camera and the
 * recover call.
 */
using UnityEngine;

public class AircraftAttackMark : MonoBehaviour
{
    /// <summary>
    /// -1 means no squad is bound, and UpdateShow then does nothing.
    /// </summary>
    public int SquadIndex = -1;

    protected virtual Camera ViewCamera { get { return Camera.main; } }

    void Update()
    {
        UpdateShow();
    }

    public void InitShow(int squadIndex)
    {
        SquadIndex = squadIndex;
        this.gameObject.SetActive(true);
        UpdateShow();
    }

    private void UpdateShow()
    {
        if (SquadIndex < 0)
        {
            return;
        }
        AttackMarkInfo info = TorpedoLineMgr.ins.GetDataAttack(SquadIndex);
        NFL_PlaneSquad.MoveType nowMoveType = NFLSceneManager.player.FlyingSquads[SquadIndex].m_CurrentMoveType;
        if (!info.IsUsing || info.Trans == null || (nowMoveType != NFL_PlaneSquad.MoveType.EscortTarget && nowMoveType != NFL_PlaneSquad.MoveType.BombingTarget
            && nowMoveType != NFL_PlaneSquad.MoveType.TorpedoTarget && nowMoveType != NFL_PlaneSquad.MoveType.AirToAirAttack))
        {
            RecoverData();
            return;
        }
        Vector3 screenPos = ViewCamera.WorldToScreenPoint(info.Trans.position);
        // Only the screen x and y are kept, and z is set to 0.
        transform.position = new Vector3(screenPos.x, screenPos.y, 0);
    }

    protected virtual void RecoverData()
    {
        TorpedoLineMgr.ins.RecoverAttack(SquadIndex);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike Hide, which keeps the squad bound, Recover unbinds it so later updates stop.
    /// </summary>
    public void Recover()
    {
        SquadIndex = -1;
        this.gameObject.SetActive(false);
    }
}
