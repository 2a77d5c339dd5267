// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, RectTransform and
// RectTransformUtility on a canvas laid over the screen, Camera, MonoBehaviour)
// and for the player's frame loop, which the host (example/, tests) drives through StandIn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects sit in trees of Transforms whose roots are listed in StandIn.s_roots. Each RunFrame
    /// advances Time by 1/60 s, gathers the enabled MonoBehaviours of active objects, calls Start
    /// on those not yet started, then Update on all started ones, then steps every coroutine once.
    /// Start, Update and OnDestroy are looked up by reflection and cached per type. Destroy acts at
    /// once, unlike Unity, which delays it until after the current Update loop.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        public string name { get; set; } = "";

        public static void Destroy(Object obj)
        {
            // Destroying one component drops it from its object's list without calling its
            // OnDestroy, unlike Unity.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && c.gameObject != null) c.gameObject.m_components.Remove(c);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        internal bool m_destroyed;
        internal string m_scene;

        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            m_scene = StandIn.s_loadingScene;
            transform = new RectTransform();
            transform.gameObject = this;
            m_components.Add(transform);
            StandIn.s_roots.Add(this);
        }

        public bool activeSelf => m_active;
        public bool activeInHierarchy => m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) { m_active = value; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls them inside AddComponent;
            // the new behaviour only gets Start on the next RunFrame.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            m_components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components) if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        // 名前（"親/子" の道筋も）でアクティブなオブジェクトを探す
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject root in StandIn.s_roots.ToArray())
            {
                GameObject found = FindIn(root, path[0]);
                for (int i = 1; i < path.Length && found != null; i++)
                {
                    Transform child = found.transform.Find(path[i]);
                    found = child != null && child.gameObject.m_active ? child.gameObject : null;
                }
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindIn(GameObject obj, string name)
        {
            if (!obj.m_active) return null;
            if (obj.name == name) return obj;
            foreach (Transform child in obj.transform.m_children)
            {
                GameObject found = FindIn(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        internal void DestroyTree()
        {
            if (m_destroyed) return;
            foreach (Transform child in transform.m_children.ToArray()) child.gameObject.DestroyTree();
            m_destroyed = true;
            foreach (Component c in m_components) if (c is MonoBehaviour mb) StandIn.Call(mb, "OnDestroy");
            transform.SetParent(null);
            StandIn.s_roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        // 画面の上の位置（キャンバスは画面に重ねる作り）
        public Vector3 position { get; set; }
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];

        public Transform Find(string n)
        {
            foreach (Transform t in m_children) if (t.gameObject.name == n) return t;
            return null;
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (parent != null) parent.m_children.Remove(this);
            else StandIn.s_roots.Remove(gameObject);
            parent = p;
            if (p != null) p.m_children.Add(this);
            else if (!gameObject.m_destroyed) StandIn.s_roots.Add(gameObject);
        }

        public void SetAsLastSibling()
        {
            if (parent == null) return;
            parent.m_children.Remove(this);
            parent.m_children.Add(this);
        }

        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        // 中心を基準にした大きさ
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The camera is ignored and the result is always true; the point is simply offset by the
        /// rectangle's position, with no rotation or scale.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }

    public class Camera : Behaviour { }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_owner = this, m_routine = routine };
            if (StandIn.Step(co)) StandIn.s_coroutines.Add(co);
            return co;
        }
    }

    // 再生環境（Unity のプレイヤー）の代わり：フレームを回し、シーンとプレハブを作る
    public static class StandIn
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> s_prefabs = new Dictionary<string, Func<GameObject>>();
        internal static string s_loadingScene;
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        // 広告の代わりを読み込み失敗にする（テスト用）
        public static bool AdFails;

        public static IReadOnlyList<GameObject> Roots => s_roots;

        public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }
        public static void RegisterPrefab(string key, Func<GameObject> build) { s_prefabs[key] = build; }

        // 次のフレームで画面がタッチされる
        public static void Touch() { Input.s_next = true; }

        public static void Reset()
        {
            foreach (GameObject root in s_roots.ToArray()) root.DestroyTree();
            s_coroutines.Clear();
            Time.time = 0;
            Input.s_next = Input.s_now = false;
            AdFails = false;
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
        }

        // 1 フレーム
        public static void RunFrame()
        {
            Time.time += Time.deltaTime;
            Input.s_now = Input.s_next;
            Input.s_next = false;

            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject root in s_roots.ToArray()) Collect(root, list);
            foreach (MonoBehaviour mb in list)
            {
                if (mb.m_started || !IsLive(mb)) continue;
                mb.m_started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in list)
            {
                if (mb.m_started && IsLive(mb)) Call(mb, "Update");
            }
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (!IsLive(co.m_owner)) { s_coroutines.Remove(co); continue; }
                if (!Step(co)) s_coroutines.Remove(co);
            }
        }

        static bool IsLive(MonoBehaviour mb) => mb.enabled && mb.gameObject.activeInHierarchy;

        static void Collect(GameObject obj, List<MonoBehaviour> list)
        {
            if (!obj.m_active) return;
            foreach (Component c in obj.m_components) if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
            foreach (Transform child in obj.transform.m_children.ToArray()) Collect(child.gameObject, list);
        }

        // false で終わり
        internal static bool Step(Coroutine co)
        {
            // A yielded Coroutine, as returned by StartCoroutine, waits one frame here, unlike
            // Unity, which waits until that coroutine ends.
            if (co.m_routine.Current is AsyncOperation op && !op.isDone) return true;
            try
            {
                return co.m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return false;
            }
        }

        // Unity と同じく、いちばん派生したクラスのメソッドを呼ぶ
        internal static void Call(MonoBehaviour mb, string method)
        {
            Type type = mb.GetType();
            if (!s_methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                {
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_methods[(type, method)] = info;
            }
            if (info == null) return;
            try
            {
                info.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(mb.GetType().Name + "." + method + ": " + e.InnerException);
            }
        }
    }
}
