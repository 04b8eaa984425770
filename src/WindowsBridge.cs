/*
 * Static hooks between the game and the platform host. Each delegate starts as a no-op, so calling
 * it before a handler is assigned does nothing. The host can replace them to handle login,
 * leaderboards, payment, sharing, ads and event tracking.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class WindowsBridge {

    public static bool isLogin = false;

    static public System.Action UnityLoaded = () => { };

    static public System.Action OpenLogin = () => { };

    static public System.Action OpenLeadBoard = () => { };

    static public System.Action OpenPayPanel = () => { };

    static public System.Action<string, int> SubmitScore = (key, socre) => { };

    static public System.Action<string, byte[]> OpenSharePanle = (shareContent, pic) => { };

    static public System.Action ShowAd = () => { };

    static public System.Action<KTPlayLeaderboard.KTLeaderboardPaginator> GetGlobalLeadBoardComplete = (itor) => {
        if (LeaderBoardManager.ins != null) {
            // The manager is checked when the callback is invoked, and the paginator is passed on
            // through Loom's main-thread queue.
            Loom.QueueOnMainThread(() => {
                LeaderBoardManager.ins.WpOnLeaderBoard(itor);
            });
        }
    };

    static public System.Action<string, int, int> GetGlobalLeaderboardData = (key, page, socre) => { };

    static public System.Action<string> OpenPayPage = (idx) => { };

    static public System.Action<string, Dictionary<string, string>> TrackEvent = (eventName, data) => { };

}
