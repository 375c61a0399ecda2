// Stand-in for the ad service: the banner is not shown, only said.
using UnityEngine;

public class AdController : MonoBehaviour {
	public static AdController adcontrol;

	void Awake () {
		adcontrol = this;
	}

	public void showBanner () {
		Engine.Print ("ad banner shown");
	}

	public void hideBanner () {
		Engine.Print ("ad banner hidden");
	}
}
