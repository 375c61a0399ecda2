/*
 * Scales the map border sprite to cover a 20-tile square plus a 3% margin, and puts it behind
 * everything else at z 10.
 */
using UnityEngine;

public class Border : MonoBehaviour {

	void Start () 
	{
		SetSizeBorder();
		transform.position = new Vector3(0 , 0 , 10);
	}
	 
	void SetSizeBorder()
	{
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		// Resetting the scale to 1 first makes bounds measure the sprite's unscaled size, so the
		// scale below doesn't build on an earlier one.
		transform.localScale = new Vector2(1, 1);
		float boundX = sr.bounds.size.x;
		float boundY = sr.bounds.size.y;
		transform.localScale = new Vector2(MapManager.main.TileSize * 20 / boundX * 1.03f, MapManager.main.TileSize * 20 / boundY * 1.03f);
	}
}
