/*
 * Scripted throw triggered by the first player contact. The screen fades out, then the player is
 * turned to this trigger's rotation, animator layer 7 is enabled and the controls are hidden.
 * After the fade back, objectToThrow gets an impulse, and finally the objective advances and the
 * controls return.
 */
using UnityEngine;

public class ThrowAway : MonoBehaviour {

	public GameObject objectToThrow;
	public GameObject controlles;

	Transform player;

	bool callOnce=true;

	void Start () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player")   &&  callOnce) {
			callOnce = false;

			player = other.transform;

			Fader.Instance.FadeIn (1);
			Invoke ("FadeOut", 2);
		}
	}

	void FadeOut()
	{
		player.rotation = transform.rotation;

		player.GetComponent<Animator>().SetLayerWeight (7, 1);

		controlles.SetActive (false);

		Fader.Instance.FadeOut (1);
		Invoke ("StartVisualStuff", 2);
	}

	void StartVisualStuff()
	{
		// The impulse is along world X, not this trigger's facing, so the throw direction depends
		// on the scene layout.
		objectToThrow.GetComponent<Rigidbody> ().AddForce (Vector3.right*12000,ForceMode.Impulse);

		player.GetComponent<Animator>().SetLayerWeight (7, 0);

		Invoke ("FadeOver", 1);
	}

	void FadeOver()
	{
		GameManager.instance.updateObjective ();
		controlles.SetActive (true);

		gameObject.SetActive (false);
	}
}
