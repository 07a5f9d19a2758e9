// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (not available here): plain values kept in
// UnityEngine.PlayerPrefs under "OP_" + key (the real product hides them; this one doesn't).
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private const string Prefix = "OP_";

        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(Prefix + key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.HasKey(Prefix + key) ? PlayerPrefs.GetInt(Prefix + key) : defaultValue;
        }

        public static void SetBool(string key, bool value) { SetInt(key, value ? 1 : 0); }
        public static bool GetBool(string key, bool defaultValue = false) { return GetInt(key, defaultValue ? 1 : 0) != 0; }

        public static void SetLong(string key, long value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static long GetLong(string key, long defaultValue = 0)
        {
            return long.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { PlayerPrefs.SetString(Prefix + key, value); }
        public static string GetString(string key, string defaultValue = "")
        {
            return PlayerPrefs.HasKey(Prefix + key) ? PlayerPrefs.GetString(Prefix + key) : defaultValue;
        }

        // As the real ObscuredPrefs.DeleteAll, this clears every preference, plain PlayerPrefs included.
        public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
    }
}
