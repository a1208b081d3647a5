using UnityEngine;

public class CamTargetFollowData : MonoBehaviour {

	public float distance;
	public float height;
	public float rotationDamping;
	public float heightDamping;
}
