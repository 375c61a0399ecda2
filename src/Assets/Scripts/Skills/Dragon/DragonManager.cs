/*
 * Spawns the dragon skill at its own position. Start picks the dragon count from DragonLevel and
 * creates one dragon circling this transform. Every 1.5 seconds it spawns a ring of straight
 * dragons, one fewer than the count and evenly spread. It also plays the dragon sound every three
 * seconds.
 */
using UnityEngine;

public class DragonManager : MonoBehaviour {
	internal static DragonManager main;
	
	public GameObject circleDirection;
	public GameObject straightDirection;
	public GameObject dragon;
	
	Transform tf;
	internal Transform DragonManagerTransform { get { return tf; } }
	
	int numberOfDragons;
	
	void Awake () {
		main = this;
	}
	
	void Start () {
		tf = transform;
		
		// Levels outside 1 to 3 leave numberOfDragons at 0, so neither spawner creates anything.
		switch ( Information.main.DragonLevel ) {
		case 1:
			numberOfDragons = 7;
			break;
		case 2:
			numberOfDragons = 9;
			break;
		case 3:
			numberOfDragons = 11;
			break;
		}
		
		InstanceCircleDragon ();
		InvokeRepeating ( "InstanceStraightDragon", 0f, 1.5f );
		InvokeRepeating ( "PlaySound", 0f, 3f );
	}
	
	void InstanceCircleDragon () {
		if ( numberOfDragons < 1 ) {
			return;
		}
		
		GameObject circleDir = Instantiate ( circleDirection, tf.position, circleDirection.transform.rotation) as GameObject;
		circleDir.GetComponent<Direction>().center = tf;
		
		GameObject dragonObj = Instantiate ( dragon, tf.position, dragon.transform.rotation) as GameObject;
		dragonObj.GetComponent<Dragon> ().direction = circleDir.transform;
		dragonObj.GetComponent<Dragon> ().type = Dragon.DragonType.Circle;
	}
	
	void InstanceStraightDragon () {
		int straightDragons = numberOfDragons - 1; /// number of dragons besides the circle one
		if ( straightDragons < 1 ) {
			return;
		}
		
		// This is integer division: level 1 gives 6 straight dragons at 60 degrees apart, level 2
		// gives 8 at 45, and level 3 gives 10 at 36.
		int eachAngle = 360 / straightDragons;
		
		for ( int i = 0; i < straightDragons; ++i ) {
			GameObject dirObj = Instantiate ( straightDirection, tf.position, straightDirection.transform.rotation) as GameObject;
			dirObj.GetComponent <Direction> ().Direct = Quaternion.AngleAxis ( eachAngle * i, Vector3.forward ) * new Vector3 (0, 1, 0);
			
			GameObject dragonObj = Instantiate ( this.dragon, tf.position, this.dragon.transform.rotation) as GameObject;
			dragonObj.GetComponent<Dragon> ().direction = dirObj.transform;
		}
	}
	
	void PlaySound () {
		SoundManager.main.PlaySound ( SoundList.main.dragon, 2 );
	}
}
