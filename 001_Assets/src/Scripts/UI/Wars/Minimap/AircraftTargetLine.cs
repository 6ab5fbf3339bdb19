/*
 * Draws the minimap guide from a flying squad to the point it is heading for. Unity calls Update
 * each frame while the object is active, and UpdateShow reads the squad's move type from
 * NFLSceneManager.player.FlyingSquads. While the squad moves to a position or circles, it projects
 * the squad and the TorpedoLineMgr target through the minimap camera, places the marker and the
 * line's start there, turns the line toward the marker and stretches it across the gap. Any other
 * move type hides the guide through Recover.
 */
using UnityEngine;

public class AircraftTargetLine : MonoBehaviour
{
    // 目标定点
    public RectTransform m_TargetTrans;

    // 线
    public RectTransform m_LineTrans;

    // 中队Index
    public int SquadIndex = -1;


    void Start()
    {

    }

    void Update()
    {
        UpdateShow();
    }


    #region 控制显隐
    // 显示
    public void Show(int squadIndex)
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
        NFL_PlaneSquad.MoveType nowMoveType = NFLSceneManager.player.FlyingSquads[SquadIndex].m_CurrentMoveType;
        if (nowMoveType == NFL_PlaneSquad.MoveType.MoveToPosition || nowMoveType == NFL_PlaneSquad.MoveType.Circling)
        {
            if (!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
            TargetInfo targetInfo = TorpedoLineMgr.ins.GetDataTargetLine(SquadIndex);
            Vector3 squadPos = NFLSceneManager.player.FlyingSquads[SquadIndex].transform.position;

            m_TargetTrans.position = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(targetInfo.TargetPos);
            // WorldToScreenPoint puts the camera depth in z; zeroing it keeps the marker on the
            // canvas plane.
            m_TargetTrans.position = new Vector3(m_TargetTrans.position.x, m_TargetTrans.position.y, 0);

            Vector3 squadMapPos = MinimapCameraManager.ins.minimapCamera.WorldToScreenPoint(squadPos);
            m_LineTrans.position = new Vector3(squadMapPos.x, squadMapPos.y, 0);

            // The line graphic lies along local +X, so rotating right onto the unit direction
            // points it at the marker; e.g. a marker straight above the start gives (0,1,0) and a
            // 90° turn about Z.
            Vector3 forward = Vector3.right;
            Vector3 target = (m_TargetTrans.localPosition - m_LineTrans.localPosition).normalized;
            Quaternion q = Quaternion.FromToRotation(forward, target);
            m_LineTrans.localEulerAngles = q.eulerAngles;
            // Width becomes the local gap, e.g. a start at (0,0) and a marker at (30,40) give 50.
            float dis = Vector3.Distance(m_TargetTrans.localPosition, m_LineTrans.localPosition);
            m_LineTrans.sizeDelta = new Vector2(dis, m_LineTrans.sizeDelta.y);
        }
        else
        {
            if (this.gameObject.activeSelf)
            {
                Recover();
            }
        }
    }

    // 回收
    public void Recover()
    {
        // Deactivating also stops Update, so the guide stays hidden until Show is called again.
        this.gameObject.SetActive(false);
    }
    #endregion

}
