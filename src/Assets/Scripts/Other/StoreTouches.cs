/*
 * Routes store taps to registered callbacks. Other scripts hand it the arrow, exit shield, buy and
 * cancel objects and the equipment list through its properties, and they subscribe delegates with
 * the AddEvent overloads. Each frame, when one or two fingers are down, every touch is converted
 * to a world point and the 2D collider under it is found. When that touch ends, the delegate
 * belonging to the hit object is invoked.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreTouches : MonoBehaviour {
	internal static StoreTouches main;
	
	StoreTouch evtLeftArrow;
	StoreTouch  evtRightArrow;
	
	StoreTouch evtExit;
	StoreTouch evtPickEquipment;
	StoreTouch evtCancel;
	StoreTouch evtBuy;
	
	Touch[] touches;
	Collider2D col;
	Vector2 ref_v2;
	Vector3 ref_v3;
	
	Camera cam;
	
	GameObject leftArrow;
	GameObject rightArrow;
	GameObject exitShield;
	GameObject buyButton;
	GameObject cancelButton;
	
	List<Equipment> equipment = new List<Equipment> ();
	
	internal GameObject LeftArrow { set { leftArrow = value; } }
	internal GameObject RightArrow { set { rightArrow = value; } }
	internal GameObject ExitShield { get { return exitShield; } set { exitShield = value; } }
	internal List<Equipment> Equipment { get { return equipment; } }
	internal GameObject BuyBtn { get { return buyButton; } set { buyButton = value; } }
	internal GameObject CancelBtn { get { return cancelButton; } set { cancelButton = value; } }
	
	void Awake () {
		main = this;
		cam = Camera.main;
	}
	
	/// <summary>
	/// Delegates are combined, so calling AddEvent twice makes each handler run twice per tap.
	/// </summary>
	internal void AddEvent ( StoreTouch leftArr, StoreTouch rightArr ) {
		evtLeftArrow += leftArr;
		evtRightArrow += rightArr;
	}
	
	internal void AddEvent ( StoreTouch pick, StoreTouch exit, StoreTouch buy, StoreTouch cancel ) {
		evtPickEquipment += pick;
		evtExit += exit;
		evtBuy += buy;
		evtCancel += cancel;
	}
	

	// Update is called once per frame
	void Update () {
		// Three or more simultaneous touches are ignored entirely.
		if (Input.touchCount > 0 && Input.touchCount <= 2) {
			touches = Input.touches;
			for (int i = 0; i < touches.Length; ++i) {
				ref_v3 = cam.ScreenToWorldPoint( touches[i].position );
				ref_v2.x = ref_v3.x;
				ref_v2.y = ref_v3.y;
			
				col = Physics2D.OverlapPoint( ref_v2 );
				if ( col ) {
					switch (touches[i].phase) {
					case TouchPhase.Ended:
						
						if ( ReferenceEquals ( col.gameObject, leftArrow ) ) {
							if ( !ReferenceEquals ( evtLeftArrow, null ) ) {
								evtLeftArrow.Invoke ();
							}
						}
						
						if ( ReferenceEquals ( col.gameObject, rightArrow ) ) {
							if ( !ReferenceEquals ( evtRightArrow, null ) ) {
								evtRightArrow.Invoke ();
							}
						}
						
						// This branch invokes evtExit without a null check, so an exit handler
						// must be subscribed before a shield can be tapped.
						if ( col.tag == "Shield" ) {
							evtExit.Invoke ();
						}
						
						// The tapped equipment is stored in FrameManager.EquipmentPicking before
						// the pick delegate runs, so the handler can read which item was chosen.
						foreach ( Equipment equ in equipment ) {
							if ( ReferenceEquals ( col.gameObject, equ.Icon ) ) {
								if ( !ReferenceEquals ( evtPickEquipment, null ) ) {
									FrameManager.main.EquipmentPicking = equ;
									evtPickEquipment.Invoke ();
								}
							}
						}
						
						if ( ReferenceEquals ( col.gameObject, cancelButton ) ) {
							if ( !ReferenceEquals ( evtCancel, null ) ) {
								SoundManager.main.PlaySound ( StoreSoundList.main.click );
								evtCancel.Invoke ();
							}
						}
						
						if ( ReferenceEquals ( col.gameObject, buyButton) ) {
							if ( !ReferenceEquals ( evtBuy, null ) ) {
								evtBuy.Invoke ();
							}
						}
						
						
						break;
					}
				}
			}
		}
	}
}
