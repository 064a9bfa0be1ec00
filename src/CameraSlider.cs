/*
 * Eases the camera each frame so that target ends up at the centre of the view, using SmoothDamp
 * with dampTime and a velocity carried between frames.
 */
using UnityEngine;

public class CameraSlider : MonoBehaviour {

	public Transform target;
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;


	void Update () 
	{
		if (target) {
			
			
			// The viewport z is the target's depth, so the viewport centre at that depth, turned
			// back into world space, is where the view centre lies, and delta is the shift that
			// centres the target.
			Vector3 point = GetComponent<Camera>().WorldToViewportPoint(target.position); 
			Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
			Vector3 destination = transform.position + delta;
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
}
