// The level's prefabs as the host builds them: tags and scripts that the block bundle's prefabs carry.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void LevelPrefab(string path, GameObject go)
    {
        switch (path)
        {
            case "block/Block":
                go.tag = "Grid";
                go.AddComponent<Animator>();
                go.AddComponent<AnimatorEvent>();
                break;
            case "block/GridBg":
                go.tag = "GridBg";
                go.AddComponent<Image>();
                break;
            case "IceBlock":
                go.tag = "Grid";
                go.AddComponent<Animator>();
                go.AddComponent<AnimatorEvent>();
                break;
        }
    }
}
