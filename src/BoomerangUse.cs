/*
 * Allows one thrown boomerang at a time: Launch spawns item at the Origin transform and clears
 * canUse, which Update restores once no Boomerang exists.
 */
using UnityEngine;

public class BoomerangUse : MonoBehaviour {

    public bool canUse;
    Animator anim;
    public Transform origin;
    public GameObject item;

    public void Start()
    {
        origin = GameObject.Find("Origin").GetComponent<Transform>();
    }

    public void Update()
    {
        if (FindObjectOfType<Boomerang>() == null)
        {
            canUse = true;
        }
    }

    public void Launch()
    {
        if (canUse)
        {
            FindObjectOfType<AudioManager>().Play("boomerang");
            Instantiate(item, origin.position, origin.rotation);
            canUse = false;
        }
    }
}
