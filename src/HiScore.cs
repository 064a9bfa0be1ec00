/*
 * Shows the stored "Score" preference in bold after "hiscore: ", refreshed every frame so a new
 * best appears at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class HiScore : MonoBehaviour {

	void Start () {
		GetComponent<Text> ().text = "hiscore: <b>" + PlayerPrefs.GetInt ("Score").ToString () + "</b>";
	}

	void Update () {
		GetComponent<Text> ().text = "hiscore: <b>" + PlayerPrefs.GetInt ("Score").ToString () + "</b>";
	}
}
