/*
 * Provides three components around ship skills: a clickable skill icon, a lazily created registry
 * of skill objects, and a watcher for incoming projectiles. SkillSystem stores skill objects per
 * seat ID and skill ID, building each on first request from a table mapping a config Type to a
 * class, which RegisterSkillType must fill first. SkillIcon loads its config and texture, fetches
 * its skill when tapped and sends a use-skill request; ShowPlay or ReSetTime start a countdown
 * drawn by Update.
 */
using NorneDor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SYRITRASceneManager = NFLSceneManager;

public class SkillIcon : MonoBehaviour
{
    /// <summary>
    /// Resources path of the icon prefab loaded by CreatIcon.
    /// </summary>
    private const string Path = "Prefabs/SkillPrefab/SkillIcon";
    /// <summary>
    /// 技能的配置
    /// </summary>
    public WarsSkillCfg Skill;
    public RawImage Icon;
    public Image TimeLeftBg;
    public Text CDTime;
    /// <summary>
    /// 技能冷却的时间
    /// </summary>
    private float m_CDLeftTime = 0f;
    /// <summary>
    /// 技能冷却剩余的时间
    /// </summary>
    public float CDLeftTime { get { return m_CDLeftTime; } }

    /// <summary>
    /// Seconds the pointer has been held down; compared with AllTime to tell a tap from a long
    /// press, and reset to 0 on release.
    /// </summary>
    private float DelTime = 0f;
    /// <summary>
    /// 长按判定时间
    /// </summary>
    private float AllTime = 1f;
    //点击按钮时间相关
    private bool IsDown = false;
    /// <summary>
    /// True while the pointer is over the button; a tap only fires if the pointer is still over it
    /// on release.
    /// </summary>
    private bool IsInBtn = false;

    /// <summary>
    /// 技能状态
    /// </summary>
    public SkillPhase SkillPhaseState = SkillPhase.CanPlay;
    /// <summary>
    /// 技能触发类
    /// </summary>
    public SkillTrigger SkillInfo { get; private set; }

    /// <summary>
    /// Starts with the cooldown overlay active but empty; OnDestroy removes the same event handler
    /// added here.
    /// </summary>
    private void Awake()
    {
        TimeLeftBg.gameObject.SetActive(true);
        TimeLeftBg.fillAmount = 0;
        MesgerEvent.AddEvent(MesgerEvent.EventEnum.ClickSelectClearID, WreckShip);
    }
    /// <summary>
    /// 用作点击船只的停止CD
    /// </summary>
    void WreckShip()
    {
        ReSetTime();
    }

    private void OnDestroy()
    {
        MesgerEvent.RemoveEvent(MesgerEvent.EventEnum.ClickSelectClearID, WreckShip);
    }
    /// <summary>
    /// 长按技能
    /// </summary>
    public void ClickSkillDown(GameObject Obj)
    {
        // Update accumulates DelTime while this is true and opens the tip panel once the hold
        // exceeds AllTime.
        IsDown = true;
    }
    /// <summary>
    /// 抬起技能,如果按钮时间小于长长按时间的话释放技能
    /// </summary>
    public void ClickSkillUp(GameObject Obj)
    {
        // A long press leaves DelTime above AllTime, so releasing after the tip panel opened does
        // not also use the skill.
        if (DelTime < AllTime && IsInBtn)
        {
            ClickSkill();
        }
        if (TipPanel.Instance.gameObject.activeSelf)
            TipPanel.Instance.SetVisible(false);
        DelTime = 0;
        IsDown = false;
    }
    /// <summary>
    /// 按钮进入
    /// </summary>
    public void ClickSkillEnter(GameObject Obj)
    {
        IsInBtn = true;
    }
    /// <summary>
    /// 按钮移出
    /// </summary>
    public void ClickSkillExit(GameObject Obj)
    {
        IsInBtn = false;
    }
    /// <summary>
    /// 创建技能图标
    /// </summary>
    public static SkillIcon CreatIcon(int SkillID, Transform Parent)
    {
        GameObject Obj = Instantiate(Resources.Load(Path)) as GameObject;
        SkillIcon Info = Obj.GetComponent<SkillIcon>();
        // SetParent keeps the world transform by default, which can change the local scale;
        // resetting it keeps the prefab's size.
        Obj.transform.SetParent(Parent);
        Obj.transform.localScale = Vector3.one;
        Info.SetInfo(SkillID);
        return Info;
    }

