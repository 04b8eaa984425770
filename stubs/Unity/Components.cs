// Stand-in for the Unity engine (Animator, AudioSource, Camera, SpriteRenderer, Canvas): the
// members the scripts call, plainly. The animator remembers the state played and the triggers set;
// nothing is rendered and no sound is played.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string currentState = "";
        private float playedAt = Time.time;
        public readonly List<string> triggers = new List<string>();

        public void Play(string stateName)
        {
            currentState = stateName;
            playedAt = Time.time;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        /// <summary>Each state lasts one second: normalizedTime counts the seconds since it was played.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.state = currentState;
            info.normalizedTime = Time.time - playedAt;
            return info;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
        }

        public void Pause()
        {
        }

        public void UnPause()
        {
        }

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize = 5f;

        /// <summary>The camera tagged MainCamera, or failing that the first camera in the scene.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in EngineHost.AllSceneObjects())
                {
                    if (!go.activeInHierarchy)
                        continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c == null)
                        continue;
                    if (go.tag == "MainCamera")
                        return c;
                    if (first == null)
                        first = c;
                }
                return first;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        private Sprite m_Sprite;
        public Color color = Color.white;

        /// <summary>A placeholder's renderer shows a blank sprite named after the object.</summary>
        public Sprite sprite
        {
            get
            {
                if (m_Sprite == null && gameObject != null && gameObject.isPlaceholder)
                    m_Sprite = new Sprite { name = gameObject.name };
                return m_Sprite;
            }
            set { m_Sprite = value; }
        }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1f;
    }
}
