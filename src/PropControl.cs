/*
 * Plays a two-stage prop visual: the art object is shown first, and the effect object is shown
 * after a delay. The whole object is then destroyed a set time later. If either reference is
 * missing, it logs an error and destroys itself after 0.2 seconds. With the default values, the
 * effect appears at 0.8 s and the object is removed about 2.8 s after Start.
 */
using UnityEngine;

public class PropControl : MonoBehaviour
{
    public string AnimalName;

    public string playName;

    public string EffectName;

    //道具美术资源
    public Transform _ani;

    //道具特效
    public Transform _effect;

    /// <summary>
    /// Update only acts while this is true. It is set only after both references check as present
    /// in Start.
    /// </summary>
    private bool isStart;

    private bool PlayerEffect;

    public float destorTime = 2;

    public float delateTime = 0.8f;

    void Start()
    {
        if (_ani == null || _effect == null)
        {
            Util.LogError("animal name is nil or effect name is nil");
            Destroy(gameObject, 0.2f);
        }
        else
        {
            _ani.gameObject.SetActive (true);
            _effect.gameObject.SetActive(false);

            isStart = true;
            PlayerEffect = false;
        }

    }

    void Update()
    {
        if (isStart)
        {
            // This counts down by frame time, so the delay is in seconds, not frames.
            delateTime -= Time.deltaTime;

            if (delateTime <= 0)
            {
                PlayerEffect = true;
            }

            if (PlayerEffect)
            {
            _effect.gameObject.SetActive(true);
            Destroy(gameObject, destorTime);
            // Clearing this flag makes the activation and the Destroy call happen only once;
            // otherwise Destroy would be scheduled again on every frame.
            isStart = false;
            }
          }
    }
}
