/*
 * Drives the loss screen. It copies the play screen's cube colour, finger sprites and tint onto
 * its own copies. It also moves the blot and the loss finger between start and display points by
 * retargeting their MoveToTarget. GameControl.playerLose calls the ToPlace methods and
 * UpdateSprites, and Buttons calls the ToStart methods.
 */
using UnityEngine;

public class LooseImages : MonoBehaviour {
	public GameObject mainCube;
	public GameObject ownCube;

	public GameObject playFinger1;
	public GameObject playFinger2;
	public GameObject ownFinger1;
	public GameObject ownFinger2;

	public GameObject blotCube;
	public GameObject Blot;
	public Transform BlotStart;
	public Transform BlotPlace;

	public GameObject LooseFinger;
	public Transform FingerStart;
	public Transform FingerPlace;

	public void UpdateSprites() {
		// mainCube holds the target colour from GameControl.nextColors, so both cubes show the
		// colour of the round just lost.
		ownCube.GetComponent<Renderer> ().material.color = mainCube.GetComponent<Renderer> ().material.color;
		blotCube.GetComponent<Renderer> ().material.color = mainCube.GetComponent<Renderer> ().material.color;

		ownFinger1.GetComponent<SpriteRenderer> ().sprite = playFinger1.GetComponent<SpriteRenderer> ().sprite;
		ownFinger2.GetComponent<SpriteRenderer> ().sprite = playFinger2.GetComponent<SpriteRenderer> ().sprite;
		// Only the second layer's colour is copied, matching ChangeFinger, which tints only its
		// second layer.
		ownFinger2.GetComponent<SpriteRenderer> ().color = playFinger2.GetComponent<SpriteRenderer> ().color;
	}

	public void FingerToStart() {
		LooseFinger.GetComponent<MoveToTarget>().target = FingerStart;
	}
	
	public void FingerToPlace() {
		LooseFinger.GetComponent<MoveToTarget>().target = FingerPlace;
	}
	
	public void BlotToStart() {
		Blot.GetComponent<MoveToTarget>().target = BlotStart;
	}
	
	public void BlotToPlace() {
		Blot.GetComponent<MoveToTarget>().target = BlotPlace;
	}
}
