/*
 * Runs the player's aircraft-squad panel over the plane minimap. Officer items stand for the
 * player's flying squads, a static list holds the selected squads, and taps on the map become
 * orders for that selection. SetVisible sets up the items on the first show and refreshes the
 * carried plane and weapon counts. The DealClickAndMoveMap handlers tell a drag, which pans the
 * minimap camera, from a click, which goes to CommandSelectSquads. That method picks the nearest
 * ship or enemy squad near the click, orders every selected squad, and draws marks or lines
 * through TorpedoLineMgr. Update hands out plane tags while the map is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BattleAircraftPanel : BaseUIClass
{
    /// <summary>
    /// Index in the player's FlyingSquads of the most recently selected squad, or -1 when nothing
    /// is selected. It is public and static, so it can be read without a panel reference, and
    /// OnDestroy resets it.
    /// </summary>
    public static int CurSelectSquadIndex = -1;
    /// <summary>
    /// Static selection in the order squads were added; the last entry decides CurSelectSquadIndex.
    /// OnDestroy clears it so it does not outlive the panel.
    /// </summary>
    private static List<NFL_PlaneSquad> m_SelectList = new List<NFL_PlaneSquad>();

    /// <summary>
    /// Screen distance in pixels within which a click can pick a ship or an enemy squad as the
    /// target.
    /// </summary>
    private const float ClickRadius = 30f;

    public BattleAircraft m_BattleAircraft;
    public GameObject m_TagParent;
    public BattlePilotOfficerItem[] m_OfficerItems;
    public BattlePlaneTag[] m_PlaneTags;
    public Text[] m_PlaneCountTexts;
    public Text[] m_WeaponCountTexts;

    /// <summary>
    /// Set by GotoPlaneMap; while it is false, Update does nothing.
    /// </summary>
    private bool m_IsPlaneMap;
    /// <summary>
    /// Per-press state shared by both input handlers. It records whether the press turned into a
    /// drag, whether it began over UI, and where a mouse press started.
    /// </summary>
    private bool m_IsMapMoved;
    private bool m_IsPressOnUI;
    private Vector3 m_PressPos;

    public static bool IsInSelectList(NFL_PlaneSquad planeSquad)
    {
        return m_SelectList.Contains(planeSquad);
    }

    void OnDestroy()
    {
        m_SelectList.Clear();
        CurSelectSquadIndex = -1;
    }

    /// <summary>
    /// InitOfficerItems only acts on the first show, while the counts refresh on every show.
    /// Listeners of OnBattleAircraftPanelOpen are told on both show and hide.
    /// </summary>
    public override void SetVisible(bool isVisible)
    {
        this.gameObject.SetActive(isVisible);
        if (isVisible)
        {
            InitOfficerItems();
            UpdatePlaneWeaponData();
        }
        if (EventClass.OnBattleAircraftPanelOpen != null)
        {
            EventClass.OnBattleAircraftPanelOpen(isVisible);
        }
    }

    /// <summary>
    /// Guarded by m_isInit, so the items reflect the squads present at the first show. Items beyond
    /// the squad count are hidden; for example, with 4 items and 3 squads, item 3 is hidden.
    /// </summary>
    private void InitOfficerItems()
    {
        if (m_isInit)
        {
            return;
        }
        m_isInit = true;
        NFL_PlaneSquad[] squads = NFLSceneManager.player.FlyingSquads;
        for (int i = 0; i < m_OfficerItems.Length; i++)
        {
            m_OfficerItems[i].gameObject.SetActive(i < squads.Length);
            if (i < squads.Length)
            {
                m_OfficerItems[i].m_BattleAircraftPanel = this;
                m_OfficerItems[i].InitShow(i, squads[i].SquadInfo.dataID);
            }
        }
    }

    /// <summary>
    /// A count text is shown only for a slot whose carried data is non-null, and it reads
    /// RemainPlaneCount or RemainPlaneWeapon at that same index. Slots past the end of a null or
    /// short carried array are hidden.
    /// </summary>
    public void UpdatePlaneWeaponData()
    {
        Wars_ShipLocalValue player = NFLSceneManager.player;
        for (int i = 0; i < m_PlaneCountTexts.Length; i++)
        {
            bool isCarried = player.CarriedPlaneData != null && i < player.CarriedPlaneData.Length && player.CarriedPlaneData[i] != null;
            m_PlaneCountTexts[i].gameObject.SetActive(isCarried);
            if (isCarried)
            {
                m_PlaneCountTexts[i].text = player.RemainPlaneCount[i].ToString();
            }
        }
        for (int i = 0; i < m_WeaponCountTexts.Length; i++)
        {
            bool isCarried = player.CarriedPlaneWeaponData != null && i < player.CarriedPlaneWeaponData.Length && player.CarriedPlaneWeaponData[i] != null;
            m_WeaponCountTexts[i].gameObject.SetActive(isCarried);
            if (isCarried)
            {
                m_WeaponCountTexts[i].text = player.RemainPlaneWeapon[i].ToString();
            }
        }
    }

    /// <summary>
    /// Only refreshes the count texts.
    /// </summary>
    public void _receiveArmorWaitSuccess()
    {
        UpdatePlaneWeaponData();
    }

    /// <summary>
    /// Drops the squad from the selection once it has finished landing, been eliminated or run out
    /// of fuel. Other state changes leave the selection as it is.
    /// </summary>
    public void _receiveStateChange(int flyingSquadID, NFL_PlaneSquad.MoveType curType)
    {
        if (curType == NFL_PlaneSquad.MoveType.FinishLanding || curType == NFL_PlaneSquad.MoveType.Elimated || curType == NFL_PlaneSquad.MoveType.OutOfFuel)
        {
            m_SelectList.Remove(NFLSceneManager.player.FlyingSquads[flyingSquadID]);
            UpdateSelectShow();
        }
    }

    /// <summary>
    /// Toggles the selection. A selected squad can always be removed, but a squad that has landed,
    /// been eliminated or run out of fuel cannot be added.
    /// </summary>
    public void OnClickOfficerItem(int squadIndex)
    {
        NFL_PlaneSquad squad = NFLSceneManager.player.FlyingSquads[squadIndex];
        if (m_SelectList.Contains(squad))
        {
            m_SelectList.Remove(squad);
        }
        else if (squad.m_CurrentMoveType != NFL_PlaneSquad.MoveType.FinishLanding && squad.m_CurrentMoveType != NFL_PlaneSquad.MoveType.Elimated
            && squad.m_CurrentMoveType != NFL_PlaneSquad.MoveType.OutOfFuel)
        {
            m_SelectList.Add(squad);
        }
        UpdateSelectShow();
    }

    private void UpdateSelectShow()
    {
        NFL_PlaneSquad[] squads = NFLSceneManager.player.FlyingSquads;
        // The last-added squad becomes the current one; IndexOf gives -1 if it is not in
        // FlyingSquads.
        CurSelectSquadIndex = m_SelectList.Count > 0 ? System.Array.IndexOf(squads, m_SelectList[m_SelectList.Count - 1]) : -1;
        // Loop stops at the shorter of the item and squad arrays. Every item shows whether its
        // squad is selected, and only the current item shows as clicked.
        for (int i = 0; i < m_OfficerItems.Length && i < squads.Length; i++)
        {
            m_OfficerItems[i].SetIsSelect(m_SelectList.Contains(squads[i]));
            m_OfficerItems[i].SetIsClick(i == CurSelectSquadIndex);
        }
    }

    public void GotoPlaneMap(bool isMap)
    {
        m_IsPlaneMap = isMap;
        MinimapCameraManager.ins.SetVisible(isMap, BattleMapType.Plane);
        m_TagParent.SetActive(isMap);
        // Entering the map shows the tags and redraws the map marks. Leaving hides only the map
        // marks and keeps the normal ones.
        if (isMap)
        {
            ShowAttackMarks(true);
        }
        else
        {
            TorpedoLineMgr.ins.HideAllMapAttack();
        }
    }

    /// <summary>
    /// Clears both kinds of marks and redraws the normal-view attack marks for squads with an
    /// active attack.
    /// </summary>
    public void FromMapToAircraft()
    {
        ShowAttackMarks(false);
    }

    /// <summary>
    /// Both sets are cleared first, so only squads whose AttackMarkInfo.IsUsing is set are drawn,
    /// in the view chosen by isMap.
    /// </summary>
    private void ShowAttackMarks(bool isMap)
    {
        TorpedoLineMgr.ins.HideAllAttack();
        TorpedoLineMgr.ins.HideAllMapAttack();
        for (int i = 0; i < NFLSceneManager.player.FlyingSquads.Length; i++)
        {
            AttackMarkInfo info = TorpedoLineMgr.ins.GetDataAttack(i);
            if (!info.IsUsing)
            {
                continue;
            }
            if (isMap)
            {
                TorpedoLineMgr.ins.ShowMapAttack(i, info.IsShip, info.Trans);
            }
            else
            {
                TorpedoLineMgr.ins.ShowAttack(i, info.IsShip, info.Trans);
            }
        }
    }

    public void ResetToLookShip()
    {
        m_BattleAircraft.ResetToLookShip();
    }

    /// <summary>
    /// Input.GetTouch(0) needs at least one active touch, so callers must check Input.touchCount
    /// first. Any Moved phase pans the map and stops the release from counting as a click, and so
    /// does a press that began over UI.
    /// </summary>
    public void DealClickAndMoveMapPhone()
    {
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            m_IsMapMoved = false;
            m_IsPressOnUI = EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(touch.fingerId);
        }
        else if (touch.phase == TouchPhase.Moved)
        {
            m_IsMapMoved = true;
            MoveMap(touch.deltaPosition);
        }
        else if (touch.phase == TouchPhase.Ended && !m_IsMapMoved && !m_IsPressOnUI)
        {
            CommandSelectSquads(touch.position);
        }
    }

    /// <summary>
    /// A mouse press counts as a drag only after it moves more than 5 pixels from the press point.
    /// After that the map pans by the raw mouse-axis deltas each frame until release.
    /// </summary>
    public void DealClickAndMoveMapPC()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_IsMapMoved = false;
            m_IsPressOnUI = EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(-1);
            m_PressPos = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            if ((Input.mousePosition - m_PressPos).magnitude > 5f)
            {
                m_IsMapMoved = true;
            }
            if (m_IsMapMoved)
            {
                MoveMap(new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y")));
            }
        }
        else if (Input.GetMouseButtonUp(0) && !m_IsMapMoved && !m_IsPressOnUI)
        {
            CommandSelectSquads(Input.mousePosition);
        }
    }

    /// <summary>
    /// Translates in the camera's own axes, opposite to the drag and scaled by MoveScale. It then
    /// clamps x and z to the camera's bounds and keeps y.
    /// </summary>
    private void MoveMap(Vector2 delta)
    {
        MinimapCameraManager mapCamera = MinimapCameraManager.ins;
        Transform camTrans = mapCamera.minimapCamera.transform;
        camTrans.Translate(-delta.x * mapCamera.MoveScale, -delta.y * mapCamera.MoveScale, 0);
        camTrans.position = new Vector3(Mathf.Clamp(camTrans.position.x, mapCamera.MinX, mapCamera.MaxX), camTrans.position.y,
            Mathf.Clamp(camTrans.position.z, mapCamera.MinZ, mapCamera.MaxZ));
    }

    private void CommandSelectSquads(Vector3 screenPos)
    {
        // Without a selection or a scene manager, a click does nothing.
        if (m_SelectList.Count == 0 || Wars_SceneManage._ins == null)
        {
            return;
        }
        Wars_ShipLocalValue player = NFLSceneManager.player;
        Camera cam = MinimapCameraManager.ins.minimapCamera;
        Wars_ShipLocalValue targetShip = null;
        NFL_PlaneSquad targetPlane = null;
        // Ships and enemy squads compete for one nearest distance that starts at ClickRadius, so
        // only something within 30 pixels can be chosen. A closer candidate replaces the earlier
        // one and clears the other kind of target.
        float nearest = ClickRadius;
        foreach (Wars_ShipLocalValue ship in Wars_SceneManage._ins.playerObj.Values)
        {
            if (ship.sunk)
            {
                continue;
            }
            // Any unsunk ship can be picked, allied or enemy, because its distance is checked
            // before the team test below.
            float dis = ((Vector2)cam.WorldToScreenPoint(ship.transform.position) - (Vector2)screenPos).magnitude;
            if (dis < nearest)
            {
                nearest = dis;
                targetShip = ship;
                targetPlane = null;
            }
            // Squads belonging to ships on the player's team are never targets.
            if (ship.FlyingSquads == null || ship.playerTeam == player.playerTeam)
            {
                continue;
            }
            foreach (NFL_PlaneSquad squad in ship.FlyingSquads)
            {
                dis = ((Vector2)cam.WorldToScreenPoint(squad.transform.position) - (Vector2)screenPos).magnitude;
                // An enemy squad counts only while it is flying and visible to the player.
                if (squad.IsFlying && squad.IsVisiableByPlayer && dis < nearest)
                {
                    nearest = dis;
                    targetPlane = squad;
                    targetShip = null;
                }
            }
        }

        Ray ray = cam.ScreenPointToRay(screenPos);
        // Intersects the click ray with the y = 0 plane. For example, origin y 100 and direction y
        // -0.5 move 200 along the ray down to y 0.
        Vector3 seaPos = ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
        for (int i = 0; i < player.FlyingSquads.Length; i++)
        {
            NFL_PlaneSquad squad = player.FlyingSquads[i];
            if (!m_SelectList.Contains(squad))
            {
                continue;
            }
            // Priority order: an enemy squad gets a dogfight, an enemy ship gets an attack, a
            // friendly ship gets an escort, and otherwise the squad moves to the sea point. A mark
            // or line is shown only when the order call returns 0.
            if (targetPlane != null)
            {
                if (squad.DogfightWithTarget(targetPlane) == 0)
                    TorpedoLineMgr.ins.ShowMapAttack(i, false, targetPlane.transform);
            }
            else if (targetShip != null && targetShip.playerTeam != player.playerTeam)
            {
                // A squad with no weapon data, or with a weapon other than TP, bombs instead of
                // launching torpedoes.
                bool isTorpedo = squad.WeaponData != null && squad.WeaponData.WeaponType == PlaneWeaponType.TP;
                if ((isTorpedo ? squad.TorpedoTarget(targetShip.transform) : squad.BombingTarget(targetShip.transform)) == 0)
                    TorpedoLineMgr.ins.ShowMapAttack(i, true, targetShip.transform);
            }
            else if (targetShip != null)
            {
                if (squad.EscortTarget(targetShip.transform) == 0)
                    TorpedoLineMgr.ins.ShowMapAttack(i, true, targetShip.transform);
            }
            else if (squad.MoveToPosition(seaPos) == 0)
            {
                TorpedoLineMgr.ins.ShowTargetLine(i, seaPos);
            }
        }
    }

    /// <summary>
    /// Tags are reassigned every frame in playerObj order, so a tag may follow a different squad
    /// from one frame to the next. Squads past the tag count get no tag.
    /// </summary>
    void Update()
    {
        if (!m_IsPlaneMap || NFLSceneManager.player == null || Wars_SceneManage._ins == null)
        {
            return;
        }
        Wars_ShipLocalValue player = NFLSceneManager.player;
        int tagIndex = 0;
        foreach (Wars_ShipLocalValue ship in Wars_SceneManage._ins.playerObj.Values)
        {
            if (ship.FlyingSquads == null)
            {
                continue;
            }
            bool isEnemy = ship.playerTeam != player.playerTeam;
            // Team membership needs a positive squadID that matches the player's, so squadID 0
            // never counts as team. The player's own ship can also match.
            bool isTeam = !isEnemy && ship.squadID > 0 && ship.squadID == player.squadID;
            foreach (NFL_PlaneSquad squad in ship.FlyingSquads)
            {
                // Skips squads that are not flying and enemy squads the player cannot see; allied
                // squads are shown whether visible or not.
                if (tagIndex >= m_PlaneTags.Length || !squad.IsFlying || (isEnemy && !squad.IsVisiableByPlayer))
                {
                    continue;
                }
                m_PlaneTags[tagIndex].IsUsed = true;
                m_PlaneTags[tagIndex++].Show(squad, isEnemy, ship == player, isTeam);
            }
        }
        // Tags left over after assignment are marked unused and hidden.
        for (; tagIndex < m_PlaneTags.Length; tagIndex++)
        {
            m_PlaneTags[tagIndex].IsUsed = false;
            m_PlaneTags[tagIndex].gameObject.SetActive(false);
        }
    }
}
