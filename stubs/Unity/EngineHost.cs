// Stand-in for the Unity engine's player loop and input (not a Unity API): the host (example,
// tests) steps frames with a chosen deltaTime, loads scenes through its own builder, delivers
// clicks, drags and drops to objects, and prints the object tree with what texts and images hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static string pendingScene;

        /// <summary>Builds the named scene: creates its root objects and attaches their scripts.</summary>
        public static Action<string> sceneLoader;
        /// <summary>Called with each prefab path the first time Resources.Load makes its placeholder.</summary>
        public static Action<string, GameObject> prefabLoader;
        /// <summary>Exceptions thrown by scripts (the engine logs them and goes on).</summary>
        public static readonly List<string> errors = new List<string>();
        public static string loadedScene = "";
        public static bool quitRequested;

        private class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float rate;
        }

        // ---------- frames ----------

        public static void Step(float deltaTime)
        {
            // Each frame sends only Start, Update and LateUpdate. FixedUpdate, OnGUI and the other
            // per-frame messages Unity sends are never called here.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    object r = CallMessage(mb, "Start");
                    if (r is IEnumerator)
                        StartCoroutine(mb, (IEnumerator)r);
                }
            }
            foreach (MonoBehaviour mb in all)
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                    CallMessage(mb, "Update");
            ResumeCoroutines(false);
            RunInvokes();
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                    CallMessage(mb, "LateUpdate");
            ResumeCoroutines(true);
            for (int i = 0; i < destroyQueue.Count; i++)
            {
                if (destroyQueue[i].Value <= Time.time)
                {
                    Object o = destroyQueue[i].Key;
                    destroyQueue.RemoveAt(i--);
                    if (!Object.IsNull(o))
                        DestroyNow(o);
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject go in roots.ToArray())
                    if (!go.keepOnLoad)
                        DestroyNow(go);
                loadedScene = scene;
                if (sceneLoader != null)
                    sceneLoader(scene);
            }
        }

        /// <summary>Lets the given seconds pass in frames of the given length.</summary>
        public static void Run(float seconds, float deltaTime = 0.1f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / deltaTime));
            for (int i = 0; i < frames; i++)
                Step(deltaTime);
        }

        public static void LoadScene(string name)
        {
            pendingScene = name;
        }

        /// <summary>Destroys every object and forgets all timers: a fresh engine for the next run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
                DestroyNow(go);
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            errors.Clear();
            pendingScene = null;
            loadedScene = "";
            quitRequested = false;
            Time.time = 0f;
            Time.frameCount = 0;
            Resources.ClearCache();
        }

        // ---------- scene registry ----------

        internal static void Register(GameObject go)
        {
            roots.Add(go);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
                roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        public static List<GameObject> RootObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in roots)
                if (!go.destroyed)
                    list.Add(go);
            return list;
        }

        public static List<GameObject> AllSceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in roots.ToArray())
                Collect(go.transform, list);
            return list;
        }

        private static void Collect(Transform t, List<GameObject> list)
        {
            if (t.destroyed)
                return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray())
                Collect(c, list);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in AllSceneObjects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour && !c.destroyed)
                        list.Add((MonoBehaviour)c);
            return list;
        }

        internal static void JoinScene(GameObject go)
        {
            foreach (Transform t in Subtree(go.transform))
                t.gameObject.isAsset = false;
            if (go.transform.parent == null)
                AddRoot(go);
        }

        private static List<Transform> Subtree(Transform t)
        {
            List<Transform> list = new List<Transform>();
            list.Add(t);
            for (int i = 0; i < list.Count; i++)
                list.AddRange(list[i].children);
            return list;
        }

        // ---------- life cycle ----------

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !c.gameObject.activeInHierarchy)
                return;
            Awake(mb);
            if (mb.enabled && !mb.destroyed && !mb.enabledSent)
            {
                mb.enabledSent = true;
                CallMessage(mb, "OnEnable");
            }
        }

        private static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken)
                return;
            mb.awoken = true;
            CallMessage(mb, "Awake");
        }

        internal static void Activated(GameObject go)
        {
            foreach (Transform t in Subtree(go.transform))
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed)
                        continue;
                    Awake(mb);
                    if (mb.enabled && !mb.enabledSent && !mb.destroyed && t.gameObject.activeInHierarchy)
                    {
                        mb.enabledSent = true;
                        CallMessage(mb, "OnEnable");
                    }
                }
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Transform t in Subtree(go.transform))
            {
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null)
                        continue;
                    StopCoroutines(mb);
                    if (mb.enabledSent)
                    {
                        mb.enabledSent = false;
                        CallMessage(mb, "OnDisable");
                    }
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (value)
            {
                Awake(mb);
                if (!mb.enabledSent)
                {
                    mb.enabledSent = true;
                    CallMessage(mb, "OnEnable");
                }
            }
            else if (mb.enabledSent)
            {
                mb.enabledSent = false;
                CallMessage(mb, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform t in Subtree(go.transform))
                {
                    foreach (Component c in t.gameObject.components.ToArray())
                        DestroyComponent(c, active);
                    t.gameObject.destroyed = true;
                }
                if (go.transform.m_Parent != null)
                    go.transform.m_Parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (comp is Transform)
            {
                DestroyNow(comp.gameObject);
            }
            else if (comp != null)
            {
                DestroyComponent(comp, comp.gameObject != null && comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb);
                CancelInvokes(mb);
                if (mb.enabledSent && active)
                {
                    mb.enabledSent = false;
                    CallMessage(mb, "OnDisable");
                }
                if (mb.awoken)
                    CallMessage(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>Sends OnApplicationQuit to every script, as the engine does when the game stops.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours())
                CallMessage(mb, "OnApplicationQuit");
            // The frame loop keeps running after this. Only this flag tells the host to stop,
            // whereas Unity's player ends.
            quitRequested = true;
        }

        // ---------- messages ----------

        private static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m))
                return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                    break;
            }
            methods[key] = m;
            return m;
        }

        internal static object CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e, mb);
                return null;
            }
        }

        public static void LogException(Exception e, Object context)
        {
            string text = (context == null ? "" : context.name + ": ") + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            errors.Add(text);
            Console.Error.WriteLine("Exception " + text);
        }

        // ---------- coroutines and invokes ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            if (routine == null)
            {
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            co.waitFor = null;
            co.wakeTime = 0f;
            co.endOfFrame = false;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e, co.owner);
                    co.done = true;
                    break;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is Coroutine)
                {
                    if (((Coroutine)y).done)
                        continue;
                    co.waitFor = y;
                    return;
                }
                if (y is WaitForSeconds)
                {
                    co.wakeTime = Time.time + ((WaitForSeconds)y).seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.endOfFrame = true;
                    return;
                }
                if (y is WWW)
                {
                    co.waitFor = y;
                    return;
                }
                return;
            }
            coroutines.Remove(co);
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    coroutines.Remove(co);
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                if (co.endOfFrame != endOfFrame)
                    continue;
                if (!endOfFrame && co.lastFrame == Time.frameCount)
                    continue;
                if (co.waitFor is Coroutine && !((Coroutine)co.waitFor).done)
                    continue;
                if (co.waitFor is WWW && !((WWW)co.waitFor).isDone)
                    continue;
                if (co.wakeTime > Time.time)
                    continue;
                Advance(co);
            }
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null)
                return;
            co.done = true;
            coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)mb)
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            InvokeEntry e = new InvokeEntry();
            e.owner = mb;
            e.method = method;
            e.time = Time.time + time;
            e.rate = rate;
            invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour mb)
        {
            invokes.RemoveAll(e => e.owner == (object)mb);
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.owner.destroyed)
                {
                    invokes.Remove(e);
                    continue;
                }
                // Invokes go on while the object is inactive (coroutines stop).
                if (e.time > Time.time)
                    continue;
                if (e.rate >= 0f)
                    e.time += Math.Max(e.rate, 0.0001f);
                else
                    invokes.Remove(e);
                CallMessage(e.owner, e.method);
            }
        }

        // ---------- assets, placeholders, cloning ----------

        internal static bool IsBlankable(Type type)
        {
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
                return false;
            string asm = type.Assembly.GetName().Name;
            return asm == "UnityEngine" || asm == "Plugins";
        }

        /// <summary>A blank stand-in for art or a prefab that is not here, named after its path.</summary>
        public static GameObject Placeholder(string name)
        {
            GameObject go = new GameObject(name, true);
            go.isPlaceholder = true;
            return go;
        }

        internal static GameObject BlankChild(GameObject parent, string name)
        {
            GameObject go = new GameObject(name, parent.isAsset);
            go.isPlaceholder = true;
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// Makes a scene object a placeholder (missing children and engine components come back blank),
        /// and fills the script's unassigned references to engine objects with blank children named
        /// after the fields, as a scene would hold them.
        /// </summary>
        public static T Fill<T>(T script) where T : Component
        {
            script.gameObject.isPlaceholder = true;
            for (Type t = script.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic)
                        continue;
                    if (f.GetValue(script) != null && !(f.GetValue(script) is Object && Object.IsNull((Object)f.GetValue(script))))
                        continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(GameObject))
                        f.SetValue(script, BlankChild(script.gameObject, f.Name));
                    else if (ft == typeof(Transform) || ft == typeof(RectTransform))
                        f.SetValue(script, BlankChild(script.gameObject, f.Name).transform);
                    else if (IsBlankable(ft))
                        f.SetValue(script, BlankChild(script.gameObject, f.Name).AddComponent(ft));
                    else if (ft == typeof(Sprite))
                        f.SetValue(script, new Sprite { name = f.Name });
                }
            }
            return script;
        }

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component)
                srcGo = ((Component)original).gameObject;
            if (srcGo == null)
            {
                if (original == null)
                    throw new ArgumentException("The Object you want to instantiate is null.");
                // An object outside the hierarchy comes back as a new blank instance with only its
                // name copied. Unity's Instantiate copies its serialized data as well.
                Object copy = (Object)Activator.CreateInstance(original.GetType());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                else if (pair.Key is Transform)
                    CopyTransform((Transform)pair.Key, (Transform)pair.Value);
            if (parent != null)
                root.transform.SetParent(parent, false);
            else
            {
                JoinScene(root);
                Activated(root);
            }
            if (original is GameObject)
                return root;
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, true);
            go.isPlaceholder = src.isPlaceholder;
            go.tag = src.tag;
            go.m_Active = src.m_Active;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.AttachTo(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.destroyed)
                    continue;
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.m_Parent = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        private static void CopyTransform(Transform src, Transform dst)
        {
            dst.localPosition = src.localPosition;
            dst.localScale = src.localScale;
            dst.localRotation = src.localRotation;
            RectTransform rs = src as RectTransform, rd = dst as RectTransform;
            if (rs != null && rd != null)
            {
                rd.sizeDelta = rs.sizeDelta;
                rd.anchorMin = rs.anchorMin;
                rd.anchorMax = rs.anchorMax;
                rd.pivot = rs.pivot;
            }
        }

        private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins";
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized)
                        continue;
                    // Private fields of game scripts are not copied, even ones marked
                    // SerializeField, which Unity's Instantiate does copy. Public fields are
                    // copied even when their type is one Unity would not serialize.
                    if (!engine && !f.IsPublic)
                        continue;
                    object v = f.GetValue(src);
                    // Event fields keep whatever the new instance was built with. Unity's
                    // Instantiate copies an event's persistent listeners to the clone.
                    if (v is Events.UnityEventBase)
                        continue;
                    f.SetValue(dst, Remap(v, map));
                }
            }
            Behaviour bs = src as Behaviour;
            if (bs != null)
                ((Behaviour)dst).enabled = bs.enabled;
        }

        private static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null)
                return null;
            object mapped;
            if (v is Object && map.TryGetValue(v, out mapped))
                return mapped;
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                if (a.Rank == 1)
                    for (int i = 0; i < a.Length; i++)
                        a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (v is IList && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in (IList)v)
                    copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a serializable class, is shared with the
            // original. Unity's Instantiate would give the clone its own copy.
            return v;
        }

        // ---------- input ----------

        private static T Nearest<T>(GameObject go, out GameObject at) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.components)
                    if (c is T && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled))
                    {
                        at = t.gameObject;
                        return (T)(object)c;
                    }
            }
            at = null;
            return null;
        }

        private static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null)
                return;
            GameObject at;
            if (Nearest<T>(go, out at) == null)
                return;
            foreach (Component c in at.components.ToArray())
            {
                if (!(c is T) || c.destroyed || (c is Behaviour && !((Behaviour)c).enabled))
                    continue;
                try
                {
                    call((T)(object)c);
                }
                catch (Exception e)
                {
                    LogException(e, c);
                }
            }
        }

        /// <summary>A click (press and release) on an active object, as the event system delivers it.</summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
                return false;
            // The click goes straight to the object named, with no raycast, so nothing covering it
            // can block it as it would in Unity's event system.
            PointerEventData data = new PointerEventData(null);
            data.pointerPress = go;
            data.pointerEnter = go;
            data.position = go.transform.position;
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            return true;
        }

        /// <summary>Drags one object and lets it go over another (drop).</summary>
        public static bool Drag(GameObject from, GameObject to)
        {
            if (from == null || !from.activeInHierarchy)
                return false;
            PointerEventData data = new PointerEventData(null);
            GameObject dragged;
            Nearest<IDragHandler>(from, out dragged);
            data.pointerDrag = dragged ?? from;
            data.pointerPress = from;
            data.position = from.transform.position;
            Send<IPointerDownHandler>(from, h => h.OnPointerDown(data));
            Send<IBeginDragHandler>(from, h => h.OnBeginDrag(data));
            if (to != null)
                data.delta = (Vector2)(to.transform.position - from.transform.position);
            // The whole drag is one OnDrag call with the full distance as delta. There is no drag
            // threshold and no OnInitializePotentialDrag, where Unity sends OnDrag on each frame
            // the pointer moves.
            Send<IDragHandler>(from, h => h.OnDrag(data));
            if (to != null && to.activeInHierarchy)
            {
                data.position = to.transform.position;
                data.pointerEnter = to;
                Send<IPointerEnterHandler>(to, h => h.OnPointerEnter(data));
                Send<IDropHandler>(to, h => h.OnDrop(data));
            }
            Send<IEndDragHandler>(from, h => h.OnEndDrag(data));
            Send<IPointerUpHandler>(from, h => h.OnPointerUp(data));
            if (to != null && to.activeInHierarchy)
                Send<IPointerExitHandler>(to, h => h.OnPointerExit(data));
            return true;
        }

        /// <summary>
        /// Finds a scene object by its path from a root ("Canvas/Panel/Button"), active or not; "name#k"
        /// is the k-th of the siblings with that name, counting from 0, as the tree prints them.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            List<Transform> level = new List<Transform>();
            foreach (GameObject root in RootObjects())
                level.Add(root.transform);
            Transform t = null;
            foreach (string part in parts)
            {
                t = Pick(level, part);
                if (t == null)
                    return null;
                level = t.children;
            }
            return t.gameObject;
        }

        private static Transform Pick(List<Transform> siblings, string part)
        {
            int hash = part.LastIndexOf('#');
            int index = 0;
            if (hash > 0 && int.TryParse(part.Substring(hash + 1), out index))
                part = part.Substring(0, hash);
            else
                index = 0;
            foreach (Transform c in siblings)
                if (c.name == part && !c.destroyed && index-- == 0)
                    return c;
            return null;
        }

        /// <summary>The object tree with each object's scripts and what its texts and images hold.</summary>
        public static string Tree(bool activeOnly = true)
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in RootObjects())
                Describe(root.transform, 0, activeOnly, sb);
            return sb.ToString();
        }

        private static void Describe(Transform t, int depth, bool activeOnly, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (activeOnly && !go.activeSelf)
                return;
            sb.Append(new string(' ', depth * 2)).Append(NameInTree(t));
            if (!go.activeSelf)
                sb.Append(" (inactive)");
            List<string> parts = new List<string>();
            foreach (Component c in go.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                string part = c.GetType().Name;
                if (c is UI.Text)
                    part = "Text \"" + ((UI.Text)c).text + "\"";
                else if (c is UI.Image)
                    part = "Image " + (((UI.Image)c).sprite == null ? "-" : ((UI.Image)c).sprite.name);
                else if (c.GetType().GetField("text") != null && c.GetType().GetField("text").FieldType == typeof(string))
                    part += " \"" + c.GetType().GetField("text").GetValue(c) + "\"";
                parts.Add(part);
            }
            if (parts.Count > 0)
                sb.Append(" [").Append(string.Join(", ", parts)).Append("]");
            sb.Append('\n');
            foreach (Transform c in t.children)
                if (!c.destroyed)
                    Describe(c, depth + 1, activeOnly, sb);
        }

        private static string NameInTree(Transform t)
        {
            if (t.parent == null)
                return t.name;
            int same = 0;
            foreach (Transform c in t.parent.children)
            {
                if (c == t)
                    break;
                if (c.name == t.name && !c.destroyed)
                    same++;
            }
            return same == 0 ? t.name : t.name + "#" + same;
        }
    }
}
