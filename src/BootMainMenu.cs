/*
 * Starts the music, then loads the main menu scene on the first frame.
 */
using UnityEngine;

public class BootMainMenu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		SoundPlayer.playMusic();
	}
	
	// Update is called once per frame	
	void Update () {
		Application.LoadLevel("mainmenu");
	}
}
