/*
 * Makes an object pulse by adding an oscillating offset to its starting scale on every axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class HouseAdsScaler : MonoBehaviour 
{
	private Image IMG;

	private Transform TR;

	bool S;

	private Vector3 ls;

	void Start () 
	{
		TR = transform;
		IMG = GetComponent<Image>();
		ls = transform.localScale;
	}
	
	void Update () 
	{
		// The offset runs 0 to 0.1 over 0.6 seconds and back, so a scale of 1 swings between 1 and
		// 1.1.
		TR.localScale = new Vector3(Mathf.PingPong(Time.time/6,0.1f)+ls.x,Mathf.PingPong(Time.time/6,0.1f)+ls.y,Mathf.PingPong(Time.time/6,0.1f)+ls.z);
	}
}
