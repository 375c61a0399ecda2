/*
 * Fades the tree to 40% opacity while a Player-tagged collider on layer 9 is above the tree's
 * position in y. It returns to full opacity when that collider is level or below, or when it
 * leaves.
 */
using UnityEngine;

public class Tree : MonoBehaviour {

	Transform tf;
	SpriteRenderer sr;

	void Start () 
	{
		tf = transform;
		sr = GetComponent<SpriteRenderer>();
		// The tree is sized to a factor of 3 through Tile.SetSize.
		Tile.SetSize(gameObject , 3);
	}

	void OnTriggerStay2D(Collider2D col)
	{
		if(col.tag == "Player" && col.gameObject.layer == 9)
		{
			if(col.transform.position.y > tf.position.y)
			{
				sr.color = new Color(1 , 1 , 1, 0.4f);
			}
			else
			{
				sr.color = new Color(1 , 1 , 1, 1);
			}
			
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.tag == "Player" && col.gameObject.layer == 9)
		{
			sr.color = new Color(1 , 1 , 1, 1);
		}
	}
}
