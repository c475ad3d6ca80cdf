/*
 * Starts the next level when the player enters this trigger.
 */
using UnityEngine;

public class Portal : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            FindObjectOfType<LevelProgression>().NextLevel();
        }
    }
}
