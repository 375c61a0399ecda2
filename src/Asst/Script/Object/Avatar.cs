/*
 * Sizes the HUD avatar or its frame and pins it to the top-left of the camera view. The avatar is
 * 1/12 of the screen height tall. The border is 1/6 of the screen height tall and 1.6 times wider
 * than a uniform scale would make it. z -6 keeps the avatar in front of the border at z -5.
 */
using UnityEngine;

public class Avatar : MonoBehaviour {

	//type: 
	//0 - avatar
	//1 - border
	public enum Type
	{
		Avatar,
		Border
	}

	public float offset;

	public Type avaType;

	float worldScreenHeight;
	float worldScreenWidth;

 
	void Start()
	{
		SetSize();
	}

	void SetSize()
	{
		worldScreenHeight = Camera.main.orthographicSize * 2f;
		worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		float boundY = sr.bounds.size.y;
		float boundX = sr.bounds.size.x;
		if (avaType == Type.Avatar)
		{
			// Example: orthographicSize 5 gives a height of 10, so a sprite 1 unit tall gets scale
			// 10/12, about 0.83. A border sprite 1 unit tall gets 1.67 in y and about 2.67 in x.
			float ScaleRatio = worldScreenHeight / (boundY * 12f);
			transform.localScale = new Vector2(ScaleRatio, ScaleRatio);
		}
		else
		{
			float ScaleRatio = worldScreenHeight / (boundY * 6f);

			float ScaleX = ScaleRatio * 1.6f;
			transform.localScale = new Vector2(ScaleX, ScaleRatio);
		}

		// The bounds were measured before rescaling, so multiplying them by the new scale gives
		// the size SetPos places.
		SetPos( boundX * transform.localScale.x , boundY * transform.localScale.y);
	}

	void SetPos(float boundX , float boundY)
	{
		// The offset is 1.5 times larger on the x side than on the y side.
		float posX = -worldScreenWidth / 2f + boundX / 2f + offset * 3 /2 ;
		float posY = worldScreenHeight / 2f - boundY / 2f - offset;
		if (avaType == Type.Avatar)
		{
			transform.position = new Vector3(posX, posY, -6);
		}
		else
		{
			transform.position = new Vector3(posX, posY, -5);
		}

	}
}
