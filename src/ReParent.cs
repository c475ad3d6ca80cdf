/*
 * Moves this object under newParent in Start; a null newParent leaves it at the scene root.
 */
using UnityEngine;

public class ReParent : MonoBehaviour {

    public Transform newParent;
	// Use this for initialization
	void Start ()
    {
		if (newParent == null)
        {
            this.transform.parent = null;
        }
        this.transform.parent = newParent;
	}
	
	
}
