/*
 * Runs a modal table of one of two kinds: WinLose or Pause. Both kinds subscribe Back to
 * TouchStage, and Back ends the stage when the touched object is the back button. The Pause kind
 * also registers itself as UIManager's QuitTable and subscribes Continue, which resumes time and
 * destroys the table. Labels are moved to the "Dpad" sorting layer, and the named children must
 * exist on the prefab.
 */
using UnityEngine;

public class ContinueTable : MonoBehaviour {
	public enum TableType
	{
		WinLose,Pause
	}
	public TableType type;

	Transform tf;

	GameObject backBtn;
	GameObject continueBtn;

	void Start () {
		tf = transform;
		if (type == TableType.WinLose)
		{
			backBtn = tf.FindChild("Button").gameObject;
			tf.FindChild("Continue").GetComponent<TextMesh>().renderer.sortingLayerName = "Dpad";
		}else
		{
			UIManager.main.QuitTable = gameObject;
			//PlayGame = No
			//Back - Yes
			continueBtn = tf.FindChild("No").gameObject;
			backBtn = tf.FindChild("Yes").gameObject;
			continueBtn.transform.GetComponentInChildren<TextMesh>().renderer.sortingLayerName = "Dpad";
			backBtn.transform.GetComponentInChildren<TextMesh>().renderer.sortingLayerName = "Dpad";
			TouchStage.main.AddContinueEvent(Continue);
		}


	
		tf.FindChild("Text").GetComponent<TextMesh>().renderer.sortingLayerName = "Dpad";

		TouchStage.main.AddBackEvent(Back);
	}
  
	void Continue(GameObject obj)
	{
		if(ReferenceEquals(continueBtn , obj))
		{
			Time.timeScale = 1;
			UIManager.main.QuitTable = null;
			// Both handlers are unsubscribed before Destroy, so TouchStage won't call into the
			// destroyed table.
			TouchStage.main.RemoveEvent(Continue, Back);
			Destroy(gameObject);
		}
	}
	
	void Back(GameObject obj)
	{
		if(ReferenceEquals(backBtn , obj))
		{
			// timeScale is global and stays set across scene loads, so it is restored before
			// EndStage changes scenes.
			Time.timeScale = 1;
			EnemyInstance.main.EndStage();
		}
	}
}