    public void SetInfo(int SkillID)
    {
        CDTime.text = string.Empty;
        Skill = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsSkillCfg>(CfgType.WarsSkill, SkillID);
        Icon.texture = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, Skill.Icon, false) as Texture;
    }
    /// <summary>
    /// 点击技能
    /// </summary>
    public void ClickSkill()
    {
        // The skill is looked up, and created on first use, for the local player's seat.
        SkillInfo = SkillSystem.Ins.GetSkill(SYRITRASceneManager.player.seatID, Skill.ID);
        if (SkillInfo == null)
        {
            Debug.LogError("this Skill  Is NULL");
            return;
        }
        // A skill still cooling down shows an error message; a player that is not the observer, or
        // a skill that cannot play, is ignored silently.
        if (SkillInfo.IsCD())
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(Wars_Values.stringsDic[15021]);
            return;
        }
        if (SYRITRASceneManager.player != SYRITRASceneManager.observer)
        {
            return;
        }

        if (!SkillInfo.IsCanPlay())
        {
            return;
        }
        MsgClass.Req_UseSkill cmd = new MsgClass.Req_UseSkill();
        cmd.seatID = SYRITRASceneManager.player.seatID;
        cmd.skillID = SkillInfo.SkillInfo.ID;

        NetManager.Send(cmd, CToSEventCode.PB_Req_UseSkill, null);
    }
    public void ShowPlay(SkillTrigger SkillInfo)
    {
        IsShowTimeLeftBg = true;
        this.SkillInfo = SkillInfo;
        m_CDLeftTime = SkillInfo.SkillCDTime;

        ShowLeftTime(m_CDLeftTime);
    }

    public void ReSetTime()
    {
        if (SkillInfo != null)
        {
            IsShowTimeLeftBg = true;
            m_CDLeftTime = SkillInfo.SkillCDTime;
            ShowLeftTime(m_CDLeftTime);
        }
    }
    /// <summary>
    /// Truncates the remaining time to whole seconds, e.g. 7.8 becomes 7 in both the field and the
    /// label.
    /// </summary>
    void ShowLeftTime(float TimeLeft)
    {
        m_CDLeftTime = (int)TimeLeft;
        CDTime.text = ((int)TimeLeft).ToString();

    }
    void OnEnable()
    {
        if (SkillInfo != null)
        {
            ReSetTime();
        }
    }
    /// <summary>
    /// 将CD隐藏且置空
    /// </summary>
    public void SetNullCDTime()
    {
        TimeLeftBg.fillAmount = 0;
        CDTime.text = string.Empty;
    }
    private bool IsShowTimeLeftBg = false;

    private void Update()
    {
        if (IsShowTimeLeftBg)
        {
            // The fill is the remaining fraction of setup time plus cooldown: with 5 s left,
            // SetupTime 2 and SkillCD 8 it is 5 / 10 = 0.5.
            TimeLeftBg.fillAmount = m_CDLeftTime / (Skill.SetupTime + Skill.SkillCD);
            m_CDLeftTime -= Time.deltaTime;
            // The label shows the trigger's own SkillCDTime each frame rather than the local
            // countdown.
            CDTime.text = ((int)SkillInfo.SkillCDTime).ToString();
            // When the countdown runs out, the overlay and label are cleared and updates stop
            // until the next ShowPlay or ReSetTime.
            if (m_CDLeftTime <= 0)
            {
                SetNullCDTime();
                IsShowTimeLeftBg = false;

            }
        }
        if (IsDown)
        {
            // With AllTime at 1 s, holding just over a second shows the skill's tip beside this
            // icon once per press.
            if (DelTime > AllTime)
            {
                TipPanel.Instance.SetItemInfo(Skill, GetComponent<RectTransform>());
                IsDown = false;
            }
            else
            {
                DelTime += Time.deltaTime;
            }
        }
    }
}
/// <summary>
/// Registry of skill triggers, reached through Ins; the outer key is the seat ID and the inner key
/// the skill ID.
/// </summary>
public class SkillSystem : MonoBehaviour
{
    private static SkillSystem _ins;


