using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hellmets.Services
{
    public static class Localization
    {
        private static Dictionary<string, string> s_table;

        public static bool Has(string key) => Table.ContainsKey(key);

        // A missing key gives the key itself, so the gap shows on screen.
        public static string Get(string key) => Table.TryGetValue(key, out string value) ? value : key;

        private static Dictionary<string, string> Table => s_table ??= Load();

        private static Dictionary<string, string> Load()
        {
            // One "key=value" a line; only the first '=' splits.
            Dictionary<string, string> table = new Dictionary<string, string>();
            TextAsset asset = Resources.Load<TextAsset>("Localization/en");
            foreach (string line in asset.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                int split = line.IndexOf('=');
                if (split > 0) table[line.Substring(0, split)] = line.Substring(split + 1);
            }
            return table;
        }
    }
}
