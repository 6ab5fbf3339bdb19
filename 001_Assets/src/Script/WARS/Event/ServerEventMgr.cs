/*
 * Handles server replies for ship setup, officers, battles and the inventory. Each handler takes a
 * SessionData, reads its typed message and writes the result into shared client state in
 * Wars_Values.p_data, Wars_Values.CombatData and ReceiveDataHandler. Most handlers then raise the
 * matching EventClass event with the same SessionData, so listeners run only after the state is
 * updated. Officers live in p_data.OfficerDic, keyed by dataID, and ship slots (officers and
 * pilots) also point at them. Each officer keeps its own Dock and SetID, and seating and unseating
 * must update both sides together. _receiveStartBattle creates the per-battle record in
 * battleStartInfoDic, and _receiveWreck later reads it.
 */
using LitJson;
using MsgClass;
using NorneDor;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using static NorneDor.WarsOfficerInfo;
using JobType = NorneDor.WarsOfficerInfo.JobType;

public partial class ServerEventMgr : Singleton<ServerEventMgr>
{
    #region 战前加载

    /// <summary>
    /// Fills one dock's ship (picked by msg.dock) with guns, battle record, officers, pilots,
    /// planes and plane weapons. The officers must already be in OfficerDic, which
    /// _receiveOfficerInfo fills.
    /// </summary>
    void _receivePlayerShipDetail(SessionData sd)
    {
       // Runs before the message is read, so the waiting box moves on even when the reply can't be
       // parsed.
       MessageBox.GotoNext(MessageBoxType.RequestDetailWaiting);

        // The 'as' cast gives null for a missing or wrong-typed payload. That skips the whole
        // update, but the event at the end still fires.
        Ans_GetPlayerShipDetail msg = sd.getData(typeof(Ans_GetPlayerShipDetail)) as Ans_GetPlayerShipDetail;
        if (msg != null)
        {
            Wars_Values.p_data.p_ships[msg.dock].shipClass = msg.shipClass;
            // Guns are indexed by the server's setsID, not by the loop counter. Each entry
            // overwrites the gun id and both bullet counts of that mount.
            for (int i = 0; i < msg.shipGunInfos.Count; i++)
            {
                Wars_Values.p_data.p_ships[msg.dock].guns[msg.shipGunInfos[i].setsID].gunID = msg.shipGunInfos[i].gunNum;
                Wars_Values.p_data.p_ships[msg.dock].guns[msg.shipGunInfos[i].setsID].aBullets = msg.shipGunInfos[i].bulletA;
                Wars_Values.p_data.p_ships[msg.dock].guns[msg.shipGunInfos[i].setsID].bBullets = msg.shipGunInfos[i].bulletB;
            }

            Wars_Values.p_data.p_ships[msg.dock].ready = true;
            Wars_Values.p_data.p_ships[msg.dock].win = msg.statusInfo.win;
            Wars_Values.p_data.p_ships[msg.dock].loss = msg.statusInfo.loss;
            Wars_Values.p_data.p_ships[msg.dock].duce = msg.statusInfo.equal;
            Wars_Values.p_data.p_ships[msg.dock].shipSunk = msg.statusInfo.shipSunk;
            Wars_Values.p_data.p_ships[msg.dock].beSunked = msg.statusInfo.beSunked;
            Wars_Values.p_data.p_ships[msg.dock].serviceTime = msg.statusInfo.serviceTime;
            DateTime dtWinTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(msg.statusInfo.lastWinTime);
            // Only the date part is kept, as a "yyyy/MM/dd" string, so the time of day is dropped.
            Wars_Values.p_data.p_ships[msg.dock].lastWinTime = dtWinTime.Date.ToString("yyyy/MM/dd");

            // The number of pilot slots comes from the first planeData entry's MaxSquad. Slots are
            // added only while the pilots list is empty, so a repeated detail reply doesn't grow
            // it. For example, MaxSquad 4 and an empty list give [null, null, null, null].
            int Num = 0;
            Wars_ObjectData wars_obj = Wars_Values.ShipInfo(msg.shipClass);
            if (wars_obj != null && wars_obj.planeData != null && wars_obj.planeData.Length > 0)
            {
                Num = wars_obj.planeData[0].MaxSquad;
                if (Wars_Values.p_data.p_ships[msg.dock].pilots.Count == 0)
                {
                    for (int i = 0; i < Num; i++)
                    {
                        Wars_Values.p_data.p_ships[msg.dock].pilots.Add(null);
                    }
                }
            }

            // Officers not found in OfficerDic by dataID are skipped. Non-aviators fill
            // officers[setsID] and add to the ship's OfficerPropertyDic. Aviators fill
            // pilots[setsID].
            for (int i = 0; i < msg.officerInfo.Count; i++)
            {
                WarsOfficerInfo warsOfficer = null;

                if (!Wars_Values.p_data.OfficerDic.TryGetValue(msg.officerInfo[i].dataID, out warsOfficer))
                {
                    continue;
                }
                if (warsOfficer.Job != JobType.Aviator)
                {
                     // A setsID outside the current officers list is skipped instead of being
                     // added or throwing.
                     if (msg.officerInfo[i].setsID < 0 || msg.officerInfo[i].setsID >= Wars_Values.p_data.p_ships[msg.dock].officers.Count)
                    {
                        continue;
                    }
                    Wars_Values.p_data.p_ships[msg.dock].officers[msg.officerInfo[i].setsID] = warsOfficer;
                    // The flag is true when an officer is seated. Every unseating path in this
                    // class calls it with false on the same dock's dictionary.
                    CommonFunc.UpdateOfficerPropertyDic(warsOfficer, ref Wars_Values.p_data.p_ships[msg.dock].OfficerPropertyDic, true);
                }
                else
                {
                    // The bound is the pilots count set above. A ship with no planeData and an
                    // empty pilots list therefore drops every aviator.
                    if (msg.officerInfo[i].setsID < 0 || msg.officerInfo[i].setsID >= Wars_Values.p_data.p_ships[msg.dock].pilots.Count)
                    {
                        continue;
                    }
                    Wars_Values.p_data.p_ships[msg.dock].pilots[msg.officerInfo[i].setsID] = warsOfficer;
                }
            }

            // A missing config is only logged. The plane section below is then skipped, and the
            // earlier steps have already run.
            Wars_ObjectData shipInfo = Wars_Values.ShipInfo(msg.shipClass);
            if (shipInfo == null)
            {
                Debug.LogError("错误:Wars_ObjectData里找不到索引为" + msg.shipClass + "的配置信息");
            }
            if (shipInfo != null && shipInfo.planeData != null && shipInfo.planeData.Length > 0)
            {
                // The old list is cleared and then replaced by a deep clone of the server's plane
                // list. Later edits to the ship's list therefore don't touch the message that
                // listeners receive.
                Wars_Values.p_data.p_ships[msg.dock].planeInfoList.Clear();
                Wars_Values.p_data.p_ships[msg.dock].planeInfoList = Singleton<CommonFunc>.Instance.DeepClone(msg.playerShipPlaneInfo.planeInfo);

                // Pads the list with null entries up to MaxPlaneSets. For example, 2 plane sets
                // from the server and a limit of 5 add three nulls. A list longer than the limit
                // is not trimmed.
                int planeInfoLimit = Wars_Values.ShipInfo(msg.shipClass).planeData[0].MaxPlaneSets;
                int planeInfoLengthLimit = Wars_Values.p_data.p_ships[msg.dock].planeInfoList.Count;

                for (int i = planeInfoLengthLimit; i < planeInfoLimit; i++)
                {
                    Wars_Values.p_data.p_ships[msg.dock].planeInfoList.Add(null);
                }

                // Rebuilt from scratch on every reply. On a duplicate weapon ID the first count is
                // kept and the later one is logged and ignored.
                Wars_Values.p_data.p_ships[msg.dock].planeWeaponsDic.Clear();
                for (int j = 0; j < msg.playerShipPlaneInfo.planeWeaponInfo.Count; j++)
                {
                    if (Wars_Values.p_data.p_ships[msg.dock].planeWeaponsDic.ContainsKey(msg.playerShipPlaneInfo.planeWeaponInfo[j].planeWeaponID))
                    {
                        Debug.LogError("错误:服务器下发的planeWeaponInfo中有武器ID重复");
                        continue;
                    }
                    Wars_Values.p_data.p_ships[msg.dock].planeWeaponsDic.Add(msg.playerShipPlaneInfo.planeWeaponInfo[j].planeWeaponID, msg.playerShipPlaneInfo.planeWeaponInfo[j].planeWeaponCount);

                }

            }
        }
        // Fires even when msg was null.
        EventClass.TriggerEvent(SToCEventCode._API_Ans_GetPlayerShipDetail, sd);

    }