    private Dictionary<int, Dictionary<int, SkillTrigger>> SkillList = new Dictionary<int, Dictionary<int, SkillTrigger>>();

    /// <summary>
    /// Maps a config Type value to the SkillTrigger subclass instantiated for it.
    /// </summary>
    private Dictionary<int, System.Type> IDForSkillType = new Dictionary<int, System.Type>();

    /// <summary>
    /// Creates a GameObject named SkillSystem_single with the component on first access; later
    /// calls return that instance.
    /// </summary>
    public static SkillSystem Ins
    {
        get
        {
            if (_ins == null)
            {
                GameObject go = new GameObject();
                _ins = go.AddComponent<SkillSystem>();
                go.name = typeof(SkillSystem).Name + "_single";

                return _ins;
            }
            else
            {
                return _ins;
            }
        }
    }

    //SkillTrigger接口的方法
    public void Guid(SkillTrigger Skill)
    {
        Skill.Guid();
    }
    /// <summary>
    /// The ID-based overloads do nothing when the seat or skill is not registered; unlike GetSkill,
    /// they never register.
    /// </summary>
    public void Guid(int setid, int SkillID)
    {
        if (SkillList.ContainsKey(setid) && SkillList[setid].ContainsKey(SkillID))
        {
            SkillList[setid][SkillID].Guid();
        }
    }

    public void Play(SkillTrigger Skill)
    {
        Skill.Play();
    }
    public void Play(int setid, int SkillID)
    {
        if (SkillList.ContainsKey(setid) && SkillList[setid].ContainsKey(SkillID))
        {
            SkillList[setid][SkillID].Play();
        }
    }

    public void StopSkill(SkillTrigger Skill)
    {
        Skill.StopSkill();
    }
    public void StopSkill(int setid, int SkillID)
    {
        if (SkillList.ContainsKey(setid) && SkillList[setid].ContainsKey(SkillID))
        {
            SkillList[setid][SkillID].StopSkill();
        }
    }

    public void StopCD(SkillTrigger Skill)
    {
        Skill.StopCD();
    }
    public void StopCD(int setid, int SkillID)
    {
        if (SkillList.ContainsKey(setid) && SkillList[setid].ContainsKey(SkillID))
        {
            SkillList[setid][SkillID].StopCD();
        }
    }

    public void Pause(SkillTrigger Skill)
    {
        Skill.Pause();
    }
    public void Pause(int setid, int SkillID)
    {
        if (SkillList.ContainsKey(setid) && SkillList[setid].ContainsKey(SkillID))
        {
            SkillList[setid][SkillID].Pause();
        }
    }

    public void RePlay(SkillTrigger Skill)
    {
        Skill.RePlay();
    }
    public void RePlay(int setid, int SkillID)
    {
        if (SkillList.ContainsKey(setid) && SkillList[setid].ContainsKey(SkillID))
        {
            SkillList[setid][SkillID].RePlay();
        }
    }

