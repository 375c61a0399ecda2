/*
 * Dispatches in-game touches to subscribed delegates. Player and UI scripts subscribe through the
 * SubscribeEvent overloads and through AddTouchEvent and RemoveTouchEvent. Each frame, Update
 * handles Escape and invokes evtDisable. Then, if touch is enabled and one or two fingers are
 * down, it maps each touch to a world point and to the 2D collider under it. Touches on map-like
 * tags fire evtTouchMap, the four arrow objects fire their move events, and skill slot objects
 * fire evtPickSkill. Before each event fires, the touch point or the picked object is stored where
 * its handler reads it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Touch handle.
/// gom tat ca cac event duoc goi vao event 'evtTouchMap'
/// dua vao di chuyen ban do
/// </summary>
public class TouchHandle : MonoBehaviour {
	
	public static TouchHandle instance;
	
	private event del_no_param_no_return evtMoveLeft;
	private event del_no_param_no_return evtMoveRight;
	private event del_no_param_no_return evtMoveUp;
	private event del_no_param_no_return evtMoveDown;
	
	private event del_no_param_no_return evtTouchMap;
	
	private event del_no_param_no_return evtDisable;
	
	private event del_no_param_no_return evtPickSkill; /// su kien choi skill
	
	Touch[] touches;
	public bool enableTestKey = false;
	
	Collider2D col;
	Vector3 ref_v3;
	Vector2 ref_v2;
	
	int i;
	
	public GameObject leftArr;
	public GameObject rightArr;
	public GameObject upArr;
	public GameObject downArr;
	
	Camera cam;
	
	bool touchEnable = true;
	
	
	/// <summary>
	/// Skill slot objects checked every frame. A touch on one sets SkillManager.skillPicking and
	/// then fires evtPickSkill.
	/// </summary>
	internal List<GameObject> skillPic = new List <GameObject> ();
	
	void Awake () {
		cam = Camera.main;
		instance = this;
	}
	
	public void SetTouchEnable ( bool enable ) {
		touchEnable = enable;
	}
	
	public void SubscribeEvent( del_no_param_no_return moveLeft, del_no_param_no_return moveRight,
						   del_no_param_no_return moveUp, del_no_param_no_return moveDown,
						   del_no_param_no_return touchMap, del_no_param_no_return disableAnim ) {
		evtMoveLeft += moveLeft;
		evtMoveRight += moveRight;
		evtMoveUp += moveUp;
		evtMoveDown += moveDown;
		evtTouchMap += touchMap;
		evtDisable += disableAnim;
	}
	
	/// <summary>
	/// Subscribes a single handler to all four directions, so pressing any arrow triggers moveBtn.
	/// resetBtn runs every frame through evtDisable.
	/// </summary>
	public void SubscribeEvent ( del_no_param_no_return moveBtn, del_no_param_no_return resetBtn ) {
		evtMoveUp += moveBtn;
		evtMoveDown += moveBtn;
		evtMoveLeft += moveBtn;
		evtMoveRight += moveBtn;
		
		evtDisable += resetBtn;
	}
	
	public void SubscribeEvent ( del_no_param_no_return skillPic ) {
		evtPickSkill += skillPic;
	}
	
	public void AddTouchEvent ( del_no_param_no_return touchMap ) {
		evtTouchMap += touchMap;
	}
	
	public void RemoveTouchEvent ( del_no_param_no_return touchMap ) {
		evtTouchMap -= touchMap;
	}
	
	void Update () {
		if ( Input.GetKeyUp ( KeyCode.Escape ) ) {
			UIManager.ShowQuitTable ();
		}
		
		
		// Invoked before the touch checks and without a null check, so at least one evtDisable
		// subscriber must exist before the first Update. Its handlers run every frame, ahead of
		// any move handlers fired later in the same frame.
		evtDisable.Invoke ();
		
		if ( touchEnable ) {
			if ( Input.touchCount > 0 && Input.touchCount <= 2 ) {
				touches = Input.touches;
				for (i = 0; i < touches.Length; ++i) {
					ref_v3 = cam.ScreenToWorldPoint ( touches[i].position );
					
					ref_v2.x = ref_v3.x;
					ref_v2.y = ref_v3.y;
					
					col = Physics2D.OverlapPoint ( ref_v2 );
					
					if ( col != null ) {
						switch (touches[i].phase) {
							// Began, Stationary and Moved share one branch, so a held touch fires
							// its events every frame, while Ended and Canceled fire nothing.
							case TouchPhase.Began :
							case TouchPhase.Stationary :
							case TouchPhase.Moved :
								if ( col.gameObject.tag.Equals ( "Item" ) || 
								   col.gameObject.name.Equals ( "Collision" ) ||
								   col.tag.Equals ( "Player" ) ||
								   col.tag.Equals ( "Skill" ) ||
								   col.tag.Equals ( "Enemies" ) ||
								   col.tag.Equals ( "Burn" ) ) {
									
									if ( evtTouchMap != null ) {
										// The touch point is written to PlayerControl first so the
										// handlers read this frame's position.
										PlayerControl.main.posTouch = ref_v2;
										evtTouchMap ( );
									}
								}
								
								if ( ReferenceEquals ( col.gameObject, leftArr ) ) {
									if ( evtMoveLeft != null ) {
										DpadControl.main.PosTouch = ref_v2;
										evtMoveLeft ();
									}
								}
								
								if ( ReferenceEquals ( col.gameObject, rightArr ) ) {
									if ( evtMoveRight != null ) {
										DpadControl.main.PosTouch = ref_v2;
										evtMoveRight ();
									}
								}
								
								if ( ReferenceEquals ( col.gameObject, upArr ) ) {
									if ( evtMoveUp != null ) {
										DpadControl.main.PosTouch = ref_v2;
										evtMoveUp ();
									}
								}
	
								if ( ReferenceEquals ( col.gameObject, downArr ) ) {
									if ( evtMoveDown != null ) {
										DpadControl.main.PosTouch = ref_v2;
										evtMoveDown ();
									}
								}
								
								/// Su kien control skill
								foreach ( GameObject slotSpell_i in skillPic ) {
									if ( ReferenceEquals ( col.gameObject, slotSpell_i ) ) {
										if ( evtPickSkill != null ) {
											SkillManager.main.skillPicking = col.gameObject;
											evtPickSkill ();
										}
									}
								}
						
								break;
						}
					}
				}
			}
		}
	}
}
