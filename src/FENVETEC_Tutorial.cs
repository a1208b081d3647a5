/*
 * Component whose Start and Update bodies are empty, adding no behaviour.
 */
using UnityEngine;

public class FENVETEC_Tutorial : MonoBehaviour {


	void Start () {
	
	}
	

	void Update () {
	
	}
}
