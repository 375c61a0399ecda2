/*
 * Forwards each ended touch in the stage scene to subscribers. For one or two touches, each one is
 * mapped to a world point and the 2D collider under it is found. That collider's GameObject is
 * then passed to the back, choose-stage and continue delegates, in that order.
 */
using UnityEngine;

public class TouchStage : MonoBehaviour {
	internal static TouchStage main;
	
	Touch_Stage_Del chooseStageEvt;
	Touch_Stage_Del backEvt;
	Touch_Stage_Del continueEvt;
	
	Touch[] touches;
	Collider2D col;
	Vector2 ref_v2;
	Vector3 ref_v3;
	
	Camera cam;
	
	void Awake () {
		main = this;
		cam = Camera.main;
	}
	
	internal void AddEvent ( Touch_Stage_Del chooseStage, Touch_Stage_Del back ) {
		chooseStageEvt += chooseStage;
		backEvt += back;
	}
	
	internal void AddBackEvent ( Touch_Stage_Del back ) {
		backEvt += back;
	}
	
	internal void AddContinueEvent ( Touch_Stage_Del cont ) {
		continueEvt += cont;
	}
	
	/// <summary>
	/// Unsubscribes the continue and back handlers. Removing a delegate that was never added leaves
	/// the list unchanged.
	/// </summary>
	internal void RemoveEvent ( Touch_Stage_Del cont, Touch_Stage_Del back ) {
		continueEvt -= cont;
		backEvt -= back;
	}
	
	void Update () {
		if (Input.touchCount > 0 && Input.touchCount <= 2) {
			touches = Input.touches;
			for (int i = 0; i < touches.Length; ++i) {
				ref_v3 = cam.ScreenToWorldPoint( touches[i].position );
				ref_v2.x = ref_v3.x;
				ref_v2.y = ref_v3.y;
			
				col = Physics2D.OverlapPoint( ref_v2 );
				if ( col ) {
					switch (touches[i].phase) {
					case TouchPhase.Ended :
						
						if ( backEvt != null ) {
							backEvt ( col.gameObject );
						}
						
						if ( chooseStageEvt != null) {
							chooseStageEvt ( col.gameObject );
						}
						
						if ( continueEvt != null ) {
							continueEvt ( col.gameObject );
						}
						
						
						break;
					}
				}
			}
		}
	}
}
