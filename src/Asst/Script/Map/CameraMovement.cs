/*
 * Follows the player each frame but clamps the camera centre so the view stays inside the 20-tile
 * map. The map bounds are widened by the same 1.03 factor that Border uses.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

    Transform playerTransform;
    Transform tf;
    float boundX;
    float boundY;
 	void Start () {
        playerTransform = PlayerControl.main.PlayerTransform;
        tf = transform;
        boundY = camera.orthographicSize * 2;
        boundX = boundY / Screen.height * Screen.width;
	}
     
    float x;
    float y;
	void Update () 
    {
        // Example: TileSize 1 and a view 17.78 wide give an x range of about ±(10 - 8.89) * 1.03,
        // which is roughly ±1.14.
        x = Mathf.Clamp(playerTransform.position.x , (-MapManager.main.TileSize * 20 / 2 + boundX/2) * 1.03f, (MapManager.main.TileSize * 20 / 2 - boundX /2) * 1.03f);
        y = Mathf.Clamp(playerTransform.position.y , (-MapManager.main.TileSize * 20 / 2 + boundY/2)* 1.03f, (MapManager.main.TileSize * 20 / 2 - boundY/2) * 1.03f);
        
        tf.position = new Vector3(x, y, tf.position.z);
	}
}
