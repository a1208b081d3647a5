/*
 * Collectible ring: the first player contact plays its sound, advances the GameManager objective
 * and hides the ring.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityEngine.UI;

public class Rings : MonoBehaviour {

	public AudioClip ringSound;

	bool callOnce=true;

	void Start () {
		
	}

	void Update () {
	}
		
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player") && callOnce) {
			// Cleared first so repeated trigger events cannot advance the objective twice.
			callOnce = false;
			GameManager.instance.PlayAudioClip (ringSound);
			GameManager.instance.updateObjective ();
			gameObject.SetActive (false);
		}
	}
}
