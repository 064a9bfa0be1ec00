/*
 * Colours a block when it spawns. Awake on the object flagged main draws a shared static colour,
 * and in Start the main and right objects take that colour while the others add 0.1 to 0.3 to each
 * channel.
 */
using UnityEngine;

public class RandColor : MonoBehaviour {

	public bool main;
	/// <summary>
	/// GameControl and HelpControl set this right after Instantiate, which is before Start runs, so
	/// the flag is read in time.
	/// </summary>
	public bool right;

	static Color aColor;

	void Awake () {
		if (main) {
			aColor = new Vector4 (Random.Range (0.1f, 1f), Random.Range (0.1f, 1f), Random.Range (0.1f, 1f), 1);
		}
	}

	void Start () {
		if (main || right) {
			GetComponent<Renderer> ().material.color = aColor;
		} else {
			GetComponent<Renderer> ().material.color = new Vector4 (aColor.r + Random.Range (0.1f, 0.3f), aColor.g + Random.Range (0.1f, 0.3f), aColor.b + Random.Range (0.1f, 0.3f), aColor.a);
		}
	}
}
