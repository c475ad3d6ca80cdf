/*
 * Counts down from time, shows the remaining whole seconds and loads scene 1 on reaching zero;
 * Restart refills the counter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class DeathUI : MonoBehaviour {

    public Text timeCounter;
    public float time;
    public float actualTime;

    bool pause = false;
	// Use this for initialization
	void Start () {
        actualTime = time;
	}

    // Update is called once per frame
    void Update()
    {
        if (pause)
        {
            return;
        }
        if (actualTime > 0)
        {
            actualTime -= Time.deltaTime;
        }
        else
        {
            SceneManager.LoadScene(1);
        }
        // RoundToInt makes 4.6 remaining seconds show as 5.
        timeCounter.text = Mathf.RoundToInt(actualTime).ToString();
    }

    public void Restart()
    {
        actualTime = time;
    }
}
