/*
 * Gives the main-menu cube a random colour, with each channel between 0.1 and 1, and a fresh
 * finger sprite, both at start and when Buttons returns to the main layer.
 */
using UnityEngine;

public class MainLayerFinger : MonoBehaviour {

	public GameObject Camera;
	public GameObject Finger;
	public Transform MainLayer;

	static Color aColor;

	void Start () {
		nextColors ();
	}

	public void nextColors() {
		aColor = new Vector4 (Random.Range (0.1f, 1f), Random.Range (0.1f, 1f), Random.Range (0.1f, 1f), 1);
		GetComponent<Renderer> ().material.color = aColor;

		Finger.GetComponent<ChangeFinger> ().UpdateSprite ();
	}	
}
