/*
 * Base enemy behaviour: health and rewards, grid path planning on a 20 by 20 tile map, walking,
 * facing the player, a health bar, fire damage over time, and death with an optional jar drop.
 * Subclasses assign tf and anim, call Init from Start, usually repeat FindWay with
 * InvokeRepeating, and call GoToDestination from Update. FindWay fills shortest with tile
 * positions from the goal back to the first step and sets index to its length. GoToDestination
 * then uses the list from the end, lowering index until the goal is reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIControl : MonoBehaviour {

	#region Var

	protected float health;

	public float maxHealth;

	public float damge;

	public int coin;

	public AudioClip attackSound;

	public AudioClip deadSound;

	public float attackDelay;

	/// <summary>
	/// Percent chance of a jar drop on death, compared with Random.Range(0f, 100f).
	/// </summary>
	public float probabilityHasJar;

	// Quãng đường phân theo ô
	protected List<Tile> openList = new List<Tile>();

	/// <summary>
	/// Tiles the search has reached; the next tile to expand is chosen from here.
	/// </summary>
	protected List<Tile> closedList = new List<Tile>();

	/// <summary>
	/// Route positions, goal first and first step last; emptied once the goal is reached.
	/// </summary>
	protected List<Vector2> shortest = new List<Vector2>();

	protected float moveSpeed;
	/// <summary>
	/// Index 0 is the lower and index 1 the upper bound of the speed rolled in Init;
	/// minMaxDistanceToPlayer works the same way.
	/// </summary>
	public float[] minMaxSpeed = new float[2];

	protected float distanceToPlayer;
	public float[] minMaxDistanceToPlayer = new float[2];

	protected Transform tf;
	protected Animator anim;
	protected SpriteRenderer sr;

	/// <summary>
	/// Per-enemy grid indexed [X, Y]; FindWay writes Parent, IsParent and Cost on these tiles.
	/// </summary>
	protected Tile[,] mapTile;
	protected Vector2 target;
	/// <summary>
	/// One past the shortest entry now being walked to; 0 means no step is left.
	/// </summary>
	protected int index;
	protected Vector2 destination;

	protected Transform playerTransform;

	protected bool finding;
	protected Tile playerTile;

	protected Transform barTf;

	protected SpriteRenderer barSr;

	protected float barWidth;

	protected int goLeft;

	protected int goRight;

	protected int goUp;

	protected int goDown;

	protected int stayLeft;

	protected int stayRight;

	protected int stayUp;

	protected int stayDown;

	/// <summary>
	/// True while a Burning coroutine runs.
	/// </summary>
	protected bool isBurning;

	#endregion

	internal Transform EnemyTransform
	{
		get {
			return tf;
		}
	}

	internal float Health
	{
		get {
			return health;
		}
		set {
			health = value;
		}
	}

	/// <summary>
	/// Called from each subclass Start: caches the walk hashes, rolls speed and stopping distance,
	/// builds this enemy's grid from Tile.CopyTile of MapManager's tiles and fills health.
	/// </summary>
	protected void Init() {
		goLeft = Animator.StringToHash ("goLeft");
		goRight = Animator.StringToHash ("goRight");
		goUp = Animator.StringToHash ("goUp");
		goDown = Animator.StringToHash ("goDown");
		moveSpeed = Random.Range(minMaxSpeed [0], minMaxSpeed [1]);
		distanceToPlayer = Random.Range(minMaxDistanceToPlayer [0], minMaxDistanceToPlayer [1]);
		mapTile = new Tile[20, 20]; 
		for(int i=0;i<20;i++) {
			for(int j=0;j<20;j++) {
				mapTile[j, i] = Tile.CopyTile(MapManager.main.MapTile[j, i]);
			}
		}
		health = maxHealth;
		// barTf and barSr stay null without a Bar child, and RefreshHealthBar needs them.
		if (transform.FindChild ("Bar")) {
			barTf = transform.FindChild ("Bar");
			barSr = barTf.GetComponent<SpriteRenderer> ();
			barWidth = barTf.localScale.x;
		}
		sr = GetComponent<SpriteRenderer> ();
	}

	/// <summary>
	/// Plays the idle pose for the axis nearest the heading to the player. Example: heading (1, 2)
	/// is about 63 degrees from (1, 0) and 27 degrees from (0, 1), so stayUp plays. On an exact
	/// diagonal the angles tie and the horizontal pose wins. A player at the same height takes the
	/// lower branch. Needs playerTransform set.
	/// </summary>
	protected void SetDirection() {
		Vector2 heading = playerTransform.position - tf.position;
		if (playerTransform.position.y > tf.position.y) {
			if (playerTransform.position.x > tf.position.x) {
				if (Vector2.Angle (heading, new Vector2 (1, 0)) > Vector2.Angle (heading, new Vector2 (0, 1))) {
					anim.Play (stayUp);
				} else {
					anim.Play (stayRight);
				}
			} else {
				if (Vector2.Angle (heading, new Vector2 (-1, 0)) > Vector2.Angle (heading, new Vector2 (0, 1))) {
					anim.Play (stayUp);
				} else {
					anim.Play (stayLeft);
				}
			}
		} else {
			if (playerTransform.position.x > tf.position.x) {
				if (Vector2.Angle (heading, new Vector2 (1, 0)) > Vector2.Angle (heading, new Vector2 (0, -1))) {
					anim.Play (stayDown);
				} else {
					anim.Play (stayRight);
				}
			} else {
				if (Vector2.Angle (heading, new Vector2 (-1, 0)) > Vector2.Angle (heading, new Vector2 (0, -1))) {
					anim.Play (stayDown);
				} else {
					anim.Play (stayLeft);
				}
			}
		}
	}

	/// <summary>
	/// A step whose x equals the current x counts as vertical for the animation. MoveTowards lands
	/// exactly on the target, so the distance reaches 0. The route then either ends at the goal or
	/// moves to the next entry. Example: shortest [G, B, A] with index 3 visits A, B, then G and
	/// clears.
	/// </summary>
	protected void GoToDestination() {
		if (shortest.Count > 0 && index != 0) {
			target = shortest [index - 1];
			if (Vector2.Distance (tf.position, target) != 0) {
				if (tf.position.x == target.x) {
					if (tf.position.y < target.y) {
						anim.Play (goUp);
					} else {
						anim.Play (goDown);
					}
				} else {
					if (tf.position.x < target.x) {
						anim.Play (goRight);
					} else {
						anim.Play (goLeft);
					}
				}
				tf.position = Vector2.MoveTowards (tf.position, target, Time.deltaTime * moveSpeed);
			} else if (Vector2.Distance (destination, target) == 0) {	// Nếu 2 toạ độ trùng nhau hay nhân vật đã đến điểm cần tới thì ngừng lại
				shortest.Clear ();
			} else {
				index--;
			}
		}
	}

	/// <summary>
	/// Searches from this enemy's tile to the player's tile. All tiles without an item start open.
	/// Each round, the open 4-neighbours of the expanded tile take it as Parent and move to
	/// closedList. The next tile expanded is the unexpanded closed tile with the smallest distance
	/// from the start plus distance to the goal.
	/// </summary>
	protected void FindWay() {
		playerTile = OnTile (playerTransform.position);
		destination = playerTile.Position;
		Tile current = OnTile (tf.position);
		// Returns and keeps the previous route when the player's tile has an item or is this
		// enemy's own tile.
		if (playerTile.HasItem || playerTile == current) {	// Nếu nhân vật đang đứng trên item hay mục tiêu của quái hay kẻ thù đang đứng ở trên item thì dừng lại
			// Nếu mục tiêu trùng với toạ độ của chính nó thì dừng lại
			return;
		}
		openList.Clear ();
		closedList.Clear ();
		shortest.Clear ();
		bool done = false;

		// Them cac Tile trong map vao openList
		foreach (Tile temp in mapTile) {
			// A null Parent here stops the final backtrack at the start tile, so the start is
			// never added to shortest.
			temp.IsParent = false;
			temp.Parent = null;
			if (!temp.HasItem) {
				openList.Add (temp);
			}
		}

		// Them Tile hien tai vao closedList
		current.IsParent = true;
		closedList.Add (current);
		RemoveOpenList (current);

		Tile tile = current;

		while (!done) {
			Tile left = null;
			Tile right = null;
			Tile down = null;
			Tile up = null;
			if (tile.X - 1 >= 0) {
				left = mapTile [tile.X - 1, tile.Y];
			}
			if (tile.X + 1 < 20) {
				right = mapTile [tile.X + 1, tile.Y];
			}
			if (tile.Y - 1 >= 0) {
				down = mapTile [tile.X, tile.Y - 1];
			}
			if (tile.Y + 1 < 20) {
				up = mapTile [tile.X, tile.Y + 1];
			}

			// i only advances for kept tiles; removing openList[i] shifts the next tile into slot
			// i.
			for(int i=0;i<openList.Count;) {
				// Xet cac o ke tiep
				if (openList[i] == left || openList[i] == right || openList[i] == down || openList[i] == up) {
					openList[i].Parent = tile; 

					closedList.Add (openList[i]); 

					// Positions are compared exactly, so the goal must be a tile's own Position.
					if (openList [i].Position.x == destination.x) {
						if (openList [i].Position.y == destination.y) {
							done = true;	// finding the end tile.
							openList [i].Parent = tile;
							tile = openList [i];
							break;
						}
					}
					RemoveOpenList (openList[i]);
				} else {
					i++;
				}
			}

			if (done) {
				break;
			} else {
				float cost = Mathf.Infinity;
				// The start tile is always already expanded, so if bestTile is still that tile, no
				// candidate was found.
				Tile bestTile = closedList[0];
				foreach (Tile temp in closedList) {
					temp.Cost = Vector2.Distance (current.Position, temp.Position) + Vector2.Distance (temp.Position, destination);
					if (temp.Cost < cost && temp.IsParent == false) {
						cost = temp.Cost;
						bestTile = temp;
					}
				}
				if (bestTile.IsParent) {	// no tile left to try: the destination can't be reached
					return;
				}
				bestTile.IsParent = true;
				tile = bestTile;
			}
		}

		for (; tile.Parent != null; tile = tile.Parent) {
			shortest.Add (tile.Position);
		}
		index = shortest.Count;
	}

	/// <summary>
	/// Same search toward a given point; callers pass a tile Position because the goal is matched
	/// exactly.
	/// </summary>
	protected void FindWay(Vector2 position) {
		destination = position;
		playerTile = OnTile (destination);
		Tile current = OnTile (tf.position);
		if (playerTile.HasItem || playerTile == current) {	// Nếu nhân vật đang đứng trên item hay mục tiêu của quái hay kẻ thù đang đứng ở trên item thì dừng lại
			// Nếu mục tiêu trùng với toạ độ của chính nó thì dừng lại
			return;
		}
		openList.Clear ();
		closedList.Clear ();
		shortest.Clear ();
		bool done = false;

		// Them cac Tile trong map vao openList
		foreach (Tile temp in mapTile) {
			temp.IsParent = false;
			temp.Parent = null;
			if (!temp.HasItem) {
				openList.Add (temp);
			}
		}

		// Them Tile hien tai vao closedList
		current.IsParent = true;
		closedList.Add (current);
		RemoveOpenList (current);

		Tile tile = current;

		while (!done) {
			Tile left = null;
			Tile right = null;
			Tile down = null;
			Tile up = null;
			if (tile.X - 1 >= 0) {
				left = mapTile [tile.X - 1, tile.Y];
			}
			if (tile.X + 1 < 20) {
				right = mapTile [tile.X + 1, tile.Y];
			}
			if (tile.Y - 1 >= 0) {
				down = mapTile [tile.X, tile.Y - 1];
			}
			if (tile.Y + 1 < 20) {
				up = mapTile [tile.X, tile.Y + 1];
			}

			for(int i=0;i<openList.Count;) {
				// Xet cac o ke tiep
				if (openList[i] == left || openList[i] == right || openList[i] == down || openList[i] == up) {
					openList[i].Parent = tile; 

					closedList.Add (openList[i]); 

					if (openList [i].Position.x == destination.x) {
						if (openList [i].Position.y == destination.y) {
							done = true;	// finding the end tile.
							openList [i].Parent = tile;
							tile = openList [i];
							break;
						}
					}
					RemoveOpenList (openList[i]);
				} else {
					i++;
				}
			}

			if (done) {
				break;
			} else {
				float cost = Mathf.Infinity;
				Tile bestTile = closedList[0];
				foreach (Tile temp in closedList) {
					temp.Cost = Vector2.Distance (current.Position, temp.Position) + Vector2.Distance (temp.Position, destination);
					if (temp.Cost < cost && temp.IsParent == false) {
						cost = temp.Cost;
						bestTile = temp;
					}
				}
				if (bestTile.IsParent) {	// no tile left to try: the destination can't be reached
					return;
				}
				bestTile.IsParent = true;
				tile = bestTile;
			}
		}

		for (; tile.Parent != null; tile = tile.Parent) {
			shortest.Add (tile.Position);
		}
		index = shortest.Count;
	}

	/// <summary>
	/// Nearest tile by straight-line distance over all 400 tiles; on ties the first one scanned
	/// wins.
	/// </summary>
	protected Tile OnTile(Vector2 pos) {
		Tile temp = null;
		float minDistance = Mathf.Infinity;
		for (int i = 0; i < 20; i++) {
			for (int j = 0; j < 20; j++) {
				float distance = Vector2.Distance (mapTile [i, j].Position, pos);
				if (distance < minDistance) {
					minDistance = distance;
					temp = mapTile [i, j];
				}
			}
		}
		return temp;
	}

	/// <summary>
	/// Matches by grid coordinates and removes only the first match.
	/// </summary>
	protected void RemoveOpenList(Tile t) {
		for (int i = 0; i < openList.Count; i++) {
			if (openList [i].X == t.X && openList [i].Y == t.Y) {
				openList.RemoveAt (i);
				break;
			}
		}
	}

	protected void RemoveCloseList(Tile t) {
		for (int i = 0; i < closedList.Count; i++) {
			if (closedList [i].X == t.X && closedList [i].Y == t.Y) {
				closedList.RemoveAt (i);
				break;
			}
		}
	}

	/// <summary>
	/// Example: 25 of 100 health gives a colour three quarters of the way from green to red and a
	/// bar a quarter of barWidth wide.
	/// </summary>
	protected void RefreshHealthBar() {
		barSr.material.color = Color.Lerp (Color.green, Color.red, 1 - health / maxHealth );
		barTf.localScale = new Vector3 (barWidth * health / maxHealth, barTf.localScale.y, barTf.localScale.z);
	}

	/// <summary>
	/// Ignored while a burn runs, so staying in fire does not stack burns.
	/// </summary>
	private void BurnEnemy(float damagePerSec) {
		if (!isBurning) {
			isBurning = true;
			StartCoroutine (Burning (damagePerSec));
		}
	}

	/// <summary>
	/// Deals damagePerSec five times, one second apart. Coins are paid only on the tick that takes
	/// health from above 0 to 0 or below, so a kill pays once.
	/// </summary>
	private IEnumerator Burning(float damagePerSec) {
		for (int i = 0; i < 5; i++) {
			bool alive = health > 0;
			health -= damagePerSec;
			TextList.InstancePlayerDamage (damagePerSec, tf.position);
			if (alive && health <= 0) {
				TextList.InstanceCoin (coin, tf.position);
				Information.main.Coin += coin;
			}
			yield return new WaitForSeconds (1f);
		}
		isBurning = false;
	}

	/// <summary>
	/// Stops the repeating FindWay, spawns blood one unit nearer on z in the Bar layer, counts the
	/// kill, may drop a jar, then destroys the enemy.
	/// </summary>
	internal void DieBlood() {
		if (IsInvoking ("FindWay")) {
			CancelInvoke ("FindWay");
		}
		GameObject b = Instantiate (ListSkill.main.blood, new Vector3(tf.position.x, tf.position.y, tf.position.z - 1), ListSkill.main.blood.transform.rotation) as GameObject;
		ParticleSystem[] temp = b.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem t in temp) {
			t.renderer.sortingLayerName = "Bar";
		}
		EnemyInstance.main.EnemiesDestroyed++;
		// Sinh ra 1 trong 2 thuoc phuc hoi khi giet xong
		if (Random.Range (0f, 100f) <= probabilityHasJar) {
			// Random.Range(0, 2) yields 0 or 1, so health and mana jars are equally likely.
			if (Random.Range (0, 2) == 0) {
				Instantiate (PlayerControl.main.healthJar, tf.position, Quaternion.identity);
			} else {
				Instantiate (PlayerControl.main.manaJar, tf.position, Quaternion.identity);
			}
		}
		Destroy (gameObject);
	}

	/// <summary>
	/// Same steps as DieBlood, with a fire explosion in place of blood.
	/// </summary>
	internal void DieExplosion() {
		if (IsInvoking ("FindWay")) {
			CancelInvoke ("FindWay");
		}
		Instantiate (ListSkill.main.fireExplosion, tf.position, ListSkill.main.fireExplosion.transform.rotation);
		EnemyInstance.main.EnemiesDestroyed++;
		// Sinh ra 1 trong 2 thuoc phuc hoi khi giet xong
		if (Random.Range (0f, 100f) <= probabilityHasJar) {
			if (Random.Range (0, 2) == 0) {
				Instantiate (PlayerControl.main.healthJar, tf.position, Quaternion.identity);
			} else {
				Instantiate (PlayerControl.main.manaJar, tf.position, Quaternion.identity);
			}
		}
		Destroy (gameObject);
	}

	// Su dung cho skill Fire
	private void OnTriggerStay2D(Collider2D col) {
		if (col.tag == "Burn") {
			// Each burn tick deals a fifteenth of the player's Damge.
			BurnEnemy(PlayerControl.main.Damge / 15);
		}
	}
}
