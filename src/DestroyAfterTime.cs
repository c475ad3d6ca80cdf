/*
 * Destroys its object once time seconds have accumulated; the check comes before the increment, so
 * destruction happens one frame after the threshold.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {
    public float time;
    private float timeTemp;
	// Update is called once per frame
	void Update () {
        if(timeTemp >= time)
        {
            Destroy(this.gameObject);
        }
        else
        {
            timeTemp += Time.deltaTime;
        }
	}
}
