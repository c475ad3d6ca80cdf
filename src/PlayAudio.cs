using UnityEngine;

public class PlayAudio : MonoBehaviour {

    public string name;
	// Use this for initialization
	void Start ()
    {
        // Needs an AudioManager in the scene and a sound with this name.
        FindObjectOfType<AudioManager>().Play(name);
	}

}
