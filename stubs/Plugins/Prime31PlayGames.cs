// Stand-in for Prime31's Play Games services plug-in (not its code). Sign-in is not rebuilt: nobody is
// ever signed in, authenticate does not sign in, and a submitted score fails through submitScoreFailedEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope { Today, Week, AllTime }

public static class GPGManager
{
    public static event Action<string, string> submitScoreFailedEvent;
    public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;

    internal static void ScoreFailed(string leaderboardId, string error)
    {
        if (submitScoreFailedEvent != null) submitScoreFailedEvent(leaderboardId, error);
    }
}

public static class PlayGameServices
{
    static bool debugLog;

    public static void enableDebugLog(bool on) { debugLog = on; }

    public static bool isSignedIn() { return false; }

    public static void authenticate() { if (debugLog) Debug.Log("PlayGameServices: please sign in (sign-in is not available)"); }

    public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope scope, bool friendsOnly, bool centered) { }

    public static void submitScore(string leaderboardId, long score) { GPGManager.ScoreFailed(leaderboardId, "not signed in"); }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj) { Debug.Log(obj); }
    }
}
