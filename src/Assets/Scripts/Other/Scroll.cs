/*
 * Slides the store's strip of frames from one frame position to the next. Start registers MoveLeft
 * and MoveRight with StoreTouches. Each of them sets targetPos to a frame on one side of the
 * current position, and Update then moves the transform toward that target at speed units per
 * second. Both handlers ignore taps while FrameManager has a pick dialog open.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {
	internal static Scroll main;
	
	public float speed;
	float frameWidth;
	internal float FrameWidth { set { frameWidth = value; } }
	
	Transform tf;
	internal Transform ScrollTransform { get { return tf; } }
	
	Vector3 targetPos;
	Frame[] framesArr;
	
	void Awake () {
		main = this;
		tf = transform;
	}
	
	void Start () {
		framesArr = FrameManager.main.FramesArray;
		targetPos = tf.position;
		StoreTouches.main.AddEvent ( new StoreTouch(MoveLeft), new StoreTouch(MoveRight) );
	}
	
	// Update is called once per frame
	void  Update () {
		tf.position = Vector3.MoveTowards ( tf.position, targetPos, Time.deltaTime * speed);
	}
	
	void MoveLeft () {
		if ( !ReferenceEquals ( FrameManager.main.PickDialog, null ) ) {
			return;
		}
		
		SoundManager.main.PlaySound ( StoreSoundList.main.click );
		
		
		// Takes the first of the four frames, in array order, whose x is greater than the current
		// x. If no frame qualifies, targetPos stays where it is.
		for ( int i = 0; i < 4; ++i ) {
			if ( framesArr [i].Position.x > tf.position.x ) {
				targetPos = framesArr[i].Position;
				break;
			}
		}
	}
	
	void MoveRight () {		
		if ( !ReferenceEquals ( FrameManager.main.PickDialog, null ) ) {
			return;
		}
		
		SoundManager.main.PlaySound ( StoreSoundList.main.click );
		
		
		for ( int i = 3; i >= 0; --i ) {
			if ( framesArr [i].Position.x < tf.position.x ) {
				targetPos = framesArr[i].Position;
				break;
			}
		}
	}
}
