/*
 * Builds the skill bar: five skills in a fixed order, six slot positions down the right edge of
 * the screen, and, for each skill that has a picture, an icon, a cooldown shell and a border. A
 * pick border marks the selected skill. PickSkill, which is registered with TouchHandle, moves the
 * pick border to skillPicking and copies that slot's type into typePicking. Update runs the
 * cooldowns: when a skill can't be used, its shell is reset to full height and shrinks each frame,
 * while a coroutine waits DelayTime and then makes the skill usable again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

 

public class SkillManager : MonoBehaviour {

	internal static SkillManager main;


	/// <summary>
	/// Six slots are created, but only the first list.Count slots get icons.
	/// </summary>
	private List<GUISkill> guiSkill = new List<GUISkill>();
	private List<Skill> list = new List<Skill>();
	public GameObject borderNormal;
	public GameObject borderPick;
	public float offset;

	internal GameObject skillPicking;
	internal SkillType typePicking;

	Transform skills;

	GameObject borderPicking;

  
	/// <summary>
	/// shell and isStart are indexed by skill index. Skills without a picture get a null shell so
	/// the indices stay aligned with list.
	/// </summary>
	private List<Transform> shell = new List<Transform>();
	private List<bool> isStart = new List<bool>();

	internal List<Skill> SkillList
	{
		get { return list; }
	}

	private float delta;
	private Vector3 firstScale;
	void Awake()
	{
		main = this;
	}

	void Start()
	{
		SetSkillOrdinal();
		skills = GameObject.Find("Skills").transform;
		SetSize();
		SetPos();
		InstaceSkillToScreen();
		// Each frame the shell loses delta / DelayTime of height, which is 2.3% of full height
		// divided by the delay. Because the step is per frame, the drain speed follows the frame
		// rate.
		delta = shell[0].localScale.y * 0.023f;
		firstScale = shell[0].localScale;
		// Shells start at zero height, so they are hidden until a cooldown begins.
		foreach(Transform t in shell)
		{
			if(t)
			t.localScale = new Vector3(firstScale.x , 0 , firstScale.z);
		}

		TouchHandle.instance.SubscribeEvent(PickSkill);
	}

	void Update()
	{
		for(int i = 0 ; i < list.Count ; i++)
		{
			if(!list[i].CanUse)
			{
				// isStart keeps a second coroutine from starting on later frames while the first
				// one is still waiting.
				if(!isStart[i])
				{
					shell[i].localScale = firstScale;
					StartCoroutine(ReuseSkill(i));
				}
				if(shell[i].localScale.y > 0)
				{

					shell[i].localScale =  new Vector3(shell[i].localScale.x , shell[i].localScale.y -delta / list[i].DelayTime , shell[i].localScale.z);
				}
			}
		}
	}

	IEnumerator ReuseSkill(int i)
	{
		isStart[i] = true;
		// After the wait, the skill becomes usable again and the shell collapses to zero height,
		// ready for the next cooldown.
		yield return new WaitForSeconds(list[i].DelayTime);
		isStart[i] = false;	
		list[i].CanUse = true; 
		//reset
		shell[i].localScale = new Vector3(firstScale.x , 0 , firstScale.z);
	}

	void SetSkillOrdinal()
	{
		// The order of adding fixes each skill's slot. Slot 0, FireBall, is the one picked at
		// start.
		list.Add(new FireBall(Information.main.FireBallLevel));
		list.Add(new FireArc(Information.main.FireArcLevel));
		list.Add(new Flame(Information.main.FlameLevel));
		list.Add(new GroundImpact(Information.main.GroundImpactLevel));
		list.Add(new LightningBolt(Information.main.DragonLevel));
	}

	void SetSize()
	{
		// A slot is one tenth of the screen height; orthographicSize 5 gives size 1.
		GUISkill.size = Camera.main.orthographicSize * 2 / 10 ;
	}

	void SetPos()
	{
		float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		// Example: a height of 10 at 16:9 gives a width of about 17.78. With size 1 and offset
		// 0.1, x is about 8.29 and slot i has y = 4.5 - i*1.1 - 0.1.
		Vector3 pos = new Vector3(worldScreenWidth / 2 - GUISkill.size/ 2 - offset , worldScreenHeight / 2 - GUISkill.size / 2, -5);
		for (int i = 0; i < 6; i++)
		{
			guiSkill.Add(new GUISkill(new Vector3(pos.x , pos.y - i * (GUISkill.size + offset) - offset, -5) , i ));
		}
	}

	void InstaceSkillToScreen()
	{
		//set pic level
		for (int i = 0; i <list.Count;i++ )
		{
			list[i].SetLevelPic();
			list[i].SetType(guiSkill[i]);
		}
		for (int i = 0; i < list.Count; i++)
		{
			// ReferenceEquals checks for a true null reference and skips UnityEngine.Object's
			// overloaded equality.
			if (ReferenceEquals(list[i].GetPicture(), null))
			{
				// keep shell and isStart by skill index
				shell.Add(null);
				isStart.Add(false);
				continue;
			}
			GameObject pic = Instantiate(list[i].GetPicture(), guiSkill[i].Position, Quaternion.identity) as GameObject;
			GUISkill.SetSize(pic , 1);
			pic.transform.parent = skills;

			// The shell sits half a slot below the slot centre and 0.1 nearer the camera than the
			// icon.
			Vector3 posShell = new Vector3(guiSkill[i].Position.x, guiSkill[i].Position.y - GUISkill.size/ 2, guiSkill[i].Position.z - 0.1f);

			GameObject shellObj = Instantiate(ListSkill.main.shell, posShell, Quaternion.identity) as GameObject;
			GUISkill.SetSize(shellObj , 1);
			shellObj.transform.parent = skills;

			shell.Add(shellObj.transform);
			isStart.Add(false);



			Vector3 borderPos = new Vector3(guiSkill[i].Position.x, guiSkill[i].Position.y , -5.5f);
			GameObject border = Instantiate(borderNormal, borderPos, Quaternion.identity) as GameObject;
			border.transform.parent = skills;
			// Scaling the border to 1.1 makes it slightly larger than the icon so it frames it.
			GUISkill.SetSize(border , 1.1f);

			guiSkill[i].Picture = pic;
			guiSkill[i].Border = border;

		
			
			TouchHandle.instance.skillPic.Add(pic);

			// The pick border uses z -6, so it draws in front of the normal border at -5.5.
			if(i == 0)
			{
				skillPicking = pic;
				Vector3 borderPickPos = new Vector3(guiSkill[i].Position.x, guiSkill[i].Position.y, -6);
				borderPicking = Instantiate(borderPick, borderPickPos, Quaternion.identity) as GameObject;
				GUISkill.SetSize(borderPicking, 1.1f); 
				borderPicking.transform.parent = skills;
				typePicking = guiSkill[i].Type;
 
			}
			 
		}
		
	}

	/// <summary>
	/// skillPicking has to point at the tapped icon before this runs. If no slot's Picture matches
	/// it, typePicking stays unchanged.
	/// </summary>
	void PickSkill()
	{
		Vector3 borderPickPos = new Vector3(skillPicking.transform.position.x, skillPicking.transform.position.y, -6);
		borderPicking.transform.position = borderPickPos;
		for(int i = 0 ; i < list.Count ; i++)
		{
			if(ReferenceEquals(skillPicking , guiSkill[i].Picture))
			{
				typePicking = guiSkill[i].Type;
			}
		}

	}
}
