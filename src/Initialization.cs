/*
 * On Awake, immediately replaces the current scene with build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Initialization : MonoBehaviour {

	void Awake () {
        SceneManager.LoadScene(1);
    }
}
