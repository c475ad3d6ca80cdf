/*
 * Runs one enemy. At Start it finds the Player-tagged object, registers itself in
 * LevelProgression.AliveEnemies and spawns an effect. Each Update then chases the player with its
 * NavMeshAgent until in range and attacks on a cooldown. Ranged enemies get their range from
 * distance, and others from trigger enter and exit. Die only starts the death animation; the
 * removal, drops and destruction happen in Update once the animator's "dead" flag is set. The
 * shared timeTemp is the attack cooldown clock, and damage, stun and casting all reset it.
 */
using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour {
    NavMeshAgent agent;

    private Transform target;
    Stats thisStats;
    Stats player;
    Animator anim;

    bool InRange, canAttack;

    public bool stuned;
    public float stunTime;
    public float attackCooldown;

    public GameObject damageCollider;
    public bool ranged;

    float timeTemp;

    /// <summary>
    /// Agent speed captured at Start and restored each frame while the enemy can move.
    /// </summary>
    float speed;
    bool canMove;
    bool dieing;

    public GameObject skill;
    public Transform skillOrigin;
    public GameObject spawnEffect, dieEffect, damageEffect;

    public GameObject item, powerUp;

    Transform playerTransform;

    public float dropChance;
    
    public float maxRange;

	// Use this for initialization
	public void Start () {

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>();
        anim = GetComponent<Animator>();
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        agent = GetComponent<NavMeshAgent>();
        speed = agent.speed;
        thisStats = GetComponent<Stats>();
        canMove = true;

        playerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

        FindObjectOfType<LevelProgression>().AliveEnemies.Add(GetComponent<Enemy>());

        Instantiate(spawnEffect, transform.position, Quaternion.identity);
    }

    public void Die()
    {
        // Seeds Unity's global random generator from the current millisecond, which also affects
        // the later drop roll.
        Random.InitState(System.DateTime.Now.Millisecond);
        // Random.Range with int bounds excludes the maximum, so this plays "enemydeath1" or "enemydeath2".
        FindObjectOfType<AudioManager>().Play("enemydeath" + Random.Range(1, 3).ToString());
        // Blocks further damage, and disabling the agent stops movement.
        dieing = true;
        anim.SetTrigger("die");
        canMove = false;
        agent.enabled = false;
    }

    // Update is called once per frame
    public void Update () {
        // The enemy leaves the alive list before being destroyed, so the list holds no destroyed
        // entries.
        if (anim.GetBool("dead"))
        {
            Instantiate(dieEffect, transform.position, transform.rotation);
            FindObjectOfType<LevelProgression>().AliveEnemies.Remove(GetComponent<Enemy>());
            UIScript.Instance.GetPointShadow();
            //item spawn
            Instantiate(item, transform.position, Quaternion.identity);

            //powerup spawn
            float spawnValue = Random.value;
            Debug.Log(spawnValue.ToString());
            // A drop happens when the roll is below dropChance.
            if (spawnValue < dropChance)
            {
                // Random.value lies between 0 and 1, so a dropChance of 0.25 drops a power-up
                // about one kill in four; the power-up appears 0.2 units above the enemy.
                Instantiate(powerUp, new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), Quaternion.identity);
            }
            Destroy(this.gameObject);
        }

        if (ranged)
        {
            // Ranged enemies measure distance each frame; with maxRange 8 they stop and cast when
            // the player is closer than 8 units, and they face the player while able to move.
            if (Vector3.Distance(transform.position, playerTransform.position) < maxRange)
            {
                InRange = true;
                if (canMove)
                {
                    transform.LookAt(playerTransform.position);
                }
            }
            else
            {
                InRange = false;
            }
        }

        // Leaving range always switches off the melee hitbox.
        if (!InRange)
        {
            CloseDamageColliders();
        }

        if (!stuned && canMove)
        {
            if (!InRange)
            {
                if (target != null)
                {
                    agent.SetDestination(target.position);
                    agent.speed = speed;
                }
                else
                {
                    agent.speed = 0;
                }
            }
            // In range, the agent halts and timeTemp counts up; when it reaches attackCooldown it
            // is zeroed and an attack animation plays.
            if (InRange)
            {
                agent.speed = 0;
                if (timeTemp >= attackCooldown)
                {
                    timeTemp = 0;
                    Attack();
                }
                else
                {
                    timeTemp += Time.deltaTime;
                }
            }
        }

        // A stun holds the cooldown at zero, so the next attack waits a full cooldown after the
        // stun ends; the flag then follows the animator's "stun" bool.
        if (stuned == true)
        {
            timeTemp = 0;
        }
        stuned = anim.GetBool("stun");

        // This is read before the reset below, so the animator sees 0 while the enemy is in range
        // or has no target.
        anim.SetFloat("speed", agent.speed);

        if (canMove == false)
        {
            agent.speed = 0;
        }
        else
        {
            agent.speed = speed;
        }
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            InRange = true;
            // Entering the trigger primes the cooldown to 93% full, so with attackCooldown 2 the
            // first strike comes about 0.14 seconds later.
            timeTemp = attackCooldown * 0.93f;
        }
    }

    void OnTriggerExit (Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            InRange = false;
        }
    }

    public void Attack()
    {
        if (ranged)
        {
            anim.Play("Cast");
        }
        if(!ranged)
        {
            anim.Play("Attack");
        }   
    }

    public void OpenDamageColliders()
    {
        damageCollider.SetActive(true);
    }

    public void CloseDamageColliders()
    {
        damageCollider.SetActive(false);
    }
    public void TakeDamage(float damage)
    {
        
        // Damage during the death animation is ignored; otherwise it lowers curHp, restarts the
        // cooldown and marks the enemy stunned.
        if (!dieing)
        {
            anim.Play("Damage");
            thisStats.curHp -= damage;
            timeTemp = 0;
            stuned = true;
            FindObjectOfType<AudioManager>().Play("enemydamage");
        }
        

    }

    public void CastMagic()
    {
        // Spawns the skill at skillOrigin with the enemy's local rotation and restarts the
        // cooldown.
        Instantiate(skill, skillOrigin.position, transform.localRotation);
        timeTemp = 0;
    }
}
