// The level-select scene (GK1) and the menu prefabs, as the host builds them: the objects the menu
// scripts find by name or hold in their fields, with the project's scripts attached where the
// scene or the prefab would carry them. No game logic and no game values.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void MenuScene(GameObject canvas)
    {
        // The scene object and the loading cover beside it.
        NewGameController controller = Child(canvas, "GKScene").AddComponent<NewGameController>();
        Child(canvas, "loading_center").AddComponent<Animator>();

        // The level list: page 0 holds the lock's place ("middle") and the stage cells. The page is
        // hidden until the controller shows it.
        GameObject grid = Child(canvas, "Grid");
        grid.SetActive(false);
        GameObject page = Child(grid, "Page1");
        // The lock's place answers only with what it holds (the lock is looked up there by name).
        new GameObject("middle").transform.SetParent(page.transform, false);
        Child(page, "StageGrid").AddComponent<StageGrid>();
        controller.levelPage = grid;
        EngineHost.Fill(controller);
        GuideLayer(controller);

        // The leaderboard with its tabs.
        GameObject range = Child(canvas, "RangePanel");
        range.SetActive(false);
        MenuButton(range, "Tab_GlobalGk").AddComponent<Tab_GlobalGk>();
        MenuButton(range, "Tab_GlobalScore").AddComponent<Tab_GlobalScore>();
        MenuButton(range, "Tab_GlobalStar").AddComponent<Tab_GlobalStar>();
        MenuButton(range, "Button_Close").AddComponent<closeWindowBtn>();
        Button_Pride pride = MenuButton(canvas, "Button_Pride").AddComponent<Button_Pride>();
        pride.rangePanel = range;

        // The settings corner: the foot button opens the details panel with the other buttons.
        GameObject foot = Child(canvas, "Foot Panel");
        GameObject details = Child(foot, "Details Panel");
        details.AddComponent<Animator>();
        GameObject setting = MenuButton(foot, "Setting Panel");
        Child(setting, "AimAtImage").AddComponent<Image>();
        Button_Setting settingButton = setting.AddComponent<Button_Setting>();
        settingButton.detailsPanel = details;
        MenuButton(details, "Button_Help").AddComponent<Button_Helping>();
        MenuToggle(details, "Button_Music").AddComponent<Button_ControllerMusic>();
        MenuToggle(details, "Button_Audio").AddComponent<Button_audioController>();
        MenuButton(details, "Button_Setup").AddComponent<setupButton>();
        MenuButton(details, "Button_Exemption").AddComponent<Exemption>();
        MenuButton(details, "Button_MoreGame").AddComponent<AndroidMoreGame>();
        commonOpenWindowButton exit = MenuButton(details, "Button_Exit").AddComponent<commonOpenWindowButton>();
        exit.panelName = "exitPanel";
    }

    static partial void MenuLevelScene(GameObject canvas);

    /// <summary>
    /// The menu area's part of the level scene: the guide layer, the result panel's way back to the
    /// level list, and the restart and share buttons of the result panels that the guide disables.
    /// </summary>
    static partial void MenuLevelScene(GameObject canvas)
    {
        FieldScene scene = canvas.transform.Find("FieldScene").GetComponent<FieldScene>();
        GuideLayer(scene);
        MenuButton(scene.winPanle, "Btn_GotoGk").AddComponent<Btn_GotoGk>();
        MenuButton(scene.winPanle, "Reset").AddComponent<ResetGame>();
        MenuButton(scene.winPanle, "Button_Share").AddComponent<Button_ShareSuccess>();
        MenuButton(scene.LosePanle, "Button_ShareFail").AddComponent<Button_ShareFail>();
    }

    static partial void MenuPrefab(string path, GameObject go)
    {
        switch (path)
        {
            // Tutorial overlays (asset bundle "block"). A tap on the overlay moves the guide on; the
            // overlays shown on the cleared board end the level; the last overlay of levels 1-4
            // leads to the next level, level 5's back to the level-select scene (where two overlays
            // stand in for the settings and help buttons), and that of levels 17-20 ends the guide.
            // The limit overlay (wordTeach) pulses the limit counter before its button answers. The
            // overlays after which the guide waits for a piece placed carry nothing: Gk5_3_new,
            // Gktime_2, GkEndless_1 and the first prop slot's (prop0).
            case "block/start":
            case "block/Gk1_1":
            case "block/Gk1_2":
            case "block/upToYou":
            case "block/Gk5_1":
            case "block/Gk5_1_new":
            case "block/prop1":
            case "block/prop2":
            case "block/Gk5_5_new":
                go.AddComponent<BtnPlayerNext>();
                break;
            case "block/wordTeach":
                guidePanel teach = go.AddComponent<guidePanel>();
                teach.putPanelTxt = MenuPart(go, "putPanelTxt").AddComponent<Text>();
                teach.selectPanelTxt = MenuPart(go, "selectPanelTxt").AddComponent<Text>();
                BtnPlayerNext teachNext = MenuPart(go, "Button_Next").AddComponent<BtnPlayerNext>();
                teachNext.destoryObj = go;
                teachNext.enabled = false;
                teach.trans = teachNext.transform;
                break;
            case "block/willDone":
                go.AddComponent<Btn_finishGuide>();
                break;
            case "block/Gk1_3":
            case "block/Gk3_2":
            case "block/Gk5_2":
                go.AddComponent<Btn_gotoOverPanle>();
                break;
            case "block/next":
                MenuPart(go, "Button_Next").AddComponent<Btn_freshNext>();
                break;
            case "block/Gk5_7_new":
                MenuPart(go, "Button_GoMain").AddComponent<Btn_freshGoMain>();
                break;
            case "block/GK6_6":
                MenuPart(go, "Setting_Panel_fresh").AddComponent<Button_freshSetting>().destoryObj = go;
                break;
            case "block/GK6_7":
                MenuPart(go, "Button_Help_fresh").AddComponent<Button_freshHelp>().destoryObj = go;
                break;
            case "setupPanel":
                Add<setupPanelController>(go).scrpit = MenuPart(go, "Button_Rename").AddComponent<commonOpenWindowButton>();
                MenuPart(go, "Button_Close").AddComponent<destoryWindowButton>();
                break;
            case "exitPanel":
                MenuPart(go, "Btn_ExitGame").AddComponent<Btn_ExitGame>();
                MenuPart(go, "cancleExitBtn").AddComponent<cancleExitBtn>();
                break;
            case "Panel/FreshmenPanel":
                MenuPart(go, "Content");
                Button_closeHelpWindow close = MenuPart(go, "Button_CloseHelp").AddComponent<Button_closeHelpWindow>();
                close.helpPanel = go;
                break;
            case "Panel/ExemptionPanel":
                MenuPart(go, "Button_CloseExemption").AddComponent<destoryWindowButton>();
                break;
            case "unLock":
                MenuPart(go, "unlockText").AddComponent<Text>();
                GameObject buyPanel = MenuPart(go, "buyStarPanel");
                Button_buyStar buy = MenuPart(buyPanel, "Button_buyStar").AddComponent<Button_buyStar>();
                buy.objPanel = buyPanel;
                break;
        }
    }

    /// <summary>
    /// The scene's guide layer: hidden until a guide step shows it, holding one backing child under
    /// the steps' overlays. A real object, not a blank: it holds only what is put in it.
    /// </summary>
    private static void GuideLayer(Scene scene)
    {
        GameObject guide = new GameObject("GuideCanvas");
        guide.transform.SetParent(scene.GuideCanvas.transform.parent, false);
        Object.DestroyImmediate(scene.GuideCanvas.gameObject);
        scene.GuideCanvas = guide.AddComponent<Canvas>();
        Child(guide, "mask").AddComponent<Image>();
        guide.SetActive(false);
    }

    /// <summary>A child of a prefab, made as the placeholder's own blank part.</summary>
    private static GameObject MenuPart(GameObject prefab, string name)
    {
        return prefab.transform.Find(name).gameObject;
    }

    private static GameObject MenuButton(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        return go;
    }

    private static GameObject MenuToggle(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<Toggle>();
        return go;
    }
}
