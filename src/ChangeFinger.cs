/*
 * Picks a random pair of finger sprites for two stacked layers and a random tint for the upper
 * layer. There are eight pairs, and lastRand keeps one call from repeating the pair of the call
 * before. Layer1 keeps whatever colour it already has. GameControl, HelpControl and
 * MainLayerFinger call UpdateSprite whenever they draw a new round.
 */
using UnityEngine;

public class ChangeFinger : MonoBehaviour {

	private int rand;
	/// <summary>
	/// Starting at -1 lets the first call accept any index.
	/// </summary>
	private int lastRand = -1;

	public GameObject Layer1;
	public GameObject Layer2;

	public Sprite fingers_10;
	public Sprite fingers_11;
	public Sprite fingers_12;
	public Sprite fingers_13;
	public Sprite fingers_14;
	public Sprite fingers_15;
	public Sprite fingers_16;
	public Sprite fingers_17;

	public Sprite fingers_20;
	public Sprite fingers_21;
	public Sprite fingers_22;
	public Sprite fingers_23;
	public Sprite fingers_24;
	public Sprite fingers_25;
	public Sprite fingers_26;
	public Sprite fingers_27;

	public Color color1;
	public Color color2;
	public Color color3;
	public Color color4;
	public Color color5;


	public void UpdateSprite () {
		// The integer Range gives 0 to 7, one value per pair, and the loop rerolls on a repeat;
		// for example, with lastRand 3, rolls of 3, 3 and then 5 settle on 5.
		rand = Random.Range (0, 8);
		while (rand == lastRand) {
			rand = Random.Range (0, 8);
		}
		lastRand = rand;
		
		// Case n puts fingers_1n on Layer1 and fingers_2n on Layer2, so the two layers always come
		// from the same pair.
		switch(rand) {
		case 0:
			Layer1.GetComponent<SpriteRenderer>().sprite = fingers_10;
			Layer2.GetComponent<SpriteRenderer>().sprite = fingers_20;
			break;
			
		case 1:
			Layer1.GetComponent<SpriteRenderer>().sprite = fingers_11;
			Layer2.GetComponent<SpriteRenderer>().sprite = fingers_21;
			break;
			
		case 2:
			Layer1.GetComponent<SpriteRenderer>().sprite = fingers_12;
			Layer2.GetComponent<SpriteRenderer>().sprite = fingers_22;
			break;
			
		case 3:
			Layer1.GetComponent<SpriteRenderer>().sprite = fingers_13;
			Layer2.GetComponent<SpriteRenderer>().sprite = fingers_23;
			break;
			
		case 4:
			Layer1.GetComponent<SpriteRenderer>().sprite = fingers_14;
			Layer2.GetComponent<SpriteRenderer>().sprite = fingers_24;
			break;
			
		case 5:
			Layer1.GetComponent<SpriteRenderer>().sprite = fingers_15;
			Layer2.GetComponent<SpriteRenderer>().sprite = fingers_25;
			break;
			
		case 6:
			Layer1.GetComponent<SpriteRenderer>().sprite = fingers_16;
			Layer2.GetComponent<SpriteRenderer>().sprite = fingers_26;
			break;
			
		case 7:
			Layer1.GetComponent<SpriteRenderer>().sprite = fingers_17;
			Layer2.GetComponent<SpriteRenderer>().sprite = fingers_27;
			break;
		}

		// Int Random.Range excludes the max, so 0 to 4 matches the five tints.
		switch(Random.Range (0, 5)) {
		case 0:
			Layer2.GetComponent<SpriteRenderer>().color = color1;
			break;
			
		case 1:
			Layer2.GetComponent<SpriteRenderer>().color = color2;
			break;
			
		case 2:
			Layer2.GetComponent<SpriteRenderer>().color = color3;
			break;
			
		case 3:
			Layer2.GetComponent<SpriteRenderer>().color = color4;
			break;
			
		case 4:
			Layer2.GetComponent<SpriteRenderer>().color = color5;
			break;
		}
	}
}
