// Stand-in for I2 Localization's LocalizationManager (I2.Loc; not available here): terms read from
// the language source Resources/I2Languages.tsv (tab-separated: Key, then one column per language).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static string[] languages;
        private static Dictionary<string, string[]> terms;
        private static string current;

        private static void Load()
        {
            if (terms != null) return;
            EngineHost.Resetting -= Unload;
            EngineHost.Resetting += Unload;
            terms = new Dictionary<string, string[]>();
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.tsv"));
            languages = lines[0].Split('\t');
            for (int i = 1; i < lines.Length; i++)
            {
                string[] row = lines[i].Split('\t');
                if (row[0].Length > 0) terms[row[0]] = row;
            }
            // Like I2, starts in the device language when the source has it, else the first language.
            string device = Application.systemLanguage.ToString();
            current = Array.IndexOf(languages, device) > 0 ? device : languages[1];
        }

        // A reset of the engine starts over as a new run of the game would.
        private static void Unload() { terms = null; }

        public static string CurrentLanguage
        {
            get { Load(); return current; }
            set
            {
                Load();
                if (Array.IndexOf(languages, value) <= 0) return;
                current = value;
                Localize.LocalizeAll();
            }
        }

        // The term's text in the current language, or null when the source lacks it.
        public static string GetTermTranslation(string Term)
        {
            Load();
            int column = Array.IndexOf(languages, current);
            return Term != null && terms.TryGetValue(Term, out string[] row) && column < row.Length ? row[column] : null;
        }
    }
}
