/*
 * Fires an arrow from x 10 at the shield's height with one leftward push of 600 on its first
 * Update, and destroys it after 5 seconds. If it hits a Shield-tagged object, it makes that
 * collider a trigger and clears Door.isOpen one second later, which starts the doors closing.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    private bool isClicked;

    void Start()
    {
        transform.position = new Vector3(10, StoreTouches.main.ExitShield.transform.position.y + 0.5f, -5);
    }

    void Update()
    {
        if (!isClicked)
        {
            rigidbody2D.AddForce(-Vector2.right * 600);
            Destroy(gameObject, 5);
            isClicked = true;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Shield")
        {
            col.collider.isTrigger = true;
            Invoke("CloseDoor", 1);
        }
    }

    private void CloseDoor()
    {
        Door.isOpen = false;
    }
}
