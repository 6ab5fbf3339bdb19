// Stand-in for UnityEngine.AssetBundle and its requests (Unity engine). A bundle is a zip, one entry per asset named "asset.ext" (folders, case ignored;
// an asset asked for by path is found by its name):
// .prefab a placeholder prefab carrying the scripts (or Unity components) its lines name (none: the one named like it), or JSON {"Script": {"field":
// value, ...}} giving the scripts with their serialized field values (a part of the prefab by its path, "Path/Name", "Path/Name@x,y,z" at a local
// position, "Path/Name@x,y,z@x,y,z" also turned by those Euler angles, or "Path/Name:Component+Component", "-" first if it starts inactive, also for
// an object field; a key "Path/Name:Component" gives a part's own values; an asset, as a TextAsset, by its name in the bundle); .mat Material,
// .png/.jpg Texture2D, .wav/.ogg/.mp3 AudioClip, else a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.Host;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, Type> s_Kinds = new Dictionary<string, Type>
        {
            { ".prefab", typeof(GameObject) }, { ".mat", typeof(Material) }, { ".png", typeof(Texture2D) }, { ".jpg", typeof(Texture2D) },
            { ".wav", typeof(AudioClip) }, { ".ogg", typeof(AudioClip) }, { ".mp3", typeof(AudioClip) },
        };
        readonly Dictionary<string, KeyValuePair<string, byte[]>> m_Entries = new Dictionary<string, KeyValuePair<string, byte[]>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        AssetBundle(byte[] zip)
        {
            using (var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
                foreach (ZipArchiveEntry e in archive.Entries.Where(e => e.Name != ""))
                    using (var s = e.Open())
                    {
                        var data = new MemoryStream();
                        s.CopyTo(data);
                        m_Entries[Path.GetFileNameWithoutExtension(e.Name)] = new KeyValuePair<string, byte[]>(Path.GetExtension(e.Name).ToLowerInvariant(), data.ToArray());
                    }
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (File.Exists(path)) return LoadFromMemory(File.ReadAllBytes(path));
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            try { return new AssetBundle(binary); }
            catch (InvalidDataException) { Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'."); return null; }
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(LoadFromMemory(binary)); }

        public Object LoadAsset(string name) { return Load(name, null); }
        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(Load(name, null)); }
        public AssetBundleRequest LoadAssetAsync<T>(string name) { return new AssetBundleRequest(Load(name, typeof(T))); }

        Object Load(string name, Type type)
        {
            if (!m_Entries.TryGetValue(name, out var entry) && !m_Entries.TryGetValue(name = name.Substring(name.LastIndexOf('/') + 1), out entry)) return null;
            if (type == null) type = s_Kinds.TryGetValue(entry.Key, out Type kind) ? kind : typeof(TextAsset);
            string key = type.FullName + "|" + name;
            if (m_Loaded.TryGetValue(key, out Object found) && found != null) return found;
            Object asset;
            if (type == typeof(TextAsset)) asset = new TextAsset(entry.Value) { name = name };
            else asset = Prefab(name, type, entry.Key != ".prefab" ? "" : Encoding.UTF8.GetString(entry.Value).Trim(), this);
            return m_Loaded[key] = asset;
        }

        /// <summary>A placeholder asset of type from the text of a .prefab (also Resources' .prefab files).</summary>
        internal static Object Prefab(string name, Type type, string text, AssetBundle bundle = null)
        {
            JObject fields = text.StartsWith("{") ? JObject.Parse(text) : null;
            Type[] scripts = (fields != null ? fields.Properties().Select(p => p.Name).Where(n => !n.Contains(':')) : text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(s => Placeholder.Script(s.Trim()) ?? Engine(s.Trim())).Where(t => t != null).ToArray();
            Object asset = Placeholder.Asset(type, name, scripts);
            GameObject go = asset as GameObject ?? (asset as Component)?.gameObject;
            if (fields != null && go != null)
            {
                JsonSerializer reader = JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = s_Fields, Converters = { new Part(go, bundle) } });
                foreach (JProperty p in fields.Properties())
                {
                    Component c = p.Name.Contains(':') ? reader.Deserialize<Component>(new JValue(p.Name).CreateReader()) : go.GetComponent(Placeholder.Script(p.Name) ?? Engine(p.Name));
                    if (c != null) reader.Populate(p.Value.CreateReader(), c);
                }
            }
            return asset;
        }

        // A Unity component a prefab carries ("Rigidbody", "MeshRenderer"), null if the name is none.
        static Type Engine(string name)
        {
            Type t = Type.GetType("UnityEngine." + name);
            return t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract ? t : null;
        }

        // Unity's serialization: the serialized fields (public or [SerializeField]) and nothing else; a field that names a part of the
        // prefab ("Name", "Parent/Name", "Name@x,y,z", "Name@x,y,z@x,y,z", or "Name:Component+Component" with the components it carries) holds that child
        // object, made blank (at that position and turn) if the prefab has none;
        // any other asset field names an asset of the bundle.
        static readonly SerializedFields s_Fields = new SerializedFields();
        internal class Part : JsonConverter
        {
            readonly GameObject m_Root;
            readonly AssetBundle m_Bundle;
            public Part(GameObject root, AssetBundle bundle) { m_Root = root; m_Bundle = bundle; }
            public override bool CanConvert(Type t) { return typeof(Object).IsAssignableFrom(t); }
            public override bool CanWrite { get { return false; } }
            public override void WriteJson(JsonWriter w, object value, JsonSerializer s) { throw new NotSupportedException(); }
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                if (r.TokenType != JsonToken.String) return null;
                if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return m_Bundle?.Load((string)r.Value, t);
                string[] part = ((string)r.Value).TrimStart('-').Split(':'), at = part[0].Split('@');
                Transform child = m_Root.transform;
                foreach (string step in at[0].Split('/'))
                {
                    Transform next = child.Find(step);
                    if (next == null) { next = new GameObject(step, true).transform; next.SetParentRaw(child); next.gameObject.m_IsAsset = false; }
                    child = next;
                }
                for (int i = 1; i < at.Length; i++)
                {
                    float[] xyz = at[i].Split(',').Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                    if (i == 1) child.localPosition = new Vector3(xyz[0], xyz[1], xyz[2]);
                    else child.localEulerAngles = new Vector3(xyz[0], xyz[1], xyz[2]);
                }
                if (((string)r.Value).StartsWith("-")) child.gameObject.SetActive(false);
                Component named = null;
                foreach (string k in part.Length > 1 ? part[1].Split('+') : new string[0])
                {
                    Type kind = Type.GetType("UnityEngine." + k) ?? Placeholder.Script(k);
                    if (kind == null) continue;
                    Component c = child.GetComponent(kind);
                    if (c == null) Placeholder.Fill(c = child.gameObject.AddComponent(kind));
                    if (named == null) named = c;
                }
                if (t == typeof(GameObject)) return child.gameObject;
                if (named != null && t.IsInstanceOfType(named)) return named;
                Component found = child.GetComponent(t);
                if (found == null) Placeholder.Fill(found = child.gameObject.AddComponent(t));
                return found;
            }
        }
        class SerializedFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var fields = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                    fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(IsSerialized));
                return fields;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in m_Loaded.Values) DestroyImmediate(o);
            m_Loaded.Clear();
            m_Entries.Clear();
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) { this.asset = asset; isDone = true; progress = 1f; }
        public Object asset { get; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; isDone = true; progress = 1f; }
        public AssetBundle assetBundle { get; }
    }
}
