using UnityEngine;

/// <summary>
/// UIManager
/// dung de hien thi giao dien khi win hay lose, bien giao dien thanh cha cua camera
/// dam bao rang se hien thi chinh xa trong camera.
/// </summary>
public class UIManager : MonoBehaviour {
	
	internal static UIManager main;
	
	public GameObject winTable;
	public GameObject loseTable;
	public GameObject quitTable;
	
	internal GameStage gameStage;
	
	internal enum GameStage {
		Ongoing,
		Win,
		Lose
	}
	
	internal GameObject QuitTable;
	
	void Awake () {
		main = this;
	}
	
	/// <summary>
	/// Shows the win table.
	/// </summary>
	internal static void ShowWinTable () {
		// Only the first result counts. Once gameStage leaves Ongoing, its default as the enum's
		// first value, later win or lose calls do nothing.
		if ( main.gameStage == GameStage.Ongoing ) {
			
			main.gameStage = GameStage.Win;
			// Spawned at the camera's x and y with z of -8, then parented to the camera so it
			// moves with the view.
			GameObject UIObj = (GameObject) 
								Instantiate ( main.winTable, new Vector3 ( Camera.main.transform.position.x, Camera.main.transform.position.y, -8 ), Quaternion.identity);
			
			UIObj.transform.parent = Camera.main.transform;
			SoundManager.main.PlaySound ( SoundList.main.winer );
		}
	}
	
	/// <summary>
	/// Shows the lose table.
	/// </summary>
	internal static void ShowLoseTable () {
		if ( main.gameStage == GameStage.Ongoing ) {
			
			main.gameStage = GameStage.Lose;
			GameObject UIObj = (GameObject) 
								Instantiate ( main.loseTable, new Vector3 ( Camera.main.transform.position.x, Camera.main.transform.position.y, -8 ), Quaternion.identity);
			
			UIObj.transform.parent = Camera.main.transform;
			SoundManager.main.PlaySound ( SoundList.main.failure );
		}
	}
	
	internal static void ShowQuitTable () {
		// Opens only during play, with no quit table recorded and time not already paused.
		if ( main.gameStage == GameStage.Ongoing && 
		    ReferenceEquals ( main.QuitTable, null ) &&
		    Time.timeScale == 1f ) {
			// Pauses the game. The timeScale check above keeps a second call from stacking tables.
			Time.timeScale = 0f;
			GameObject UIObj = (GameObject) 
					Instantiate ( main.quitTable, new Vector3 ( Camera.main.transform.position.x, Camera.main.transform.position.y, -8 ), Quaternion.identity);
			
			UIObj.transform.parent = Camera.main.transform;
		}
	}
}
