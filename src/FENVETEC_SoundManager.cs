/*
 * Component whose Start and Update bodies are empty, adding no behaviour.
 */
using UnityEngine;

public class FENVETEC_SoundManager : MonoBehaviour {


	void Start () {
	
	}
	

	void Update () {
	
	}
}
