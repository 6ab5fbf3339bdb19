/*
 * Serializable data holders for part animation setup. A part pairs a GameObject with start and end
 * positions and rotations, plus move and rotate switches, and a stage lists entries that name
 * parts by integer ID.
 */
using UnityEngine;

public class NFL_AireolObjectAnimationSetUp : MonoBehaviour
{

    [System.Serializable]
    public class NFL_PlaneAnimatedPart
    {
        public GameObject AnimatedPart;
        public Vector3 StartPostion;
        public Vector3 EndPostion;

        public Vector3 StartRot;
        public Vector3 EndRot;

        public bool RotatePart = true;
        public bool MovePart = true;
    }


    [System.Serializable]
    public class NFL_PlaneStage
    {
                
        public PlanePartAnimationData[] AnimateData;
    }


    [System.Serializable]
    public class PlanePartAnimationData
    {
        public int AnimatedPartID;
        public bool InverseAnimation;
        public bool FixedPos;
    }

    
}
