// Stand-in for UnityStandardAssets.Water.Water (Unity Standard Assets): keeps the water mode and draws nothing.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class Water : MonoBehaviour
    {
        public enum WaterMode
        {
            Simple = 0,
            Refractive = 2,
        }

        public WaterMode waterMode = WaterMode.Refractive;
    }
}
