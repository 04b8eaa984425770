using System.IO;
using Xunit;

public class DataTests
{
    [Fact]
    public void TextsComeFromTheLanguageSheet()
    {
        TestGame.NewGame();
        StringWriter log = new StringWriter();
        TextWriter stderr = System.Console.Error;
        System.Console.SetError(log);
        try
        {
            // A literal \n in the sheet is a line break.
            Assert.Equal("点击“回退”\n可回退至上一步", TestGame.Say("Gk2_common_2Txt"));
        }
        finally
        {
            System.Console.SetError(stderr);
        }
        Assert.DoesNotContain("not found", log.ToString());
    }

    [Fact]
    public void StarRewardTiersFollowTheClaimedOne()
    {
        TestGame.NewGame();

        // The next after a claimed id, the first when none or an unknown id, none after the last.
        Assert.Equal("1", StarRewardDAO.Instance.GetNextStarReward("").id);
        Assert.Equal("3", StarRewardDAO.Instance.GetNextStarReward("2").id);
        Assert.Equal("1", StarRewardDAO.Instance.GetNextStarReward("99").id);
        Assert.Null(StarRewardDAO.Instance.GetNextStarReward("5"));
    }
}
