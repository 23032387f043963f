/*
 * Drives a simple screen state machine: button handlers set currentState and Time.timeScale, and
 * Update shows or hides the game, pause and quit screens to match. Only the Resume, Pause and Quit
 * states change screens; the other states only affect the time scale or do nothing. The static
 * Instance is whichever GUIManager ran Awake last.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour {

    private static GUIManager instance;

    public enum MainStates
    {
        Main,
        Settings,
        Instructions,
        HighScores,
        HighScorePage,
        Game,
        Quit,
        Pause,
        Resume,
        Sound,
        Gameover
    };
    public MainStates currentState;

    public GameObject ResumeScreen;
    public GameObject GameScreen;
    public GameObject PauseScreen;
    public GameObject QuitScreen;
    public bool enem=true;

    public static GUIManager Instance
    {
        get { return instance; }
    }
    void Awake()
    {

        instance = this;
    }
    void Start()
    {
      
        currentState = MainStates.Main;
        Time.timeScale = 1;
     
    }
    public void level1()
    {
        Application.LoadLevel("Level1");
    }
    public void level2()
    {
        Application.LoadLevel("Level2");
    }
    // Update is called once per frame
    void Update()
    {
        
        switch (currentState)
        {
            case GUIManager.MainStates.Resume:
                // The guard tests ResumeScreen, not GameScreen, so while ResumeScreen stays
                // inactive these three calls repeat every frame of the Resume state.
                if (ResumeScreen.activeSelf == false)
                {
                    GameScreen.SetActive(true);
                    PauseScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                }
                break;
            case GUIManager.MainStates.Pause:
                // The activeSelf check makes the swap happen once after entering Pause.
                if (PauseScreen.activeSelf == false)
                {
                    PauseScreen.SetActive(true);
                    GameScreen.SetActive(false);

                }
                break;
            case GUIManager.MainStates.Game:
                break;
            case GUIManager.MainStates.Quit:
                if (QuitScreen.activeSelf == false)
                {
                    QuitScreen.SetActive(true);
                }
                break;
        }

    }
	public void OnPauseClicked(){
		currentState = MainStates.Pause;
		Time.timeScale = 0;
	}
	
	public void OnResumeClicked(){
		currentState = MainStates.Resume;
		Time.timeScale = 1;
	}
	
	public void OnRestartClicked(){
       // Time.timeScale is global and carries into the loaded scene, so resetting it here lets
       // CarMoving start unpaused.
       Application.LoadLevel("CarMoving");
		Time.timeScale = 1;
	}
	
	public void OnGameClicked(){
		currentState = MainStates.Game;
		Time.timeScale = 1;
	}
	public void OnButtonClicked(){
		currentState = MainStates.Quit;
		Time.timeScale = 0;
	}

	public void OnMainClicked(){
		currentState = MainStates.Main;
		// Main is not handled in Update, so this only freezes time.
		Time.timeScale = 0;
	}
	
	public void OnInstructionsClicked(){
		currentState = MainStates.Instructions;
		
	}
	
	/// <summary>
	/// Unlike OnButtonClicked, this enters Quit without freezing time.
	/// </summary>
	public void OnQuitClicked(){
      
		currentState = MainStates.Quit;
	
	}
	
	public void OnSettingClicked(){
        Debug.Log("Setting clicked");
        currentState = MainStates.Settings;
        Time.timeScale = 0;
    }
   
   
}
