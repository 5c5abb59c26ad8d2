/*
 * Loads scenes by name and toggles pause through Time.timeScale; instance holds the last copy that
 * awoke.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class uiManager : MonoBehaviour
{
    public static uiManager instance;
    private void Awake()
    {
        instance = this;
    }

    public void Play()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Game");
    }

    public void Home()
    {
        // Time runs again in the loaded scene, even if it was paused here.
        Time.timeScale = 1;
        Application.LoadLevel("Main");
    }

    public void qquit()
    {
        Application.Quit();
    }

    

    public void Pause()
    {
        // Only the exact values 1 and 0 are swapped; any other timeScale stays as it is.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
        }
        else if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }
}
