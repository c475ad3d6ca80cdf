/*
 * Holds HP and stamina, refilling both in Start, capping them every frame and reporting death when
 * HP reaches zero.
 */
using UnityEngine;

public class Stats : MonoBehaviour
{
    public float curHp;
    public float maxHp;
    public float curStamina;
    public float maxStamina;
    public bool chargeStamina;
    public float staminaChargeAmount;
    bool dead;
    
    // Use this for initialization
    void Start()
    {
        curHp = maxHp;
        curStamina = maxStamina;
    }

    // Update is called once per frame
    void Update()
    {
        if (curHp > maxHp)
        {
            curHp = maxHp;
        }
        if (chargeStamina == true)
            curStamina += staminaChargeAmount;
        if (curStamina > maxStamina)
        {
            curStamina = maxStamina;
        }

        if (curHp <= 0)
        {
            if (this.gameObject.CompareTag("Player"))
            {
                FindObjectOfType<HPHandler>().Die();
            }

            if (this.gameObject.CompareTag("Enemy"))
            {
              // The dead flag limits an enemy's Die to one call while its HP stays at or below
              // zero.
              if(!dead)
              {
                  this.GetComponent<Enemy>().Die();
                  dead = true;
                  
                }


            }
        }
    }

}
