/// <summary>
/// Ranking ids of the global leaderboards; the names are sent as ranking_id.
/// </summary>
public enum LeaderBoardType
{
    gk_level,
    scoreCount,
    starCount,
}
