using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour {
    //when loading extra scene do not destroy this object so the 
    //music keeps playing
	void Awake () {
        DontDestroyOnLoad(this.gameObject);
    }
}
