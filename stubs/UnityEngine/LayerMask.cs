// Stand-in for UnityEngine.LayerMask (Unity engine): the layer numbers are those the code's own masks use (TargetingSystem, Targeting_System); others -1.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "ShipHitBox", 10 }, { "ShipClick", 11 }, { "Mountain", 26 }, { "PullSmokeTeam", 29 }, { "PullSmokeEnimy", 30 },
        };

        int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
        public static int NameToLayer(string layerName) { return s_Layers.TryGetValue(layerName, out int layer) ? layer : -1; }
    }
}
