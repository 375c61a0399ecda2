/*
 * Sizes and places an on-screen directional pad in the lower-left corner of the orthographic
 * camera view. It moves the pad's child "Button" toward the touch point, clamped around the pad's
 * centre, and puts the button back in its rest position on release. Start scales and positions the
 * pad before it saves the button's rest position, then gives the move and reset callbacks to
 * TouchHandle. ChangeBtnPos reads PosTouch, so PosTouch has to be written before that callback
 * fires.
 */
using UnityEngine;

public class DpadControl : MonoBehaviour {

	internal static DpadControl main;

	private Transform tf;
 	SpriteRenderer sr;
 
	private float worldScreenHeight;
	private float worldScreenWidth;

	float boundX;
	float boundY;

	Vector2 posTouch;

	Transform btnMove;
	Vector2 startPos;

	internal Vector2 PosTouch
	{ 
		get { return posTouch; } 
		set { posTouch = value; } 
	}

	void Awake()
	{
		main = this;
	}
	 

	void Start () 
	{
		tf = transform;

		SetSize();

		SetPos();

		btnMove = tf.FindChild("Button");
		startPos = btnMove.localPosition;

		TouchHandle.instance.SubscribeEvent(ChangeBtnPos , ResetBtnPos);
	}
 
	void SetSize()
	{
		worldScreenHeight = Camera.main.orthographicSize * 2f;
		worldScreenWidth = worldScreenHeight  / Screen.height * Screen.width;
		sr = GetComponent<SpriteRenderer>();

		// The sprite is scaled so its width and height each span 3/10 of the screen height. For
		// example, orthographicSize 5 gives a height of 10, and a sprite 2 units wide gets boundX
		// 1.5, so it ends up 3 units wide.
		boundX = worldScreenHeight / sr.bounds.size.x * 3 / 10;
		boundY = worldScreenHeight / sr.bounds.size.y * 3 / 10;

		tf.localScale = new Vector3(boundX, boundY, 1);

	}
	 
	void SetPos()
	{
		// sr.bounds is read after SetSize has rescaled the pad, so the pad is placed one scaled
		// width and height in from the left and bottom edges.
		float posX = -worldScreenWidth / 2 + sr.bounds.size.x ;
		float posY = -worldScreenHeight / 2 + sr.bounds.size.y ;
		tf.position = new Vector3(posX - 0.2f ,posY - 0.2f , - 5);
	}

	void ChangeBtnPos()
	{
		float x = Mathf.Clamp(posTouch.x  , tf.position.x - boundX/2.0f , tf.position.x + boundX/2.0f);
		float y = Mathf.Clamp(posTouch.y , tf.position.y - boundY/2.0f , tf.position.y + boundY/2.0f);
		// z -6 keeps the button drawn in front of the pad, which sits at z -5.
		btnMove.position = new Vector3(x , y , -6);
	}

	void ResetBtnPos()
	{
		btnMove.localPosition = startPos;
	}
}
