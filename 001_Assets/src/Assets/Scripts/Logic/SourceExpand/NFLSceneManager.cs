/*
 * Serves as the per-scene entry point that skill and combat code reach through static members. It
 * holds the local player and observer ships, a shared table of pre-generated random values, and a
 * set of static Request methods. Awake registers the live instance and builds the table. Each
 * Request method forwards to an empty virtual hook on that instance, so a request only has an
 * effect when the registered object's type overrides the hook. OnDestroy clears the instance and
 * both ships.
 */
using System.Collections.Generic;
using NorneDor;
using UnityEngine;
using MsgClass;
public class NFLSceneManager : MonoBehaviour
{
    /// <summary>
    /// Read by the skill classes, which compare a skill's Setid with player.seatID or
    /// observer.seatID; both are reset to null in OnDestroy.
    /// </summary>
    public static Wars_ShipLocalValue player;
    public static Wars_ShipLocalValue observer;

    public static bool singleScene = false;

    /// <summary>
    /// Static, so the table outlives any one manager and is refilled only when missing or not 10000
    /// entries long.
    /// </summary>
    static float[] _randomTable = null;

    public static NFLSceneManager _instance;

    public void Awake()
    {
        _instance = this;
        Dictionary<int, NorneDor.WarsRandomTableCfg> randomTable = NorneDor.CfgMgr.Instance.GetUniqueDic<WarsRandomTableCfg>(NorneDor.CfgType.WarsRandomTable);
        // A slot whose index has no config entry stays 0, so a config holding keys 0 to 4999
        // leaves the upper half of the table at 0.
        if (_randomTable == null || _randomTable.Length != 10000)
        {
            _randomTable = new float[10000];
            for (int i = 0; i < _randomTable.Length; ++i)
                if (randomTable.ContainsKey(i))
                    _randomTable[i] = randomTable[i].RandomValue;
        }
    }
    /// <summary>
    /// Returns the value at index modulo the table length and advances the caller's index, so
    /// successive calls walk the table: index 10002 reads slot 2 and leaves index at 10003. Before
    /// any Awake has built the table it returns UnityEngine.Random.value and leaves index
    /// unchanged. The index must be non-negative, since a negative remainder is not a valid slot.
    /// </summary>
    public static float GetRandomTable(ref int index)
    {
        if (_randomTable == null)
            return UnityEngine.Random.value;
        return _randomTable[(index++) % _randomTable.Length];
    }

    public static float GetRandomTableFixed(int index)
    {
        if (_randomTable == null)
            return UnityEngine.Random.value;
        return _randomTable[index % _randomTable.Length];
    }

    public void OnDestroy()
    {
        player = null;
        observer = null;
        _instance = null;
    }

    /// <summary>
    /// Every Request method returns silently when no manager is registered, otherwise it passes its
    /// arguments unchanged to the matching hook.
    /// </summary>
    public static void RequestPlayerFireGun(int gunSetID, int barrelID, Vector3 pos, Vector3 dir, int shooterSeatID)
    {
        if (_instance == null)
            return;
        _instance.PlayerFireGun(gunSetID, barrelID, pos, dir, shooterSeatID);
    }

    public static void RequestFlyingSquadSetReady(Req_PlanePrepare PrepareInfo)
    {
        if (_instance == null)
            return;
        _instance.FlyingSquadSetReady(PrepareInfo);
    }

    /// <summary>
    /// The four-argument overload carries the shooter's squad id and goes to the air-to-air hook;
    /// the three-argument one below goes to the ground-to-air hook.
    /// </summary>
    public static void RequestAerialAttack(int shooterSeatID, int shooterSqid, int targetSeatID,int targetsetID)
    {
        if (_instance == null)
            return;
        _instance.AerialAttackAirToAir(shooterSeatID, shooterSqid, targetSeatID, targetsetID);
    }

    public static void RequestAerialAttack(int shooterSeatID, int targetSeatID, int targetsetID)
    {
        if (_instance == null)
            return;
        _instance.AerialAttackGroundToAir(shooterSeatID, targetSeatID, targetsetID);
    }

    public static void RequestAirToGroundAttack(int shooterID, int setID, Vector3 pos, float rotY)
    {
        if (_instance == null)
            return;
        _instance.AirToGroundAttack(shooterID, setID, pos, rotY);
    }

    public static void RequestConfirmHit(int shooterSeatID, int targetSeatID, int hitPart, int hitID)
    {
        if (_instance == null)
            return;
        _instance.ConfirmHit(shooterSeatID, targetSeatID, hitPart, hitID);
    }
    public static void RequestConfirmHit(int shooterSeatID,int shooterSetID,int targetSeatID,int hitPart,int hitID,int bulletID)
    {
        if(_instance == null)
            return;
        _instance.ConfirmHitWithBullet(shooterSeatID, shooterSetID, targetSeatID, hitPart, hitID, bulletID);
    }

    public static void RequestPlaneSquadLanding(int seatID, int setID, int runwayID)
    {
        if (_instance == null)
            return;
        _instance.PlaneSquadLanding(seatID, setID, runwayID);
    }

    public static void RequestLandingFinished(int seatID, int setID)
    {
        if (_instance == null)
            return;
        _instance.PlaneSquadLandingFinished(seatID, setID);
    }

    public static void RequestTakeoff(int seatID, int setID)
    {
        if (_instance == null)
            return;
        _instance.SendTakeoffRequest(seatID, setID);
    }

    public virtual void FlyingSquadSetReady(Req_PlanePrepare PrepareInfo)
    {
        
    }

    public virtual void SendTakeoffRequest(int seatID, int setID)
    {

    }

    public virtual void AerialAttackAirToAir(int shooterSeatID, int shooterSqid, int targetSeatID,int targetsetID)
    {

    }

    public virtual void AerialAttackGroundToAir(int shooterSeatID, int targetSeatID,int targetsetID)
    {

    }

    public virtual void AirToGroundAttack(int shooterID, int setID, Vector3 pos, float rotY)
    {

    }

    public virtual void PlaneSquadLanding(int seatID, int setID, int runwayID)
    {

    }

    public virtual void PlaneSquadLandingFinished(int seatID, int setID)
    {

    }

    public virtual void ConfirmHit(int shooterSeatID, int targetSeatID, int hitPart, int hitID)
    {

    }
    public virtual void ConfirmHitWithBullet(int shooterSeatID, int shooterSetID, int targetSeatID, int hitPart, int hitID, int bulletID)
    {

    }
    public virtual void PlayerFireGun(int gunSetID, int barrelID, Vector3 pos, Vector3 dir, int shooterSeatID)
    {

    }
} 
