/*
 * Holds serialized carrier hangar and deck-animation settings that are edited in the Unity
 * Inspector. These cover objects that move between a start and an end pose, sequences of path
 * steps for planes leaving the hangar, waiting, preparing and taking off, and runway touch-down
 * paths with their speeds and delays. The class has no methods. Each nested type is marked
 * Serializable, so arrays of them are stored on the component and shown in the Inspector.
 */
using UnityEngine;
using System;

public class NFL_HangerSetup : NFL_AireolObjectAnimationSetUp
{
    public NFL_TransmissionObj[] TransmissionObjs;
    public NFL_PlaneAnimatedPart[] AnimatedParts;
    public NFL_HangerData[] HangerData;
    public NFL_LandingRunwayData[] LandingRunway;
    public NFL_PlaneStage[] CarrierStages;
    public Transform[] RemoveObjects;

    public float MinLandingDistance = 120;
    public float PlaneTranslateSpeed = 1.0f;
    public float PlaneRotateSpeed = 50f;

    /// <summary>
    /// One movable deck part, described by a start and end position and rotation. The two flags
    /// choose whether rotation and position are each applied.
    /// </summary>
    [System.Serializable]
    public class NFL_TransmissionObj
    {
        public GameObject TransmissionObj;
        public Vector3 StartPostion;
        public Vector3 EndPostion;
        public Vector3 StartRot;
        public Vector3 EndRot;

        public bool RotateTransmiss = true;
        public bool MoveTransmiss = true;
    }

    /// <summary>
    /// Path step arrays for one hangar, grouped by phase, plus the takeoff settings: one-by-one or
    /// ordering flags, catapult particles, speed (default 2.5) and delay (default 1).
    /// </summary>
    [System.Serializable]
    public class NFL_HangerData
    {
        public NFL_HangerPathData[] GetPlanesPathData;
        public NFL_HangerPathData[] WaitingPos;
        public NFL_HangerPathData[] HangarTakeoffPrepare;
        public NFL_HangerPathData[] TakeOffPos;
        /// <summary>
        /// Hidden from the Inspector but still serialized, like every HideInInspector field in
        /// these classes.
        /// </summary>
        [HideInInspector]
        public Vector3 TakeOffPostion;
        [HideInInspector]
        public Vector3 TakeOffRot;
        public bool TakeoffOneByOne;
        public bool WaitingOneByOne;
        public bool InverseTakeoffOrder;
        public ParticleSystem CatapultParticle;
        public float TakeoffSpeed = 2.5f;
        public float TakeoffDelay = 1f;
    }
    /// <summary>
    /// A single step in a plane path. It can target either a Transform or a fixed position, with
    /// per-step durations and flags. The defaults are to skip the ahead and rotate phases, move
    /// ahead, move for 1 second and wait 0.1 seconds between steps.
    /// </summary>
    [System.Serializable]
    public class NFL_HangerPathData
    {
        public bool isUseTransmissionObj;
        public bool InverseAnimation;
        public int TransmissionObjID;
        public float AheadDuration;
        public float RotateDuration;
        public Transform TargetTransform;
        public Vector3 TargetPostion;
        [HideInInspector]
        public Vector3 TargetRot;
        public float Speed;
        public bool SkipAhead = true;
        public bool MoveAhead = true;
        public bool SkipRotate = true;
        public float MoveDuration = 1.0f;
        public float IntervalDuration = 0.1f;
    }
    /// <summary>
    /// Landing settings for one runway: its touch-down path steps, three speeds and a delay.
    /// </summary>
    [System.Serializable]
    public class NFL_LandingRunwayData
    {
        public NFL_HangerPathData[] TouchDownPath;
        [HideInInspector]
        public float LandingDistance;
        public float LandingSpeed;
        public float TouchDownSpeed;
        public float StopSpeed;
        public float LandingDelay;
    }

    [System.Serializable]
    public class NFL_HangerWaitingPos
    {
        public Transform WaitingPos;
        [HideInInspector]
        public Vector3 WaitingPosPosition;
        [HideInInspector]
        public Vector3 WaitingPosRot;
    }
}
