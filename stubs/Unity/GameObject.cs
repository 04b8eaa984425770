// Stand-in for the Unity engine (UnityEngine.GameObject): a node of the scene tree holding
// components, with activation, tags and lookup by name. Objects loaded as assets (prefabs) live
// outside the scene until they are instantiated; placeholder assets answer lookups with blanks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal bool isAsset;
        internal bool isPlaceholder;
        internal bool keepOnLoad;
        internal bool awoken;
        private RectTransform m_Transform;

        /// <summary>
        /// This stub accepts any string, while Unity throws when a tag not defined in the project
        /// is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform, while Unity gives a new GameObject a plain
            // Transform.
            m_Transform = new RectTransform();
            m_Transform.AttachTo(this);
            components.Add(m_Transform);
            EngineHost.Register(this);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            m_Transform = new RectTransform();
            m_Transform.AttachTo(this);
            components.Add(m_Transform);
            if (!asset)
                EngineHost.Register(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset)
                    return false;
                for (Transform t = m_Transform; t != null; t = t.parent)
                    if (!t.gameObject.m_Active)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            bool before = activeInHierarchy;
            m_Active = value;
            bool after = activeInHierarchy;
            if (!before && after)
                EngineHost.Activated(this);
            else if (before && !after)
                EngineHost.Deactivated(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.AttachTo(this);
            components.Add(c);
            if (!isAsset)
                EngineHost.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            // A placeholder asset creates and attaches a blank component of a blankable type,
            // where Unity would return null because none is attached.
            if (isPlaceholder && EngineHost.IsBlankable(type))
                return AddComponent(type);
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T)
                    list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.components)
                    if (!c.destroyed && c is T)
                        return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>
        /// This stub also searches inactive children, while Unity's GetComponentInChildren without
        /// its includeInactive flag skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T)
                    return (T)(object)c;
            for (int i = 0; i < m_Transform.childCount; i++)
            {
                T found = m_Transform.GetChild(i).gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        /// <summary>
        /// Finds an active scene object by name, or by a path "a/b" from a root object.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name == null)
                return null;
            if (name.Contains("/"))
            {
                GameObject found = EngineHost.Find(name.TrimStart('/'));
                return found != null && found.activeInHierarchy ? found : null;
            }
            foreach (GameObject go in EngineHost.AllSceneObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in EngineHost.AllSceneObjects())
                if (go.tag == tag && go.activeInHierarchy)
                    list.Add(go);
            return list.ToArray();
        }
    }
}
