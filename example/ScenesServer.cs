// The server area's part of the scenes, as the host builds them: the leaderboard panel's paged list,
// the level's boards, the feedback chat window and the rename panel's scripts. Objects and scripts
// only; no game logic and no game values.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void ServerPrefab(string path, GameObject go)
    {
        switch (path)
        {
            case "renamePanel":
                // The window sits in the panel (closing destroys its parent); the submit button is submitBtn.
                nameChangeEvent rename = Add<nameChangeEvent>(go.transform.Find("window").gameObject);
                Add<renameSubmit>(rename.submitBtn.gameObject);
                break;
        }
    }

    static partial void ServerScene(GameObject canvas)
    {
        GameObject level = EngineHost.Find("Canvas/FieldScene");
        if (level != null)
        {
            // The level's board (before play and on the result panel): rows, the player's rank and score.
            FieldScene scene = level.GetComponent<FieldScene>();
            ScorePanel(scene.GkInfoPanle);
            ScorePanel(scene.winPanle);
            return;
        }
        Add<FeedBackProxy>(Root("FeedBackProxy"));

        // The leaderboard panel's paged list, with a row for each player of a page, and the own rank.
        GameObject range = EngineHost.Find("Canvas/RangePanel");
        GameObject list = Child(range, "leadScroll");
        list.GetComponent<RectTransform>().sizeDelta = new Vector2(560f, 700f);
        Rows(Child(list, "Content"), 10);
        list.AddComponent<LeadBoardApater>();
        Child(range, "myRank").AddComponent<Text>();
        LeaderBoardManager.ins.rangePanel = range;

        // Feedback chat: a window with the scrolling list of messages, the input and its send
        // button, opened by its button.
        GameObject window = GameObject.Find("Canvas_window");
        GameObject feedback = Child(window, "feedBackPanel");
        feedback.AddComponent<ScrollRect>();
        GameObject scroll = Child(feedback, "feedBackScroll");
        scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 600f);
        Rows(Child(scroll, "Content"), 1);
        scroll.AddComponent<FeedbackAdapter>();
        GameObject send = Child(feedback, "sendBtn");
        send.AddComponent<Button>();
        send.AddComponent<feedBackSubmit>().mainInputField = Child(feedback, "mainInputField").AddComponent<InputField>();
        feedback.SetActive(false);
        Child(canvas, "Button_Feedback").AddComponent<showWindowBtn>().panel = feedback;
    }

    private static void ScorePanel(GameObject panel)
    {
        GameObject scores = Child(panel, "ScorePanel");
        Rows(Child(Child(scores, "RangeScroll"), "Content"), 5);
        Child(scores, "myRange").AddComponent<Text>();
        Child(scores, "myGk").AddComponent<Text>();
    }

    /// <summary>A list's first rows, laid out in the scene (the first one is the template for more).</summary>
    private static void Rows(GameObject content, int count)
    {
        for (int i = 0; i < count; i++)
            Child(content, "item" + i);
    }
}
