/*
 * Runs the menu scene, switching between the main, instruction, quit and two level-page panels,
 * showing or hiding ads, and loading a level scene by number. On Start it reads the unlocklevel
 * progress that LevelManager saves and hides the lock overlay of every reachable level. Escape
 * steps back one panel, checked in a fixed order.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

    private static LevelSelection instance;
    /// <summary>
    /// Number of lock overlays to hide, set in Start from the saved progress.
    /// </summary>
    public int unlockedLevels = 0;
    public GameObject quitPanel;
    public GameObject instructionPanel;
    public GameObject mainPanel;
    public GameObject levelPanel_1_10;
    public GameObject levelPanel_11_20;
    public GameObject[] lockedTextures;


    public static LevelSelection Instance
    {
        get { return instance; }
    }
    void Awake()
    {

        instance = this;
    }
   
    public void LockedLevels()
    {
        for (int i = 0; i < lockedTextures.Length; i++)
        {


            // With unlockedLevels 3, overlays 0 to 2 are hidden and every later one is shown.
            if (i < unlockedLevels)
            {
                
                lockedTextures[i].SetActive(false);
                 
            }
            else
            {
            
                lockedTextures[i].SetActive(true); 
            }
    
               
         }

    }


	public void OnClickMenu()
	{
        AdmobVNTIS_Interstitial._showInterstitialImmediately();
        AdmobVNTIS._showBanner();
		mainPanel.SetActive(true);
		levelPanel_1_10.SetActive(false);
        // Leaves levelPanel_11_20 and quitPanel as they are.
        instructionPanel.SetActive(false);

	}
	public void OnClickPlay()
	{
        AdmobVNTIS._showBanner();
        AdmobVNTIS_Interstitial._showInterstitialImmediately();
     
        CrossMarket.Hide();
		mainPanel.SetActive(false);
		levelPanel_1_10.SetActive(true);
	}
	public void OnClickInstruction()
	{
        AdmobVNTIS_Interstitial._showInterstitial();
        AdmobVNTIS._showBanner();
        CrossMarket.Hide();
		mainPanel.SetActive(false);
		instructionPanel.SetActive(true);
	}

	/// <summary>
	/// num comes from the button, so 7 loads the scene named Level7; time is reset because a level
	/// left through its menu button may still be frozen.
	/// </summary>
	public void OnClickLevel(int num){
        print("Play!!");
        AdmobVNTIS._hideBanner();
        CrossMarket.Hide();
		Time.timeScale = 1;
        Application.LoadLevel("Level" + num.ToString());
	}
	public void OnClickNext_11_20(){
        print("Next!!");
        AdmobVNTIS._showBanner();
        CrossMarket.Hide();
		levelPanel_1_10.SetActive(false);
		levelPanel_11_20.SetActive(true);
	}
	public void OnClickBack_1_10(){
        AdmobVNTIS._showBanner();
        CrossMarket.Hide();
	    levelPanel_11_20.SetActive(false);
		levelPanel_1_10.SetActive(true);
	}
	
	
	public void OnQuitYesbuttonClicked()
	{
        CrossMarket.Hide();
		Application.Quit();
	}
	
	public void OnQuitNoButtonClicked()
	{
        CrossMarket.Hide();
		quitPanel.SetActive(false);
		mainPanel.SetActive(true);
	}

    // Use this for initialization
    void Start() {
        AdmobVNTIS._showBanner();
        // Defaults to 1 when nothing is saved, leaving only the first overlay hidden.
        unlockedLevels = PlayerPrefs.GetInt("unlocklevel",1);
        LockedLevels();
	}
	
	// Update is called once per frame
	void Update () {

        // The else-if chain handles one panel per press, testing the main, quit, instruction,
        // first level page and second level page panels in that order.
        if (Input.GetKeyDown(KeyCode.Escape) && mainPanel.activeSelf)
        {
            AdmobVNTIS._showBanner();
            AdmobVNTIS_Interstitial._showInterstitial();


            CrossMarket.Hide();
            quitPanel.SetActive(true);
            mainPanel.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && quitPanel.activeSelf)
        {
           
           
            AdmobVNTIS_Interstitial._showInterstitialImmediately();
            AdmobVNTIS._showBanner();
         
            // Returning from the quit panel shows the cross-promotion ad that the other menu
            // actions hide.
            CrossMarket.Instance.ShowAd();
            quitPanel.SetActive(false);
            mainPanel.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && instructionPanel.activeSelf)
        {
            AdmobVNTIS._showBanner();
            AdmobVNTIS_Interstitial._showInterstitialImmediately();
            instructionPanel.SetActive(false);
            mainPanel.SetActive(true);
            CrossMarket.Instance.ShowAd();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && levelPanel_1_10.activeSelf)
        {
            mainPanel.SetActive(true);
             CrossMarket.Instance.ShowAd();
            levelPanel_1_10.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && levelPanel_11_20.activeSelf)
        {
            // The second level page steps back to the first, not to the main panel.
            levelPanel_11_20.SetActive(false);
            levelPanel_1_10.SetActive(true);
           
			CrossMarket.Hide();
        }
        
    

	}

}
