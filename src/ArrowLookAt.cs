using UnityEngine;

public class ArrowLookAt : MonoBehaviour {

	public Transform target;

	void Update () {
		if (target != null) {
			transform.LookAt (target);
		}
	}
}
