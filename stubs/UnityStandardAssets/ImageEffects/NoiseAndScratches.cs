// Stand-in for UnityStandardAssets.ImageEffects.NoiseAndScratches (Unity Standard Assets): keeps the noise settings and draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class NoiseAndScratches : MonoBehaviour
    {
        public float grainIntensityMin = 0.1f;
        public float grainIntensityMax = 0.2f;
        public float scratchIntensityMin = 0.05f;
        public float scratchIntensityMax = 0.25f;
    }
}
