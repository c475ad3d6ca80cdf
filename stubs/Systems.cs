// Stand-in for the Unity engine's services the scripts use: time, input, PlayerPrefs (a text
// file), logging, quality, platform, audio (printed, clips are blank placeholders), trigger
// colliders, the animator and UnityEvents. Not Unity: no rendering, no sound, no physics engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;

        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
    }

    public enum KeyCode
    {
        C,
        X,
        Escape
    }

    public static class Input
    {
        // True in the frame after the host pressed the key.
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    // Kept in a plain text file: the path in PLAYERPREFS, else playerprefs.txt in the working
    // folder; written on Save and when the program ends.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only integers are kept, while Unity's PlayerPrefs also stores floats and strings.
        /// </summary>
        static Dictionary<string, int> values;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(Path))
                    {
                        foreach (string[] kv in File.ReadAllLines(Path).Select(l => l.Split('=')).Where(kv => kv.Length == 2))
                        {
                            values[kv[0]] = int.Parse(kv[1]);
                        }
                    }
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            File.WriteAllLines(Path, Values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message?.ToString());
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = index;
            Engine.Print("quality level " + index);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// Always reports LinuxPlayer, whereas Unity reports the platform the player is actually
        /// running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here; Unity's RangeAttribute keeps them in its min and max fields
        /// for the Inspector.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    // A named blank placeholder: there is no sound here.
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;

        public void Play()
        {
            Engine.Print("sound " + clip?.name + " plays");
        }

        public void Stop()
        {
            Engine.Print("sound " + clip?.name + " stops");
        }
    }

    // A sphere of radius around its object.
    public class Collider : Component
    {
        /// <summary>
        /// Unity's Collider base class has no radius; there it belongs to SphereCollider and
        /// CapsuleCollider.
        /// </summary>
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// Empty here, unlike Unity's struct, which carries the state's hash, length and normalized
    /// time.
    /// </summary>
    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    // An animator state as the controller asset holds it: its length, the state that follows,
    // its behaviours and its timed events (methods sent to the object's scripts).
    public class AnimatorState
    {
        public float length = 1f;
        public string next;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public List<(float time, string function)> events = new List<(float, string)>();
    }

    public class RuntimeAnimatorController : Object
    {
        public string defaultState;
        public Dictionary<string, AnimatorState> states = new Dictionary<string, AnimatorState>();
        public Dictionary<string, string> triggers = new Dictionary<string, string>();
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;
        public string state;
        float stateTime;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

        internal override Component Copy()
        {
            Animator a = (Animator)base.Copy();
            a.bools = new Dictionary<string, bool>(bools);
            a.floats = new Dictionary<string, float>(floats);
            return a;
        }

        internal override void Init()
        {
            if (runtimeAnimatorController != null && runtimeAnimatorController.defaultState != null)
            {
                Play(runtimeAnimatorController.defaultState);
            }
        }

        AnimatorState Current()
        {
            AnimatorState s = null;
            runtimeAnimatorController?.states.TryGetValue(state ?? "", out s);
            return s;
        }

        // A state the controller lacks is only recorded.
        public void Play(string stateName)
        {
            state = stateName;
            stateTime = 0f;
            foreach (StateMachineBehaviour b in Current()?.behaviours ?? new List<StateMachineBehaviour>())
            {
                b.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }

        /// <summary>
        /// Jumps straight to the mapped state within this call and ignores a name not in the map;
        /// in Unity a trigger is a parameter that the controller's transitions consume on a later
        /// update, and an unknown name gives a warning.
        /// </summary>
        public void SetTrigger(string name)
        {
            string to = null;
            if (runtimeAnimatorController != null && runtimeAnimatorController.triggers.TryGetValue(name, out to))
            {
                Play(to);
            }
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }

        internal override void Tick()
        {
            AnimatorState s = Current();
            if (s == null || !enabled)
            {
                return;
            }
            float before = stateTime;
            stateTime += Time.deltaTime;
            string at = state;
            foreach ((float time, string function) e in s.events)
            {
                if (e.time > before && e.time <= stateTime && state == at)
                {
                    gameObject.SendMessage(e.function);
                }
            }
            if (state == at && stateTime >= s.length && s.next != null)
            {
                Play(s.next);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T>(T arg);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }

    public class UnityEvent<T>
    {
        List<UnityAction<T>> listeners = new List<UnityAction<T>>();

        public void AddListener(UnityAction<T> call) { listeners.Add(call); }
        public void Invoke(T arg) { foreach (UnityAction<T> a in listeners.ToList()) a(arg); }
    }
}
