// Stand-in for the game's server: its data are the game's config tables (tab-separated text, a header line, ID in column 0) under Resources/.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class Tables
    {
        static readonly Dictionary<string, List<string[]>> Loaded = new Dictionary<string, List<string[]>>();
        static readonly Dictionary<string, string[]> Headers = new Dictionary<string, string[]>();

        /// <summary>The cell of a row of table name under the header column.</summary>
        public static string Cell(string name, string[] row, string column) { return row[Array.IndexOf(Headers[name], column)]; }

        /// <summary>The rows of table name whose ID (column 0) is id.</summary>
        public static List<string[]> Rows(string name, int id) { return Rows(name).FindAll(r => r[0].Trim() == id.ToString()); }

        /// <summary>A list cell of the tables ("[1,2]", "null" for none).</summary>
        public static List<int> Ints(string cell)
        {
            var list = new List<int>();
            foreach (string n in cell.Trim('[', ']').Split(',')) if (int.TryParse(n, out int v)) list.Add(v);
            return list;
        }

        /// <summary>The rows of table name (all its language files, e.g. BadWordsCfg_EN), empty if the data holds no such table.</summary>
        public static List<string[]> Rows(string name)
        {
            if (Loaded.TryGetValue(name, out List<string[]> rows)) return rows;
            rows = new List<string[]>();
            string folder = UnityEngine.Resources.Folder;
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.EnumerateFiles(folder, "*.txt", SearchOption.AllDirectories))
                {
                    string stem = Path.GetFileNameWithoutExtension(file);
                    if (!stem.Equals(name, StringComparison.OrdinalIgnoreCase) && !stem.StartsWith(name + "_", StringComparison.OrdinalIgnoreCase)) continue;
                    string[] lines = File.ReadAllLines(file);
                    if (lines.Length > 0) Headers[name] = lines[0].TrimEnd('\r').Split('\t');
                    for (int i = 1; i < lines.Length; i++)
                    {
                        if (lines[i].Trim().Length > 0) rows.Add(lines[i].TrimEnd('\r').Split('\t'));
                    }
                }
            }
            Loaded[name] = rows;
            return rows;
        }

        /// <summary>The script's fields of a data prefab under Resources (e.g. "Logic/MissionData").</summary>
        internal static JObject Prefab(string path)
        {
            foreach (JProperty script in JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Resources.Folder, path + ".prefab"))).Properties()) return (JObject)script.Value;
            return null;
        }

        /// <summary>The int in column of the row whose ID is id; 0 if there is none.</summary>
        public static int Int(string name, int id, int column)
        {
            foreach (string[] row in Rows(name))
            {
                if (row.Length > column && row[0].Trim() == id.ToString()) return Convert.ToInt32(row[column]);
            }
            return 0;
        }
    }
}
