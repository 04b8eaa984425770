/*
 * A singleton helper for two kinds of visual effect. PlayAnimation draws a flipbook from a texture
 * array inside OnGUI and steps one shared frame counter at 15 frames per second. GetAnimatorBuyId
 * turns a prop id string into a new instance of an effect prefab loaded through ResManager from
 * the action/ folder. The two parts share no state; only the frame counter and its timer persist
 * between calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorHelper : SingletonTemplate<AnimatorHelper> {
    int nowFrame = 0;
    readonly string path = "action/";
    /// <summary>
    /// At 15 fps a new frame is due every 1/15 s, about 0.067 s.
    /// </summary>
    float fps = 15;
    float time = 0f;
    /// <summary>
    /// Must be called from OnGUI; frame state is shared, so two animations drawn through this
    /// singleton step the same counter, and each draws that counter within its own length.
    /// </summary>
    public void PlayAnimation(Texture[] tex, Rect rect) {
        // The modulo keeps the index in range when a longer array raised the shared counter:
        // counter 5 with 3 textures draws frame 2. The array must not be empty, as a modulo by
        // zero throws.
        GUI.DrawTexture(rect, tex[nowFrame % tex.Length], ScaleMode.ScaleToFit, true, 10);
        time += Time.deltaTime;
        // At most one frame is advanced per call, and any time past 1/15 s is dropped when time is
        // reset to 0.
        if (time >= 1.0f / fps) {
            nowFrame++;
            time = 0f;
            if (nowFrame >= tex.Length) {
                nowFrame = 0;
            }
        }
    }
    static Dictionary<string, int> param;
    /// <summary>
    /// Ids "1001" to "1008" each pick one prefab name. Any other id skips loading and returns null,
    /// and so does a loaded asset that is not a GameObject, because of the as cast.
    /// </summary>
    public GameObject GetAnimatorBuyId(string propId) {
        GameObject tmpObj = null;
        switch (propId) {
            case "1001":
                tmpObj = GameObject.Instantiate(ResManager.GetInstance().Load(path + "reback")) as GameObject;
                break;
            case "1002":
                tmpObj = GameObject.Instantiate(ResManager.GetInstance().Load(path + "time")) as GameObject;
                break;
            case "1003":
                tmpObj = GameObject.Instantiate(ResManager.GetInstance().Load(path + "clean")) as GameObject;
                break;
            case "1004":
                tmpObj = GameObject.Instantiate(ResManager.GetInstance().Load(path + "step")) as GameObject;
                break;
            case "1005":
                tmpObj = GameObject.Instantiate(ResManager.GetInstance().Load(path + "timeReflux")) as GameObject;
                break;
            case "1006":
                tmpObj = GameObject.Instantiate(ResManager.GetInstance().Load(path + "hammer")) as GameObject;
                break;
            case "1007":
                tmpObj = GameObject.Instantiate(ResManager.GetInstance().Load(path + "bomb")) as GameObject;
                break;
            case "1008":
                tmpObj = GameObject.Instantiate(ResManager.GetInstance().Load(path + "scoreUp")) as GameObject;
                break;
        }

        return tmpObj;
    }
    public void DoFlowHide(GameObject obj, direction dir, float timeScale = 0.5f, float speed = 10) {
    }

    public void DoFlowHide(GameObject obj, float angle, float timeScale = 0.5f, float speed = 10) {
    }

    public enum direction {
        left, right, top, button
    }

}
