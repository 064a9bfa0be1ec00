/*
 * On a tap, compares this block's colour with that of "Main Cube"; an exact match sets
 * GameControl.next, and anything else sets lose.
 */
using UnityEngine;

public class RightOne : MonoBehaviour {

	GameObject mainCube;

	void Start () {
		mainCube = GameObject.Find ("Main Cube");
	}

	void OnMouseUpAsButton () {
		if (GetComponent<Renderer> ().material.color == mainCube.GetComponent<Renderer> ().material.color) {
			mainCube.GetComponent<GameControl>().next = true;
		} else {
			mainCube.GetComponent<GameControl>().lose = true;
		}
	}
}
