/*
 * Tints the attached sprite, writes the score into its child label, and destroys the whole object
 * 0.9 seconds after it starts, making a short-lived effect.
 */
using UnityEngine;

/// 
/// 消除方块动画
/// 
public class GridAnimator : MonoBehaviour
{
    public Color color;
    public int score;
    void Start()
    {
        UISprite sprite = this.GetComponent<UISprite>();
        sprite.color = this.color;
        GameObject labelGridScore = this.transform.FindChild("labelGridScore").gameObject;
        labelGridScore.GetComponent<UILabel>().text = score + string.Empty;
        Destroy(this.gameObject, 0.9f);
    }
}
