/*
 * Skeleton enemy: it moves toward the player while out of range, and in range it plays a
 * directional attack every attackDelay seconds. When not attacking, it faces the player through
 * SetDirection. FindWay repeats every 2 seconds. isAttacking blocks direction changes until
 * DisableAttack clears it. BoneInstance spawns a bone that carries this enemy's damage.
 */
using UnityEngine;

public class Skeleton : AIControl {

	public GameObject bone;
	float currentTime;
	bool isAttacking;
	void Start ()
	{
		Tile.SetSize(gameObject , 0.7f);
		tf = transform;
		anim = GetComponent<Animator>();
		Init();
		stayUp = Animator.StringToHash("stayUp");
		stayDown = Animator.StringToHash("stayDown");
		stayLeft = Animator.StringToHash("stayLeft");
		stayRight = Animator.StringToHash("stayRight");
		playerTransform = PlayerControl.main.PlayerTransform;
		// Starting at attackDelay means the first attack fires on the frame after the player comes
		// in range.
		currentTime = attackDelay;
		InvokeRepeating("FindWay",0, 2);
	}
	void Update()
	{
		// All behaviour stops once the player is dead.
		if(PlayerControl.main.IsDead)
		{
			return;
		}
		// Health is checked every frame, so DieBlood runs on the first frame health is at or below
		// zero.
		if(health <= 0)
		{
			SoundManager.main.PlaySound(deadSound , 0.5f);
			DieBlood();
		}
		else
		{
			RefreshHealthBar();
		}
		MapManager.SetSortingOrder(sr , tf);
		if(Vector2.Distance(playerTransform.position , tf.position) > distanceToPlayer)
		{
			GoToDestination();
		}
		else
		{
			
			currentTime += Time.deltaTime; 
			
			if(currentTime > attackDelay)
			{
				currentTime = 0;
				isAttacking = true;
				AttackAnim();
				
			}else if(!isAttacking)
			{
				SetDirection();
			}
		}
	}
	void AttackAnim()
	{
		// The quadrant is chosen from the signs of dx and dy, then the angle to the horizontal
		// axis is compared with the angle to the vertical axis. Example: direction (1,3) is 71.6°
		// from (1,0) and 18.4° from (0,1), so attackUp plays. An exact 45° tie plays the sideways
		// animation, and a player at the same y counts as below.
		Vector2 directionToPlayer = playerTransform.position - tf.position;
		if(playerTransform.position.y > tf.position.y)
		{
			
			if(playerTransform.position.x > tf.position.x)
			{
				
				if(Vector2.Angle(directionToPlayer , new Vector2(1,0)) > Vector2.Angle(directionToPlayer ,new Vector2(0,1)))
				{
					anim.Play("attackUp");
				}
				else
				{
					anim.Play("attackRight");
				}
			}
			else
			{
				
				if(Vector2.Angle(directionToPlayer , new Vector2(-1,0)) > Vector2.Angle(directionToPlayer ,new Vector2(0,1)))
				{
					anim.Play("attackUp");
				}
				else
				{
					anim.Play("attackLeft");
				}
			}
		}
		else
		{
			if(playerTransform.position.x > tf.position.x)
			{
				
				if(Vector2.Angle(directionToPlayer , new Vector2(1,0)) > Vector2.Angle(directionToPlayer ,new Vector2(0,-1)))
				{
					anim.Play("attackDown");
				}
				else
				{
					anim.Play("attackRight");
				}
			}
			else
			{
				
				if(Vector2.Angle(directionToPlayer , new Vector2(-1,0)) > Vector2.Angle(directionToPlayer ,new Vector2(0,-1)))
				{
					anim.Play("attackDown");
				}
				else
				{
					anim.Play("attackLeft");
				}
			}
		}
	}
	void BoneInstance()
	{
		GameObject bo = Instantiate(bone , tf.position , bone.transform.rotation) as GameObject;
		// The bone gets this skeleton's damage value.
		bo.GetComponent<Bone>().damge = damge;
	}
	void DisableAttack()
	{
		isAttacking = false;
	}
}
