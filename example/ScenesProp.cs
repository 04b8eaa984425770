// The level's prop and buy parts as the host builds them: the buy, confirm, gift and pause panels of
// the level scene with the buttons they carry, the alarm, pause and skip buttons, and the scripts the
// prop panels and prop effects carry. A button's persistent calls (onClick) are scene data.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void PropPrefab(string path, GameObject go)
    {
        switch (path)
        {
            case "secGameBuyPropPanel":
                Child(go, "closeBtn").AddComponent<undoBuyPropBtn>();
                break;
            case "skipConfirmPanel":
                Add<skipConfirmController>(go);
                Child(go, "closeBtn").AddComponent<destoryWindowButton>();
                break;
            case "effect/HammerProp":
            case "effect/zhadan":
            case "effect/shikongluanliu":
                go.AddComponent<AutoDestory>();
                break;
        }
    }

    static partial void PropScene(GameObject canvas)
    {
        FieldScene scene = canvas.transform.Find("FieldScene").GetComponent<FieldScene>();
        PropBuyPanel(scene.BuyTimePanle, PropManager.PropType.Time, StageData.GameType.time);
        PropBuyPanel(scene.BuyStepPanle, PropManager.PropType.Move, StageData.GameType.move);
        PropBuyPanel(scene.BuyCleanPanle, PropManager.PropType.Clean, StageData.GameType.clean);
        PropScript<Button_buyProp>(Child(scene.BuyGoBackCountPanle, "buyBtn"), b => b.propType = PropManager.PropType.GoBack);
        PropScript<Button_quitBackCount>(Child(scene.BuyGoBackCountPanle, "cancleBtn"), b => b.backCountPanel = scene.BuyGoBackCountPanle);
        Child(scene.presentPhyPanel, "useBtn").AddComponent<usePresentBackCount>();
        PropScript<Button_quitBackCount>(Child(scene.presentPhyPanel, "cancleBtn"), b => b.backCountPanel = scene.presentPhyPanel);

        scene.usePropConfirmPanel.SetActive(false);
        Child(scene.usePropConfirmPanel, "descriptionTxt").AddComponent<Text>();
        PropScript<gamesePropBtn>(Child(scene.usePropConfirmPanel, "submitBtn"), b => b.panel = scene.usePropConfirmPanel);
        PropScript<Button_buyTimePanel>(Child(scene.usePropConfirmPanel, "cancleBtn"), b => b.obj = scene.usePropConfirmPanel);

        PropScript<Button_alarmPanel>(scene.functionIcon, b => b.alarmPanel = scene.alarmPanel);
        Child(scene.TopPanle, "TimeCount");
        Child(scene.TopPanle, "skipBtn").AddComponent<skipSuccessBtn>();

        GameObject pause = Child(scene.TopPanle, "pauseBtn");
        Image pauseIcon = pause.AddComponent<Image>();
        pause.AddComponent<Button>().onClick.AddListener(scene.pauseGame);
        pause.GetComponent<Button>().onClick.AddListener(() => scene.pausePanel.gameObject.SetActive(true));
        scene.pausePanel.gameObject.SetActive(false);
        PropScript<undoExitGame>(Child(scene.pausePanel.gameObject, "continueBtn"), b =>
        {
            b.panel = scene.pausePanel.gameObject;
            b.iconImg = pauseIcon;
        });
    }

    /// <summary>
    /// A script with the references the scene sets; the others stay unset, as these scripts then
    /// look up their panel and the window mask themselves.
    /// </summary>
    private static T PropScript<T>(GameObject go, Action<T> set) where T : Component
    {
        T script = go.AddComponent<T>();
        set(script);
        return script;
    }

    /// <summary>A buy panel: its buy button buys the panel's prop, its cancel button declines.</summary>
    private static void PropBuyPanel(GameObject panel, PropManager.PropType prop, StageData.GameType gameType)
    {
        PropScript<Button_buyProp>(Child(panel, "buyBtn"), b => b.propType = prop);
        PropScript<Button_buyTimePanel>(Child(panel, "cancleBtn"), b =>
        {
            b.obj = panel;
            b.gameType = gameType;
        });
    }
}
