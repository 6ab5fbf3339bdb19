// Stand-in for UnityEngine.LayerMask (Unity engine): a layer bit mask; the named layers are the project's, as the code uses them.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Layer numbers read from the code's own masks: ShipHitBox 1<<10 (TargetingSystem), ShipClick 2048 (Targeting_System),
        // Mountain 1<<26, PullSmokeTeam 1<<29, PullSmokeEnimy 1<<30 (TargetingSystem). Other names are unknown: -1, as in Unity.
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
