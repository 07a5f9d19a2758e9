// Stand-in for Firebase.Analytics (Firebase SDK; not available here).
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
        }
    }
}
