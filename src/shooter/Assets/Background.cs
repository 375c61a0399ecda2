/*
 * Stretches this sprite over the camera view times offset and places it at the origin at depth
 * zPos. Awake also stores the view size in world units and publishes this instance as main, so
 * other scripts can read that size.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    internal static Background main;

    public float offset;
    public float zPos;

    private float worldScreenHeight;
    private float worldScreenWidth;

    internal float WorldScreenHeight
    {
        get { return worldScreenHeight; }
    }

    internal float WorldScreenWidth
    {
        get { return worldScreenWidth; }
    }

    void Awake()
    {
        main = this;
        worldScreenHeight = Camera.main.orthographicSize * 2;
        // Width comes from height and the screen aspect: an orthographic size of 5 on a 1920x1080
        // screen gives height 10 and width 10 / 1080 * 1920 ≈ 17.78.
        worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;       
    }

    void Start()
    {
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        float objectWidth = renderer.bounds.size.x;
        float objectHeight = renderer.bounds.size.y;
        // Bounds are in world units, so an offset of 1 fits the sprite exactly to the view and
        // larger values overscan past the edges.
        float scaleX = (worldScreenWidth / objectWidth) * offset;
        float scaleY = (worldScreenHeight / objectHeight) * offset;
        transform.localScale = new Vector3(scaleX, scaleY, 1);
        transform.position = new Vector3(0, 0, zPos);
    }
}