    /// <summary>
    /// 注册技能，需遵循接口的规则
    /// </summary>
    public void RegisterSkill(int setid, int SkillID)
    {
        WarsSkillCfg cfg = Singleton<CfgMgr>.Instance.GetFromUniqueDic<WarsSkillCfg>(CfgType.WarsSkill, SkillID);
        if (cfg == null)
        {
            Debug.LogError(" this Skill  SkillID is " + SkillID + " Is  Not  In WarsSkillCfg");
            return;
        }
        // An unregistered Type is logged and nothing is created, so RegisterSkillType must run
        // first.
        if (IDForSkillType.ContainsKey(cfg.Type))
        {
            // If the created object is not a SkillTrigger, neither the skill nor the new seat
            // entry is added.
            if (!SkillList.ContainsKey(setid))
            {
                Dictionary<int, SkillTrigger> old = new Dictionary<int, SkillTrigger>();
                System.Type type = IDForSkillType[cfg.Type];
                // Activator needs a public parameterless constructor on the registered type; each
                // trigger gets its seat ID before CreateSkill receives the config.
                object obj = System.Activator.CreateInstance(type);
                if (obj is SkillTrigger)
                {
                    SkillTrigger New = (SkillTrigger)obj;
                    New.Setid = setid;
                    New.CreateSkill(cfg);
                    old.Add(SkillID, New);
                    SkillList.Add(setid, old);
                }
            }
            else
            {
                // An already registered skill is kept as is, so repeated calls create nothing.
                if (!SkillList[setid].ContainsKey(SkillID))
                {
                    System.Type type = IDForSkillType[cfg.Type];
                    object obj = System.Activator.CreateInstance(type);
                    if (obj is SkillTrigger)
                    {
                        SkillTrigger New = (SkillTrigger)obj;
                        New.Setid = setid;
                        New.CreateSkill(cfg);
                        SkillList[setid].Add(SkillID, New);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Please Input SkillIDForType  for " + cfg.Type);
        }


    }
    /// <summary>
    /// 取得技能触发类
    /// </summary>
    public SkillTrigger GetSkill(int setid, int SkillID)
    {
        // On a miss, registers the skill and returns it, or null if the config, Type mapping or
        // class did not yield a trigger.
        if (SkillList.ContainsKey(setid))
        {
            if (SkillList[setid].ContainsKey(SkillID))
            {
                // Reassigns the seat ID on every lookup, so Setid matches the key it was found
                // under.
                SkillList[setid][SkillID].Setid = setid;
                return SkillList[setid][SkillID];
            }
            else
            {
                RegisterSkill(setid, SkillID);
                if (SkillList[setid].ContainsKey(SkillID))
                {
                    return SkillList[setid][SkillID];
                }
                else
                {
                    return null;
                }
            }
        }
        else
        {
            RegisterSkill(setid, SkillID);
            if (SkillList.ContainsKey(setid))
            {
                if (SkillList[setid].ContainsKey(SkillID))
                {
                    return SkillList[setid][SkillID];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }

        }
    }

    /// <summary>
    /// 注册SKillID对应的技能类型
    /// </summary>
    public void RegisterSkillType(int SkillID, System.Type SkillType)
    {
        // A duplicate key is logged with the existing type and the first registration is kept.
        if (!IDForSkillType.ContainsKey(SkillID))
        {
            IDForSkillType.Add(SkillID, SkillType);
        }
        else
        {
            Debug.LogError("IDForSkillType   has Contain SkillID" + SkillID + IDForSkillType[SkillID]);
        }
    }

    /// <summary>
    /// Fills the defaults for Type values 1 to 6 and 13 to 15, skipping keys already present so
    /// earlier registrations win.
    /// </summary>
    public void RegisterSkillType()
    {
        if (!IDForSkillType.ContainsKey(1))
            IDForSkillType.Add(1, typeof(VeiwPercepSkill));
        if (!IDForSkillType.ContainsKey(2))
            IDForSkillType.Add(2, typeof(TorpedoFilled));
        if (!IDForSkillType.ContainsKey(3))
            IDForSkillType.Add(3, typeof(Distancedetection));
        if (!IDForSkillType.ContainsKey(4))
            IDForSkillType.Add(4, typeof(RapidMercedes));
        if (!IDForSkillType.ContainsKey(5))
            IDForSkillType.Add(5, typeof(Pullsmoke));
        if (!IDForSkillType.ContainsKey(6))
            IDForSkillType.Add(6, typeof(SpeedMaintain));
        if (!IDForSkillType.ContainsKey(13))
            IDForSkillType.Add(13, typeof(Accelerated_filling));
        if (!IDForSkillType.ContainsKey(14))
            IDForSkillType.Add(14, typeof(Precision_shot));
        if (!IDForSkillType.ContainsKey(15))
            IDForSkillType.Add(15, typeof(WaterSurface_Observe));
    }

    void OnDisable()
    {
        // Triggers get ClearSkill before the tables are emptied; RegisterSkillType must run again
        // afterwards.
        ClearAllSkill();
        SkillList.Clear();
        IDForSkillType.Clear();
        System.GC.Collect();
    }
    /// <summary>
    /// 清除技能
    /// </summary>
    public void ClearAllSkill()
    {
        // Calls ClearSkill on every trigger but keeps the entries, so GetSkill still returns the
        // same objects afterwards.
        foreach (int i in SkillList.Keys)
        {
            foreach (int j in SkillList[i].Keys)
            {
                SkillList[i][j].ClearSkill();
            }
        }
    }
    /// <summary>
    /// 根据船ID清除技能
    /// </summary>
    public void ClearSkillBySetid(int setid)
    {
        // An unknown seat is ignored; the seat's triggers stay in the registry after clearing.
        if (SkillList.ContainsKey(setid))
        {
            foreach (int j in SkillList[setid].Keys)
            {
                SkillList[setid][j].ClearSkill();
            }
        }
    }
}
/// <summary>
/// Sends the skill request once when a tracked projectile comes within range, recording the side it
/// approached from.
/// </summary>
public class WaterSurfObserveColider : MonoBehaviour
{
    public enum Directtion
    {
        Forward,
        Left,
        Right,
        Back,
    }
    public static WaterSurfObserveColider _ins;

    public SkillTrigger WaterSurfSkill;

    private List<Wars_BulletsControl> torpedoList = new List<Wars_BulletsControl>();

    /// <summary>
    /// Copy of torpedoList refilled every frame; Update iterates over it rather than the live list.
    /// </summary>
    private List<Wars_BulletsControl> m_torpedoList = new List<Wars_BulletsControl>();

    private float Dot;
    private Vector3 Cross = Vector3.zero, PlayerDir = Vector3.zero;
    /// <summary>
    /// Once set, Update does nothing more, so at most one request is sent until something resets
    /// it.
    /// </summary>
    public bool IsOne = false;
    public Directtion Dir;

    void Awake()
    {
        _ins = this;
        // The player's heading is captured once here; later turns of the ship do not change the
        // direction tests.
        PlayerDir = SYRITRASceneManager.player.transform.forward.normalized;
    }

    void Update()
    {
        if (SYRITRASceneManager.player == null || SYRITRASceneManager.player.sunk || WaterSurfSkill == null)
            return;
        if (IsOne) return;
        m_torpedoList.Clear();
        m_torpedoList.AddRange(torpedoList);
        if (m_torpedoList != null && m_torpedoList.Count > 0)
        {
            for (int i = 0; i < m_torpedoList.Count; i++)
            {
                // Distance in world units is divided by DistanceRate and compared with the skill's
                // Value; a projectile exactly at that distance still counts.
                if (Vector3.Distance(SYRITRASceneManager.player.transform.position, m_torpedoList[i].transform.position) / Wars_Values.DistanceRate <= WaterSurfSkill.SkillInfo.Value)
                {
                    // Dot of the heading and the unit direction to the projectile: 1 means dead
                    // ahead, -1 dead astern.
                    Dot = Vector3.Dot(PlayerDir, (m_torpedoList[i].transform.position - SYRITRASceneManager.player.transform.position).normalized);
                    Cross = Vector3.Cross((m_torpedoList[i].transform.position - SYRITRASceneManager.player.transform.position).normalized, PlayerDir);
                    // Dot 0.9 or more, within about 26 degrees of the heading, is Forward; each
                    // branch sends, sets IsOne and breaks, so only the first projectile in range
                    // counts.
                    if (Dot >= 0.9f && Dot <= 1f)
                    {
                        Dir = Directtion.Forward;

                        MsgClass.Req_UseSkill cmd = new MsgClass.Req_UseSkill();
                        cmd.seatID = SYRITRASceneManager.player.seatID;
                        cmd.skillID = WaterSurfSkill.SkillInfo.ID;
                        NetManager.Send(cmd, CToSEventCode.PB_Req_UseSkill, null);
                        IsOne = true;
                        break;
                    }
                    else if (Dot >= -0.9f && Dot <= 0.9f)
                    {
                        // Cross.y picks the side: with heading (0,0,1) and projectile toward
                        // (-1,0,0), Cross.y = 0·0 - (-1)·1 = 1, giving Left.
                        if (Cross.y > 0)
                        {
                            Dir = Directtion.Left;
                        }
                        else
                        {
                            Dir = Directtion.Right;
                        }
                        MsgClass.Req_UseSkill cmd = new MsgClass.Req_UseSkill();
                        cmd.seatID = SYRITRASceneManager.player.seatID;
                        cmd.skillID = WaterSurfSkill.SkillInfo.ID;

                        NetManager.Send(cmd, CToSEventCode.PB_Req_UseSkill, null);
                        IsOne = true;
                        break;
                    }
                    else
                    {
                        Dir = Directtion.Back;
                        MsgClass.Req_UseSkill cmd = new MsgClass.Req_UseSkill();
                        cmd.seatID = SYRITRASceneManager.player.seatID;
                        cmd.skillID = WaterSurfSkill.SkillInfo.ID;

                        NetManager.Send(cmd, CToSEventCode.PB_Req_UseSkill, null);
                        IsOne = true;
                        break;
                    }

                }
            }
        }
    }

    /// <summary>
    /// 添加来袭炮弹
    /// </summary>
    public void AddTorpedo(Wars_BulletsControl Torpedo)
    {
        if (!torpedoList.Contains(Torpedo))
        {
            torpedoList.Add(Torpedo);
        }
    }
    /// <summary>
    /// 删除来袭炮弹
    /// </summary>
    public void RemoveTorpedo(Wars_BulletsControl Torpedo)
    {
        if (torpedoList.Contains(Torpedo))
        {
            torpedoList.Remove(Torpedo);
        }
    }

    /// <summary>
    /// 如果炮弹前进方向朝向船只的右侧的话 就进行载入判定
    /// </summary>
    private bool CheckTorpedoIsCanHitShip(float Crossy, Vector3 Vec)
    {
        // Sends the request and returns true when Crossy and this y have opposite signs, with
        // Crossy 0 treated as positive; otherwise returns false.
        Vec = Vector3.Cross(Vec.normalized, PlayerDir);
        if (Crossy >= 0)
        {
            if (Vec.y < 0)
            {
                MsgClass.Req_UseSkill cmd = new MsgClass.Req_UseSkill();
                cmd.seatID = SYRITRASceneManager.player.seatID;
                cmd.skillID = WaterSurfSkill.SkillInfo.ID;

                NetManager.Send(cmd, CToSEventCode.PB_Req_UseSkill, null);
                return true;
            }
        }
        else
        {
            if (Vec.y > 0)
            {
                MsgClass.Req_UseSkill cmd = new MsgClass.Req_UseSkill();
                cmd.seatID = SYRITRASceneManager.player.seatID;
                cmd.skillID = WaterSurfSkill.SkillInfo.ID;

                NetManager.Send(cmd, CToSEventCode.PB_Req_UseSkill, null);
                return true;
            }

        }
        return false;
    }

    void OnDestroy()
    {
        torpedoList.Clear();
        m_torpedoList.Clear();
    }
}
