// Stand-in for UnityStandardAssets.ImageEffects.ColorCorrectionCurves (Unity Standard Assets): keeps the saturation and draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : MonoBehaviour
    {
        public float saturation = 1.0f;
    }
}
