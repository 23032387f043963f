/*
 * Keeps the sound setting in PlayerPrefs under sound (1 on, 0 off) and applies it by muting the
 * main camera's AudioSource, with soundbtnoff shown only while sound is on. LevelManager reads the
 * same key, so a change here carries into the levels.
 */
using UnityEngine;

public class MusicManagerScript : MonoBehaviour {
public AudioClip songs;
	int counter;
	
	public GameObject soundbtnoff;


	void Start () {
        
        soundonbutton();
		
	}
	
	public void soundonbutton()
	{
		// A missing key counts as on.
		if(PlayerPrefs.GetInt("sound",1)==0)
		{
           
			soundbtnoff.SetActive(false);
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute=true;
		}
		else{
            
			soundbtnoff.SetActive(true);
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute=false;
		}
	}
	
	public void SoundON()
	{
	
		PlayerPrefs.SetInt("sound",1);
		soundbtnoff.SetActive(true);
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute=false;

        // Save writes the setting to storage now instead of on quit.
        PlayerPrefs.Save();
	}
	
	
	public void SoundOFF()
	{
		soundbtnoff.SetActive(false);
		PlayerPrefs.SetInt("sound",0);
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().mute=true;
		
        PlayerPrefs.Save();
	}


	public void share()
	{
        SocialNetworks.ShareURL("Wild Hunter Archery", "https://play.google.com/store/apps/details?id=com.example.wild.hunter.archery");
	}
	public void moreapps()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}
	// Update is called once per frame
	void Update ()
    {
        print ("count=" + counter);
	}
	
	
	

	private void soundPlay(){
		// Plays songs at twice the volume scale and counts each play for the Update log.
		GetComponent<AudioSource>().PlayOneShot(songs, 2f);
		counter++;
	}

}
