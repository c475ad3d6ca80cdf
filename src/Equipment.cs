/*
 * Tracks how much of the equipped item remains and shows it as the remain image's fill. actualItem
 * is 1-based into itemCount, timeItems and buttons, with 0 meaning nothing equipped; ReplaceUses
 * must follow setting it. Timed items drain in Update, counted ones in Use, and both call
 * RemoveItem when empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Equipment : MonoBehaviour
{
    public int actualItem;
    private float timeTemp;
    private float uses;
    public float[] itemCount;
    public bool[] timeItems;
    public Image remain;
    public GameObject[] buttons;
    public float smoothTime;

    private void Start()
    {
        if(remain == null)
        {
            remain = GameObject.Find("Count").GetComponent<Image>();
        }
    }

    private void Update()
    {
        if (actualItem != 0)
        {
            if(itemCount[actualItem - 1] >= 2f)
            {
                remain.gameObject.SetActive(true);
            }
            else
            {
                remain.gameObject.SetActive(false);
            }

            if (timeItems[actualItem - 1])
            {
                timeTemp -= Time.deltaTime;
                // The *100*0.01 cancels out, so the fill is time left over full duration; e.g. 3
                // of 10 seconds gives 0.3.
                remain.fillAmount = (timeTemp / itemCount[actualItem - 1]) * 100 * 0.01f;
                if(timeTemp <= 0)
                {
                    RemoveItem();
                }
            }
            else
            {
                // Eases toward the uses fraction by smoothTime each frame rather than jumping.
                remain.fillAmount = Mathf.Lerp(remain.fillAmount, (uses / itemCount[actualItem - 1]) * 100 * 0.01f, smoothTime);
                if(uses <= 0)
                {
                    RemoveItem();
                }
            }
        }
        else
        {
            remain.gameObject.SetActive(false);
        }
    }

    public void Use()
    {
        if(timeItems[actualItem - 1] == false)
        {
            uses--;
            if(uses <= 0)
            {
                RemoveItem();
            }
        }
    }

    public void ReplaceUses()
    {
        uses = itemCount[actualItem - 1];
        timeTemp = itemCount[actualItem - 1];
        buttons[actualItem - 1].SetActive(true);
    }

    public void RemoveItem()
    {
        buttons[actualItem - 1].SetActive(false);
        // Resetting to 0 stops Update from indexing the arrays.
        actualItem = 0;
    }
}
