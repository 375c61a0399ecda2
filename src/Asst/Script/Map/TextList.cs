/*
 * Static helpers that spawn floating text from prefabs held by the singleton, which is assigned in
 * Awake. Any call made before that Awake runs would have no main to use. Each text is put on the
 * "Bar" sorting layer. Sequel text appears at the player's position instead of at a given point.
 */
using UnityEngine;

public class TextList : MonoBehaviour {

	internal static TextList main;

	public GameObject playerText;
	public GameObject enemyText;
	public GameObject coinText;
	public GameObject sequelText;
	void Awake()
	{
		main = this;
	}

	internal static void InstancePlayerDamage(float damage , Vector2 position)
	{
		// The int cast truncates toward zero, so 12.9 shows as "12" and -0.5 shows as "0".
		int dam = (int)damage;
		GameObject damgeText = Instantiate(main.playerText, position, Quaternion.identity) as GameObject ;
		damgeText.GetComponent<TextMesh>().text = dam.ToString();
		damgeText.GetComponent<TextMesh>().renderer.sortingLayerName = "Bar";
	}
	internal static void InstanceEnemyDamage(float damage, Vector2 position)
	{
		int dam = (int)damage;
		GameObject damgeText = Instantiate(main.enemyText, position, Quaternion.identity) as GameObject;
		damgeText.GetComponent<TextMesh>().text = dam.ToString();
		damgeText.GetComponent<TextMesh>().renderer.sortingLayerName = "Bar";
	}

	internal static void InstanceCoin(int coin , Vector2 position)
	{
		GameObject coinText = Instantiate(main.coinText , position , Quaternion.identity) as GameObject;
		coinText.GetComponent<TextMesh>().renderer.sortingLayerName = "Bar";
		// Example: 25 coins shows "$25".
		coinText.GetComponent<TextMesh>().text = "$" + coin.ToString();

	}
	internal static void InstanceSequel(string text)
	{
		GameObject spr = Instantiate(main.sequelText , PlayerControl.main.PlayerTransform.position , Quaternion.identity) as GameObject;
		spr.GetComponent<TextMesh>().text = text;
		spr.GetComponent<TextMesh>().renderer.sortingLayerName = "Bar";

	}
}
