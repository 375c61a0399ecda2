/*
 * Floating text that rises 1.7 units per second and destroys itself after 0.8 seconds.
 */
using UnityEngine;

public class TextDamage : MonoBehaviour {

	Transform tf;
	void Start()
	{
		tf = transform;
		renderer.sortingLayerName = "Bar";
		Invoke("WaitToDestroy", 0.8f);
	}

	void Update()
	{
		tf.Translate(Vector3.up * Time.deltaTime * 1.7f);
	}
	void WaitToDestroy()
	{
		Destroy(this.gameObject);
	}
}
