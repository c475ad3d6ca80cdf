using UnityEngine;

public class Shield : MonoBehaviour
{
    public float time;
    float timeTemp;
    HPHandler hp;
	// Use this for initialization
	void Start ()
    {
        hp = FindObjectOfType<HPHandler>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Set every frame so other code cannot end the shield early; vulnerability returns only
        // when time has elapsed.
        hp.vunerable = false;
        timeTemp += Time.deltaTime;
        if(timeTemp >= time)
        {
            hp.vunerable = true;
            Destroy(this.gameObject);
        }
	}
}
