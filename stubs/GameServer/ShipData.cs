// Stand-in for the game's server: the static data of ships, guns, planes and plane weapons (the JSON of the data prefabs under Resources/Data).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class ShipData
    {
        static Dictionary<string, JObject> s_Loaded;

        /// <summary>The data of script kind (Wars_ObjectData, Wars_GlobalGunData, NFL_PlaneData, NFL_PlaneWeapon) whose idField is id; null if none.</summary>
        static JObject Find(string kind, string idField, int id)
        {
            if (s_Loaded == null)
            {
                s_Loaded = new Dictionary<string, JObject>();
                string folder = Path.Combine(UnityEngine.Resources.Folder, "Data");
                if (Directory.Exists(folder))
                    foreach (string file in Directory.GetFiles(folder, "*.prefab"))
                        foreach (JProperty script in JObject.Parse(File.ReadAllText(file)).Properties())
                            foreach (string field in new[] { "objectNum", "gunID", "PlaneID", "PlaneWeaponID" })
                                if (script.Value[field] != null) s_Loaded[script.Name + "/" + (int)script.Value[field]] = (JObject)script.Value;
            }
            return s_Loaded.TryGetValue(kind + "/" + id, out JObject data) ? data : null;
        }

        public static JObject Ship(int shipClass) { return Find("Wars_ObjectData", "objectNum", shipClass); }
        public static JObject Gun(int gunID) { return Find("Wars_GlobalGunData", "gunID", gunID); }
        public static JObject Plane(int planeID) { return Find("NFL_PlaneData", "PlaneID", planeID); }
        public static JObject PlaneWeapon(int weaponID) { return Find("NFL_PlaneWeapon", "PlaneWeaponID", weaponID); }
    }
}
