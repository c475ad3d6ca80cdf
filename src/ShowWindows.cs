/*
 * Switches between windows[0] and windows[1], pausing time while windows[0] is opened, and loads
 * scene 1 to start play; CloseAll, also bound to Escape, hides both and resumes time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ShowWindows : MonoBehaviour {

    public GameObject [] windows;
    
        
    public void IAPWindow()
    {
        Time.timeScale = 0;
        windows[0].SetActive(true);
        windows[1].SetActive(false);
    }

    /// <summary>
    /// Time scale is left as it is, so coming here from IAPWindow keeps the game paused until
    /// CloseAll.
    /// </summary>
    public void GemToCrystal()
    {

        windows[0].SetActive(false);
        windows[1].SetActive(true);
    }

    public void CloseAll()
    {
        Time.timeScale = 1;
        windows[0].SetActive(false);
        windows[1].SetActive(false);
    }

    public void StartGame()
    {
        SceneManager.LoadScene(1);
    }

        void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseAll();
        }
    }
}
