/*
 * Lazily created singleton that keeps fixed pools of MaxOfficerCount (8) slots, indexed by squad
 * index. Each slot pairs a plain state record (target position or attack-mark info) with a UI
 * component taken from the matching child of the BattleAircraftPanel. Show methods first write the
 * record through SetDataAttack or SetDataTarget, then call the slot's component with the squad
 * index. Recover methods clear IsUsing and recover the component. A single move-target marker
 * object in the scene is shared by every squad, and any squad index outside 0–7 throws from the
 * list indexers.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
///  单例，用于控制所有鱼雷机的指挥图标
/// </summary>
public class TorpedoLineMgr : MonoBehaviour
{
    /// <summary>
    /// Stays null until ins is first read.
    /// </summary>
    private static TorpedoLineMgr _ins = null;

    //鱼雷机发射线
    private List<TorpedoLineInfo> m_TorpedoLineInfoList;
    //鱼雷机指挥标志
    public List<AttackMarkInfo> m_AttackMarkInfoList;
    //直补图标刷新队列
    public List<AircraftAttackMark> AttackMarkList;
    /// <summary>
    /// Minimap attack marks, kept in the same squad-index order as AttackMarkList and sharing
    /// m_AttackMarkInfoList with it.
    /// </summary>
    public List<AircraftAttackMarkMap> AttackMarkMapList;

    /// <summary>
    /// Backing field for MoveToTargetPosTrans; one instance serves every squad.
    /// </summary>
    private Transform m_MoveToTargetPosTrans;

    /// <summary>
    /// 最大鱼雷机可调用数量
    /// </summary>
    private int MaxOfficerCount = 8;
    /// <summary>
    /// 静态只有一个单例对象，需要在外部获取这个对象就可以对所有鱼雷机和指挥图标进行控制
    /// </summary>
    public static TorpedoLineMgr ins
    {
        get
        {
            // The first read creates a new GameObject, adds this component and runs Init. That
            // first read therefore needs the BattleAircraftPanel to be reachable through
            // UIManager.
            if (_ins == null)
            {
                GameObject obj = new GameObject("TorpedoLineMgr");
                _ins = obj.AddComponent<TorpedoLineMgr>();
                _ins.Init();
            }
            return _ins;
        }
    }
    //=========================================
    /// <summary>
    /// 初始化，在ins里调用，用于初始化需要控制的对象
    /// </summary>
    private void Init()
    {
        // Each pool is built only while its list is still null, so Init refills nothing that
        // already exists. This pool starts as 8 records with IsUsing false and zero positions.
        if (m_TorpedoLineInfoList == null)
        {
            m_TorpedoLineInfoList = new List<TorpedoLineInfo>();

            for (int i = 0; i < MaxOfficerCount; i++)
            {
                m_TorpedoLineInfoList.Add(new TorpedoLineInfo()
                {
                    IsUsing = false,
                    Begin3DPos = Vector3.zero,
                    End3DPos = Vector3.zero,
                });
            }
        }

        if (TargetLineList == null)
        {
            TargetLineList = new List<AircraftTargetLine>();
            // Child i of TagParent/TargetLineParent becomes slot i, so that parent needs at least
            // MaxOfficerCount children or GetChild throws.
            Transform TargetLineParent = UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").
                transform.Find("TagParent/TargetLineParent");
            for (int i = 0; i < MaxOfficerCount; i++)
            {
                TargetLineList.Add(TargetLineParent.GetChild(i).GetComponent<AircraftTargetLine>());
            }
        }
        if (m_TargetDataList == null)
        {
            m_TargetDataList = new List<TargetInfo>();

            for (int i = 0; i < MaxOfficerCount; i++)
            {
                m_TargetDataList.Add(new TargetInfo()
                {
                    IsUsing = false,
                    TargetPos = Vector3.zero,
                });
            }
        }

        // Every attack-mark record starts with IsUsing false, IsShip true and no Trans.
        if (m_AttackMarkInfoList == null)
        {
            m_AttackMarkInfoList = new List<AttackMarkInfo>();

            for (int i = 0; i < MaxOfficerCount; i++)
            {
                m_AttackMarkInfoList.Add(new AttackMarkInfo()
                {
                    IsUsing = false,
                    IsShip = true,
                    Trans = null,
                });
            }
        }
        //初始化直补标志
        if (AttackMarkList == null)
        {
            AttackMarkList = new List<AircraftAttackMark>();
            // Scene attack marks come from the panel's direct "AttackMark" child, while minimap
            // marks come from TagParent/AttackMarkMap below.
            Transform AttackMarkParent = UIManager.ins.GetCompByName<BattleAircraftPanel>("BattleAircraftPanel").
              transform.Find("AttackMark");
            for (int i = 0; i < MaxOfficerCount; i++)
            {
                AttackMarkList.Add(AttackMarkParent.GetChild(i).GetComponent<AircraftAttackMark>());
            }
        }

        if (AttackMarkMapList == null)
        {
            AttackMarkMapList = new List<AircraftAttackMarkMap>();
            Transform AttackMarkMapParent = UIManager.ins.GetCompByName<BattleAircraftPanel>
                ("BattleAircraftPanel").transform.Find("TagParent/AttackMarkMap");
            for (int i = 0; i < MaxOfficerCount; i++)
            {
                AttackMarkMapList.Add(AttackMarkMapParent.GetChild(i).GetComponent<AircraftAttackMarkMap>());
            }
        }
    }
    //转场界面状态的的直接攻击指挥图标显示，调用AircraftAttackMark的方法
    public void ShowAttack(int squadIndex, bool isShip, Transform trans)
    {
        // The record is written before InitShow runs, so the mark's state for this squad is
        // already set when it is shown.
        SetDataAttack(squadIndex, isShip, trans);
        AttackMarkList[squadIndex].InitShow(squadIndex); 
    }
    //隐藏全部的直接攻击指挥图标
    public void HideAllAttack()
    {
        for (int i = 0; i < AttackMarkList.Count; i++)
        {
            AttackMarkList[i].Hide(); 
        }
    }
    public void HideAttack(int squadIndex, bool isActive)
    {
        // Hides only the scene mark; the record keeps IsUsing and Trans until RecoverAttack.
        AttackMarkList[squadIndex].Hide(); 
    }
    public void RecoverAttack(int squadIndex)
    {
        // Clears both IsUsing and Trans, unlike RecoverMapAttack, which leaves Trans as it was.
        m_AttackMarkInfoList[squadIndex].IsUsing = false;
        m_AttackMarkInfoList[squadIndex].Trans = null;
        AttackMarkList[squadIndex].Recover();
    }
    //转场界面下的小地图直接攻击指挥图标显示，调用AircraftAttackMarkMap的方法
    public void ShowMapAttack(int squadIndex, bool isShip, Transform trans)
    {
        // Writes the same record as ShowAttack, so a squad's scene and minimap marks share one
        // target.
        SetDataAttack(squadIndex, isShip, trans);
        AttackMarkMapList[squadIndex].InitShow(squadIndex);
    }
    //设置指挥图标状态
    public void SetDataAttack(int squadIndex, bool isShip, Transform trans)
    {
        // Overwrites the slot without checking IsUsing, so showing again retargets the squad.
        m_AttackMarkInfoList[squadIndex].IsUsing = true;
        m_AttackMarkInfoList[squadIndex].IsShip = isShip;
        m_AttackMarkInfoList[squadIndex].Trans = trans;

    }
    //获得指挥图标状态
    public AttackMarkInfo GetDataAttack(int squadIndex)
    {
        // Returns the stored object itself, so a caller's changes alter the pooled state.
        return m_AttackMarkInfoList[squadIndex];
    }
    //转场界面下，隐藏所有指挥图标
    public void HideAllMapAttack()
    {
        for (int i = 0; i < AttackMarkMapList.Count; i++)
        {
            AttackMarkMapList[i].Hide();
        }
    }
    //转场界面下，隐藏某指挥图标
    public void HideMapAttack(int squadIndex, bool isActive)
    {
        AttackMarkMapList[squadIndex].Hide();
    }
    //回收某指挥图标
    public void RecoverMapAttack(int squadIndex)
    {
        m_AttackMarkInfoList[squadIndex].IsUsing = false;
        // Leaves Trans pointing at the last target.
        AttackMarkMapList[squadIndex].Recover();
    }


    /// <summary>
    ///  移动目的地在场景中的图标
    /// </summary>
    private Transform MoveToTargetPosTrans
    {
        get
        {
            if (m_MoveToTargetPosTrans == null)
            {
                // The marker is created from the Resources prefab at
                // "Prefabs/PlaneSpiralAreaEffect" only on first access.
                GameObject PlaneSpiralAreaEffect = Resources.Load <GameObject>("Prefabs/PlaneSpiralAreaEffect");

                m_MoveToTargetPosTrans = Instantiate(PlaneSpiralAreaEffect).transform;
                        // Starts inactive; ShowTarget is what activates it.
                        m_MoveToTargetPosTrans.gameObject.SetActive(false);
                m_MoveToTargetPosTrans.localEulerAngles = Vector3.zero;
                m_MoveToTargetPosTrans.localScale = Vector3.one;
            }
            return m_MoveToTargetPosTrans;
        }
    }
    public void ShowTarget(int squadIndex, Vector3 targetPos)
    {
        SetDataTarget(squadIndex, targetPos);
        MoveToTargetPosTrans.gameObject.SetActive(true);
        // Height is fixed at 2.8 whatever the target's y, so (10, 0, -5) places the marker at (10,
        // 2.8, -5).
        MoveToTargetPosTrans.position
            = new Vector3(targetPos.x, 2.8f, targetPos.z);
    }
    public void RecoverTargetObj(int squadIndex)
    {
        // The marker is shared, so recovering any squad hides it even if another squad showed it
        // last.
        m_TargetDataList[squadIndex].IsUsing = false;
        MoveToTargetPosTrans.gameObject.SetActive(false);
    }
    public void HideTargetObj()
    {
        MoveToTargetPosTrans.gameObject.SetActive(false);
    }


    //==========================================

    private List<AircraftTargetLine> TargetLineList;
    /// <summary>
    /// Shared by ShowTarget and ShowTargetLine; both write the same slot for a squad.
    /// </summary>
    private List<TargetInfo> m_TargetDataList;
    public void ShowTargetLine(int squadIndex, Vector3 targetPos)
    {
        SetDataTarget(squadIndex, targetPos);
        // The data is set first so the line's slot already holds the target when Show runs.
        TargetLineList[squadIndex].Show(squadIndex);
    }
    public void SetDataTarget(int squadIndex, Vector3 targetPos)
    {
        m_TargetDataList[squadIndex].IsUsing = true;
        m_TargetDataList[squadIndex].TargetPos = targetPos;
    }
    /// <summary>
    /// Returns the live record rather than a snapshot.
    /// </summary>
    public TargetInfo GetDataTargetLine(int squadIndex)
    {
        return m_TargetDataList[squadIndex];
    }

    public void RecoverTargetLine(int squadIndex)
    {
        m_TargetDataList[squadIndex].IsUsing = false;
        // Clears IsUsing but keeps TargetPos; only IsUsing marks the slot as free.
        TargetLineList[squadIndex].Recover();
    }
}

/// <summary>
/// 鱼雷机所画线状态类
/// </summary>
public class TorpedoLineInfo
{
    /// <summary>
    /// Set up for 8 squads in Init, but none of the methods shown here read or write it.
    /// </summary>
    public bool IsUsing;
    public Vector3 Begin3DPos = Vector3.zero;
    public Vector3 End3DPos = Vector3.zero;
}
/// <summary>
/// 目标点所画线状态类
/// </summary>
public class TargetInfo
{
    public bool IsUsing;
    /// <summary>
    /// Written by SetDataTarget and kept after recovery.
    /// </summary>
    public Vector3 TargetPos;
}
/// <summary>
/// 指挥图标状态类
/// </summary>
public class AttackMarkInfo
{
    public bool IsUsing;
    public Transform Trans;
    /// <summary>
    /// Defaults to true, which Init also sets explicitly.
    /// </summary>
    public bool IsShip = true;
}
