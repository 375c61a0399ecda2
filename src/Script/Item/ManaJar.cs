/*
 * Mana counterpart of the health jar: on player contact it adds 30% of MaxMana, clamped to the
 * maximum, plays the jar sound and destroys itself.
 */
using UnityEngine;

public class ManaJar : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Tile.SetSize(gameObject, 0.4f);
        MapManager.SetSortingOrder(gameObject);
	}

    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Player") {
            PlayerControl.main.Mana = Mathf.Clamp(PlayerControl.main.Mana + PlayerControl.main.MaxMana * 0.3f, 0.0f, PlayerControl.main.MaxMana);
            SoundManager.main.PlaySound(SoundList.main.jar);
            Destroy(gameObject);
        }
    }
}
