/*
 * A pickup that acts when the player touches it: id 0 heals 4% of max HP and adds one money and
 * one point, while any other id fills the empty equipment slot. With randomItem set, Start rolls
 * the id from 1 to 6, and a nonzero moveSpeed makes it home in on the player every frame.
 */
using UnityEngine;

public class Item : MonoBehaviour
{

    public float moveSpeed;
    Transform player;
    Equipment equip;
    public int itemId;
    public bool randomItem;

    void Start()
    {
       if(randomItem)
        {
            Random.seed = System.DateTime.Now.Millisecond;
            itemId = Random.Range(1, 7);
        }
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        equip = FindObjectOfType<Equipment>();
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            if (itemId == 0)
            {
                FindObjectOfType<HPHandler>().TakeHeal(col.gameObject.GetComponent<Stats>().maxHp*0.04f);
                FindObjectOfType<Money>().money += 1;
                FindObjectOfType<LevelProgression>().points++;
            }
            else
            {
                // Other items are only taken when the slot is empty (0); otherwise the pickup is
                // still destroyed below.
                if(equip.actualItem == 0)
                {
                    equip.actualItem = itemId;
                    equip.ReplaceUses();
                }
               
            }
                Destroy(this.gameObject);
                
           
        }
    }
    void Update()
    {
        if(moveSpeed != 0)
        {
            this.transform.LookAt(player.position);
            this.transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        }
    }
}
