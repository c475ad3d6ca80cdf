/*
 * Handles the player's attack combos, rolls and elemental buffs. Each frame, Update reads the
 * animator's roll and canMove flags to decide whether the player is attacking or rolling. That
 * decision gates stamina regain, root motion, new attacks and the collider's trigger mode. Attack
 * plays numbered combo clips, and the combo count resets if no attack follows within maxInputTime.
 * Animation events open and close the damage collider, which the weapon trail and sword buff
 * attack mirror.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCombat : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Number of attacks in the current combo; the clip name uses it after increment, so the first
    /// attack plays clip 01.
    /// </summary>
    int actualCombo = 0;
    public int maxCombo;
    Animator anim;
    public float attackCooldown;
    public float maxInputTime;

    bool hasAttacked;
    public int weaponTypeId;
    public bool attacking = false;
    public float rollSpeed;
    float timeTemp;

    public GameObject weaponTrail;
    public GameObject DamageCollider;

    public bool rolling;

    public Button AttackButton;
    public Button RollButton;
    public GameObject buff;

    public GameObject[] effects;
    public GameObject[] buffAttacks;
    Transform origin;

    Stats stats;
    public ActionButtons action;
    Collider col;

    #endregion

    #region Unity Built-in functions

    // Use this for initialization
    void Start()
    {

        DamageCollider = GameObject.Find("Attack");
        weaponTrail = GameObject.Find("weaponTrail");
        col = GetComponent<Collider>();

        anim = GetComponent<Animator>();

        DamageCollider.SetActive(false);

        origin = GameObject.Find("Origin").GetComponent<Transform>();

        

        
        Reset();

        effects = new GameObject[3];
        buffAttacks = new GameObject[2];

        // GameObject.Find returns only active objects, so these lookups must run before the loop
        // below deactivates them.
        effects[0] = GameObject.Find("LightningEffect");
        effects[1] = GameObject.Find("FireEffect");
        effects[2] = GameObject.Find("IceEffect");

        buffAttacks[0] = GameObject.Find("FireAttack");

        for (int i = 0; i < effects.Length; i++)
        {
            effects[i].SetActive(false);
        }

        buffAttacks[0].SetActive(false);


        stats = GetComponent<Stats>();
        action = FindObjectOfType<ActionButtons>();


    }

    // Update is called once per frame
    void Update()
    {
        if (!action.havePlayer)
        {
            action.UpdatePlayer();
        }

        // Attacking means the animator forbids movement, except during a roll, where it is forced
        // false.
        rolling = anim.GetBool("roll");

        if (!rolling)
        {
            attacking = !anim.GetBool("canMove");
        }
        else
        {
            attacking = false;
        }

            if (!attacking && !rolling)
        {
            stats.chargeStamina = true;
        }
        else
        {
            stats.chargeStamina = false;
        }


        if (Input.GetKeyDown(KeyCode.C))
        {
            Attack();
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            Roll();
        }

        if (attacking)
        {
            anim.applyRootMotion = true;
        }

        if (!attacking)
        {
            anim.applyRootMotion = false;
        }

        // Resets the combo once Attack pushes the count past maxCombo; with maxCombo 3, an attack
        // at count 3 raises it to 4 and this sets it back to 0.
        if (actualCombo > maxCombo)
        {
            actualCombo = 0;
        }

        weaponTrail.SetActive(DamageCollider.activeInHierarchy);

        if (hasAttacked)
        {

            // Each Attack zeroes timeTemp; if maxInputTime seconds pass without another, the combo
            // ends.
            if (timeTemp >= maxInputTime)
            {
                hasAttacked = false;
                timeTemp = 0;
                actualCombo = 0;
            }
            else
            {
                timeTemp += Time.deltaTime;
            }

        }

        if (rolling)
        {
            // Rolling moves the player forward in local space at rollSpeed units per second, and
            // the collider becomes a trigger so it stops blocking physically.
            transform.Translate(Vector3.forward * rollSpeed * Time.deltaTime);
            col.isTrigger = true;
        }
        else
        {
            col.isTrigger = false;
        }

        // With no Buff in the scene, the stored prefab is cleared and the effects and first buff
        // attack are hidden.
        if (FindObjectOfType<Buff>() != null)
        {
            Buff activeBuff = FindObjectOfType<Buff>();
            Debug.Log(activeBuff.name);

            // A spawning buff supplies a prefab for OpenDamageColliders; otherwise the sword's
            // buff attack shows only while the damage collider is open.
            if (activeBuff.instanciate)
            {
                buff = activeBuff.thisBuff;
            }
            else
            {
                buffAttacks[activeBuff.swordId].SetActive(DamageCollider.activeInHierarchy);
            }

            // activeBuff.effect must be 0 to 2 to index effects.
            effects[activeBuff.effect].SetActive(true);
        }
        else
        {
            buff = null;
            effects[0].SetActive(false);
            effects[1].SetActive(false);
            effects[2].SetActive(false);
            buffAttacks[0].SetActive(false);
        }

    }

    #endregion

    /// <summary>
    /// Function to reset some values;
    /// </summary>
    public void Reset()
    {
        weaponTrail = GameObject.Find("weaponTrail");
    }

    /// <summary>
    /// Performs an attack action.
    /// </summary>
    public void Attack()
    {
        // Ignored while an attack animation still blocks movement, so combo steps advance only
        // once canMove returns.
        if (actualCombo <= maxCombo && !attacking)
        {
            actualCombo += 1;

            if (weaponTypeId == 0)
            {
                // A second attack with weaponTypeId 0 plays OHAttack02; weaponTypeId 1 uses the TH
                // prefix.
                anim.Play("OHAttack0" + actualCombo.ToString());

                if (actualCombo > 1)
                {
                    FindObjectOfType<AudioManager>().Play("attack1");
                }
                else
                {
                    FindObjectOfType<AudioManager>().Play("attack2");
                }

            }
            if (weaponTypeId == 1)
            {
                anim.Play("THAttack0" + actualCombo.ToString());
            }

            hasAttacked = true;
            timeTemp = 0;
        }

    }

    /// <summary>
    /// Performs an roll action.
    /// </summary>
    public void Roll()
    {
        if (!attacking && !rolling)
        {
            anim.Play("Roll");
           
        }


    }

    //////////////////////animation events///////////////////////////////

    public void OpenDamageColliders()
    {
        // The weapon trail follows this collider's active state in Update.
        DamageCollider.SetActive(true);

        if (buff != null)
        {
            Instantiate(buff, origin.position, origin.rotation);
        }
    }

    public void CloseDamageColliders()
    {
        DamageCollider.SetActive(false);
    }

}
