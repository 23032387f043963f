/*
 * Holds menu button handlers: Quit exits the application, StartGame loads the scene named
 * Bow&ArrowScene, and Aim plays the archer's aim animation state for half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public Button aim;
	
	private  Animator anim = null;
	public GameObject main;
	public GameObject game;
	
	void Awake()
	{
		anim = GetComponent<Animator>();
	}
	public void Quit()
	{
		Debug.Log("game is exiting");
		Application.Quit();
	}
	public void StartGame()
	{
		Debug.Log("game is starting");
		Application.LoadLevel("Bow&ArrowScene");
		game.SetActive(true);
	}
	public void Aim()
	{
		// Acts only while the left mouse button is held during the call.
		if(Input.GetMouseButton(0))
		{
            Debug.Log("aim btn pressed");
		anim.SetInteger("ArcherState", 0);
		Invoke("ArcherIdleState", 0.5f);
		}
	}
	void ArcherIdleState()
	{
		// 1 is the idle state, as in AnimatorScript.
		anim.SetInteger("ArcherState", 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
