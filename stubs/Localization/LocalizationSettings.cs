// Stand-in for Unity's Localization package: locales from Data/locales.csv, string tables from Data/<table>.csv.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine.Localization
{
    public struct LocaleIdentifier
    {
        public string Code;
        public LocaleIdentifier(string code) { Code = code; }
    }

    public class Locale
    {
        public LocaleIdentifier Identifier;
    }
}

namespace UnityEngine.Localization.Settings
{
    public class LocalesProvider
    {
        public List<Locale> Locales = new List<Locale>();
    }

    // What InitializationOperation hands out: initialization completes at once (the locale list is loaded).
    public class InitializationHandle : IEnumerator
    {
        public object Current => null;
        public bool MoveNext() { _ = LocalizationSettings.AvailableLocales; return false; }
        public void Reset() { }
    }

    public class LocalizedStringDatabase
    {
        readonly Dictionary<string, List<string[]>> tables = new Dictionary<string, List<string[]>>();

        public string GetLocalizedString(string table, string key)
        {
            if (!tables.TryGetValue(table, out var rows))
                tables[table] = rows = LocalizationSettings.ReadCsv(table + ".csv");
            string[] row = null;
            for (int i = rows.Count - 1; i > 0 && row == null; i--)
                if (rows[i][0] == key) row = rows[i]; // a duplicated key: the later row wins
            // A missing key gives null in this stub, whereas the Localization package by default
            // returns a no-translation-found message.
            if (row == null) return null;
            int col = Array.IndexOf(rows[0], LocalizationSettings.SelectedLocale.Identifier.Code);
            return col > 0 && col < row.Length && row[col] != "" ? row[col] : row[1];
        }
    }

    public static class LocalizationSettings
    {
        static LocalesProvider locales;
        static Locale selected;

        public static IEnumerator InitializationOperation => new InitializationHandle();
        public static LocalizedStringDatabase StringDatabase { get; private set; } = new LocalizedStringDatabase();

        public static LocalesProvider AvailableLocales
        {
            get
            {
                if (locales != null) return locales;
                locales = new LocalesProvider();
                var rows = ReadCsv("locales.csv");
                for (int i = 1; i < rows.Count; i++)
                    locales.Locales.Add(new Locale { Identifier = new LocaleIdentifier(rows[i][0]) });
                return locales;
            }
        }

        public static Locale SelectedLocale
        {
            // With no locale chosen, the first row of locales.csv wins; the package picks one
            // through its startup selectors.
            get => selected ?? AvailableLocales.Locales[0];
            set => selected = value;
        }

        public static void ResetState()
        {
            selected = null;
            locales = null;
            StringDatabase = new LocalizedStringDatabase();
        }

        // RFC-4180 CSV: fields quoted with "..." may hold commas, quotes ("") and newlines.
        internal static List<string[]> ReadCsv(string file)
        {
            string s = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file));
            var rows = new List<string[]>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < s.Length && s[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < s.Length && s[i + 1] == '\n') i++;
                    row.Add(field.ToString()); field.Clear();
                    rows.Add(row.ToArray()); row.Clear();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row.ToArray()); }
            rows.RemoveAll(r => r.Length == 1 && r[0] == "");
            return rows;
        }
    }
}
