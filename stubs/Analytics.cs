// Stand-in for the analytics service: each event and screen is logged, nothing is sent.
using UnityEngine;

public static class Analytics
{
    public static void LogEvent(string category, string action, long value) => Debug.Log("Analytics event " + category + ": " + action + " " + value);
    public static void LogScreen(string name) => Debug.Log("Analytics screen " + name);
}
