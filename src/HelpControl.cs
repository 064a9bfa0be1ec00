/*
 * Plays a self-running demo on the help layer using the same block setup and decoy rules as
 * GameControl. While the camera targets HelpLayer, each arrival of fingerPoint draws a new round
 * and sends fingerPoint to the new correct block. While the camera targets any other layer,
 * fingerPoint is aimed at fingerStart each frame and count resets, so the demo restarts at the
 * widest spread.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour {

	public GameObject fingerPoint;
	public Transform fingerStart;

	public GameObject Camera;
	public Transform HelpLayer;
	public GameObject Finger;
	public GameObject colorBlock;
	public Vector3[] positions;
	GameObject[] blocks = new GameObject[3];
	GameObject block;
	int rand;
	int count;
	/// <summary>
	/// Starting at -1 lets the first draw pick any block.
	/// </summary>
	int lastRand = -1;

	float rMax;
	float gMax;
	float bMax;
	
	static Color aColor;
	
	void Start () {
		count = 0;
		rand = UnityEngine.Random.Range(0, positions.Length);
		for(int i = 0; i < positions.Length; i++)
		{
			blocks[i] = Instantiate(colorBlock, positions[i], Quaternion.identity) as GameObject;
			if(rand == i) {
				block = blocks[i];
			}
		}
		
		block.GetComponent<RandColor>().right = true;
	}
	
	void Update () {
		if (Camera.GetComponent<CameraSlider> ().target != HelpLayer) {
			fingerPoint.GetComponent<MoveToTarget>().target = fingerStart;
			count = 0;
		}

		// nextColors runs on every frame in which fingerPoint reports that it has arrived.
		if (Camera.GetComponent<CameraSlider> ().target == HelpLayer && fingerPoint.GetComponent<MoveToTarget>().IsOnTarget) {
			nextColors();
		}
	}

	void nextColors() {
		count++;
		// The sound stays silent when the arrival being handled is the return to fingerStart.
		if (PlayerPrefs.GetString ("Music") != "Off" && fingerPoint.GetComponent<MoveToTarget>().target != fingerStart) {
			GetComponent<AudioSource> ().Play ();
		}
		aColor = new Vector4 (Random.Range (0.1f, 1f), Random.Range (0.1f, 1f), Random.Range (0.1f, 1f), 1);
		GetComponent<Renderer> ().material.color = aColor;
		
		// Here count rises on each demo draw, so the spread narrows after 10, 20 and 30 draws.
		if (count < 10) {
			rMax = 0.5f;
			gMax = 0.5f;
			bMax = 0.5f;
		} else if (count >= 10 && count < 20) {
			rMax = 0.4f;
			gMax = 0.4f;
			bMax = 0.4f;
		} else if (count >= 20 && count < 30) {
			rMax = 0.3f;
			gMax = 0.3f;
			bMax = 0.3f;
		} else if (count >= 30) {
			rMax = 0.2f;
			gMax = 0.2f;
			bMax = 0.2f;
		}
		
		// The correct block always differs from the last one, so fingerPoint always has somewhere
		// new to go; with only one position this loop cannot end.
		rand = UnityEngine.Random.Range(0, positions.Length);
		while (rand == lastRand) {
			rand = UnityEngine.Random.Range(0, positions.Length);
		}
		lastRand = rand;
		
		for(int i = 0; i < positions.Length; i++)
		{
			if (i == rand) {
				blocks [i].GetComponent<Renderer> ().material.color = aColor;
			} else {
				int sign1 = UnityEngine.Random.Range(0, 2) != 0 ? 1 : -1;
				int sign2 = UnityEngine.Random.Range(0, 2) != 0 ? 1 : -1;
				int sign3 = UnityEngine.Random.Range(0, 2) != 0 ? 1 : -1;
				
				float tmpR = aColor.r + (sign1)* UnityEngine.Random.Range(0.1f, rMax);
				float tmpG = aColor.g + (sign2)* UnityEngine.Random.Range(0.1f, gMax);
				float tmpB = aColor.b + (sign3)* UnityEngine.Random.Range(0.1f, bMax);
				blocks [i].GetComponent<Renderer> ().material.color = new Vector4 (tmpR, tmpG, tmpB, aColor.a);
			}
			
			Finger.GetComponent<ChangeFinger> ().UpdateSprite ();
		}

		if (Camera.GetComponent<CameraSlider> ().target == HelpLayer) {
			fingerPoint.GetComponent<MoveToTarget> ().target = blocks [rand].transform;
		}
	}
}
