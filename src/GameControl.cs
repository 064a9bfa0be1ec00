/*
 * Runs the main colour-matching round. It spawns one block per position, gives this object a
 * target colour, and paints one block with that colour and the rest with nearby decoys. RightOne
 * sets next or lose when a block is tapped, and Update reacts to those flags. On next, Update
 * shrinks the finger, varnish and blocks, scores, redraws through nextColors and grows them back.
 * On lose, it runs playerLose, which moves the camera to the loss layer and saves the best score.
 * SkipLevel sends fingerPoint to the correct block, and its arrival advances the round with a
 * point taken off.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {

	public GameObject Camera;
	public Transform HelpLayer;
	public Transform LooseLayer;
	public Transform MainLayer;
	public Transform PlayLayer;
	public GameObject Finger;
	public GameObject VarnishLeft;
	public GameObject VarnishCenter;
	public GameObject VarnishRight;

	public GameObject fingerPoint;
	public Transform fingerStart;
	public GameObject colorBlock;
	public Vector3[] positions;
	/// <summary>
	/// The array is fixed at three, so positions must not hold more than three entries.
	/// </summary>
	GameObject[] blocks = new GameObject[3];
	GameObject block;
	int rand;
	int count;

	float rMax;
	float gMax;
	float bMax;

	[HideInInspector]
	public bool next;
	[HideInInspector]
	public bool lose;
	[HideInInspector]
	public bool animChanging;
	[HideInInspector]
	public bool skipped;

	static Color aColor;

	public Text playScore;
	public Text looseScore;


	void Start () {
		count = 0;
		next = false;
		lose = false;
		animChanging = false;
		skipped = false;

		// If positions is empty, block is never set and the next line has nothing to flag.
		rand = UnityEngine.Random.Range(0, positions.Length);
		for(int i = 0; i < positions.Length; i++)
		{
			blocks[i] = Instantiate(colorBlock, positions[i], Quaternion.identity) as GameObject;
			if(rand == i) {
				block = blocks[i];
			}
		}

		// The right flag makes RandColor give this block the same start colour as the main object,
		// so one block matches from the first frame.
		block.GetComponent<RandColor>().right = true;
		Finger.GetComponent<ChangeFinger> ().UpdateSprite ();
	}

	void Update () {
		if (lose) {
			playerLose ();
		}

		// The shrink phase runs while next is set. Each frame takes 0.025 off the finger and
		// varnish and 0.075 off the blocks, so the blocks shrink three times as fast.
		if (next && !lose) {
			if (Finger.transform.localScale.x > 0.825f) {
				Finger.transform.localScale -= new Vector3(0.025f, 0.025f);

				VarnishLeft.transform.localScale -= new Vector3(0.025f, 0.025f);
				VarnishCenter.transform.localScale -= new Vector3(0.025f, 0.025f);
				VarnishRight.transform.localScale -= new Vector3(0.025f, 0.025f);

				foreach(GameObject eachBlock in blocks) {
					eachBlock.transform.localScale -= new Vector3(0.075f, 0.075f);
				}
			}
			// Once the finger is below 0.85 the round advances. nextColors clears next, so this
			// branch runs once per advance.
			if (Finger.transform.localScale.x < 0.85f) {
				if (PlayerPrefs.GetString("Music") != "Off") {
					GetComponent<AudioSource>().Play();
				}

				// A normal advance adds a point and a skip takes one off without going below zero;
				// for example, 5 becomes 4, and 0 stays 0.
				if (!skipped) {
					count += 1;
				} else {
					skipped = false;
					if (count > 0) {
						count -= 1;
					}
				}

				nextColors();
				playScore.text = count.ToString();
				animChanging = true;
			}
		}

		// The grow phase mirrors the shrink phase and ends once the finger's scale passes 0.975.
		if (animChanging) {
			if (Finger.transform.localScale.x < 1) {
				Finger.transform.localScale += new Vector3(0.025f, 0.025f);
				VarnishLeft.transform.localScale += new Vector3(0.025f, 0.025f);
				VarnishCenter.transform.localScale += new Vector3(0.025f, 0.025f);
				VarnishRight.transform.localScale += new Vector3(0.025f, 0.025f);
				
				foreach(GameObject eachBlock in blocks) {
					eachBlock.transform.localScale += new Vector3(0.075f, 0.075f);
				}
			}
			if (Finger.transform.localScale.x > 0.975f) {
				animChanging = false;
			}
		}

		// An arrival of fingerPoint above y -5 counts as a skip. Sending fingerPoint back to
		// fingerStart and setting next makes the shrink-and-advance path run with skipped set.
		if (fingerPoint.GetComponent<MoveToTarget>().IsOnTarget) {
			if (fingerPoint.transform.position.y > -5) {
				fingerPoint.GetComponent<MoveToTarget>().target = fingerStart;
				skipped = true;
				next = true;
			}
		}

		// Escape goes back to the main layer from help or loss, ends the round as a loss on the
		// play layer, and quits from the main layer.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (Camera.GetComponent<CameraSlider>().target == HelpLayer || Camera.GetComponent<CameraSlider>().target == LooseLayer) {
				Camera.GetComponent<CameraSlider>().target = MainLayer;
			} else if(Camera.GetComponent<CameraSlider>().target == PlayLayer) {
				lose = true;
			} else if(Camera.GetComponent<CameraSlider>().target == MainLayer) {
				Application.Quit();
			}
		}
	}

	/// <summary>
	/// Each channel of the target colour lies in 0.1 to 1, with alpha 1, and the same colour goes
	/// on this object's material for RightOne to compare against.
	/// </summary>
	public void nextColors() {
		aColor = new Vector4 (Random.Range (0.1f, 1f), Random.Range (0.1f, 1f), Random.Range (0.1f, 1f), 1);
		GetComponent<Renderer> ().material.color = aColor;
		next = false;

		// A higher score narrows the decoy spread: each channel moves by 0.1 to 0.5 below 10
		// points, 0.4 from 10, 0.3 from 20 and 0.2 from 30 on.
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

		rand = UnityEngine.Random.Range(0, positions.Length);
		for(int i = 0; i < positions.Length; i++)
		{
			if (i == rand) {
				blocks [i].GetComponent<Renderer> ().material.color = aColor;
			} else {
				// Each decoy channel moves at least 0.1 up or down, so no decoy can equal the
				// target exactly; for example, r 0.6 with sign -1 and offset 0.25 gives 0.35.
				int sign1 = UnityEngine.Random.Range(0, 2) != 0 ? 1 : -1;
				int sign2 = UnityEngine.Random.Range(0, 2) != 0 ? 1 : -1;
				int sign3 = UnityEngine.Random.Range(0, 2) != 0 ? 1 : -1;
				
				float tmpR = aColor.r + (sign1)* UnityEngine.Random.Range(0.1f, rMax);
				float tmpG = aColor.g + (sign2)* UnityEngine.Random.Range(0.1f, gMax);
				float tmpB = aColor.b + (sign3)* UnityEngine.Random.Range(0.1f, bMax);
				blocks [i].GetComponent<Renderer> ().material.color = new Vector4 (tmpR, tmpG, tmpB, aColor.a);
			}
		}

		Finger.GetComponent<ChangeFinger> ().UpdateSprite ();
		VarnishLeft.GetComponent<ChangeVarnish> ().UpdateSprite ();
		VarnishCenter.GetComponent<ChangeVarnish> ().UpdateSprite ();
		VarnishRight.GetComponent<ChangeVarnish> ().UpdateSprite ();

	}

	/// <summary>
	/// This runs every frame while lose is set. It keeps the camera aimed at the loss layer and
	/// clears lose only after the camera's local x passes 10.
	/// </summary>
	void playerLose () {
		LooseLayer.GetComponent<LooseImages> ().BlotToPlace();
		LooseLayer.GetComponent<LooseImages> ().FingerToPlace();
		LooseLayer.GetComponent<LooseImages> ().UpdateSprites ();
		looseScore.text = playScore.text;
		// Checked before the retarget below, so it is true on every call after the first.
		bool sliding = Camera.GetComponent<CameraSlider>().target == LooseLayer;
		Camera.GetComponent<CameraSlider>().target = LooseLayer;
		if (Camera.transform.localPosition.x > 10) {
			GetComponent<GameControl>().lose = false;
		}
		// A score equal to the stored best is written again, and an unset key reads as 0.
		if (PlayerPrefs.GetInt ("Score") <= count) {
			PlayerPrefs.SetInt ("Score", count);
		}

		// The loss and slide sounds start once, on the call that turns the camera to the loss layer.
		if (!sliding && PlayerPrefs.GetString ("Music") != "Off") {
			GameObject.Find ("Loose Audio").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("Slide Audio").GetComponent<AudioSource> ().Play ();
		}

		count = 0;
	}

	/// <summary>
	/// rand still holds the correct block from the last draw, and Update handles fingerPoint's
	/// arrival.
	/// </summary>
	public void SkipLevel() {
		fingerPoint.GetComponent<MoveToTarget>().target = blocks [rand].transform;
	}
}
