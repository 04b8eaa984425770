// The server area's part of the scenes, as the host builds them: the leaderboard manager, the
// leaderboard button with its panel (tabs and the paged list), the feedback chat window, and the
// settings and rename panels' scripts. Objects and scripts only; no game logic and no game values.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void ServerPrefab(string path, GameObject go)
    {
        switch (path)
        {
            case "setupPanel":
                // The settings panel shows the player's name and rank; its rename button opens the rename window.
                setupPanelController setup = Add<setupPanelController>(go);
                setup.scrpit = go.transform.Find("renameButton").gameObject.AddComponent<commonOpenWindowButton>();
                break;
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
        if (Object.FindObjectOfType<NewGameController>() == null)
            Add<NewGameController>(Root("NewGameController"));
        if (Object.FindObjectOfType<setupButton>() == null)
            Child(canvas, "setupButton").AddComponent<setupButton>();

        // Leaderboards: the button opens the panel with the three tabs and the paged list.
        GameObject rangePanel = Child(canvas, "rangePanel");
        rangePanel.SetActive(false);
        Child(canvas, "Button_Pride").AddComponent<Button_Pride>().rangePanel = rangePanel;
        Tab<Tab_GlobalGk>(rangePanel, "Tab_GlobalGk");
        Tab<Tab_GlobalScore>(rangePanel, "Tab_GlobalScore");
        Tab<Tab_GlobalStar>(rangePanel, "Tab_GlobalStar");
        GameObject list = Child(rangePanel, "leadScroll");
        list.GetComponent<RectTransform>().sizeDelta = new Vector2(560f, 700f);
        Rows(Child(list, "Content"), 5);
        list.AddComponent<LeadBoardApater>();

        // Feedback chat: a window with the scrolling list of messages, opened by its button.
        GameObject window = GameObject.Find("Canvas_window");
        GameObject feedback = Child(window, "feedBackPanel");
        feedback.AddComponent<ScrollRect>();
        GameObject scroll = Child(feedback, "feedBackScroll");
        scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 600f);
        Rows(Child(scroll, "Content"), 1);
        scroll.AddComponent<FeedbackAdapter>();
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

    private static void Tab<T>(GameObject parent, string name) where T : Component
    {
        GameObject tab = Child(parent, name);
        tab.AddComponent<Image>();
        tab.AddComponent<Button>();
        tab.AddComponent<T>();
    }

    /// <summary>A list's first rows, laid out in the scene (the first one is the template for more).</summary>
    private static void Rows(GameObject content, int count)
    {
        for (int i = 0; i < count; i++)
            Child(content, "item" + i);
    }
}
