// Stand-in for UnityEngine.Resources (Unity engine): TextAssets are read from the files under Resources/, a prefab from its .prefab file there as
// AssetBundle reads one, anything else is a placeholder (Host.Placeholder).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Host;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        /// <summary>The folder that stands for the build's Resources (set by the host if it is elsewhere).</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        static Object Load(string path, Type type)
        {
            string key = type.FullName + "|" + path;
            if (s_Loaded.TryGetValue(key, out Object found) && found != null) return found;
            byte[] bytes = null;
            foreach (string ext in new[] { "", ".txt", ".bytes" })
            {
                string file = Path.Combine(Folder, path + ext);
                if (File.Exists(file)) { bytes = File.ReadAllBytes(file); break; }
            }
            string prefab = Path.Combine(Folder, path + ".prefab");
            Object asset = (type == typeof(TextAsset) || type == typeof(Object)) && bytes != null
                ? new TextAsset(bytes) { name = Path.GetFileName(path) }
                : File.Exists(prefab) && type != typeof(TextAsset)
                ? AssetBundle.Prefab(Path.GetFileName(path), type == typeof(Object) ? typeof(GameObject) : type, File.ReadAllText(prefab).Trim())
                : Placeholder.Asset(type, path);
            if (asset != null) s_Loaded[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }
}
