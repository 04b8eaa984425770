// Stands in for the KTPlay SDK leaderboard types: plain data holders, no service behind them.
using System.Collections;

namespace KTPlayLeaderboard
{
    /// <summary>
    /// One page of a leaderboard as the server tasks fill it in.
    /// </summary>
    public class KTLeaderboardPaginator
    {
        public string leaderboardName;

        public string myScore;

        public float myRank;

        /// <summary>
        /// KTUser entries.
        /// </summary>
        public ArrayList items;
    }

    public delegate void Callback(string result);
}

/// <summary>
/// One player of a leaderboard page.
/// </summary>
public class KTUser
{
    public string nickname;

    public string score;

    public string rank;

    public string userId;

    public string headerUrl;

    public string gender;

    public string city;

    public string snsUserId;

    public string loginType;
}
