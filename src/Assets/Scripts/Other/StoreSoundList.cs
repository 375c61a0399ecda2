/*
 * Holds the store's audio clips, assigned in the inspector. Awake publishes the instance through
 * the static main.
 */
using UnityEngine;

public class StoreSoundList : MonoBehaviour {
	internal static StoreSoundList main;
	
	public AudioClip click;
	public AudioClip healthUp;
	public AudioClip manaUp;
	public AudioClip cannotBuy;
	public AudioClip bought;
	public AudioClip arrow;
	
	void Awake () {
		main = this;
	}
}
