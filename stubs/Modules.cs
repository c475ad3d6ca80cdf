// Stand-ins for the Unity engine's modules the scripts use: UI (Text, Image, Slider, Button),
// SceneManagement (LoadScene at the end of the frame) and AI (a NavMeshAgent that walks straight).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount = 1f;
    }

    public class Slider : Component
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The swap happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.AI
{
    // Walks straight to its destination at its speed, facing where it goes.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 destination;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal override void Tick()
        {
            Vector3 d = destination - transform.position;
            if (!enabled || !hasPath || d.magnitude <= stoppingDistance)
            {
                return;
            }
            float step = System.Math.Min(speed * Time.deltaTime, d.magnitude - stoppingDistance);
            transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0f, d.z));
            transform.position += d.normalized * step;
        }
    }
}
