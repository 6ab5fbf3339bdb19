/*
 * Holds the runtime state of one ship in a battle: ownership and team ids, armour, mounted guns,
 * sync flags, smoke, anti-air guns and, for carriers, per-runway slot tables. ApplyLocalValue must
 * run first, because it sizes the gun arrays, caches gun offsets and builds the runway tables that
 * every runway method reads. Each runway's slots hold -1 for free, -2 for reserved by a landing,
 * or a squad id. CheckRunwayStatus, ReturnAvailableHanger, CheckAvailableRunway and
 * GetNextTakeoffSquadID each read that encoding in their own way. ShipWeight recomputes
 * displacement on demand from guns, ammo and armour.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using NorneDor;

public class Wars_ShipLocalValue : MonoBehaviour
{
    public static bool BUFF_SHIP_PERFORMANCE = true;

    public static float WEAPON_RELOAD_RATE;

    public Wars_ObjectData shipData;

    public Wars_ShipManager shipManager;

    public ShipElements shipElements;

    public string shipName;

    public int squadID = -1;

    public string fleetTag = string.Empty;

    public string squad;

    public int playerTeam;

    public int playerRoom;

    public int roomPos;

    public int level;

    public float EffectiveSightRange = 20f;

    public float AerialSightRange = 20f;

    public int MaxHP = 100;

    public int displacement;

    public bool isPlayer;

    public bool isObserving;

    public bool isPoint;

    public bool isOwner;

    public int RandomID;

    /// <summary>
    /// deckArmor and beltArmor each hold three values. ApplyLocalValue resets them to zero, and
    /// ShipWeight multiplies each one by the per-unit armour weight.
    /// </summary>
    public int[] deckArmor = new int[3];

    public int[] beltArmor = new int[3];

    public int[] temdeckArmor = new int[3];

    public int[] tembeltArmor = new int[3];

    public Material useMat;

    public float objectSpeed;

    public float turnAngle;

    public float shootAngle;

    public float faceAngle;

    public float focusAngle;

    public bool faceLeft;

    public int ammoSetUsing;

    public float AbsoluteSight;

    public float AbsoluteAerialSight;

    public float AerialAttackPower;

    public int AerialAttackAccuracy;

    public float AerialAttackRange;

    public float DynamicEffect;

    public float TurnnigResist;

    public float Conceal;

    public float MaxSpeed;

    public float Acce;

    public float DeAcce;

    public float MoveDrag;

    public float TurnDrag;

    public int lockedTarget;

    public int playerID;

    public int seatID;

    public int ownerSeatID;

    public bool cmdLocked;

    public Vector3 aimingPivot;

    public float PerAimTime;

    [HideInInspector]
    public bool ready;

    public float posX;

    public float posY;

    public float posZ;

    public float rotX;

    public float rotY;

    public float rotZ;

    public int pCodePosA { get; set; }

    public int pCodePosB { get; set; }

    public int pCodeCon { get; set; }

    public bool syncPosA;

    public bool syncPosB;

    public bool syncCon;

    public int hp;

    public int ArmorHP;

    public bool sunk;

    public bool isShipVisible = true;

    public float[] deck = new float[3];

    public float[] beltLeft = new float[3];

    public float[] beltRight = new float[3];

    public float trueSpeed;

    public float trueTurn;

    public float trueTurnAngle;

    public bool shipReady;

    public Vector3 ShipPosition = Vector3.zero;

    public Vector3 ShipForward = Vector3.forward;

    public Vector3 ShipRot = Vector3.right;

    public GamePlayUtility.BitFlagObject shipStatusBitFlag;

    public int camouflage = -1;

    public int FlagID = -1;

    public int originTeamID = -1;

    /// <summary>
    /// Six entries, allocated by ApplyLocalValue and zeroed by ResetShipStatus.
    /// </summary>
    public int[] floatPower;

    public int TorpHits;

    public float FloodingDamage;

    public Wars_SmokeControl[] smokePool;

    public bool smoking;

    public float smokingCD;

    public Wars_ShipParticles smokePoint;

    public bool startTestingSmoke;

    public float diveTime;

    public float depth;

    public bool diving;

    public Wars_LocalGunData[] gunMounted;

    public Vector3[] GunPos;

    public float[] GunRot;

    public NFL_AntiAirGuns[] AAGuns;

    public bool HasPlanes;

    public NFL_HangerAnimation HangerAnimationManager;

    //飛機與飛行編隊
    public NFL_PlaneSquad[] FlyingSquads;

    //飛機
    public NFL_PlaneData[] CarriedPlaneData;

    public NFL_PlaneWeapon[] CarriedPlaneWeaponData;

    public int[] CarriedPlaneMaxCount;

    //剩餘飛機
    public int[] RemainPlaneCount;

    //攜帶魚雷，機炮數量
    public int[] CarriedPlaneWeaponMaxCount;

    //剩餘魚雷，機炮數量
    public int[] RemainPlaneWeapon;

    //用了幾個庫存
    public int[] RunwayUsedHangerCount;

    /// <summary>
    /// One list per runway, with one slot per CorrespondingHangerID entry. A slot holds -1 when
    /// free, -2 when reserved by SetRunwayLanding, or a squad id of 0 or more.
    /// </summary>
    public List<int>[] RunwayUsedSquad;

    //跑道上最後一架飛機降落 or 發射的時間 (供判斷多久後可以啟用跑道)
    public float[] RunwayTakeoffTime;

    //此道是否正在降落飛機
    public bool[] RunwayLanding;

    public CarrierDeckUI deckUI;

    //航空庫部屬
    public int[] HangerDistribution;

    [HideInInspector]
    public int audioPlayed;

    [HideInInspector]
    public Transform mother;

    public bool IsMarkerableByPlayer;

    public bool IsInskillForDistancedetectionPlay;

    public bool IsInStrongPoint;

    public bool IsPlayDistancedetection;

    public bool IsCanLookStrongPoint;

    public float CameraDistance;

    public Matrix4x4 ToWorld;

    public Dictionary<int, float> Property = new Dictionary<int, float>();

    public List<WarsOfficerInfo> OfficerList = new List<WarsOfficerInfo>();

    public List<int> DeadOfficerList = new List<int>();

    public Dictionary<int, float> OfficerPropertyDic = new Dictionary<int, float>();

    public float s_ObjectSpeed { get; set; }

    public float s_TurnAngle { get; set; }

    public float s_ShootAngle { get; set; }

    public float s_FaceAngle { get; set; }

    public float s_FocusAngle { get; set; }

    public enum ShipStatusType
    {
        IsReady,
        IsPlaying,
        IsDisconnect,
        IsEscape,
        IsLeave,
        IsAI,
        IsSunk,
        IsPoint,
        IsActive
    }

    /// <summary>
    /// Binds this ship to its data, team, room and optional parent transform. It prepares guns,
    /// effects, fire-control, anti-air guns and carrier tables, and must be called before the
    /// runway, gun and weight members are used.
    /// </summary>
    public void ApplyLocalValue(Wars_ObjectData data, int room, int team, Transform from, bool RemoveGunPos)
    {
        playerRoom = room;
        playerTeam = team;
        shipData = data;
        mother = from;
        // The gun array is only replaced when it is missing or too short, so guns already mounted
        // survive a repeated call with the same data.
        if (gunMounted == null || gunMounted.Length < shipData.gunSets.Length)
        {
            gunMounted = new Wars_LocalGunData[shipData.gunSets.Length];
        }
        if (shipElements != null && shipElements.ShipFire != null)
        {
            // With a parent transform, fire effects get an OnShipParticle bound to it. Without
            // one, the fire objects and the explosion object are destroyed at once.
            if (from)
            {
                for (int i = 0; i < shipElements.ShipFire.Length; i++)
                {
                    shipElements.ShipFire[i].AddComponent<OnShipParticle>().Initialization(from);
                }
            }
            else
            {
                for (int j = 0; j < shipElements.ShipFire.Length; j++)
                {
                    UnityEngine.Object.DestroyImmediate(shipElements.ShipFire[j].gameObject);
                }
            }
        }
        if (shipElements != null && shipElements.ShipExplosion != null && !from)
        {
            UnityEngine.Object.DestroyImmediate(shipElements.ShipExplosion);
        }
        GunPos = new Vector3[shipData.gunSets.Length];
        GunRot = new float[shipData.gunSets.Length];
        for (int k = 0; k < shipData.gunSets.Length; k++)
        {
            // Gun offsets are read before the gun-position parent may be destroyed below. The
            // relative yaw is wrapped into -180..180: a gun at 10 degrees on a ship at 350 gives
            // -340, which becomes 20.
            GunPos[k] = base.transform.InverseTransformPoint(shipElements.gunPos[k].position);
            GunRot[k] = shipElements.gunPos[k].eulerAngles.y - base.transform.eulerAngles.y;
            if (GunRot[k] > 180f)
            {
                GunRot[k] -= 360f;
            }
            else if (GunRot[k] < -180f)
            {
                GunRot[k] += 360f;
            }
        }
        if (RemoveGunPos)
        {
            // Destroys the parent of the first gun position, so every gun position should share
            // that parent.
            UnityEngine.Object.Destroy(shipElements.gunPos[0].parent.gameObject);
        }
        deckArmor = new int[3];
        beltArmor = new int[3];
        deck = new float[3];
        beltLeft = new float[3];
        beltRight = new float[3];
        diving = false;
        floatPower = new int[6];
        if (!sunk && shipElements.FCS != null)
        {
            for (int l = 0; l < shipElements.FCS.Length; l++)
            {
                if (shipElements.FCS[l] != null)
                {
                    shipElements.FCS[l].enabled = true;
                    if (shipElements.FCS[l].radarType == RotatingObject.RadarType.SyncWithCam)
                    {
                        shipElements.FCS[l].shipValue = this;
                    }
                }
            }
        }
        // Runway tables are built only when the data has exactly one plane entry. Every slot
        // starts free (-1), and each runway gets as many slots as it has corresponding hangars.
        if (shipData.planeData != null && shipData.planeData.Length == 1)
        {
            RunwayUsedSquad = new List<int>[shipData.planeData[0].Runway.Length];
            RunwayUsedHangerCount = new int[shipData.planeData[0].Runway.Length];
            RunwayTakeoffTime = new float[shipData.planeData[0].Runway.Length];
            RunwayLanding = new bool[shipData.planeData[0].Runway.Length];
            for (int m = 0; m < RunwayUsedSquad.Length; m++)
            {
                RunwayUsedSquad[m] = new List<int>();
                RunwayLanding[m] = false;
                for (int n = 0; n < shipData.planeData[0].Runway[m].CorrespondingHangerID.Length; n++)
                {
                    RunwayUsedSquad[m].Add(-1);
                }
            }
            HangerDistribution = new int[shipData.planeData[0].Hangers.Length];
        }
        if (shipElements.AAguns != null)
        {
            AAGuns = new NFL_AntiAirGuns[shipElements.AAguns.Length];
            for (int num = 0; num < shipElements.AAguns.Length; num++)
            {
                // Null entries leave that AAGuns slot null. Each loaded gun's source GameObject is
                // destroyed after LoadAAGunsObject has read it.
                if (!(shipElements.AAguns[num] == null))
                {
                    AAGuns[num] = shipElements.AAguns[num].LoadAAGunsObject(this);
                    UnityEngine.Object.Destroy(shipElements.AAguns[num].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Refills plane and plane-weapon counts to their maximums and forces every flying squad to
    /// FinishLanding. Non-carriers return at once. Each Remain array must be at least as long as
    /// its Max array.
    /// </summary>
    public void ResetCarrier()
    {
        if (shipData.planeData == null || shipData.planeData.Length != 1)
        {
            return;
        }
        for (int i = 0; i < CarriedPlaneMaxCount.Length; i++)
        {
            RemainPlaneCount[i] = CarriedPlaneMaxCount[i];
        }
        for (int j = 0; j < RemainPlaneWeapon.Length; j++)
        {
            RemainPlaneWeapon[j] = CarriedPlaneWeaponMaxCount[j];
        }
        for (int k = 0; k < FlyingSquads.Length; k++)
        {
            FlyingSquads[k].ForceChangeMoveType(NFL_PlaneSquad.MoveType.FinishLanding);
        }
    }

    /// <summary>
    /// Fills availableHanger with hangars whose slots are free and past the runway's used count,
    /// and whose width and float-plane type fit the plane. It returns the sum of their
    /// MaxPlaneStoppingPos. On any early return the result is 0 and the list is left unchanged.
    /// </summary>
    public int ReturnAvailableHanger(NFL_PlaneData plane, List<int> availableHanger)
    {
        if (shipData.planeData == null || shipData.planeData.Length != 1)
        {
            return 0;
        }
        if (RunwayUsedHangerCount == null)
        {
            return 0;
        }
        if (RunwayUsedSquad == null)
        {
            return 0;
        }
        availableHanger.Clear();
        int num = 0;
        for (int i = 0; i < shipData.planeData[0].Runway.Length; i++)
        {
            if (num < shipData.planeData[0].Runway[i].CorrespondingHangerID.Length)
            {
                num = shipData.planeData[0].Runway[i].CorrespondingHangerID.Length;
            }
        }
        int num2 = 0;
        int hangerID = 0;
        int num3 = 0;
        // Slot index is the outer loop, so hangars are added slot by slot across runways. For
        // example, with runway 0 hangars [3,4], runway 1 hangar [5] and used counts [1,0], the
        // result is [5,4]: slot 0 on runway 0 is skipped because 0 < 1.
        for (; num2 < num; num2++)
        {
            for (int j = 0; j < shipData.planeData[0].Runway.Length; j++)
            {
                if (num2 >= shipData.planeData[0].Runway[j].CorrespondingHangerID.Length || num2 < RunwayUsedHangerCount[j] || RunwayUsedSquad[j][num2] != -1)
                {
                    continue;
                }
                hangerID = shipData.planeData[0].Runway[j].CorrespondingHangerID[num2];
                // A hangar fits when the wings are no wider than MaxWidth and the plane's float
                // flag equals FloatPlaneOnly exactly.
                if (plane.WingWidth <= shipData.planeData[0].Hangers[hangerID].MaxWidth && plane.FloatPlane == shipData.planeData[0].Hangers[hangerID].FloatPlaneOnly)
                {
                    num3 += shipData.planeData[0].Hangers[hangerID].MaxPlaneStoppingPos;
                    availableHanger.Add(hangerID);
                }
            }
        }
        return num3;
    }

    public void ResetShipStatus()
    {
        if (floatPower != null)
        {
            for (int i = 0; i < floatPower.Length; i++)
            {
                floatPower[i] = 0;
            }
        }
        TorpHits = 0;
        FloodingDamage = 0f;
    }

    /// <summary>
    /// Points every anti-air gun at the target and plays the burst sound. It does nothing without
    /// ship elements, source AA objects or loaded AA guns.
    /// </summary>
    public void FireShipAAguns(Vector3 tarPos)
    {
        if (shipElements == null)
        {
            return;
        }
        if (shipElements.AAguns == null)
        {
            return;
        }
        if (AAGuns == null || AAGuns.Length == 0)
        {
            return;
        }
        float targetAnlge = CommonFunc.GetTargetAnlge(base.transform.position, tarPos);
        tarPos -= base.transform.position;
        tarPos.Normalize();
        // The elevation is the arcsine of the normalized vertical component, converted to degrees
        // (57.29578 is 180/π). A target 100 units away and 100 units up gives 0.707, which is 45
        // degrees.
        float num = Mathf.Asin(tarPos.y) * 57.29578f;
        if (num > 360f)
        {
            num -= 360f;
        }
        for (int i = 0; i < AAGuns.Length; i++)
        {
            AAGuns[i].SetOpenFireToTarget(num, targetAnlge);
        }
        if (SourceManager2.ins != null)
        {
            SourceManager2.ins.PlayOther3DSound("AntiaircraftBurt", base.transform.position);
        }
    }

    /// <summary>
    /// Stores the gun in the given set slot. sets must be within gunMounted, which ApplyLocalValue
    /// sizes to gunSets.Length.
    /// </summary>
    public void ApplyGunToObject(Wars_LocalGunData gun, int sets)
    {
        gunMounted[sets] = gun;
    }

    public void ResetAllGuns()
    {
        for (int i = 0; i < gunMounted.Length; i++)
        {
            gunMounted[i] = null;
        }
    }

    /// <summary>
    /// Starts the ship's smoke screen at full emission on the first steam point and restarts the
    /// cooldown. Sunk ships never smoke, and the cooldown only blocks player ships.
    /// </summary>
    public void PlayerShipSmoking()
    {
        if (sunk)
        {
            return;
        }
        if (smokingCD > 0f && isPlayer)
        {
            return;
        }
        smokingCD = Wars_ShipManager.smokeCD;
        smokePoint.wParticles.emissionRate = smokePoint.maxEmit;
        smokePoint.transform.parent = shipElements.shipSteam[0].transform;
        smokePoint.transform.localPosition = Vector3.zero;
        smokePoint.transform.localEulerAngles = Vector3.zero;
        smoking = true;
        smokePoint.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the first inactive pooled smoke object. It returns null when the ship is sunk or
    /// every pooled object is already active.
    /// </summary>
    public Wars_SmokeControl RequestSmoke()
    {
        if (sunk)
        {
            return null;
        }
        for (int i = 0; i < smokePool.Length; i++)
        {
            if (!smokePool[i].gameObject.activeSelf)
            {
                return smokePool[i];
            }
        }
        return null;
    }

    /// <summary>
    /// For each runway, sets the used count to the index plus one of the last slot holding a squad
    /// id. Free (-1) and reserved (-2) slots are not counted. For example, [5,-1,7,-1] gives 3.
    /// </summary>
    public void CheckRunwayStatus()
    {
        if (RunwayUsedSquad == null)
        {
            Debug.LogWarning("此("+ shipName + ")沒有跑道 , 不是CheckRunwayStatus被呼叫");
            return;
        }
        for (int i = 0; i < RunwayUsedSquad.Length; i++)
        {
            RunwayUsedHangerCount[i] = 0;
            for (int j = RunwayUsedSquad[i].Count - 1; j >= 0; j--)
            {
                if (RunwayUsedSquad[i][j] > -1)
                {
                    RunwayUsedHangerCount[i] = j + 1;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same recount as the overload above, but for one runway, with the index checked against the
    /// count array.
    /// </summary>
    public void CheckRunwayStatus(int runway)
    {
        if (RunwayUsedSquad == null)
        {
            Debug.LogWarning("此(" + shipName + ")沒有跑道 , 不是CheckRunwayStatus被呼叫");
            return;
        }
        if (runway < 0 || runway >= RunwayUsedHangerCount.Length)
        {
            Debug.LogWarning("此(" + shipName + ")的runway數超出僅上 , 不是CheckRunwayStatus被呼叫");
            return;
        }
        RunwayUsedHangerCount[runway] = 0;
        for (int num = RunwayUsedSquad[runway].Count - 1; num >= 0; num--)
        {
            if (RunwayUsedSquad[runway][num] > -1)
            {
                RunwayUsedHangerCount[runway] = num + 1;
                break;
            }
        }
    }

    /// <summary>
    /// Tells the carrier deck UI, when there is one, that runway state changed. SetRunwayLanding
    /// and SquadFinishedLanding call it after each change.
    /// </summary>
    public void TakeoffLandingStatusChanged()
    {
        if (deckUI != null)
        {
            deckUI.RunwayStatusChanged();
        }
    }

    /// <summary>
    /// Clears every runway's takeoff time, used count and slots back to free, and zeroes the hangar
    /// distribution. Both arrays are created together in ApplyLocalValue.
    /// </summary>
    public void ResetRunwayStatusAndTime()
    {
        if (RunwayUsedSquad == null)
        {
            Debug.LogWarning("此(" + shipName + ")沒有跑道 , 不是ResetRunwayStatus被呼叫");
            return;
        }
        for (int i = 0; i < RunwayUsedSquad.Length; i++)
        {
            RunwayTakeoffTime[i] = 0f;
            RunwayUsedHangerCount[i] = 0;
            for (int j = 0; j < RunwayUsedSquad[i].Count; j++)
            {
                RunwayUsedSquad[i][j] = -1;
            }
        }
        for (int k = 0; k < HangerDistribution.Length; k++)
        {
            HangerDistribution[k] = 0;
        }
    }

    /// <summary>
    /// Returns the first runway that has at least one landing hangar matching the plane's float
    /// type and width, where no landing hangar's slot is taken by a squad or a reservation. It
    /// returns -1 when no runway qualifies. RunwayUsedSquad must already exist.
    /// </summary>
    public int CheckAvailableRunway(bool floatPlane, float windWidth)
    {
        for (int i = 0; i < RunwayUsedSquad.Length; i++)
        {
            int num = 0;
            for (int j = 0; j < shipData.planeData[0].Runway[i].LandingUseHangerID.Length; j++)
            {
                if (shipData.planeData[0].Hangers[shipData.planeData[0].Runway[i].LandingUseHangerID[j]]
                        .FloatPlaneOnly != floatPlane)
                {
                    num++;
                    continue;
                }
                if (shipData.planeData[0].Hangers[shipData.planeData[0].Runway[i].LandingUseHangerID[j]].MaxWidth <
                    windWidth)
                {
                    num++;
                }
            }
            // Every landing hangar failed either the float-plane match or the width check, so this
            // runway cannot take the plane.
            if (num >= shipData.planeData[0].Runway[i].LandingUseHangerID.Length)
            {
                continue;
            }
            bool flag = false;
            for (int k = 0; k < shipData.planeData[0].Runway[i].LandingUseHangerID.Length; k++)
            {
                for (int l = 0; l < shipData.planeData[0].Runway[i].CorrespondingHangerID.Length; l++)
                {
                    // Any value other than -1 blocks the runway, so a runway already reserved with
                    // -2 by SetRunwayLanding is skipped.
                    if (shipData.planeData[0].Runway[i].LandingUseHangerID[k] ==
                        shipData.planeData[0].Runway[i].CorrespondingHangerID[l] && RunwayUsedSquad[i][l] != -1)
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    break;
                }
            }
            if (flag)
            {
                continue;
            }
            return i;
        }
        return -1;
    }

    /// <summary>
    /// Marks the runway as landing and sets every slot whose hangar is one of its landing hangars
    /// to -2. This keeps CheckAvailableRunway and GetNextTakeoffSquadID away from those slots.
    /// </summary>
    public void SetRunwayLanding(int runway)
    {
        if (runway < 0 || runway >= RunwayLanding.Length)
        {
            Debug.LogError("??");
            return;
        }
        RunwayLanding[runway] = true;
        for (int i = 0; i < shipData.planeData[0].Runway[runway].LandingUseHangerID.Length; i++)
        {
            for (int j = 0; j < shipData.planeData[0].Runway[runway].CorrespondingHangerID.Length; j++)
            {
                if (shipData.planeData[0].Runway[runway].LandingUseHangerID[i] ==
                    shipData.planeData[0].Runway[runway].CorrespondingHangerID[j])
                {
                    RunwayUsedSquad[runway][j] = -2;
                }
            }
        }
        TakeoffLandingStatusChanged();
    }

    /// <summary>
    /// Reverses SetRunwayLanding: it clears the landing flag and sets each landing-hangar slot to
    /// -1, overwriting whatever value it holds.
    /// </summary>
    public void SquadFinishedLanding(int runway)
    {
        if (runway < 0 || runway >= RunwayLanding.Length)
        {
            Debug.LogError("??");
            return;
        }
        RunwayLanding[runway] = false;
        for (int i = 0; i < shipData.planeData[0].Runway[runway].LandingUseHangerID.Length; i++)
        {
            for (int j = 0; j < shipData.planeData[0].Runway[runway].CorrespondingHangerID.Length; j++)
            {
                if (shipData.planeData[0].Runway[runway].LandingUseHangerID[i] == shipData.planeData[0].Runway[runway].CorrespondingHangerID[j])
                {
                    RunwayUsedSquad[runway][j] = -1;
                }
            }
        }
        TakeoffLandingStatusChanged();
    }

    /// <summary>
    /// Returns the squad id in the lowest-indexed occupied slot of the runway. It returns -1 for an
    /// out-of-range runway or when only free or reserved slots remain.
    /// </summary>
    public int GetNextTakeoffSquadID(int runwayID)
    {
        if (runwayID < 0 || runwayID >= RunwayUsedSquad.Length)
        {
            return -1;
        }
        for (int i = 0; i < RunwayUsedSquad[runwayID].Count; i++)
        {
            if (RunwayUsedSquad[runwayID][i] > -1)
            {
                return RunwayUsedSquad[runwayID][i];
            }
        }
        return -1;
    }

    /// <summary>
    /// Displacement equals minDisplace plus each mounted gun's weight, its ammo weight and the
    /// armour weight. Ammo is bullets / bind * weightPerBind, truncated for each of the two ammo
    /// types: 100 bullets, bind 20 and weightPerBind 3 add 15.
    /// </summary>
    public int ShipWeight
    {
        get
        {
            int num = 0;
            for (int i = 0; i < shipData.gunSets.Length; i++)
            {
                if (gunMounted[i] != null)
                {
                    num += gunMounted[i].gunData.weight;
                    num += (int)((float)gunMounted[i].bullets[0] / (float)gunMounted[i].gunData.bind *
                                 gunMounted[i].gunData.weightPerBind);
                    num += (int)((float)gunMounted[i].bullets[1] / (float)gunMounted[i].gunData.bind *
                                 gunMounted[i].gunData.weightPerBind);
                }
            }
            int num2 = 0;
            for (int j = 0; j < 3; j++)
            {
                num2 += deckArmor[j] * shipData.shipData[0].armorWeightDeck;
                num2 += beltArmor[j] * shipData.shipData[0].armorWeightBelt;
            }
            return shipData.shipData[0].minDisplace + num + num2;
        }
    }
}
