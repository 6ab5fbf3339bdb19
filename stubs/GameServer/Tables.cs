// Stand-in for the game's server: its data are the game's config tables (tab-separated text, a header line, ID in column 0) under Resources/.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    static class Tables
    {
        static readonly Dictionary<string, List<string[]>> Loaded = new Dictionary<string, List<string[]>>();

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
                    for (int i = 1; i < lines.Length; i++)
                    {
                        if (lines[i].Trim().Length > 0) rows.Add(lines[i].TrimEnd('\r').Split('\t'));
                    }
                }
            }
            Loaded[name] = rows;
            return rows;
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
