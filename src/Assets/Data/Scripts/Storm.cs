using UnityEngine;

public class Storm : EnemySkill {

	// Use this for initialization
	void Start () {
		// Lifetime comes from timeToDestroy through Init, and Boss1 sets the damage.
		Init ();
		sr = GetComponent<SpriteRenderer> ();
		Tile.SetSize (gameObject, 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
		MapManager.SetSortingOrder (sr, tf);
	}
}
