/*
 * Scales a health pickup to 0.4 of a tile and, on player contact, adds 30% of MaxHealth capped at
 * the maximum (90 of 100 becomes 100), plays a sound and removes itself.
 */
using UnityEngine;

public class HealthJar : MonoBehaviour {

    private void Start () {
        Tile.SetSize(gameObject, 0.4f);
        MapManager.SetSortingOrder(gameObject);
	}

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Player") {
            PlayerControl.main.Health = Mathf.Clamp(PlayerControl.main.Health + PlayerControl.main.MaxHealth * 0.3f, 0.0f, PlayerControl.main.MaxHealth);
            SoundManager.main.PlaySound(SoundList.main.jar);
            Destroy(gameObject);
        }
    }
}
