/*
 * Shows a skip button only while the camera's local x lies between 7 and 7.08, and hides it
 * otherwise. Inside that band, interval counts down, and once it goes below zero the button slides
 * to SkipPlace. A correct answer sends the button back and restarts a 2-second wait. A tap calls
 * GameControl.SkipLevel, hides the button and waits 2.5 seconds.
 */
using UnityEngine;

public class SkipLevel : MonoBehaviour {

	public GameObject Camera;
	public GameObject Finger;
	public Transform SkipPlace;
	public Transform SkipStart;
	public GameObject MainCube;
	public float interval;

	void Update () {
		if (Camera.transform.localPosition.x > 7 && Camera.transform.localPosition.x < 7.08f) {
			interval -= Time.deltaTime;

			if (interval < 0) {
				GetComponent<MoveToTarget>().target = SkipPlace;
			}
			if (MainCube.GetComponent<GameControl>().next) {
				GetComponent<MoveToTarget>().target = SkipStart;
				interval = 2f;
			}
		} else {

			// Leaving the band resets the wait, so the countdown starts fresh each time the camera
			// comes back.
			GetComponent<MoveToTarget>().target = SkipStart;
			interval = 2f;
		}
	}

	void OnMouseDown () {
		transform.localScale += new Vector3(0.05f, 0.05f, 0f);
	}

	void OnMouseUp () {
		transform.localScale -= new Vector3(0.05f, 0.05f, 0f);
	}

	void OnMouseUpAsButton () {
		MainCube.GetComponent<GameControl>().SkipLevel();
		GetComponent<MoveToTarget>().target = SkipStart;
		interval = 2.5f;
	}
}
