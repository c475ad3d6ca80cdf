/*
 * Converts gems into crystals in a panel that shows both balances from the Money component on a
 * parent and closes on Escape. Convert spends one gem for gemPrice crystals and saves both totals
 * under "gem" and "crystal", or opens the purchase window when no gems remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemConversion : MonoBehaviour {

    Money money;
    public Text crystalTxt;
    public Text gemTxt;

    public int gemPrice;

    public void Start()
    {
        money = GetComponentInParent<Money>();
    }

    public void Update()
    {
        crystalTxt.text = money.money.ToString();
        gemTxt.text = money.gems.ToString();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
        }
    }

    public void Convert()
    {
        if (money.gems >= 1)
        {
            money.gems--;
            // With gemPrice 100, 3 gems and 50 crystals become 2 gems and 150 crystals.
            money.money += gemPrice;
            PlayerPrefs.SetInt("gem", money.gems);
            PlayerPrefs.SetInt("crystal", money.money);
            PlayerPrefs.Save();
        }
        else
        {
            FindObjectOfType<ShowWindows>().IAPWindow();
        }
    }
}
