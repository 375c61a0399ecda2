using UnityEngine;

public class ManaFrame : Frame {
	GameObject manaBar;
	
	float sizeX;
	float sizeY;
	
	/// <summary>
	/// Static so RefreshManaText can reach it. It holds the text of the last ManaFrame whose
	/// SetContentsSize ran, and is null before then.
	/// </summary>
	internal static TextMesh text;
	
	// constructor
	internal ManaFrame(int index) {
		this.index = index;
		InstanceFrame ();
		SetSize ();
		SetPos ();
	}
	
	internal override void SetSize () {
		Renderer frameSprite = frame.GetComponent<Renderer> ();
		
		boundX = frameSprite.bounds.size.x;
		boundY = frameSprite.bounds.size.y;
		
		// we need 5 frames
		float scaleX = worldScreenWidth / ( boundX * 5 );
		
		// needs to be 15
		float scaleY = worldScreenHeight / ( boundY * 15 );
		
		// 2nd parameter stays 1
			frame.transform.localScale = new Vector3 ( scaleX, 1, scaleY);
		
		// save frame's width
		frameWidth = worldScreenWidth / 5f;
	}
	
	internal override void SetPos () {
		// 3rd ( 5 ) parameter is on Z axis
		frame.transform.position = new Vector3 ( 0, worldScreenHeight / 2 - (worldScreenHeight / 15), 5);
	}
	
	/// <summary>
	/// Must run before SetContentsPos, which reads manaBar and sizeX set here.
	/// </summary>
	internal override void SetContentsSize () {
		// set size to manaBar
		
		// after instantiate, we get Object then cast it to GameObject
		manaBar = (GameObject) 
							Instantiate ( EquipmentList.main.bar, /*position*/Vector2.zero, Quaternion.identity );
		
		SpriteRenderer spriteRenderer = manaBar.GetComponent<SpriteRenderer> ();
		sizeX = worldScreenWidth / 5;
		// equal to 98% of frame's height
		sizeY = worldScreenHeight / 15 * 0.98f;
		// Target size over current bounds gives the scale. For example, width 2 over bounds 0.5
		// gives 4.
		manaBar.transform.localScale = new Vector3 ( sizeX / spriteRenderer.bounds.size.x, sizeY / spriteRenderer.bounds.size.y, 1);
		
		// set manaBar to show blue color
		spriteRenderer.color = Color.blue;
		
		// set mana stamp's position
		float stampX = frame.transform.position.x - frameWidth/2 - 0.3f;
		
		// instantiate mana stamp
		// we don't need to keep a reference to the mana stamp
		Instantiate ( EquipmentList.main.mana, new Vector2 (stampX, frame.transform.position.y), Quaternion.identity);
		
		// set mana text position
		// Z is -1 so that text will stay front the manaBar
		Vector3 textPos = new Vector3 (frame.transform.position.x, frame.transform.position.y, -1);
		
		// after instantiate the mana text, we get variable
		GameObject textObj = (GameObject) Instantiate ( EquipmentList.main.textMesh, textPos, Quaternion.identity);
		
		// because we need to modify its text from other script,
		// we need its TextMesh component
		text = textObj.GetComponent<TextMesh> ();
		text.color = Color.yellow;
	}
	
	internal override void SetContentsPos () {
		// manaBar will stay in middle of frame, shifted a little
		
		// manaBar position = frame position's x - sizeX / 2 + 0.08f
		manaBar.transform.position = new Vector3 ( frame.transform.position.x - sizeX/2 + 0.08f, frame.transform.position.y - 0.03f, 0);
	}
	
	
	// refresh player mana text after player changes a piece of gear
	// this method goes with the PlayerEquipmentManager class
	// same as HealthFrame
	// we sum the mana of the gear that player wears
	// using PlayerEquipmentManager's instance
	// and add the player's base max mana
	internal static void RefreshManaText () {
		float totalMana = 0f;
		foreach (PlayerEquipment equ in PlayerEquipmentManager.main.Equipment) {
			// because we have null value in foreach loop
			// so we need to check it
			if ( !ReferenceEquals ( equ.PlayerEqu, null ) ) {
				totalMana += equ.PlayerEqu.ManaUp;
			}
		}
		totalMana += Information.main.MaxMana;
		// Both numbers are the same total, cut to an int. For example, 149.7 shows "149/149".
		text.text = ((int)totalMana).ToString () + "/" + ((int)totalMana).ToString ();
	}
}
