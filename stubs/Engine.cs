// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, messages, prefabs
// and the frame loop, written from the game scripts' calls (not from Unity's code). There is no
// renderer, sound or editor; EngineHost is the host's side, which Unity itself would be.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as Unity's objects do.
        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && Dead(this); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives just the name, while Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, t => { t.position = position; t.rotation = rotation; });
        }

        static T Instantiate<T>(T original, Action<Transform> place) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = Cloning.CloneTree(source, null, map);
            Cloning.CopyFields(map);
            copy.name = source.name + "(Clone)";
            if (place != null) place(copy.transform);
            EngineHost.AwakeTree(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            EngineHost.destroyQueue.Add(new KeyValuePair<Object, float>(obj, EngineHost.time + t));
        }

        /// <summary>
        /// Removed scripts get no OnDisable or OnDestroy message here, unlike Unity, which sends
        /// them.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched here, so FindObjectsOfType<GameObject> is empty, unlike
            // Unity, which returns the active game objects.
            return EngineHost.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] bool selfActive = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AttachTransform(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            EngineHost.Register(this);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            AttachTransform(transform);
            EngineHost.Register(this);
        }

        void AttachTransform(Transform t)
        {
            t.gameObject = this;
            components.Add(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Deactivating sends no OnDisable, and reactivating a script that has already woken sends
        /// no OnEnable, because AwakeTree skips awoken scripts; Unity sends both each time.
        /// </summary>
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            if (value) EngineHost.AwakeTree(this);
        }


        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // During a scene build, Awake and OnEnable wait until the build ends, unlike Unity's
            // AddComponent, which runs them at once on an active object.
            EngineHost.AwakeComponent(c);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            components.Remove(c);
            c.destroyed = true;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        // Active objects only, as in Unity, starting with this one.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// The options argument is ignored, and inactive objects still receive the message, whereas
        /// Unity skips inactive objects and logs an error when RequireReceiver finds no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
            {
                if (!m.destroyed) Messages.Call(m, methodName, value);
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components) c.destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            destroyed = true;
            EngineHost.scene.Remove(this);
            EngineHost.prefabs.Remove(this);
        }

        /// <summary>
        /// Matches the whole name only, while Unity also accepts a slash-separated path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineHost.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// Any tag string is accepted and gives null when nothing matches, unlike Unity, which
        /// throws when the tag is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type t) { return owner.GetComponent(t); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends no OnEnable or OnDisable here, as Unity's property
        /// does.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float waitUntil;
        internal MonoBehaviour owner;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new Invocation(this, methodName, time, -1f)); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new Invocation(this, methodName, time, repeatRate));
        }

        public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => i.owner == (object)this); }

        public void CancelInvoke(string methodName)
        {
            EngineHost.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        }

        /// <summary>
        /// Starts even on an inactive object, where Unity logs an error and does not start the
        /// coroutine.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            if (EngineHost.Step(c)) EngineHost.coroutines.Add(c);
            return c;
        }

        public void StopAllCoroutines() { EngineHost.coroutines.RemoveAll(c => c.owner == (object)this); }
    }

    class Invocation
    {
        public MonoBehaviour owner;
        public string method;
        public float at, repeat;

        public Invocation(MonoBehaviour owner, string method, float delay, float repeat)
        {
            this.owner = owner;
            this.method = method;
            this.repeat = repeat;
            at = EngineHost.time + delay;
        }
    }

    // Finds a message by name on a script's type, private ones included; where a subclass declares
    // the same message, only the subclass's runs.
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
            }
            return cache[(type, name)] = found;
        }

        // An exception in a message is logged and the loop goes on, as in Unity.
        public static object Call(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            try
            {
                // A Start or other message that returns IEnumerator is only called, so its body
                // never runs, whereas Unity runs such a message as a coroutine.
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }

    // Instantiate's copy: the tree of objects and components, field values copied (lists, arrays
    // and [Serializable] classes too), references inside the copied tree pointed at the copies.
    static class Cloning
    {
        public static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            Transform st = source.transform;
            var copy = new GameObject(source.name, (Transform)Activator.CreateInstance(st.GetType()));
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[st] = copy.transform;
            copy.transform.SetParent(parent, false);
            foreach (Component c in source.components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        public static void CopyFields(Dictionary<object, object> map)
        {
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component) CopyObjectFields(pair.Key, pair.Value, map, 0);
            }
        }

        static void CopyObjectFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied too unless they are NonSerialized, while Unity's
                    // Instantiate copies only public and SerializeField fields.
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth + 1));
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null field of a [Serializable] class stays null, whereas Unity's serialization
            // gives the copy a new instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object) return map.TryGetValue(v, out object mapped) ? mapped : v;
            if (depth > 8) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            Type type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth));
                return list;
            }
            if (type.IsSerializable && type.Assembly != typeof(object).Assembly)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                CopyObjectFields(v, copy, map, depth);
                return copy;
            }
            // Other reference types, such as dictionaries, end up shared between the original and
            // the copy, where Unity, which does not serialize them, leaves the copy's own initial
            // value.
            return v;
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Looks only at direct children with the exact name, while Unity also follows
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string n)
        {
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            // Keeps world position and rotation but not scale, where Unity also adjusts localScale
            // to keep the lossy scale.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Vector3 target)
        {
            Vector3 dir = target - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
        }

        public void LookAt(Transform target) { LookAt(target.position); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Here simply the x and y of localPosition, while Unity measures it from the anchors'
        /// reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    // The host's side: what the Unity player itself does. Not Unity's API.
    public static class EngineHost
    {
        public static float FrameTime = 0.02f;
        public static Action<string> Log = Console.WriteLine;
        public static bool QuitRequested;
        public static string PersistentDataPath = ".";

        internal static List<GameObject> scene = new List<GameObject>();
        internal static HashSet<GameObject> prefabs = new HashSet<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static float time;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        internal static string loadedScene = "";
        static string pendingScene;
        static bool building;
        static float fixedAccumulator;

        public static IEnumerable<GameObject> SceneObjects { get { return scene.ToArray(); } }

        public static void RegisterScene(string name, Action build)
        {
            if (!builders.ContainsKey(name)) sceneOrder.Add(name);
            builders[name] = build;
        }

        internal static void Register(GameObject go) { scene.Add(go); }

        internal static bool RequestLoad(string name)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered with the host.");
                return false;
            }
            pendingScene = name;
            return true;
        }

        public static void LoadScene(string name)
        {
            if (!RequestLoad(name)) return;
            pendingScene = null;
            // Every object is destroyed, including ones that Unity would keep through
            // DontDestroyOnLoad.
            foreach (GameObject go in scene.ToArray()) go.DestroyTree();
            scene.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Physics.ResetState();
            loadedScene = name;
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) AwakeTree(go);
            // Passes the scene's position among the registered scenes, in place of Unity's build
            // index.
            foreach (MonoBehaviour m in Behaviours()) Messages.Call(m, "OnLevelWasLoaded", sceneOrder.IndexOf(name));
        }

        // Takes the object and its children out of the scene until they are instantiated.
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (Transform t in AllTransforms(root.transform))
            {
                scene.Remove(t.gameObject);
                prefabs.Add(t.gameObject);
            }
            return root;
        }

        static IEnumerable<Transform> AllTransforms(Transform t)
        {
            return new[] { t }.Concat(t.children.SelectMany(AllTransforms));
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || prefabs.Contains(go) || !go.activeInHierarchy) return;
            foreach (Transform t in AllTransforms(go.transform).ToArray())
            {
                if (!t.gameObject.activeInHierarchy || prefabs.Contains(t.gameObject)) continue;
                foreach (MonoBehaviour m in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) AwakeComponent(m);
            }
        }

        internal static void AwakeComponent(Component c)
        {
            var m = c as MonoBehaviour;
            if (m == null || m.awoken || building || prefabs.Contains(c.gameObject) || !c.gameObject.activeInHierarchy) return;
            m.awoken = true;
            Messages.Call(m, "Awake");
            if (m.enabled) Messages.Call(m, "OnEnable");
        }

        static MonoBehaviour[] Behaviours()
        {
            return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(m => m.enabled && !m.destroyed).ToArray();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Messages.Call(m, message);
            }
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m.started || !m.awoken) continue;
                m.started = true;
                Messages.Call(m, "Start");
            }

            float scaled = FrameTime * Time.timeScale;
            fixedAccumulator += scaled;
            while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }

            Time.deltaTime = scaled;
            time += scaled;
            Send("Update");
            Send("LateUpdate");

            foreach (Invocation i in invokes.Where(i => i.at <= time + 1e-6f).OrderBy(i => i.at).ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat >= 0) i.at += Math.Max(i.repeat, 1e-4f); else invokes.Remove(i);
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (!i.owner.gameObject.activeInHierarchy) continue;
                Messages.Call(i.owner, i.method);
            }

            // Coroutines resume after LateUpdate here, whereas Unity resumes yield null and
            // WaitForSeconds between Update and LateUpdate.
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.waitUntil > time + 1e-6f) continue;
                if (!Step(c)) coroutines.Remove(c);
            }

            foreach (var d in destroyQueue.Where(d => d.Value <= time + 1e-6f).ToArray())
            {
                destroyQueue.Remove(d);
                Object.DestroyImmediate(d.Key);
            }

            Input.NextFrame();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        // Runs a coroutine to its next yield; false when it has ended.
        internal static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            // Only WaitForSeconds delays a coroutine; any other yielded value, including a nested
            // coroutine or IEnumerator, resumes it the next frame instead of waiting for that one
            // to finish, as Unity does.
            var wait = c.routine.Current as WaitForSeconds;
            c.waitUntil = wait == null ? 0f : time + wait.seconds;
            return true;
        }

        public static void Press(string name) { Input.Press(name); }
        public static void Hold(string name) { Input.Hold(name); }
        public static void Release(string name) { Input.Release(name); }
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
        public static void SetMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }

        // Everything back to a fresh engine.
        public static void Reset()
        {
            foreach (GameObject go in scene.Concat(prefabs).ToArray()) go.DestroyTree();
            scene.Clear();
            prefabs.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            builders.Clear();
            sceneOrder.Clear();
            loadedScene = "";
            pendingScene = null;
            QuitRequested = false;
            time = 0f;
            fixedAccumulator = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.deltaTime = 0f;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Gizmos.drawn.Clear();
            Gizmos.color = Color.white;
            RenderSettings.ambientIntensity = 1f;
            RenderSettings.fogColor = Color.gray;
            Physics.ResetState();
        }
    }
}
