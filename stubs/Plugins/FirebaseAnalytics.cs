// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics), used by the game's own
// CFireBaseManager: events are logged and kept in a public list.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static List<(string Name, string Parameter, int Value)> LoggedEvents = new List<(string Name, string Parameter, int Value)>();

        public static void LogEvent(string name)
        {
            LoggedEvents.Add((name, null, 0));
            Debug.Log("Firebase event: " + name);
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            LoggedEvents.Add((name, parameterName, parameterValue));
            Debug.Log("Firebase event: " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
