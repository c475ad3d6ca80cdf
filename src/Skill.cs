/*
 * A projectile that moves forward each frame and deals damage on trigger contact: player skills
 * hit objects tagged Enemy, and other skills hit the player through HPHandler.
 */
using UnityEngine;

public class Skill : MonoBehaviour {

    public bool PlayerSkill;
    public float damage;
    public bool destroyOnTouch;
    public float moveSpeed;
    public GameObject collisionEffect;


    public void OnTriggerEnter(Collider col)
    {
        if (PlayerSkill == true)
        {
            if (col.gameObject.CompareTag("Enemy"))
            {
                col.gameObject.GetComponent<Enemy>().TakeDamage(damage);
                if(collisionEffect != null)
                {
                    Instantiate(collisionEffect, col.transform.position, col.transform.rotation);
                }

                // Player skills with destroyOnTouch stop only at an enemy; other colliders let
                // them fly on.
                if (destroyOnTouch == true)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        else
        {
            if (col.gameObject.CompareTag("Player"))
            {
                FindObjectOfType<HPHandler>().TakeDamage(damage);
                if(collisionEffect != null)
                {
                    Instantiate(collisionEffect, col.transform.position, col.transform.rotation);
                }
            }

            // Enemy skills are destroyed on touching anything not tagged Enemy, so they pass
            // through enemies and stop at anything else.
            if(destroyOnTouch == true && col.gameObject.tag != "Enemy")
            {
                Destroy(this.gameObject);
            }
        }

    }

    void Update ()
    {
        this.transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
    }
}
