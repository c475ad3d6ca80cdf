/*
 * Switches between the gameplay and pause panels, freezing time while paused, and reloads scenes
 * by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    public GameObject gameplayUi;
    public GameObject pauseUi;

    private void Start()
    {
        pauseUi.SetActive(false);
    }

    /// <summary>
    /// The argument is the current state: true resumes play at normal speed, false pauses with
    /// timeScale 0.
    /// </summary>
    public void PauseButton(bool paused)
    {
        if (paused)
        {
            pauseUi.SetActive(false);
            gameplayUi.SetActive(true);
            Time.timeScale = 1f;
        }
        if (!paused)
        {
            pauseUi.SetActive(true);
            gameplayUi.SetActive(false);
            Time.timeScale = 0;
        }
    }

    public void Reset()
    {
        SceneManager.LoadScene(1);
    }

    public void CharacterSelection()
    {
        SceneManager.LoadScene(2);
    }
}
