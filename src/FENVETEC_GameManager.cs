/*
 * Publishes itself through a static Instance field, assigned in Awake, for other scripts.
 */
using UnityEngine;

public class FENVETEC_GameManager : MonoBehaviour {

	public static FENVETEC_GameManager Instance;

	 void Awake()
	{
		Instance = this;
	}

	public void StartLevel()
	{

    }

}
