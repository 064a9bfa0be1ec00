/*
 * Handles taps on the menu and game buttons, choosing what to do from the GameObject's name. Each
 * press scales the button up and each release scales it back. A completed tap plays the click and
 * slide sounds according to the "Music" preference. It then does one or more of these: retargets
 * CameraSlider to move the view to another layer, resets the loss-screen pieces through
 * LooseImages, or asks GameControl or MainLayerFinger to draw fresh colours. The music toggle
 * stores "On" or "Off" in PlayerPrefs and swaps which of two icon objects is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; 

public class Buttons : MonoBehaviour {
	
	public GameObject m_on;
	public GameObject m_off;
	public GameObject Camera;
	public Transform MainLayer;
	public Transform PlayLayer;
	public Transform HelpLayer;
	public GameObject LooseLayer;
	public GameObject MainLayerCube;
	public Text playScore;
	public GameObject mainCube;

	/// <summary>
	/// Only the object named "Music" syncs its icons at start, and an unset preference reads as an
	/// empty string, so it shows the on icon.
	/// </summary>
	void Start () {
		if (gameObject.name == "Music") {
			if (PlayerPrefs.GetString ("Music") == "Off") {
				m_on.SetActive (false);
				m_off.SetActive (true);
			} else {
				m_on.SetActive (true);
				m_off.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Press and release apply equal and opposite offsets, so the scale returns to rest after each
	/// click.
	/// </summary>
	void OnMouseDown () {
		transform.localScale += new Vector3(0.05f, 0.05f, 0f);

	}

	void OnMouseUp () {
		transform.localScale -= new Vector3(0.05f, 0.05f, 0f);
	}

	void OnMouseUpAsButton () {
		// The Music button always clicks, even on the tap that mutes, because the preference is
		// read before the switch below toggles it.
		if (gameObject.name == "Music" || PlayerPrefs.GetString ("Music") != "Off") {
			GameObject.Find ("Click Audio").GetComponent<AudioSource> ().Play ();
		}
		if (PlayerPrefs.GetString ("Music") != "Off" && gameObject.name != "Music") {
			GameObject.Find ("Slide Audio").GetComponent<AudioSource> ().Play ();
		}
		switch(gameObject.name) {
		// Play and Replay do the same work: send the loss blot and finger to their start points,
		// draw a new round, slide to the play layer and clear the shown score.
		case "Play":				
			LooseLayer.GetComponent<LooseImages> ().BlotToStart();
			LooseLayer.GetComponent<LooseImages> ().FingerToStart();

			mainCube.GetComponent<GameControl>().nextColors();
			Camera.GetComponent<CameraSlider> ().target = PlayLayer;
			playScore.text = "0";
			break;

		case "Music":
			// Any value other than "Off", including an unset key, counts as on, so the first tap
			// turns music off.
			if (PlayerPrefs.GetString ("Music") != "Off") {
				PlayerPrefs.SetString ("Music", "Off");
				m_on.SetActive (false);
				m_off.SetActive (true);
			} else {
				PlayerPrefs.SetString ("Music", "On");
				m_on.SetActive (true);
				m_off.SetActive (false);
			}
			break;

		case "Help":
			Camera.GetComponent<CameraSlider> ().target = HelpLayer;
			break;

		case "Close Help":
			Camera.GetComponent<CameraSlider> ().target = MainLayer;

			MainLayerCube.GetComponent<MainLayerFinger> ().nextColors();
			break;

		case "Replay":			
			LooseLayer.GetComponent<LooseImages> ().BlotToStart();
			LooseLayer.GetComponent<LooseImages> ().FingerToStart();

			mainCube.GetComponent<GameControl>().nextColors();
			Camera.GetComponent<CameraSlider> ().target = PlayLayer;
			playScore.text = "0";
			break;

		case "Back to Main":			
			LooseLayer.GetComponent<LooseImages> ().BlotToStart();
			LooseLayer.GetComponent<LooseImages> ().FingerToStart();

			Camera.GetComponent<CameraSlider> ().target = MainLayer;
			MainLayerCube.GetComponent<MainLayerFinger> ().nextColors();
			break;
			
		case "Skip Level":
			break;
		}
	}
}
