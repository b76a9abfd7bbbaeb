// Stand-in for Renvonix's CSV Parser localizer (Renvonix.CSVParser.Localizer): sets the UILabel on
// its object to the text of its key. The table is read once from the CSV shipped with 002_part,
// looked up at Path.Combine(AppContext.BaseDirectory, "data", "Localization.csv"): a header line
// `Key,English[,...]`, then one `key,text` row per key; fields may be in double quotes ("" is a quote).
// A missing key (or file) leaves the key itself as the text. Written from the callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Renvonix.CSVParser
{
    public class Localizer : MonoBehaviour
    {
        /// <summary>The column read, by its header name.</summary>
        public static string language = "English";
        private static Dictionary<string, string> sTable;
        private static string sTableLanguage;

        [SerializeField] private string mKey = "";

        public string key
        {
            get { return mKey; }
            set { mKey = value ?? ""; }
        }

        public static string CsvPath { get { return Path.Combine(AppContext.BaseDirectory, "data", "Localization.csv"); } }

        void Start()
        {
            if (!string.IsNullOrEmpty(mKey)) SetText();
        }

        public void SetText()
        {
            UILabel label = GetComponent<UILabel>();
            if (label != null) label.text = Translate(mKey);
        }

        /// <summary>The text of `key` in the current language, or the key when it has none.</summary>
        public static string Translate(string key)
        {
            if (sTable == null || sTableLanguage != language) Load();
            string text;
            return key != null && sTable.TryGetValue(key, out text) ? text : key;
        }

        private static void Load()
        {
            sTable = new Dictionary<string, string>();
            sTableLanguage = language;
            if (!File.Exists(CsvPath)) { Debug.Log("Localizer: " + CsvPath + " not found"); return; }
            string[] lines = File.ReadAllLines(CsvPath);
            if (lines.Length == 0) return;
            int column = Array.IndexOf(ParseLine(lines[0]).ToArray(), language);
            if (column < 1) column = 1;
            for (int i = 1; i < lines.Length; i++)
            {
                List<string> f = ParseLine(lines[i]);
                if (f.Count > column && f[0].Length > 0) sTable[f[0]] = f[column];
            }
        }

        private static List<string> ParseLine(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c != '"') sb.Append(c);
                    else if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { fields.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(c);
            }
            fields.Add(sb.ToString());
            return fields;
        }
    }
}
