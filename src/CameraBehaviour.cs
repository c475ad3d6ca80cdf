using UnityEngine;

namespace GH
{
    /// <summary>
    /// Follows the player each frame at offset, unless stop is set (by a fall).
    /// </summary>
    public class CameraBehaviour : MonoBehaviour
    {
        public bool stop;
        public Vector3 offset;
        Transform player;

        void Start()
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }

        void Update()
        {
            if (!stop)
            {
                transform.position = player.position + offset;
            }
        }
    }
}
