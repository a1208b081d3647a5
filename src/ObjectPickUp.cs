/*
 * Trigger that acts as a pickup point or a drop point, depending on its own tag. On first player
 * contact the screen fades out and the held object is swapped while the screen is dark. The fade
 * then reverses, and a second later the next objective is activated and the trigger disables
 * itself.
 */
using UnityEngine;

public class ObjectPickUp : MonoBehaviour {

	public GameObject ObjectOnGround;
	public GameObject ObjectInHand;

	bool callOnce=true;
	bool callOnce1=true;

	void Start () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player")   &&  transform.tag == "pickUp"   &&  callOnce ) {
			callOnce = false;

			Fader.Instance.FadeIn (1);
			// The swap runs two seconds later, after the one-second fade started here.
			Invoke ("FadeOut", 2);
		}

		if (other.CompareTag ("Player")   &&  transform.tag == "dropPoint"   &&  callOnce1 ) {
			callOnce1 = false;

			Fader.Instance.FadeIn (1);
			Invoke ("FadeOut1", 2);
		}
	}

	void FadeOut()
	{
		ObjectOnGround.SetActive (false);
		ObjectInHand.SetActive (true);

		Fader.Instance.FadeOut (1);
		Invoke ("FadeOver", 1);
	}

	void FadeOut1()
	{
		ObjectInHand.SetActive (false);

		Fader.Instance.FadeOut (1);
		Invoke ("FadeOver", 1);
	}

	void FadeOver()
	{
		GameManager.instance.updateObjective ();
		gameObject.SetActive (false);
	}
}
