/*
 * Fades the sprite by taking 0.1 off its alpha each frame and destroys the object at zero, so a
 * start alpha of 1 lasts about ten frames.
 */
using UnityEngine;

public class SplashAnimation : MonoBehaviour {

	public Color color;

	void Update () {
		color.a -= 0.1f;
		GetComponent<SpriteRenderer>().color = color;
		if (GetComponent<SpriteRenderer>().color.a <= 0) {
			Destroy(gameObject);
		}
	}
}
