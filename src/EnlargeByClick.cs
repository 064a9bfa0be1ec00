/*
 * Grows the object by 0.05 in x and y while the mouse is held on it and shrinks it back on
 * release.
 */
using UnityEngine;

public class EnlargeByClick : MonoBehaviour {

	void OnMouseDown () {
		transform.localScale += new Vector3(0.05f, 0.05f, 0f);
	}
	
	void OnMouseUp () {
		transform.localScale -= new Vector3(0.05f, 0.05f, 0f);
	}
}
