/*
 * Drives the settings menu: a slider picks the quality level, and Escape or a button switches back
 * to the start screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

    public int QualityLevel;
    public GameObject ConfigUI, StartUI;
    public Slider graphics;

    public void ChangeQuality()
    {
        
        // The slider's float value is rounded to the nearest quality index, so 1.6 becomes 2.
        QualitySettings.SetQualityLevel(Mathf.RoundToInt(graphics.value));
    }

    public void ReturnToStart(bool start)
    {
        if(start == true)
        {
            ConfigUI.SetActive(false);
            StartUI.SetActive(true);
        }
        else
        {
            ConfigUI.SetActive(true);
            StartUI.SetActive(false);
        }
    }
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ReturnToStart(true);
        }
    }
}
