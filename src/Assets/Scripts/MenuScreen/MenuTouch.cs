/*
 * Handlers for the main menu buttons. Start shows the banner ad, Play and Store load a scene
 * through LoadingScreen and then hide the banner, Store first sets Door.isOpen, and Quit exits the
 * application.
 */
using UnityEngine;

public class MenuTouch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AdController.adcontrol.showBanner();
	}

	public void Play()
	{
		LoadingScreen.LoadScene("chooseMap");
		AdController.adcontrol.hideBanner();
	}

	public void Store()
	{
		Door.isOpen = true;
		LoadingScreen.LoadScene("store");
		AdController.adcontrol.hideBanner();
	}
	
	public void Quit()
	{
		Application.Quit ();


	}

	public void Share ()
	{
		Application.OpenURL ("market://search?q=pub:Example Games");
	}
	
}
