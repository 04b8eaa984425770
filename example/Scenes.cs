// The scenes and prefabs of the game, as the host builds them: the root objects the code finds by
// name, with the project's own scripts attached where the scene or a prefab would carry them. No
// game logic and no game values: art and layout are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Builds the named scene (EngineHost.sceneLoader).</summary>
    public static void Load(string name)
    {
        switch (name)
        {
            case "GK1":
                LevelSelect();
                break;
            case "FieldScene":
                Level();
                break;
            default:
                throw new ArgumentException("no scene " + name);
        }
    }

    /// <summary>Attaches what a prefab carries when it is first loaded (EngineHost.prefabLoader).</summary>
    public static void Prefab(string path, GameObject go)
    {
        LevelPrefab(path, go);
        PropPrefab(path, go);
        MenuPrefab(path, go);
        StorePrefab(path, go);
        RewardPrefab(path, go);
        ServerPrefab(path, go);
    }

    // Each area of the game adds its prefabs' scripts and its objects in the scenes in its own file.
    static partial void LevelPrefab(string path, GameObject go);
    static partial void PropPrefab(string path, GameObject go);
    static partial void MenuPrefab(string path, GameObject go);
    static partial void StorePrefab(string path, GameObject go);
    static partial void RewardPrefab(string path, GameObject go);
    static partial void ServerPrefab(string path, GameObject go);
    static partial void MenuScene(GameObject canvas);
    static partial void StoreScene(GameObject canvas);
    static partial void RewardScene(GameObject canvas);
    static partial void ServerScene(GameObject canvas);
    static partial void LevelScene(GameObject canvas);
    static partial void PropScene(GameObject canvas);

    /// <summary>A root object of the scene; lookups of missing children answer with blanks.</summary>
    public static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        EngineHost.Fill(go.transform);
        return go;
    }

    /// <summary>A child object, made as a placeholder like the root.</summary>
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        EngineHost.Fill(go.transform);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>Attaches a script and fills its unassigned references to engine objects with blanks.</summary>
    public static T Add<T>(GameObject go) where T : Component
    {
        return EngineHost.Fill(go.AddComponent<T>());
    }

    /// <summary>Objects every scene has: camera, canvas and the window canvas with its mask.</summary>
    private static void Common()
    {
        GameObject camera = Root("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Root("Canvas").AddComponent<Canvas>();
        GameObject window = Root("Canvas_window");
        window.AddComponent<Canvas>();
        Child(window, "mask").SetActive(false);
    }

    private static void LevelSelect()
    {
        Common();
        Add<SimpleFramework.GlobalGenerator>(Root("GlobalGenerator"));
        if (GuiManager.ins == null)
            Add<GuiManager>(Root("GuiManager"));
        if (LeaderBoardManager.ins == null)
            Add<LeaderBoardManager>(Root("LeaderBoardManager"));
        if (UnityEngine.Object.FindObjectOfType<HttpServers>() == null)
            Add<HttpServers>(Root("HttpServers"));
        GameObject canvas = GameObject.Find("Canvas");
        MenuScene(canvas);
        StoreScene(canvas);
        RewardScene(canvas);
        ServerScene(canvas);
    }

    /// <summary>The level scene: the board, the drawer, the info panel with the start button, the result panel.</summary>
    private static void Level()
    {
        Common();
        GameObject canvas = GameObject.Find("Canvas");
        GameObject sceneObject = Child(canvas, "FieldScene");
        sceneObject.SetActive(false);
        FieldScene scene = Add<FieldScene>(sceneObject);
        Add<GameView>(sceneObject);
        scene.fieldTopLeftPoint.localPosition = new Vector3(-200f, 250f, 0f);
        scene.fieldBottomRightPoint.localPosition = new Vector3(200f, -250f, 0f);
        scene.inventoryTopLeftPoint.localPosition = new Vector3(-200f, -350f, 0f);
        scene.winPanle.name = "WinPanel";
        scene.PowerPanel = (GameObject)Resources.Load("PhysicalBuyPanel");

        GameObject begin = Child(scene.GkInfoPanle, "BeginGame");
        begin.AddComponent<Button>();
        Add<BeginGame>(begin);
        scene.PlayerBestStar = Children(scene.GkInfoPanle, "star", 3);
        scene.propPorItems = Transforms(Children(scene.GkInfoPanle, "propItem", 3));

        GameObject again = Child(scene.winPanle, "again");
        again.AddComponent<Button>();
        again.AddComponent<exitResetBtn>();
        GameObject next = Child(scene.winPanle, "next");
        next.AddComponent<Button>();
        Add<Next>(next).enabled = false;
        scene.btnArray = new GameObject[] { again, next };
        scene.xingArray = Children(scene.winPanle, "xing", 3);
        scene.rewardItem = Transforms(Children(scene.winPanle, "reward", 3));
        GameObject[] propButtons = Children(scene.PropPanle, "prop", 3);
        scene.propButtonImg = new Image[propButtons.Length];
        propGameController propBar = sceneObject.AddComponent<propGameController>();
        propBar.items = Transforms(propButtons);
        propBar.propNums = new Text[propButtons.Length];
        for (int i = 0; i < propButtons.Length; i++)
        {
            scene.propButtonImg[i] = propButtons[i].AddComponent<Image>();
            propBar.propNums[i] = Child(Child(propButtons[i], "numArea"), "propNum").AddComponent<Text>();
        }

        Child(Root("Background"), "Image").AddComponent<Image>();
        GameObject propBuffer = Root("propBuffer");
        propBuffer.AddComponent<AutoUpScore>().txt = propBuffer.AddComponent<Text>();
        scene.Btn_last_step.AddComponent<Button>();
        Add<BtnUseProp>(scene.Btn_last_step);
        Root("audio").AddComponent<AudioSource>();
        Root("otherAudio").AddComponent<AudioSource>();
        LevelScene(canvas);
        PropScene(canvas);
        RewardScene(canvas);
        StoreScene(canvas);
        MenuLevelScene(canvas);
        ServerScene(canvas);
        sceneObject.SetActive(true);
    }

    public static GameObject[] Children(GameObject parent, string prefix, int count)
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++)
            list[i] = Child(parent, prefix + i);
        return list;
    }

    private static Transform[] Transforms(GameObject[] objects)
    {
        return Array.ConvertAll(objects, go => go.transform);
    }
}
