/*
 * Spawns enemies once per second at a randomly chosen child transform, but only while
 * startInstance is true. The mode is fixed in Start: Boss spawning runs only if startInstance is
 * already true then, and otherwise trooper spawning runs. Trooper mode limits living enemies to
 * numberOfLimitPerTime and the total to numberOfEnemies, and steps through the enemies list in
 * equal batches. Boss mode spawns enemies[0] once. EndStage may unlock the next map and then
 * returns to map selection through the loading screen.
 */
using UnityEngine;
using System.Collections.Generic;
public class EnemyInstance : MonoBehaviour {

	//typeInstance:
	//- Boss -> instance one Boss
	//- Trooper -> instance number of enemies by admitted.
	public enum InstanceType
	{
		Trooper,
		Boss
	}

	internal static EnemyInstance main;
	public InstanceType type;
	public List<GameObject> enemies = new List<GameObject>();
	public int numberOfEnemies;
	public int numberOfLimitPerTime;
	 
	bool startInstance;

	Transform[] child;
	Transform tf;

	int enemiesDestroyed;
	int enemiesSpawned;
	int numberOfEnemiesPerStage;
	bool bossInstanced;
	
	internal int EnemiesDestroyed
	{
		get { return enemiesDestroyed; }
		set { enemiesDestroyed = value; }
	}
	internal bool StartInstancce
	{
		set { startInstance = value; }
	}

	void Awake()
	{
		main = this;
	}

	void Start()
	{
		tf = transform;
		child = new Transform[tf.childCount];
		for (int i = 0;i<child.Length ;i++ )
		{
			child[i] = tf.GetChild(i);
		}


		enemiesSpawned = 0;
		enemiesDestroyed = 0;
		// Example: 20 enemies and 3 types give batches of 6. Spawns 0–5 use type 0, 6–11 type 1,
		// 12–17 type 2, and 18–19 give index 3, which is clamped to type 2. Max keeps the batch
		// size at least 1 when there are fewer enemies than types.
		numberOfEnemiesPerStage = Mathf.Max(1, numberOfEnemies / enemies.Count);
		if (type == InstanceType.Boss && startInstance)
			InvokeRepeating("InstanceBoss", 0, 1);
		else
			InvokeRepeating("InstanceTrooper",0,1);
	}

	void InstanceTrooper()
	{
		// This is checked on every one-second tick, before the startInstance test, once every
		// spawned enemy is counted as destroyed.
		if(  enemiesSpawned == enemiesDestroyed && enemiesSpawned == numberOfEnemies)
		{
			UIManager.ShowWinTable();
		}

		if(startInstance)
		if (enemiesSpawned - enemiesDestroyed < numberOfLimitPerTime && enemiesSpawned < numberOfEnemies)
		{

			int index = enemiesSpawned / numberOfEnemiesPerStage;
			int childIndex =  Random.Range(0 , child.Length);
			if(index >= enemies.Count)
			{
				index = enemies.Count - 1;
			}
			Instantiate(enemies[index] , child[childIndex].position , enemies[index].transform.rotation );
			enemiesSpawned++;
		}
	}

	void InstanceBoss()
	{
		if(!bossInstanced)
		{
			int childIndex = Random.Range(0, child.Length);
			 
			Instantiate(enemies[0] , child[childIndex].position , enemies[0].transform.rotation);
			bossInstanced = true;
		}
	}

	internal void EndStage()
	{
		//index = mapCount x worldIndex + stageIndex

		int mapIndex = 12 * MapInstance.worldIndex + MapInstance.stageIndex;

		if(mapIndex == StageInformation.main.MapHasPass + 1 && StageInformation.main.MapHasPass < 5 &&  UIManager.main.gameStage == UIManager.GameStage.Win)
		{
			StageInformation.main.MapHasPass++;
			StageInformation.main.RefreshMapHasPass();
		}

		// The coins are refreshed before the scene changes to map selection.
		Information.main.RefreshCoin();
		LoadingScreen.LoadScene("chooseMap");
	}
}
