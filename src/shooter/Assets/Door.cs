/*
 * Slides one of two half-screen door panels sideways, driven by the shared static isOpen flag.
 * Start sizes the panel to half the view width and the full height, mirrors the right panel, and
 * centres each in its half so the doors begin closed over the screen. While isOpen holds, the
 * panels move outward; once it is cleared, as Arrow does, they move back in and the menu scene
 * loads 2.5 seconds later.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    /// <summary>
    /// Static, so a single assignment drives every Door at once.
    /// </summary>
    internal static bool isOpen = true;

    public DoorType type;
    public float speed;

    private Transform tf;

    private float worldScreenHeight;
    private float worldScreenWidth;

    private float posX;

    public enum DoorType
    {
        LeftDoor,
        RightDoor,
    }

    void Start()
    {
        tf = transform;
        SetSize();
        SetPos();
        posX = tf.position.x;
    }

    void Update()
    {
        if(isOpen)
        {
            // The clamp keeps the left panel's centre between -3/4 and -1/4 of the view width:
            // with a width of 16 that is -12 (fully off screen) to -4 (covering the left half).
            if (type == DoorType.LeftDoor)
                posX = Mathf.Clamp(posX - Time.deltaTime * speed, -3 * worldScreenWidth / 4, -worldScreenWidth / 4);
            else
                posX = Mathf.Clamp(posX + Time.deltaTime * speed, worldScreenWidth / 4, 3 * worldScreenWidth / 4);
        }
        else
        {
            if (type == DoorType.LeftDoor)
                posX = Mathf.Clamp(posX + Time.deltaTime * speed, -3 * worldScreenWidth / 4, -worldScreenWidth / 4);
            else
                posX = Mathf.Clamp(posX - Time.deltaTime * speed, worldScreenWidth / 4, 3 * worldScreenWidth / 4);
            // Without this guard a new Back call would be queued every frame while closing, and
            // the scene load would run repeatedly.
            if (!IsInvoking("Back"))
                Invoke("Back", 2.5f);
        }
        tf.position = new Vector3(posX, 0, -10);
    }

    void SetSize()
    {
        worldScreenHeight = Camera.main.orthographicSize * 2;
        worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        float objectWidth = renderer.bounds.size.x;
        float objectHeight = renderer.bounds.size.y;
        // Each panel spans half the view width, and the negative x scale mirrors the right panel's
        // sprite.
        float scaleX = worldScreenWidth / (objectWidth * 2);
        float scaleY = worldScreenHeight / objectHeight;
        if (type == DoorType.LeftDoor)
            tf.localScale = new Vector3(scaleX, scaleY, 1);
        else
            tf.localScale = new Vector3(-scaleX, scaleY, 1);
    }

    void SetPos()
    {
        float posx;
        if (type == DoorType.LeftDoor)
            posx = -worldScreenWidth / 4;
        else
            posx = worldScreenWidth / 4;
        tf.position = new Vector3(posx, 0, -10);
    }

    private void Back()
    {
        LoadingScreen.LoadScene("menu");
    }
}
