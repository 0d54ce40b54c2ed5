// Stand-in for UnityEngine.PlayerPrefs: integers by key, kept in the file PlayerPrefs.txt in
// Application.persistentDataPath (one "key<TAB>value" a line). Each call reads that file and each change writes it,
// so the preferences follow the data folder when it changes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.txt";

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Load();
            values[key] = value;
            Write(values);
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Load().TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>Writes the preferences to disk; each change is written already.</summary>
        public static void Save() { Write(Load()); }

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        private static Dictionary<string, int> Load()
        {
            var values = new Dictionary<string, int>();
            if (!File.Exists(FilePath)) return values;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.LastIndexOf('\t');
                int value;
                if (tab > 0 && int.TryParse(line.Substring(tab + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    values[line.Substring(0, tab)] = value;
            }
            return values;
        }

        private static void Write(Dictionary<string, int> values)
        {
            var lines = new List<string>();
            foreach (var pair in values)
                lines.Add(pair.Key + "\t" + pair.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(FilePath, lines);
        }
    }
}
