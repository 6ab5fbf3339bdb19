// Stand-in for the scenes, prefabs and art that are not written (Unity engine): blank objects carrying the game's scripts, their serialized fields filled, a renderer its blank material.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine.Host
{
    public static class Placeholder
    {
        static Dictionary<string, Type> s_Scripts;
        static int s_Assemblies;

        /// <summary>The host's parts of a script's prefab that a blank placeholder can't guess, by script name: "Path/Name:Component+Component
        /// field=value" ("." the script's own object; a JSON value may name parts), "-" for one that starts hidden ("-." a prefab saved hidden). Such a script's fields named
        /// like a part (a list: the part's name with a number) take it.</summary>
        public static Func<string, string[]> Parts;

        /// <summary>A blank object carrying scriptType (may be null), its serialized fields filled two levels down.
        /// An asset is not in the scene (a prefab template); a scene object still needs Player.Awaken.</summary>
        public static GameObject Make(string name, Type scriptType, bool asset)
        {
            return Make(name, scriptType == null ? new Type[0] : new[] { scriptType }, asset, 2);
        }

        internal static GameObject Make(string name, Type[] scripts, bool asset, int depth)
        {
            var go = new GameObject(name, true);
            foreach (Type t in scripts) if (go.GetComponent(t) == null) go.AddComponent(t);
            foreach (Component c in go.m_Components.ToArray()) Fill(c, depth);
            foreach (Renderer r in go.GetComponents<Renderer>()) if (r.sharedMaterial == null) r.sharedMaterial = new Material { name = name };
            go.m_IsAsset = asset;
            return go;
        }

        /// <summary>Fills the serialized fields of c that are left null (views get blank child objects named after the field), but those named in keep.</summary>
        public static void Fill(Component c, ICollection<string> keep = null) { Fill(c, 2, keep); }

        static void Fill(Component c, int depth, ICollection<string> keep = null)
        {
            if (c is Transform) return;
            foreach (string part in Parts?.Invoke(c.GetType().Name) ?? new string[0]) MakePart(c.transform, part, depth);
            FillFields(c, c.GetType(), c.transform, depth, 0, keep);
        }

        static void MakePart(Transform root, string part, int depth)
        {
            string[] values = part.TrimStart('-').Split(' '), words = values[0].Split(':');
            Transform t = root;
            bool made = false;
            foreach (string name in words[0].Split('/').Where(n => n != "."))
            {
                Transform child = Enumerable.Range(0, t.childCount).Select(t.GetChild).FirstOrDefault(x => x.name == name);
                if (made = child == null) { child = new GameObject(name, true).transform; child.SetParentRaw(t); child.gameObject.m_IsAsset = false; }
                t = child;
            }
            if ((made || t == root && root.gameObject.m_IsAsset) && part.StartsWith("-")) t.gameObject.m_ActiveSelf = false;
            var added = new List<Component>();
            foreach (string script in words.Length < 2 ? new string[0] : words[1].Split('+'))
            {
                Type kind = typeof(Object).Assembly.GetType("UnityEngine." + script) ?? typeof(Object).Assembly.GetType("UnityEngine.UI." + script) ?? Script(script);
                if (kind != null) added.Add(t.GetComponent(kind) ?? t.gameObject.AddComponent(kind));
            }
            foreach (string[] value in values.Skip(1).Select(v => v.Split(new[] { '=' }, 2)))
                foreach (Component c in t.gameObject.m_Components)
                {
                    FieldInfo f = c.GetType().GetField(value[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f != null) f.SetValue(c, "[{".Contains(value[1][0]) ? JsonConvert.DeserializeObject(value[1], f.FieldType, new AssetBundle.Part(root.gameObject, null))
                        : Convert.ChangeType(value[1], f.FieldType));
                }
            foreach (Component c in added) Fill(c, depth);
        }

        // The parts below a script named like its field, nearest first, not inside another script's parts.
        static IEnumerable<Transform> PartsNamed(Transform root, Func<string, bool> named)
        {
            var queue = new Queue<Transform>(Enumerable.Range(0, root.childCount).Select(root.GetChild));
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (named(t.name)) yield return t;
                if (!t.gameObject.m_Components.Any(c => c is MonoBehaviour && c.GetType().Assembly != typeof(Object).Assembly))
                    for (int i = 0; i < t.childCount; i++) queue.Enqueue(t.GetChild(i));
            }
        }

        static void FillFields(object target, Type type, Transform parent, int depth, int nest, ICollection<string> keep = null)
        {
            for (; type != null && type != typeof(object) && (type.Assembly != typeof(Object).Assembly || type.Namespace == "UnityEngine.UI"); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Object.IsSerialized(f) && f.GetValue(target) == null && (keep == null || !keep.Contains(f.Name)))
                    {
                        object value = (nest == 0 && Parts?.Invoke(target.GetType().Name) != null ? Part(f, type, parent, depth) : null) ?? Blank(f.FieldType, f.Name, parent, depth, nest);
                        if (value != null) f.SetValue(target, value);
                    }
        }

        // A view field's part (a list: its parts named with a number, not those of a longer field's name), or null.
        static object Part(FieldInfo f, Type owner, Transform parent, int depth)
        {
            Type element = f.FieldType.IsArray ? f.FieldType.GetElementType()
                : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
            Type view = element ?? f.FieldType;
            if (view != typeof(GameObject) && !typeof(Component).IsAssignableFrom(view)) return null;
            string[] longer = owner.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(o => o.Name).Where(o => o.Length > f.Name.Length && o.StartsWith(f.Name)).ToArray();
            List<object> found = PartsNamed(parent, n => element == null ? n == f.Name
                : n.Length > f.Name.Length && n.StartsWith(f.Name) && n.Substring(f.Name.Length).All(char.IsDigit) && !longer.Any(n.StartsWith))
                .Take(element == null ? 1 : int.MaxValue).Select(t => view == typeof(GameObject) ? t.gameObject : (object)(t.GetComponent(view)
                    ?? (view.IsAbstract ? null : Filled(t.gameObject.AddComponent(view), depth - 1)))).Where(v => v != null).ToList();
            if (found.Count == 0) return null;
            if (element == null) return found[0];
            var list = (IList)(f.FieldType.IsArray ? Array.CreateInstance(element, found.Count) : Activator.CreateInstance(f.FieldType));
            for (int i = 0; i < found.Count; i++) if (f.FieldType.IsArray) list[i] = found[i]; else list.Add(found[i]);
            return list;
        }

        static Component Filled(Component c, int depth) { Fill(c, depth); return c; }

        static object Blank(Type type, string name, Transform parent, int depth, int nest)
        {
            if (type == typeof(string)) return "";
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (depth <= 0 || type.IsAbstract) return null;
                GameObject child = Make(name, type == typeof(GameObject) ? new Type[0] : new[] { type }, true, depth - 1);
                child.transform.SetParentRaw(parent);
                child.m_IsAsset = false;
                return type == typeof(GameObject) ? (object)child : child.GetComponent(type);
            }
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                object one = element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element) ? Blank(element, name, parent, depth, nest) : null;
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, one == null ? 0 : 1);
                    if (one != null) array.SetValue(one, 0);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                if (one != null) list.Add(one);
                return list;
            }
            if (nest < 4 && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object value = Activator.CreateInstance(type);
                FillFields(value, type, parent, depth, nest + 1);
                return value;
            }
            return null;
        }

        internal static Object Asset(Type type, string path, Type[] scripts = null)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var list = new List<Type>(scripts ?? new Type[0]);
                Type named = Script(name);
                if (list.Count == 0 && named != null) list.Add(named);
                if (typeof(Component).IsAssignableFrom(type) && !list.Any(type.IsAssignableFrom)) list.Add(type);
                GameObject go = Make(name, list.ToArray(), true, 2);
                return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            if (type.IsAbstract || type == typeof(TextAsset)) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        internal static Type Script(string name)
        {
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            if (s_Scripts == null || s_Assemblies != loaded.Length)
            {
                s_Assemblies = loaded.Length;
                s_Scripts = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (Assembly a in loaded)
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type t in types)
                        if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && !s_Scripts.ContainsKey(t.Name))
                            s_Scripts[t.Name] = t;
                }
            }
            return s_Scripts.TryGetValue(name, out Type found) ? found : null;
        }
    }
}
