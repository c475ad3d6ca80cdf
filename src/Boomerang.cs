using UnityEngine;

/// <summary>
/// The thrown boomerang: flies out from where it was thrown, then comes back to the thrower's
/// Origin and is destroyed there, so that BoomerangUse may throw again. Its hits come from the
/// Skill on the same prefab.
/// </summary>
public class Boomerang : MonoBehaviour {

    public float moveSpeed;
    public float distance;

    Transform origin;
    Vector3 start;
    bool back;

	void Start () {
        origin = GameObject.Find("Origin").GetComponent<Transform>();
        start = transform.position;
	}

	void Update () {
        if (back)
        {
            transform.LookAt(origin.position);
            if (Vector3.Distance(transform.position, origin.position) <= moveSpeed * Time.deltaTime)
            {
                Destroy(this.gameObject);
            }
        }
        else if (Vector3.Distance(start, transform.position) >= distance)
        {
            back = true;
        }
        transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
	}
}
