/*
 * Holds one HUD skill slot: its fixed position, its index, the icon and border objects created for
 * it, and its skill type. The static size is the slot's side length in world units, and it must be
 * set before SetSize is used.
 */
using UnityEngine;

 
public class GUISkill {

	private Vector3 pos;
	private int index;


	private GameObject border;
	private GameObject skillPicture;
	private SkillType type;


	internal GUISkill(Vector3 pos , int index )
	{
		this.pos = pos;
		this.index = index;
	}

	internal static float size  = 0 ;

	internal Vector3 Position
	{
		get { return pos; }
	}
 
	 

	internal GameObject Border
	{
		get { return border; }
		set { border = value; }
	}
	
	internal GameObject Picture
	{
		get { return skillPicture; }
		set { skillPicture = value; }
	}
	
	internal int Index
	{
		get { return index; }
		set { index = value; }
	}

	internal SkillType Type
	{
		get { return type; }
		set { type = value; }
	}
	internal static void SetSize(GameObject obj , float ratio)
	{
		SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
		// Scales the object so its current bounds become size times ratio. For example, size 1, a
		// sprite 0.5 wide and ratio 1.1 give an x scale of 2.2.
		obj.transform.localScale = new Vector3(size / sr.bounds.size.x * ratio, size / sr.bounds.size.y * ratio, 1);
	}
}
