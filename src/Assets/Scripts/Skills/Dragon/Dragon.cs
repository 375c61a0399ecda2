/*
 * A dragon skill projectile that follows a Direction marker. Update turns the dragon to face the
 * marker, sets the head particle's rotation from the offset, then snaps the dragon onto the
 * marker. MoveTrail swaps the trail between the left and right points every 0.1 seconds. A
 * straight dragon lives one second and explodes where it is. A circle dragon lives 16 seconds,
 * explodes at the DragonManager, and also destroys its marker and the orbit center. Enemies it
 * touches take damage and award coins when killed.
 */
using UnityEngine;

public class Dragon : MonoBehaviour {
	internal Transform direction;

	Transform tf;
	Transform head;
	ParticleSystem headParticle;
	Vector2 direct;
	
	Transform left;
	Transform right;
	Transform trail;
	
	internal DragonType type = DragonType.Straight;
	bool isLeft = true;
	
	void Start () {
		tf = transform;
		
		head = tf.FindChild ("Head");
		left = tf.FindChild ("Left");
		right = tf.FindChild ("Right");
		trail = tf.FindChild ("Trail");
		
		headParticle = head.GetComponent<ParticleSystem> ();
		
		InvokeRepeating ( "MoveTrail", 0, 0.1f );
		
		headParticle.renderer.sortingOrder = 1000;
		
		if ( type == DragonType.Straight ) {
			headParticle.startSize = 0.8f;
			
			Invoke ( "DestroyStraight", 1f );
		}
		else {
			Invoke ( "DestroyCircle", 16f );
		}
	}
	
	void Update () {
		if ( Time.timeScale == 0 ) {
			return;
		}
		
		tf.rotation = Quaternion.LookRotation ( direction.position - tf.position );
		direct = tf.position - direction.position;
		
		// neu direct.x < 0 phai quay nguoc chieu kim dong ho, direct.x > 0 nguoc chieu kim dong ho
		SetRotation ();
		
		// Because the dragon snaps onto the marker after the rotation step, the offset used for
		// the head angle is the marker's movement since the last frame.
		tf.position = direction.position;
	}
	
	void SetRotation () {
		//http://answers.unity3d.com/questions/388187/c-find-angle-between-vector-and-x-axis.html
		float angle = Vector2.Angle ( direct, new Vector2 (0,-1));
		
		// minus mean rotate clockwise
		// plus mean anticlockwise
		
		if ( tf.position.x > direction.position.x ) {
			headParticle.startRotation = Mathf.Deg2Rad * (-angle);
		}
		else {
			headParticle.startRotation = Mathf.Deg2Rad * angle;
		}
	}
	
	void MoveTrail () {
		if ( isLeft ) {
			trail.position = left.position;
			isLeft = false;
		}
		else {
			trail.position = right.position;
			isLeft = true;
		}
	}
	
	void DestroyStraight () {
		Instantiate ( ListSkill.main.fireExplosion, tf.position, ListSkill.main.fireExplosion.transform.rotation);
		
		Destroy ( direction.gameObject );
		Destroy (gameObject);
	}
	
	void DestroyCircle () {
		Instantiate ( ListSkill.main.detonatorExplosion, DragonManager.main.DragonManagerTransform.position, ListSkill.main.detonatorExplosion.transform.rotation);
		
		Destroy ( direction.GetComponent<Direction>().center.gameObject );
		Destroy ( direction.gameObject );
		Destroy (gameObject);
	}
	
	internal enum DragonType {
		Circle,
		Straight
	}
	
	void OnTriggerEnter2D ( Collider2D col ) {
		if ( col.tag == "Enemies" ) {
			AIControl controlEnemy = col.GetComponent<AIControl>();
			
			// Example: with Damge 40, damgeRange is 10 and the roll falls between 10 and 30,
			// before LightningBolt.damge is added.
			float damgeRange = PlayerControl.main.Damge / 4;
			float damge = Random.Range ( PlayerControl.main.Damge/2 - damgeRange, PlayerControl.main.Damge/2 + damgeRange );
			float damgeIn = damge + LightningBolt.damge;
			
			// alive is read before the subtraction, so coins are awarded only on the hit that
			// takes health from positive to zero or below.
			bool alive = controlEnemy.Health > 0;
			controlEnemy.Health -= damgeIn;
			
			if ( alive && controlEnemy.Health <= 0 ) {
				TextList.InstanceCoin ( controlEnemy.coin, col.transform.position );
				
				Information.main.Coin += controlEnemy.coin;
			}
			
			TextList.InstancePlayerDamage ( damgeIn, col.transform.position );
		}
	}
}