    /// <summary>
    /// Loads the officer slot count, collection lists and every owned officer into OfficerDic.
    /// </summary>
    void _receiveOfficerInfo(SessionData sd)
    {
        DebugHandler.Log("2302 ServerEventMgr._receiveOfficerInfo");
        if (IsSessionDataNull<Ans_GetPlayerOfficerInfo>(sd)) return;
        Ans_GetPlayerOfficerInfo msg = sd.getData<Ans_GetPlayerOfficerInfo>();

        Wars_Values.p_data.p_officerSlotsOwned = msg.officerSlotNum;

        if (msg.collectionInfo != null)
        {
            if (msg.collectionInfo.collection != null)
            {
                // AddRange appends to whatever the collection lists already hold, with no clearing
                // first.
                Wars_Values.p_data.CollectionedOfficer.AddRange(msg.collectionInfo.collection);
            }
            if (msg.collectionInfo.newCollection != null)
            {
                Wars_Values.p_data.NewCollectionedOfficer.AddRange(msg.collectionInfo.newCollection);
            }
        }

        for (int i = 0; i < msg.officerInfo.Count; i++)
        {
            WarsOfficerInfo item = new WarsOfficerInfo();
            // The last argument is true when status is 0 or less, and false when status is
            // positive.
            item.SetItem(msg.officerInfo[i].officerID, msg.officerInfo[i].dataID, msg.officerInfo[i].level, msg.officerInfo[i].exp, msg.officerInfo[i].skilful, msg.officerInfo[i].dock, msg.officerInfo[i].setsID, msg.officerInfo[i].createTime, msg.officerInfo[i].lastShipClass, msg.officerInfo[i].status > 0 ? false : true);
            // Dictionary.Add throws if the dataID is already a key, so OfficerDic must not already
            // contain any of these officers.
            Wars_Values.p_data.OfficerDic.Add(msg.officerInfo[i].dataID, item);
        }

        EventClass.TriggerEvent(SToCEventCode._API_Ans_OfficerInfo, sd);
    }
    #endregion
    #region 船坞

