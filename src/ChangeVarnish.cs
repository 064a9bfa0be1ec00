/*
 * Swaps three stacked varnish layers to a matching set of sprites chosen at random, where set n
 * uses varnish_1n, varnish_2n and varnish_3n. GameControl.nextColors calls it on each of its three
 * varnish objects.
 */
using UnityEngine;

public class ChangeVarnish : MonoBehaviour {

	private int rand;

	public Sprite varnish_10;
	public Sprite varnish_11;
	public Sprite varnish_12;
	public Sprite varnish_13;

	public Sprite varnish_20;
	public Sprite varnish_21;
	public Sprite varnish_22;
	public Sprite varnish_23;

	public Sprite varnish_30;
	public Sprite varnish_31;
	public Sprite varnish_32;
	public Sprite varnish_33;

	public GameObject Layer1;
	public GameObject Layer2;
	public GameObject Layer3;

	public void UpdateSprite () {
		// Unlike ChangeFinger, no previous value is kept, so the same set can come up twice in a
		// row.
		rand = Random.Range (0, 5);
		
		switch(rand) {
		case 0:
			Layer1.GetComponent<SpriteRenderer>().sprite = varnish_10;
			Layer2.GetComponent<SpriteRenderer>().sprite = varnish_20;
			Layer3.GetComponent<SpriteRenderer>().sprite = varnish_30;
			break;
			
		case 1:
			Layer1.GetComponent<SpriteRenderer>().sprite = varnish_11;
			Layer2.GetComponent<SpriteRenderer>().sprite = varnish_21;
			Layer3.GetComponent<SpriteRenderer>().sprite = varnish_31;
			break;
			
		case 2:
			Layer1.GetComponent<SpriteRenderer>().sprite = varnish_12;
			Layer2.GetComponent<SpriteRenderer>().sprite = varnish_22;
			Layer3.GetComponent<SpriteRenderer>().sprite = varnish_32;
			break;
			
		case 3:
			Layer1.GetComponent<SpriteRenderer>().sprite = varnish_13;
			Layer2.GetComponent<SpriteRenderer>().sprite = varnish_23;
			Layer3.GetComponent<SpriteRenderer>().sprite = varnish_33;
			break;
	}
}
}
