/*
 * Holds the chosen character and weapon indices across scene loads.
 */
using UnityEngine;

public class CharacterSelected : MonoBehaviour {
    public int character;
    public int weapon;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

}
