/*
 * Base for skill markers, holding a center transform and a direction vector that subclasses move
 * by.
 */
using UnityEngine;

public abstract class Direction : MonoBehaviour {
	public Transform center;
	
	protected Vector3 direct;
	internal Vector3 Direct { set { direct = value; } get { return direct; } }
	
	protected Transform tf;
}
