using UnityEngine;

public class LimitZone : MonoBehaviour
{
    Transform player;
    public GH.CameraBehaviour camBehav;
    public HPHandler hp;
	// Use this for initialization
	void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Ends the game on every frame the player stays below y = -5.5.
        if(player.position.y <= -5.5f)
        {
            camBehav.stop = true;
            hp.GameOver();
        }
	}
}
