// Stand-in for Firebase.Analytics (Firebase SDK; not available here). Records the events it is given.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        public readonly long Value;
        public Parameter(string name, long value) { Name = name; Value = value; }
    }

    public static class FirebaseAnalytics
    {
        /// <summary>Logged events in order: name and its parameter (null when none).</summary>
        public static readonly List<KeyValuePair<string, Parameter>> Events = new List<KeyValuePair<string, Parameter>>();

        public static void LogEvent(string name) { Events.Add(new KeyValuePair<string, Parameter>(name, null)); }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Events.Add(new KeyValuePair<string, Parameter>(name, new Parameter(parameterName, parameterValue)));
        }
    }
}
