/*
 * Counts frame time while active and deactivates its GameObject once the total passes
 * TimeUntilDisable.
 */
using UnityEngine;

public class DisableAfterSeconds : MonoBehaviour 
{
	public float TimeUntilDisable = 1.0f;
	
	private float tim = 0;


	void Start () 
	{
	
	}
	

	void Update () 
	{
		tim+= Time.deltaTime;

		if (tim > TimeUntilDisable)
		{
			// Resetting lets the countdown restart when re-enabled.
			tim = 0;
			gameObject.SetActive (false);
		}
	}

}
