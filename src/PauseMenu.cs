/*
 * Shows or hides a pause panel and keeps the static gameIsPaused flag in step. MainMenu asks the
 * StateMachine singleton for the MENU state and then hides this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public static bool gameIsPaused = false;

    public GameObject pauseMenuUI;
    
    public void Resume()
    { 
        pauseMenuUI.SetActive(false);
        
        gameIsPaused = false;
    }

    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        gameIsPaused = true;
    }

    public void MainMenu()
    {
        StateMachine state = StateMachine.Instance;

        state.changeState(StateMachine.State.MENU);
        gameObject.SetActive(false);

    }



    public void OnPlayQuit()
    {
        Application.Quit();
        Debug.LogError("Jeu Quitté!");
    }
}