    /// <summary>
    /// Writes a newly bought ship into the dock given by the message and makes that dock the
    /// selected one.
    /// </summary>
    void _receiveBuyNewShip(SessionData sd)
    {
        DebugHandler.Log("2303 ServerEventMgr._receiveBuyNewShip");
        if (IsSessionDataNull<PlayerShipInfo>(sd)) return;

        // The loop stops at the first dock with shipClass >= 0, so the count ends at 0 or 1.
        int CountHasShip = 0;
        for (int i = 0; i < Wars_Values.p_data.p_ships.Length; i++)
        {
            if (Wars_Values.p_data.p_ships[i].shipClass >= 0)
            {
                CountHasShip++;
                break;
            }
        }

        PlayerShipInfo msg = sd.getData<PlayerShipInfo>();
        // Creates the dock entry when it is empty, so the field writes below have an object to
        // write to.
        if (Wars_Values.p_data.p_ships[msg.dock] == null) Wars_Values.p_data.p_ships[msg.dock] = new PlayerData.PLAYERSHIP();
        Wars_Values.p_data.p_ships[msg.dock].shipName = msg.shipName;
        Wars_Values.p_data.p_ships[msg.dock].shipClass = msg.shipClass;
        Wars_Values.p_data.p_ships[msg.dock].armor.beltArmorF = msg.beltArmorF;
        Wars_Values.p_data.p_ships[msg.dock].armor.beltArmorM = msg.beltArmorM;
        Wars_Values.p_data.p_ships[msg.dock].armor.beltArmorR = msg.beltArmorR;
        Wars_Values.p_data.p_ships[msg.dock].armor.deckArmorF = msg.deckArmorF;
        Wars_Values.p_data.p_ships[msg.dock].armor.deckArmorM = msg.deckArmorM;
        Wars_Values.p_data.p_ships[msg.dock].armor.deckArmorR = msg.deckArmorR;
        Wars_Values.p_data.p_ships[msg.dock].camouflage = msg.camouflage;
        Wars_Values.p_data.p_ships[msg.dock].repairTime = msg.repairTime;
        Wars_Values.p_data.p_ships[msg.dock].flagID = msg.flagID;
        Wars_Values.p_data.p_ships[msg.dock].displacement = msg.displacement;
        // The ship is flagged as repairing when status is positive.
        Wars_Values.p_data.p_ships[msg.dock].repair = msg.status > 0 ? true : false;
        DateTime dtBuild = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(msg.buildDate);
        Wars_Values.p_data.p_ships[msg.dock].buildDate = dtBuild.Date.ToString("yyyy/MM/dd");
        // Caches the config for this class on the ship.
        Wars_Values.p_data.p_ships[msg.dock].shipInfo = Wars_Values.ShipInfo(msg.shipClass);
        // Later handlers that use GetDockSelected, such as selling and sweeping, now act on this
        // dock.
        Wars_Values.p_data.SetDockSelected(msg.dock);
        EventClass.TriggerEvent(SToCEventCode._API_Ans_BuyNewShip, sd);
    }
    void _receiveModifyArmor(SessionData sd)
    {
        DebugHandler.Log("2304 ServerEventMgr._receiveModifyArmor");
        // Only checks the reply and forwards it. Any armor state change is left to the event's
        // listeners.
        if (IsSessionDataNull<Ans_NormalReturn>(sd)) return;
        EventClass.TriggerEvent(SToCEventCode._API_Ans_ModifyArmor, sd);
    }
    void _receiveSellShipSuccess(SessionData sd)
    {
        DebugHandler.Log("2308 ServerEventMgr._receiveSellShipSuccess");
        // Clears the currently selected dock, not one named in the reply, so the selection must
        // still be the dock the sale was requested for.
        Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].Clear();
        EventClass.TriggerEvent(SToCEventCode._API_Ans_SellShip, sd);
    }
    /// <summary>
    /// Applies an officer change: disembark (unseat), dismiss (remove from OfficerDic) or new (add
    /// to OfficerDic).
    /// </summary>
    void _receiveModifyOfficer(SessionData sd)
    {
        MessageBox.GotoNext(MessageBoxType.ModifyOfficerWaiting);

        DebugHandler.Log("2309 ServerEventMgr._receiveModifyOfficer");
        if (IsSessionDataNull<Ans_ModifyOfficer>(sd)) return;
        Ans_ModifyOfficer msg = sd.getData<Ans_ModifyOfficer>();

        // modifyType arrives as a number and is cast to the panel's enum. Unknown values fall to
        // the default branch, which only logs.
        switch ((OfficerInventoryPanel.OfficerModifyType)msg.modifyType)
        {
            case OfficerInventoryPanel.OfficerModifyType.Disembark:
                WarsOfficerInfo OwnerInfo;
                for (int i = 0; i < msg.dataIDs.Count; i++)
                {
                    if (Wars_Values.p_data.OfficerDic.TryGetValue(msg.dataIDs[i], out OwnerInfo))
                    {
                        if (OwnerInfo.Job != JobType.Aviator)
                        {
                            // Uses the officer's own Dock and SetID to find the slot. These must
                            // be valid indices when the disembark reply arrives.
                            Wars_Values.p_data.p_ships[OwnerInfo.Dock].officers[OwnerInfo.SetID] = null;
                            CommonFunc.UpdateOfficerPropertyDic(OwnerInfo, ref Wars_Values.p_data.p_ships[OwnerInfo.Dock].OfficerPropertyDic, false);
                        }
                        else
                        {
                            Wars_Values.p_data.p_ships[OwnerInfo.Dock].pilots[OwnerInfo.SetID] = null;
                        }
                        // -1 marks an officer as not seated. _receiveTransRank checks Dock >= 0
                        // against this.
                        OwnerInfo.Dock = -1;
                        OwnerInfo.SetID = -1;
                    }
                    else
                        DebugHandler.LogError("Can't find the officer data!!");
                }
                break;
            case OfficerInventoryPanel.OfficerModifyType.Dismiss:
                for (int i = 0; i < msg.dataIDs.Count; i++)
                {
                    // Dismiss only removes the officer from OfficerDic. Ship slots and
                    // OfficerPropertyDic are left untouched.
                    if (Wars_Values.p_data.OfficerDic.ContainsKey(msg.dataIDs[i]))
                        Wars_Values.p_data.OfficerDic.Remove(msg.dataIDs[i]);
                    else
                        DebugHandler.LogWarning("Can't find the officer data!!");
                }
                break;
            case OfficerInventoryPanel.OfficerModifyType.New:
                for (int i = 0; i < msg.officerInfo.Count; i++)
                {
                    OwnerInfo = new WarsOfficerInfo();
                    OwnerInfo.SetItem(msg.officerInfo[i].officerID, msg.officerInfo[i].dataID, msg.officerInfo[i].level, msg.officerInfo[i].exp, msg.officerInfo[i].skilful, msg.officerInfo[i].dock, msg.officerInfo[i].setsID, msg.officerInfo[i].createTime, msg.officerInfo[i].lastShipClass, msg.officerInfo[i].status > 0 ? false : true);
                    // Add throws on a dataID that is already a key, just like the initial load.
                    Wars_Values.p_data.OfficerDic.Add(msg.officerInfo[i].dataID, OwnerInfo);
                }

                break;
            default:
                DebugHandler.LogError("Can't find the modify type of officer!!");
                break;
        }
        EventClass.TriggerEvent(SToCEventCode._API_Ans_ModifyOfficer, sd);
    }
    /// <summary>
    /// Updates one officer after a rank transfer and drops the officers spent on it.
    /// </summary>
    void _receiveTransRank(SessionData sd)
    {
        DebugHandler.Log("2310 ServerEventMgr._receiveTransRank");
        if (IsSessionDataNull<Ans_TransRank>(sd)) return;
        Ans_TransRank msg = sd.getData<Ans_TransRank>();
        WarsOfficerInfo OwnerInfo;
        if (Wars_Values.p_data.OfficerDic.TryGetValue(msg.officerInfo.dataID, out OwnerInfo))
        {
            // Runs before SetItem so the ship's OfficerPropertyDic is updated with the officer's
            // old data. After SetItem the dock comes from the message, so the second call re-adds
            // to whichever dock the officer now holds.
            if (OwnerInfo.Dock >= 0)
                CommonFunc.UpdateOfficerPropertyDic(OwnerInfo, ref Wars_Values.p_data.p_ships[OwnerInfo.Dock].OfficerPropertyDic, false);
            // The entry keeps its old OfficerDic key, while SetItem receives msg.transDataID as
            // the data ID.
            OwnerInfo.SetItem(msg.officerInfo.officerID, msg.transDataID, msg.officerInfo.level, msg.officerInfo.exp, msg.officerInfo.skilful, msg.officerInfo.dock, msg.officerInfo.setsID, msg.officerInfo.createTime, msg.officerInfo.lastShipClass, msg.officerInfo.status > 0 ? false : true);
            if (OwnerInfo.Dock >= 0)
                CommonFunc.UpdateOfficerPropertyDic(OwnerInfo, ref Wars_Values.p_data.p_ships[OwnerInfo.Dock].OfficerPropertyDic, true);

        }
        else
            DebugHandler.LogError("Can't find the officer data to Trans!!");

        // Spent officers are removed by dataID. IDs not in the dictionary are ignored without a
        // log.
        for (int i = 0; i < msg.costDataIDs.Count; i++)
        {
            if (Wars_Values.p_data.OfficerDic.ContainsKey(msg.costDataIDs[i]))
                Wars_Values.p_data.OfficerDic.Remove(msg.costDataIDs[i]);
        }
        EventClass.TriggerEvent(SToCEventCode._API_Ans_TransRank, sd);
    }

    /// <summary>
    /// Refreshes only the battle record of the dock named by dockID. It uses the same fields and
    /// date format as the ship detail reply.
    /// </summary>
    void _receiveRefreshShipStatusInfo(SessionData sd)
    {
        DebugHandler.Log("2311 ServerEventMgr._receiveRefreshShipStatusInfo");
        if (IsSessionDataNull<Ans_RefreshShipStatusInfo>(sd)) return;

        Ans_RefreshShipStatusInfo msg = sd.getData<Ans_RefreshShipStatusInfo>();

        Wars_Values.p_data.p_ships[msg.dockID].win = msg.statusInfo.win;
        Wars_Values.p_data.p_ships[msg.dockID].loss = msg.statusInfo.loss;
        Wars_Values.p_data.p_ships[msg.dockID].duce = msg.statusInfo.equal;
        Wars_Values.p_data.p_ships[msg.dockID].shipSunk = msg.statusInfo.shipSunk;
        Wars_Values.p_data.p_ships[msg.dockID].beSunked = msg.statusInfo.beSunked;
        Wars_Values.p_data.p_ships[msg.dockID].serviceTime = msg.statusInfo.serviceTime;
        DateTime dtWinTime = GamePlayUtility.UnixTimeStampToLocalDateTimeWithOffset(msg.statusInfo.lastWinTime);
        Wars_Values.p_data.p_ships[msg.dockID].lastWinTime = dtWinTime.Date.ToString("yyyy/MM/dd");

        EventClass.TriggerEvent(SToCEventCode._API_Ans_RefreshShipStatusInfo, sd);
    }

    /// <summary>
    /// Seats the officer msg.dataID. Every other officer in msg.officerInfo is first unseated and
    /// marked with Dock and SetID of -1.
    /// </summary>
    void _receiveUpOfficer(SessionData sd)
    {
        MessageBox.GotoNext(MessageBoxType.UpOfficer);

        DebugHandler.Log("2313 ServerEventMgr._receiveUpOfficer");
        if (IsSessionDataNull<Ans_UpOfficer>(sd))
            return;
        Ans_UpOfficer msg = sd.getData<Ans_UpOfficer>();
        WarsOfficerInfo OwnerInfo = null;

        // Clearing comes first so that, when a displaced officer held the slot the target moves
        // into, the target is written last and isn't nulled.
        for (int i = 0; i < msg.officerInfo.Count; i++)
        {
            if (msg.officerInfo[i].dataID != msg.dataID)
            {
                if (Wars_Values.p_data.OfficerDic.TryGetValue(msg.officerInfo[i].dataID, out OwnerInfo))
                {
                    if (OwnerInfo.Job != JobType.Aviator)
                    {
                        Wars_Values.p_data.p_ships[OwnerInfo.Dock].officers[OwnerInfo.SetID] = null;
                        CommonFunc.UpdateOfficerPropertyDic(OwnerInfo, ref Wars_Values.p_data.p_ships[OwnerInfo.Dock].OfficerPropertyDic, false);
                    }
                    else
                    {
                        Wars_Values.p_data.p_ships[OwnerInfo.Dock].pilots[OwnerInfo.SetID] = null;
                    }
                    OwnerInfo.Dock = -1;
                    OwnerInfo.SetID = -1;
                }
            }
        }

        // Find returns null when the reply has no entry for msg.dataID. Then nobody is seated,
        // though the others were already cleared.
        MsgClass.PlayerOfficerInfo poi = msg.officerInfo.Find(x => x.dataID == msg.dataID);
        if (poi != null)
        {
            if (Wars_Values.p_data.OfficerDic.TryGetValue(poi.dataID, out OwnerInfo))
            {
                // Dock and SetID are set before the slot write below, which indexes with them.
                OwnerInfo.Dock = poi.dock;
                OwnerInfo.SetID = poi.setsID;
                OwnerInfo.Skillful = poi.skilful;
                OwnerInfo.LastShipClass = poi.lastShipClass;

                if (OwnerInfo.Job != JobType.Aviator)
                {
                    Wars_Values.p_data.p_ships[OwnerInfo.Dock].officers[OwnerInfo.SetID] = OwnerInfo;
                    CommonFunc.UpdateOfficerPropertyDic(OwnerInfo, ref Wars_Values.p_data.p_ships[OwnerInfo.Dock].OfficerPropertyDic, true);
                }
                else
                {
                    Wars_Values.p_data.p_ships[OwnerInfo.Dock].pilots[OwnerInfo.SetID] = OwnerInfo;
                }
            }
        }

        EventClass.TriggerEvent(SToCEventCode._API_Res_UpOfficer, sd);
    }

    void _receiveModifyPlane(SessionData sd)
    {
        DebugHandler.Log("2314 ServerEventMgr._receiveModifyPlane");
        if (IsSessionDataNull<Ans_NormalReturn>(sd)) return;
        // Unlike most handlers here, the waiting box moves on only after the null check passes.
        MessageBox.GotoNext(MessageBoxType.ModifyPlane);
        EventClass.TriggerEvent(SToCEventCode._API_Res_ModifyPlane, sd);
    }
    #endregion

    //战斗
    #region
    void _receiveEnterBattle(SessionData sd)
    {
        DebugHandler.Log("2400 ServerEventMgr._receiveEnterBattle");
        if (IsSessionDataNull<Ans_EnterBattle>(sd)) return;
        Ans_EnterBattle msg = sd.getData<Ans_EnterBattle>();

        MessageBox.GotoNext(MessageBoxType.EnterBattle);
        // The panels switch only when the countdown isn't already showing. A repeated enter reply
        // just refreshes the countdown below.
        if (!UIManager.ins.GetCompByName<CountDownTimePanel>(typeof(CountDownTimePanel).Name).gameObject.activeSelf)
        {
            UIManager.ins.SetUIVisible<CountDownTimePanel>(typeof(CountDownTimePanel).Name, true);
            UIManager.ins.SetUIVisible<BattleStartPanel>(typeof(BattleStartPanel).Name, false);

            UIManager.ins.SetUIVisible<MainMenuPanel>(typeof(MainMenuPanel).Name, true);
            UIManager.ins.GetCompByName<MainMenuPanel>(typeof(MainMenuPanel).Name).EnableWaitingBattleMode(true);
        }
        // A wait time of zero or less becomes 3. For example, 0 gives 3 and 10 stays 10.
        int waitTime = msg.waitTime <= 0 ? 3 : msg.waitTime;
        UIManager.ins.GetCompByName<CountDownTimePanel>(typeof(CountDownTimePanel).Name).Show(waitTime, msg.waitPlayerNum);
        DebugHandler.Log("MainMenuPanel._receiveEnterBattleInfo:" + msg.waitTime);
        EventClass.TriggerEvent(SToCEventCode._API_Res_Enter_Battle, sd);
    }
    void _receiveStartBattle(SessionData sd)
    {

        DebugHandler.Log("2401 ServerEventMgr._receiveStartBattle");
        if (IsSessionDataNull<Ans_StartBattle>(sd)) return;
        Ans_StartBattle msg = sd.getData<Ans_StartBattle>();

        // Mission and MissionID both get the server's mission ID, but Mission is converted to an
        // array index further down. Match and BattleSceneID both get the scene ID.
        Wars_Values.CombatData.Mission = msg.missionID;
        Wars_Values.CombatData.MissionID = msg.missionID;
        Wars_Values.CombatData.Match = msg.battleSceneID;
        Wars_Values.CombatData.BattleSceneID = msg.battleSceneID;
        Wars_Values.CombatData.Nation = msg.nationID;
        Wars_Values.CombatData.Condition = msg.conditionID;
        Wars_Values.CombatData.battleID = msg.battleID;
        Wars_Values.CombatData.battleType = msg.battleType;
        Wars_Values.CombatData.teamID = msg.teamID;
        Wars_Values.CombatData.IsNeedDisploy = msg.deployStatus;
        Wars_Values.CombatData.seatID = msg.seatID;


        // Any older record under the same battleID is replaced by a fresh one with an empty player
        // list. currentBattleID now points at it.
        if (ReceiveDataHandler.battleStartInfoDic.ContainsKey(msg.battleID))
            ReceiveDataHandler.battleStartInfoDic.Remove(msg.battleID);                              // 清理上次战局信息
        ReceiveDataHandler.currentBattleID = msg.battleID;

        ReceiveDataHandler.BattleStartInfo tempInfo = new ReceiveDataHandler.BattleStartInfo();
        tempInfo.missionID = msg.missionID;
        List<Ans_PlayerBattleInfo> psInfoList = new List<Ans_PlayerBattleInfo>();
        tempInfo.psInfoList = psInfoList;
         // This handler doesn't fill psInfoList. _receiveWreck expects the local player to be in
         // it by the time a wreck arrives.
         ReceiveDataHandler.battleStartInfoDic.Add(msg.battleID, tempInfo);

        // A Nation of -1 keeps Mission as the raw ID. Otherwise Mission becomes the index of the
        // matching mission in that nation's list. For example, IDs [101, 102, 103] and missionID
        // 102 give Mission = 1. With no match it stays the ID, and with several matches the last
        // one wins.
        if (Wars_Values.CombatData.Nation != -1)
        {
            for (int i = 0; i < Wars_Values.missionData.nationMission[Wars_Values.CombatData.Nation].missions.Length; i++)
            {
                if (Wars_Values.CombatData.Mission == Wars_Values.missionData.nationMission[Wars_Values.CombatData.Nation].missions[i].ID)
                {
                    Wars_Values.CombatData.Mission = i;
                }
            }
        }


        MessageBox.GotoNext(MessageBoxType.EnterBattle);
        ChangeScenePanel.GoTo("BattleMap01");                                         // 切换至战斗材质场景
        // Requests the server time right after starting the scene change.
        MonoSingleton<TimeSystem>.Instance.RequestServerTime();                                     // 请求时间戳
        EventClass.TriggerEvent(SToCEventCode._API_Res_Start_Battle, sd);
    }
    void _receiveLeaveBattle(SessionData sd)
    {
        DebugHandler.Log("2402 ServerEventMgr._receiveLeaveBattle");
        if (IsSessionDataNull<Ans_LeaveBattle>(sd)) return;
        MessageBox.GotoNext(MessageBoxType.LeaveBattle);

        // Both checks guard against the UI or the countdown panel not existing, for example
        // outside the lobby.
        if (UIManager.ins != null && UIManager.ins.GetCompByName<CountDownTimePanel>(typeof( CountDownTimePanel).Name) != null)
        {
            UIManager.ins.GetCompByName<CountDownTimePanel>(typeof(CountDownTimePanel).Name).CanelInvokeUpdateShow();
            UIManager.ins.SetUIVisible<CountDownTimePanel>(typeof(CountDownTimePanel).Name, false);
            UIManager.ins.GetCompByName<MainMenuPanel>(typeof(MainMenuPanel).Name).EnableWaitingBattleMode(false);
        }

        int leaveBattleReason = sd.getData<Ans_LeaveBattle>().reason;
        // Reason 1 shows message 510. Other reasons leave silently.
        if (leaveBattleReason == 1)
        {
            MonoSingleton<ErrorMessage>.Instance.SetErrorMsg(510);                                //弹出离开战斗提示
        }

        EventClass.TriggerEvent(SToCEventCode._API_Ans_LeaveBattle, sd);
    }
    //阵亡
    void _receiveWreck(SessionData sd)
    {
        // There is no null check here, so a missing payload throws at the next line.
        DebugHandler.Log("2409 ServerEventMgr._receiveWreck");
        int s = sd.getData<Ans_Wreck>().wreckSeatID;
        // Looks up the local player by p_data.id in the current battle's record and compares its
        // seat with the wrecked seat. The lookup throws if the record or the player entry is
        // missing.
        bool isShowBattleUI = ReceiveDataHandler.battleStartInfoDic[Wars_Values.CombatData.battleID].psInfoList.Find(x=>x.playerID==Wars_Values.p_data.id).seatID == s;
        if (isShowBattleUI)
        {
            if (UIManager.ins.GetCompByName<BattleSettingPanel>(typeof(BattleSettingPanel).Name) != null)
            {
                UIManager.ins.GetCompByName<BattleSettingPanel>(typeof(BattleSettingPanel).Name)._receiveWreck();
            }
            // Only PVP and ARENA battles show the cut-ship panel after the player's own ship is
            // wrecked.
            if (Wars_Values.CombatData.battleType == (int)Constant.BattleType.PVP || Wars_Values.CombatData.battleType == (int)Constant.BattleType.ARENA)
            {
               BattleCamera._ins.ShowCutShipPanel();
            }
            // Deploy status changes only when the wrecked ship is the local player's.
            Wars_Values.CombatData.IsNeedDisploy = sd.getData<Ans_Wreck>().deployStatus;
        }
        // Every entry whose seat equals winSeatID gets shipSunk increased by one. This is keyed by
        // currentBattleID, which _receiveStartBattle sets to the same ID as CombatData.battleID.
        int winID = sd.getData<Ans_Wreck>().winSeatID;
        for (int i = 0; i < ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList.Count; i++)
        {
            if (ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList[i].seatID == winID)
                ReceiveDataHandler.battleStartInfoDic[ReceiveDataHandler.currentBattleID].psInfoList[i].battleData.shipSunk++;
        }

        EventClass.TriggerEvent(SToCEventCode._API_Ans_Wreck, sd);

    }
    //战斗剩余时间
    void _receiveRefreshRemainTime(SessionData sd)
    {
        // There is no null check and no event. The remaining time goes straight to the
        // BattleRemainTime panel.
        DebugHandler.Log("2417 ServerEventMgr._receiveRefreshRemainTime");
        Ans_RefreshRemainTime msg = sd.getData<Ans_RefreshRemainTime>();
        int remainTime = msg.endTime;
        UIManager.ins.GetCompByName<BattleRemainTime>(typeof(BattleRemainTime).Name).Show(remainTime);

    }
    //刷新两阵营分数
    void _receiveRefreshTeamScore(SessionData sd)
    {
        DebugHandler.Log("2418 ServerEventMgr._receiveRefreshTeamScore");
        if (IsSessionDataNull<Ans_RefreshTeamScore>(sd)) return;
        EventClass.TriggerEvent(SToCEventCode._API_Ans_RefreshTeamScore, sd);
    }

    void _receiveCPInfoUpdate(SessionData sd)
    {
        DebugHandler.Log("2422 ServerEventMgr._receiveCPInfoUpdate");
        if (IsSessionDataNull<Ans_CPInfoUpdate>(sd)) return;
        // The deep clone means the copies stored below don't share objects with the SessionData
        // passed to listeners.
        Ans_CPInfoUpdate msg = Singleton<CommonFunc>.Instance.DeepClone(sd.getData<Ans_CPInfoUpdate>());

        Wars_Values.p_data.curPointID = msg.pointID;
        // For a known point, the previous update moves to lastOccupyPvpInfoDic and the new one
        // becomes current. For a new point, both dictionaries get the same object. For example,
        // the first update A for point 3 puts A in both, and a second update B leaves last = A and
        // current = B.
        if (Wars_Values.p_data.occupyPvpInfoDic.ContainsKey(msg.pointID))
        {
            Wars_Values.p_data.lastOccupyPvpInfoDic[msg.pointID] = Wars_Values.p_data.occupyPvpInfoDic[msg.pointID];
            Wars_Values.p_data.occupyPvpInfoDic[msg.pointID] = msg;

        }
        else
        {
            Wars_Values.p_data.occupyPvpInfoDic.Add(msg.pointID, msg);
            Wars_Values.p_data.lastOccupyPvpInfoDic.Add(msg.pointID, msg);
        }
        EventClass.TriggerEvent(SToCEventCode._API_Ans_CPInfoUpdate, sd);
    }

    void _receiveHalfSettle(SessionData sd)
    {
        DebugHandler.Log("2423 ServerEventMgr._receiveHalfSettle");
        if (IsSessionDataNull<Ans_HalfSettle>(sd)) return;

        EventClass.TriggerEvent(SToCEventCode._API_Ans_HalfSettle, sd);
    }

    void _receiveSweepMission(SessionData sd)
    {
        DebugHandler.Log("2424 ServerEventMgr._receiveSweepMission");
        if(IsSessionDataNull<Ans_SweepMission>(sd)) return;
        MessageBox.GotoNext(MessageBoxType.SweepMission);

        // Deep cloned so the settle handling works on its own copy and not on the data listeners
        // receive.
        Ans_SweepMission msg = Singleton<CommonFunc>.Instance.DeepClone(sd.getData<Ans_SweepMission>());
        List<PerSweepMissionInfo> sweepInfos = msg.sweepInfos;
        // Every sweep result is settled against the ship class in the currently selected dock.
        int shipClass = Wars_Values.p_data.p_ships[Wars_Values.p_data.GetDockSelected()].shipClass;


        for (int i = 0; i < sweepInfos.Count ; i++)
        {
            Singleton<CommonFunc>.Instance.DealBattleResultSettleInfo(sweepInfos[i].settleInfo,
                1,
                shipClass,
                -1,
                -1);
        }

        EventClass.TriggerEvent(SToCEventCode._API_Ans_SweepMission, sd);
    }

    #endregion

    #region 背包处理

    /// <summary>
    /// Grows the item pages to match the slot count, then writes each item into its page and slot.
    /// Each page holds 12 slots.
    /// </summary>
    void _receivePlayerInventory(SessionData sd)
    {
        DebugHandler.Log("2500 ServerEventMgr._receivePlayerInventory");
        if (IsSessionDataNull<Ans_PlayerInventory>(sd))
            return;
        Ans_PlayerInventory msg = sd.getData<Ans_PlayerInventory>();

        List<PlayerGoodsSlotInfo> slotInfo = msg.playerGoodsSlotInfo;
        for (int i = 0; i < slotInfo.Count; i++)
        {
            switch ((GoodsType)slotInfo[i].goodsType)
            {
                case GoodsType.ITEM:
                        // Adds pages until ItemList has slotNum / 12 pages, and never removes any.
                        // For example, slotNum 30 and 1 existing page give 30 / 12 = 2, so one
                        // page is added. The remaining 6 slots get no page.
                        for (int j = slotInfo[i].slotNum / 12 - Wars_Values.p_data.ItemList.Count; j > 0; j--)
                        {
                            ItemInfo[] ItemPageInfo = new ItemInfo[12];
                            for (int z = 0; z < 12; z++)
                                ItemPageInfo[z] = new ItemInfo();

                            Wars_Values.p_data.ItemList.Add(ItemPageInfo);
                        }
                    break;
                case GoodsType.OFFICER:
                    break;

            }
        }

        List<PlayerGoodsInfo> goodsInfo = msg.playerGoodsInfo;
        for (int i = 0; i < goodsInfo.Count; i++)
        {
            switch ((GoodsType)goodsInfo[i].goodsType)
            {
                case GoodsType.ITEM:
                    int slotID = goodsInfo[i].slotID;
                    // Items whose slotID is beyond the existing pages are dropped. For example,
                    // with 2 pages slotID 14 goes to page 1, index 2, while slotID 25 is skipped.
                    if (slotID < Wars_Values.p_data.ItemList.Count * 12)
                    {
                        int pageIndex = slotID / 12;
                        int itemIndex = slotID % 12;
                        Wars_Values.p_data.ItemList[pageIndex][itemIndex].SetItem(
                            goodsInfo[i].goodsID,
                            goodsInfo[i].goodsNum,
                            goodsInfo[i].expireTime
                            );
                    }
                    break;
                case GoodsType.OFFICER:
                    break;

                default:
                    break;
            }
        }
        EventClass.TriggerEvent(SToCEventCode._API_Ans_PlayerInventory, sd);
    }

    void _receiveBuyProduct(SessionData sd)
    {
        DebugHandler.Log("2501 ServerEventMgr._receiveBuyProduct");
        if (IsSessionDataNull<Ans_BuyProduct>(sd)) return;

        EventClass.TriggerEvent(SToCEventCode._API_Ans_BuyProduct, sd);
    }

    void _receiveNotifyShowGetGoods(SessionData sd)
    {
        DebugHandler.Log("2507 ServerEventMgr._receiveNotifyShowGetGoods");
        // No client state is written here. The goods reach listeners only through the event at the
        // end.
        if (IsSessionDataNull<Ans_NotifyShowGetGoods>(sd)) return;

        Ans_NotifyShowGetGoods msg = sd.getData<Ans_NotifyShowGetGoods>();
        List<GoodsInfo> goodsInfo = msg.goodsInfo;
        for (int i = 0; i < goodsInfo.Count; i++)
        {
            switch ((GoodsType)goodsInfo[i].goodsType)
            {
                case GoodsType.ITEM:

                    break;
                case GoodsType.OFFICER:

                    break;
                default:
                    break;
            }
        }
        EventClass.TriggerEvent(SToCEventCode._API_Ans_NotifyShowGetGoods, sd);
    }

    #endregion
}
