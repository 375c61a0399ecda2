/*
 * Places and scales the player's health and mana bars in the camera's top-left corner, and each
 * frame updates their length, color and number labels from PlayerControl. The abstract Bar
 * supplies the shared sizing in SetSize. Each subclass sets tf in Start, then calls SetSize before
 * its own SetPos, because SetPos reads the bounds that SetSize computes. Each bar's label is a
 * child named Text that is then reparented to the camera.
 */
using UnityEngine;

public abstract class Bar : MonoBehaviour {

    public float offset;

    protected Transform tf;
    protected SpriteRenderer sr;

    protected float boundX;
    protected float boundY;

    protected float barWidth;

    protected GameObject text;
    protected TextMesh textMesh;

    protected void SetSize() {
        sr = GetComponent<SpriteRenderer>();
        float orthographicSize = Camera.main.orthographicSize * 2.0f;
        // Makes the sprite one twenty-fourth of the view height: with orthographicSize 5 the view
        // is 10 units tall, so a sprite 1 unit high gets scale 10 / 1 / 24 ≈ 0.42.
        float scale = orthographicSize / sr.bounds.size.y / 24;

        tf.localScale = new Vector2(scale, scale);
        boundY = sr.bounds.size.y * tf.localScale.y;
        boundX = sr.bounds.size.x * tf.localScale.x;
        // Full-bar x scale; Update multiplies it by the current/max ratio to shorten the bar.
        barWidth = tf.localScale.x;

        text = tf.FindChild("Text").gameObject;
        textMesh = text.GetComponent<TextMesh>();
        text.renderer.sortingLayerName = "Dpad";
        text.renderer.sortingOrder = 1000;
    }

    protected abstract void SetPos();
}

public class HealthBar : Bar  {
    private void Start() {
        tf = transform;
        SetSize();
        SetPos();
    }
    private void Update() {
        if (PlayerControl.main.Health >= 0 && PlayerControl.main.MaxHealth != 0) {
            // At 75 of 100 health the color is a quarter of the way from green to red and the bar
            // is three quarters of barWidth.
            sr.material.color = Color.Lerp(Color.green, Color.red, 1 - PlayerControl.main.Health / PlayerControl.main.MaxHealth);
            tf.localScale = new Vector3(barWidth * PlayerControl.main.Health / PlayerControl.main.MaxHealth, tf.localScale.y, tf.localScale.z);
            textMesh.text = ((int)PlayerControl.main.Health).ToString() + "/" + ((int)PlayerControl.main.MaxHealth).ToString();
        }
        else if (PlayerControl.main.MaxHealth != 0) {
            textMesh.text = "0/" + PlayerControl.main.MaxHealth.ToString();
        }
    }
    protected override void SetPos() {
        float orthographicSize = Camera.main.orthographicSize * 2.0f;
        float orthoWidth = orthographicSize / Screen.height * Screen.width;

        float transX = -orthoWidth / 2 + boundX / 3 + offset;
        // The top is offset half a bar below the view's top edge; ManaBar subtracts a full boundY,
        // so it sits half a bar lower.
        float transY = orthographicSize / 2 - boundY / 2 - offset;

        tf.position = new Vector3(transX, transY, -6);
        // Reparenting the label to the camera keeps it from being stretched when Update rescales
        // this bar.
        text.transform.parent = Camera.main.transform;
    }
}

public class ManaBar : Bar  {
    private void Start() {
        tf = transform;
        SetSize();
        SetPos();
        sr.material.color = Color.blue;
    }

    private void Update() {
        if (PlayerControl.main.Mana >= 0 && PlayerControl.main.MaxMana != 0) {
            tf.localScale = new Vector3(barWidth * PlayerControl.main.Mana / PlayerControl.main.MaxMana, tf.localScale.y, tf.localScale.z);
            textMesh.text = ((int)PlayerControl.main.Mana).ToString() + "/" + ((int)PlayerControl.main.MaxMana).ToString();
        }
        else if (PlayerControl.main.MaxMana != 0) {
            textMesh.text = "0/" + ((int)PlayerControl.main.MaxMana).ToString();
        }
    }
    protected override void SetPos() {
        float orthographicSize = Camera.main.orthographicSize * 2.0f;
        float orthoWidth = orthographicSize / Screen.height * Screen.width;

        float transX = -orthoWidth / 2 + boundX / 3 + offset;
        float transY = orthographicSize / 2 - boundY - offset;

        tf.position = new Vector3(transX, transY, -6);
        text.transform.parent = Camera.main.transform;
    }
}
