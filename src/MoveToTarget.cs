/*
 * Eases the object toward target each frame with SmoothDamp and sets IsOnTarget, which GameControl
 * and HelpControl poll, when it arrives.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour {

	public Transform target;
	public bool IsOnTarget;
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;

	void Update () 
	{
		if (target) {
			transform.position = Vector3.SmoothDamp(transform.position, target.position, ref velocity, dampTime);
			// Unity's Vector3 equality allows a tiny tolerance, so the position need not match
			// exactly. While target is null, IsOnTarget keeps its last value.
			if (transform.position == target.position) {
				IsOnTarget = true;
			} else {
				IsOnTarget = false;
			}
		}
		
	}
}
