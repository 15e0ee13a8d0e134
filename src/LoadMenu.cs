/*
 * Backs menu buttons: quitting, loading the scene named in lvlName, and toggling pause by
 * switching Time.timeScale between 0 and 1, with isPaused tracking which state is current.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMenu : MonoBehaviour
{
    public string lvlName;
    bool isPaused;
    // Start is called before the first frame update
    void Start()
    {

    }
    public void QuitGame()
    {
        Application.Quit();
        Debug.Log("Quit");
    }

    public void LoadLvl()
    {
        // Time.timeScale is global and carries over into the loaded scene, so it is set back to 1
        // here in case the game was paused.
        Time.timeScale = 1f;
        isPaused = false;
        SceneManager.LoadScene(lvlName);
        Debug.Log("LoadLevel");
    }
    public void PauseGame()
    {
        if (isPaused)
        {
            Time.timeScale = 1f;
            isPaused = false;
        }

        else if (isPaused == false)
        {
            Time.timeScale = 0f;
            isPaused = true;
        }
    }

}
