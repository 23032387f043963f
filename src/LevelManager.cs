/*
 * Runs one level with a countdown clock, a kill counter checked against TargetScore, and lives and
 * score checks. A four-state machine whose Update swaps the game, pause, game-over and
 * level-complete panels, along with the crosshair and radar. Transitions set currentState and
 * Time.timeScale, and most also show ads. Completing the furthest unlocked level raises the
 * unlocklevel value in PlayerPrefs, which LevelSelection reads to open level buttons. Update keeps
 * running while time is frozen, so panel swaps still happen after timeScale drops to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	public int killed = 0;

    /// <summary>
    /// Compared with killed each frame; targetScore below is a separate field, compared with
    /// Score.instance.score.
    /// </summary>
    public int TargetScore;
    public float timeCount;
    public Text timecounterText;
    public Text TargetText;
    public float timecount2;
    public int lives;
    public int targetScore;
    public int currentLevel;
	public float wind = 0;
    public GameObject gamePanel;
    public GameObject pausePanel;
    public GameObject gameOverPanel;
    public GameObject levelCompletePanel;
    public Slider powerBar;
    public Slider timerToShoot;
    public GameObject Crhair;
    public GameObject blood1;
    public GameObject hitSound;
    public int unlockLevel;

	public Text windLabel;


	private static LevelManager instance;
	public static bool gameAd = false;
    [HideInInspector]
    public bool pauseButton;
    public bool adsInter = true;
    public enum MainStates
	{
		Game,
		Gameover,
		levelComplete,
		Pause
		
	};
	public MainStates currentState;
	
	 public static LevelManager Instance
    {
        get { return instance; }
    }
    void Awake()
    {
		
        instance = this;
        gameAd = true;
    }

    public void OnGameOver()
    {
        AdmobVNTIS_Interstitial._showInterstitialImmediately();
        AdmobVNTIS._showBanner();
		


        Debug.Log("GAME over");
        currentState = MainStates.Gameover;
        Time.timeScale = 0;

    }

	public void Menu(){

        AdmobVNTIS_Interstitial._showInterstitial();
        AdmobVNTIS._showBanner();
		
		Debug.Log("click sho");
		Application.LoadLevel("Menu");
	}

    public void OnlevelComplete()
    {
        AdmobVNTIS_Interstitial._showInterstitialImmediately();
        AdmobVNTIS._showBanner();
        Debug.Log("level complete");
        currentState = MainStates.levelComplete;
		// timeScale is set to 0 by FreezeTime, not here, so this method itself leaves time
		// running.
		Invoke("FreezeTime", 0);
        // Raises progress only when the finished level is the furthest unlocked: with unlockLevel
        // 3, finishing level 3 stores 4, while finishing level 2 stores nothing.
        if (unlockLevel == currentLevel)
        {
            unlockLevel++;
            PlayerPrefs.SetInt("unlocklevel", unlockLevel);
        }

    }
	private void FreezeTime()
	{
		Debug.Log("fffffffffffffffffffffffffffffffffffffffffffffffffffffffffff");
		Time.timeScale = 0;
	}
	public void OnPauseClicked(){
		
        AdmobVNTIS._showBanner();
        AdmobVNTIS_Interstitial._showInterstitialImmediately();
        pauseButton = false;
        
        // Invoke counts scaled time, so with timeScale set to 0 just below, buttonclicked waits
        // until time resumes and pauseButton stays false while paused.
        Invoke("buttonclicked", 1);
		Time.timeScale = 0;
		currentState = MainStates.Pause;
	}

    public void OnNextLevelClicked()
    {
        int nextLevel = currentLevel + 1;
        // With currentLevel 5 this loads the scene named Level6.
        Application.LoadLevel("Level" + nextLevel);
        print("Next Level Button");
    }
	
	public void OnResumeClicked()
	{
		AdmobVNTIS._hideBanner();
		
		pauseButton = false;
		
		Invoke("buttonclicked", 1);
		Time.timeScale = 1;
		currentState = MainStates.Game;
	}
	void buttonclicked()
	{
		pauseButton = true;
	}
	
	public void OnRestartClicked(){
		AdmobVNTIS._hideBanner();
		Time.timeScale = 1;
		// Reloads the current scene by build index after restoring normal time.
		Application.LoadLevel(Application.loadedLevel);
	}
	void Start ()
	{
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A stored sound value of 0, written by MusicManagerScript, mutes the main camera's
        // AudioSource; a missing value counts as on.
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute = true;
        }

        // Defaults to 1 when no progress has been saved.
        unlockLevel = PlayerPrefs.GetInt("unlocklevel", 1);
        // Copies the inspector value into liveDecre.LiveScore, which CheckLevelComplete_GameOver
        // reads.
        liveDecre.LiveScore = lives;
       


        pauseButton = true;
		currentState = MainStates.Game;
		Time.timeScale = 1;
	}
    public void CheckLevelComplete_GameOver()
    {
        // Acts only once lives are used up: with targetScore 10, a score of 12 completes the level
        // and a score of 8 ends the game.
        if (liveDecre.LiveScore <= 0)
        {
            if (Score.instance.score >= targetScore)
            {
                Debug.Log("You Win!");
                OnlevelComplete();
            }
            else
            {
                liveDecre.LiveScore = 0;
                OnGameOver();
                AdmobVNTIS_Interstitial._showInterstitialImmediately();
                AdmobVNTIS._showBanner();


            }
        }
    }
    void Update()
    {
        if (timeCount > 0)
        {
            // Counts down only while positive, and deltaTime is 0 while time is frozen, so the
            // clock stops during pause.
            timeCount -= Time.deltaTime;
        }
        // Time runs out when timeCount falls below timecount2. That ends the game once, through
        // OnGameOver, which freezes time.
        if (timeCount < timecount2)
        {
            timecounterText.text = null;
            if (currentState != MainStates.Gameover) OnGameOver();
            Debug.Log("khan");
        }
        else
        {
		
            // Truncates for display, so 4.7 seconds shows as 4.
            int time = (int)timeCount;
            timecounterText.text = time.ToString();
        }
        // While the counts are equal, one OnlevelComplete at a time is queued 1.5 s out. With
        // TargetScore 0 it is queued from the first frame.
        if (TargetScore == killed)
        {
			TargetText.text = null;
            if (!IsInvoking("OnlevelComplete")) Invoke("OnlevelComplete",1.5f);
        }
        else
        {
            TargetText.text = "    \t " + killed + "/" + TargetScore.ToString();
        }



        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        windLabel.text = wind.ToString();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape pauses from Game and resumes from Pause; in the other states it does nothing.
            if (currentState == MainStates.Game)
            {
              

                AdmobVNTIS._showBanner();
                AdmobVNTIS_Interstitial._showInterstitialImmediately();
                OnPauseClicked();
            }
            else if (Input.GetKeyDown(KeyCode.Escape) && currentState == MainStates.Pause)
            {
                OnResumeClicked();
            }
            
        }
        switch (currentState)
        {
            case MainStates.Gameover:
                // Each branch checks its own panel's activeSelf, so the panel swap runs once after
                // a state change rather than every frame.
                if (gameOverPanel.activeSelf == false)
                {
                    
                    Crhair.SetActive(false);
                    RadarSystem.Instance.enabled = false;
                    gameOverPanel.SetActive(true);
                    levelCompletePanel.SetActive(false);
                    pausePanel.SetActive(false);
                    gamePanel.SetActive(false);
                    
                }
                break;
            case MainStates.Game:
                if (gamePanel.activeSelf == false)
                {
                    
                    Crhair.SetActive(true);
                    RadarSystem.Instance.enabled = true;

                    gameOverPanel.SetActive(false);
                    levelCompletePanel.SetActive(false);
                    pausePanel.SetActive(false);
                    gamePanel.SetActive(true);
                   
                }

                break;
            case MainStates.levelComplete:
                if (levelCompletePanel.activeSelf == false)
                {
                    Crhair.SetActive(false);
                    RadarSystem.Instance.enabled = false;
                   
                    gameOverPanel.SetActive(false);
                    levelCompletePanel.SetActive(true);
                    pausePanel.SetActive(false);
                    gamePanel.SetActive(false);

                }
                break;
            case MainStates.Pause:
                // Reapplies the frozen time on every frame of the pause state.
                Time.timeScale = 0;
                if (pausePanel.activeSelf == false)
                {
                   
                    gameOverPanel.SetActive(false);
                    RadarSystem.Instance.enabled = false;
                    Crhair.SetActive(false);
                    levelCompletePanel.SetActive(false);
                    pausePanel.SetActive(true);
                    gamePanel.SetActive(false);

                }
                break;

        }

    }
}
