/*
 * Each frame, places this object at the target's position plus the three offsets, but only when X,
 * Y and Z are all set; the target defaults to the Player-tagged object.
 */
using UnityEngine;

public class CopyPosition : MonoBehaviour {
    public bool X, Y, Z;
    public float XOffset, YOffset, ZOffset;
    public Transform target;
	// Use this for initialization
	void Start () {
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }
	}
	
	// Update is called once per frame
	void Update () {
        if(X && Y && Z)
        {
            transform.position = new Vector3(target.position.x + XOffset, target.position.y + YOffset, target.position.z + ZOffset);
        }
	}
}
