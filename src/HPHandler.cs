/*
 * Manages the player's health bar, damage and death flow. Update eases the bar toward curHp/maxHp
 * and mirrors the animator's "vunerable" flag, except during the post-revive grace period. Die
 * starts a countdown that ends in GameOver, which saves the highscore and crystals and shows the
 * game-over window. Ressurect, optionally paid with a gem, closes that window, heals and
 * repositions the player, and grants four seconds without damage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GH;

public class HPHandler : MonoBehaviour {

    public GameObject hpBarr;

    public Image hpFill;

    public float smoothTime;

    Stats player;

    Animator playerAnim;

    public GameObject GameOverUI;

    public Text levelResult;

    LevelProgression level;

    public DeathUI deathUI;

    public bool startDie;
    float timeTemp;
    float savedPoints;
    public float dieTime;

    [HideInInspector]
    public bool vunerable;
    bool reviving, revived;

    public GameObject explosion;

    public bool usedGem;

    // Use this for initialization
    void Start () {

        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>();
        playerAnim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        level = FindObjectOfType<LevelProgression>();
        

        Reset();

	}

    public void Update()
    {
        // The *100 and *0.01 cancel out, leaving the health ratio; 30 of 120 HP sets a target of
        // 0.25, which the bar approaches by smoothTime per frame.
        hpFill.fillAmount = Mathf.Lerp(hpFill.fillAmount, ((player.curHp / player.maxHp) * 100) * 0.01f, smoothTime);
        if (!reviving)
        {
            vunerable = playerAnim.GetBool("vunerable");
        }
        
        if (startDie)
        {
            // A second death after a gem revive goes straight to GameOver without waiting for
            // dieTime.
            if(usedGem && revived)
            {
                GameOver();
            }
            if(timeTemp >= dieTime)
            {
                GameOver();
                timeTemp = 0;
            }
            else
            {
                timeTemp += Time.deltaTime;
            }
        }
    }

    public void Reset()
    {
        hpBarr.SetActive(true);
    }

    public void Die()
    {
        // Below y -5.5, no death animation or timer is started here.
        if (player.gameObject.transform.position.y <= -5.5f)
        {
            return;
        }
        playerAnim.Play("Die");
        startDie = true;
        
    }

    public void GameOver()
    {
        // One death or fall ends the game once; a revive hides the window again.
        if (GameOverUI.activeSelf)
        {
            return;
        }
        player.curHp = 0;
        player.curStamina = 0;

        // highscore keeps the largest LvlsPast reached, while "killed" stores this run's rounded
        // points total.
        if (PlayerPrefs.GetInt("highscore") < level.LvlsPast)
        {
            PlayerPrefs.SetInt("highscore", level.LvlsPast);
            PlayerPrefs.Save();
        }
        // Run points not saved yet are added to the saved crystal total, for example 200 saved plus
        // 35.4 points gives 235; after a revive, only the points gained since the last game over.
        int money = PlayerPrefs.GetInt("crystal") + Mathf.RoundToInt(level.points - savedPoints);
        savedPoints = level.points;
        PlayerPrefs.SetInt("crystal", money);
        PlayerPrefs.SetInt("killed", Mathf.RoundToInt(level.points));
        PlayerPrefs.Save();

        ManagerScript.Instance.RestartGame();
        GameOverUI.SetActive(true);
    }

    public void Ressurect(bool gem)
    {
        // A gem revive costs one gem; with none, the purchase window opens and the player stays
        // dead.
        if (gem)
        {
            Money money = FindObjectOfType<Money>();
            if (money.gems >= 1)
            {
                money.gems--;
                usedGem = true;
                PlayerPrefs.SetInt("gem", money.gems);
                PlayerPrefs.Save();
            }
            else
            {
                FindObjectOfType<ShowWindows>().IAPWindow();
                return;
            }
        }
        playerAnim.Play("Revive");
        startDie = false;
        timeTemp = 0;
        revived = true;
        Instantiate(explosion, transform.position, transform.rotation);

        GameOverUI.SetActive(false);
        FindObjectOfType<CameraBehaviour>().stop = false;
        TakeHeal(50);
        // At or below y 5, the player is moved to the NextLevelPoint of the object named "Level"
        // plus the current level number.
        if (player.gameObject.transform.position.y <= 5)
        {
            player.gameObject.GetComponent<Transform>().position = GameObject.Find("Level" + level.actualLvl).GetComponent<Level>().NextLevelPoint.transform.position;
        }
        StartCoroutine(Wait(4));
        deathUI.Restart();

    }

    public void TakeDamage(float damage)
    {
        // Damage is ignored while not vunerable, as during the four-second window from Wait.
        if (vunerable)
        {
            player.curHp -= damage;
            if (playerAnim.GetBool("canMove"))
            {
                playerAnim.Play("Damage");
            }
        }
    }

    public void TakeHeal(float heal)
    {
        // The heal is added as is: 20 HP plus 50 gives 70.
        player.curHp += heal;
    }

    IEnumerator Wait(float secs)
    {
        // reviving stops Update from overwriting vunerable with the animator's value until the
        // wait ends.
        reviving = true;
        vunerable = false;
        yield return new WaitForSeconds(secs);
        reviving = false;
        vunerable = true;
    }
}
