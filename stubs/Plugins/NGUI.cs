// Stands in for the NGUI parts src calls (global namespace): NGUITools.AddChild/Destroy,
// TweenPosition and TweenScale (moving over frames), UISprite, UILabel and UIPlaySound.
using System;
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// A copy of prefab (a new empty object when prefab is null) placed under parent at local
    /// position zero and scale one.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child;
        if (prefab == null)
        {
            child = new GameObject();
            if (parent != null)
            {
                child.transform.SetParent(parent.transform, false);
            }
        }
        else
        {
            child = (GameObject)UnityEngine.Object.Instantiate(prefab, parent == null ? null : parent.transform);
        }
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
        return child;
    }

    /// <summary>
    /// Destroys obj; a GameObject first leaves its parent, so it is out of the hierarchy at once.
    /// </summary>
    public static void Destroy(UnityEngine.Object obj)
    {
        if (obj == null)
        {
            return;
        }
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.transform.SetParent(null);
        }
        UnityEngine.Object.Destroy(obj);
    }
}

/// <summary>
/// Moves its object's localPosition linearly to a target over a duration, then disables itself.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float elapsed;

    /// <summary>
    /// Starts (or restarts) the move of go's localPosition from where it is now to pos.
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenPosition>();
        }
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.elapsed = 0f;
        tween.enabled = true;
        if (duration <= 0f)
        {
            go.transform.localPosition = pos;
            tween.enabled = false;
        }
        return tween;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= duration)
        {
            transform.localPosition = to;
            enabled = false;
            return;
        }
        float p = elapsed / duration;
        transform.localPosition = new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
    }
}

/// <summary>
/// Changes its object's localScale linearly to a target over a duration, then disables itself.
/// </summary>
public class TweenScale : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float elapsed;

    /// <summary>
    /// Starts (or restarts) the change of go's localScale from what it is now to scale.
    /// </summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = go.GetComponent<TweenScale>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenScale>();
        }
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.duration = duration;
        tween.elapsed = 0f;
        tween.enabled = true;
        if (duration <= 0f)
        {
            go.transform.localScale = scale;
            tween.enabled = false;
        }
        return tween;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= duration)
        {
            transform.localScale = to;
            enabled = false;
            return;
        }
        float p = elapsed / duration;
        transform.localScale = new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
    }
}

/// <summary>
/// An NGUI sprite; only its tint is used.
/// </summary>
public class UISprite : MonoBehaviour
{
    public Color color = Color.white;
}

/// <summary>
/// An NGUI text label.
/// </summary>
public class UILabel : MonoBehaviour
{
    public string text = "";
}

/// <summary>
/// An NGUI click sound; src only looks the component up.
/// </summary>
public class UIPlaySound : MonoBehaviour
{
}
