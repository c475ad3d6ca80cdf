// Stand-in for the Unity engine's player loop: scenes, messages (Awake, Start, Update,
// OnTriggerEnter/Exit), coroutines, trigger spheres, deferred Destroy and scene loads, and the few
// calls a host (example/) makes to build scenes, play frames and press keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        // The host registers a builder for each scene index.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<string> log = new List<string>();
        public static Action<string> output = Console.WriteLine;
        public static int sceneIndex = -1;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyQueue = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static bool building;
        internal static int pendingScene = -1;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static HashSet<string> reported = new HashSet<string>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Print(string line)
        {
            log.Add(line);
            output(line);
        }

        // An exception is printed once for each distinct message and place, like Unity's console
        // with Collapse on.
        internal static void Report(string place, Exception e)
        {
            if (reported.Add(place + e.Message))
            {
                Print("Exception in " + place + ": " + e.GetType().Name + ": " + e.Message);
            }
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(go => go.activeInHierarchy).ToList();
        }

        // Takes an object and its children out of the scene, so that it is only a prefab.
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        public static void Press(KeyCode key)
        {
            keysNext.Add(key);
        }

        // Loads scene i at once: objects not kept by DontDestroyOnLoad go, the scene is built,
        // then its active objects wake.
        public static void LoadScene(int i)
        {
            // Unity's SceneManager.LoadScene completes in the next frame. Here the old objects go
            // and the new scene is built at once; only a load held in pendingScene waits for the
            // end of Frame.
            foreach (GameObject go in objects.Where(go => !go.transform.root.gameObject.kept).ToList())
            {
                Remove(go);
            }
            sceneIndex = i;
            Print("scene " + i + " loads");
            building = true;
            try
            {
                scenes[i]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToList())
            {
                Awaken(go);
            }
        }

        // Ends the world: every object, kept or not, and the frame's state.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                Remove(go);
            }
            destroyQueue.Clear();
            keysNext.Clear();
            keysDown.Clear();
            contacts.Clear();
            reported.Clear();
            log.Clear();
            pendingScene = -1;
            sceneIndex = -1;
            Time.timeScale = 1f;
            Time.time = 0f;
        }

        public static void Frame()
        {
            keysDown = keysNext;
            keysNext = new HashSet<KeyCode>();
            List<MonoBehaviour> scripts = Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in scripts)
            {
                if (b.enabled && b.gameObject.activeInHierarchy && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in scripts)
            {
                if (b.enabled && b.started && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update");
                }
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.IsDestroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                    continue;
                }
                co.wait -= Time.deltaTime;
                if (co.wait <= 1e-5f && !co.Step())
                {
                    coroutines.Remove(co);
                }
            }
            foreach (Component c in Live().SelectMany(go => go.components).ToList())
            {
                if (c.gameObject.activeInHierarchy)
                {
                    c.Tick();
                }
            }
            Triggers();
            Time.time += Time.deltaTime;
            foreach (GameObject go in destroyQueue.ToList())
            {
                Remove(go);
            }
            destroyQueue.Clear();
            if (pendingScene >= 0)
            {
                int i = pendingScene;
                pendingScene = -1;
                LoadScene(i);
            }
        }

        /// <summary>
        /// Unlike Unity, where trigger events need a Rigidbody on one of the two objects and follow
        /// the collider shapes, here any two colliders on different objects, one a trigger, touch
        /// when their positions are closer than the sum of their radii. Radii 0.5 and 1 at 1.2
        /// apart touch.
        /// </summary>
        static void Triggers()
        {
            List<Collider> all = Live().SelectMany(go => go.components.OfType<Collider>()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in contacts.Except(now).ToList())
            {
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    a.gameObject.SendMessage("OnTriggerExit", b);
                    b.gameObject.SendMessage("OnTriggerExit", a);
                }
            }
            foreach ((Collider a, Collider b) in now.Except(contacts).ToList())
            {
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
            contacts = now;
        }

        /// <summary>
        /// Unity sends OnDestroy to each script of a destroyed object. Here removal only marks the
        /// object and its children destroyed and drops them from the scene, with no message to any
        /// script.
        /// </summary>
        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }

        // Awake, once, for every component of the active objects under go.
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy || !go.inScene)
            {
                return;
            }
            // Unity calls OnEnable right after Awake on each enabled script. Here only Awake is
            // sent, and Start follows in the next Frame.
            foreach (Component c in go.components.ToList())
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    c.Init();
                    if (c is MonoBehaviour b)
                    {
                        Call(b, "Awake");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void Call(MonoBehaviour b, string message, object arg = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                }
                methods[(type, message)] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(type.Name + "." + message, e.InnerException);
            }
        }

        // Copies a hierarchy with its components' field values; references into the copied
        // hierarchy point at the copies.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                        else if (v is Array a)
                        {
                            Array arr = (Array)a.Clone();
                            for (int i = 0; i < arr.Length; i++)
                            {
                                if (arr.GetValue(i) is Object e && map.TryGetValue(e, out Object me))
                                {
                                    arr.SetValue(me, i);
                                }
                            }
                            f.SetValue(c, arr);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(parent == null ? src.name + "(Clone)" : src.name);
            go.tag = src.tag;
            go.selfActive = src.selfActive;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                Component copy = c.Copy();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }
    }
}
