/*
 * Hides its text two seconds after it appears. Whenever the renderer is enabled and no
 * DisableRenderer call is pending, Update schedules one. Start places the text on the Dpad sorting
 * layer.
 */
using UnityEngine;

public class TextNote : MonoBehaviour {
	internal static TextNote main;
	Renderer rend;
	TextMesh textMesh;
	
	internal Renderer Rend { get { return rend; } }
	internal TextMesh Tm { get { return textMesh; } }
	
	void Awake () {
		main = this;
	}
	
	void Start () {
		rend = renderer;
		
		textMesh = GetComponent<TextMesh>();
		
		rend.sortingLayerName = "Dpad";
	}
	
	// Update is called once per frame
	void Update () {
		if ( rend.enabled && !IsInvoking ( "DisableRenderer" ) ) {
			Invoke ( "DisableRenderer", 2 );
		}
	}
	
	void DisableRenderer () {
		rend.enabled = false;
	}
}
