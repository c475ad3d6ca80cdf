/*
 * Plays a timed intro once: lore text, a sword animation, the logo, then instructions and a start
 * button, with the game canvas hidden. StartGame sets a flag on Money so later loads destroy this
 * object at once. Starting fades out, shows the game canvas, gives PlayerCombat its ActionButtons
 * and swaps theme music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Intro : MonoBehaviour
{
    
    public GameObject Lore, Logo, Instructions, StartButton;
    
    public Animator sword, logoanim, background;

    public float startTime = 1.0f, loreTime = 20.0f, logoTime = 4f;

    public GameObject gameCanvas, skipbutton;

    private void Awake()
    {
        FindObjectOfType<AudioManager>().Play("wind");
        // When the flag is set, only the wind sound plays and the intro removes itself.
        if(FindObjectOfType<Money>().intro) {
            Destroy(gameObject);
        } else {
            gameCanvas.SetActive(false);
            FindObjectOfType<AudioManager>().Play("theme00");
            StartCoroutine(IntroScene());
        }
    }
    IEnumerator IntroScene() {
        yield return new WaitForSeconds(startTime);
            Lore.SetActive(true);
        yield return new WaitForSeconds(loreTime);
            sword.Play("sword");
        yield return new WaitForSeconds(1f);
        Lore.SetActive(false);
        skipbutton.SetActive(false);
        // Undoes any Skip speed-up, so the logo and instructions play at normal pace.
        Time.timeScale = 1f;
        Logo.SetActive(true);
        yield return new WaitForSeconds(logoTime);
        Instructions.SetActive(true);
        StartButton.SetActive(true);
        sword.gameObject.SetActive(false);
    }
    public void StartGame() {
        Instructions.SetActive(false);
        FindObjectOfType<Money>().intro = true;
        StartCoroutine(Wait());
    }
    IEnumerator Wait() 
    {
        background.Play("start");
        logoanim.Play("fade");
        yield return new WaitForSeconds(2.0f);
        background.gameObject.SetActive(false);
        gameCanvas.SetActive(true);
        FindObjectOfType<PlayerCombat>().action = FindObjectOfType<ActionButtons>();
        FindObjectOfType<AudioManager>().Stop("theme00");
        FindObjectOfType<AudioManager>().Play("theme01");
        gameObject.SetActive(false);
    }
    public void Skip() {
        // Speeds up scaled-time waits rather than jumping ahead: the 20 s lore wait takes about
        // 2.9 s of real time.
        Time.timeScale = 7f;
    }
}
