/*
 * Adds web abilities on top of the third-person controller. ShootWeb turns the character toward a
 * target and draws a short-lived web line. Pressing X in mid-air attaches a HingeJoint and swings
 * for 1.3 seconds, pitching the character backward each physics step with input disabled and the
 * camera on the swing view. BreakWeb then launches the character forward, removes the joint and
 * line, and allows a new swing half a second later. A death detected in Update triggers the
 * delayed game over once.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Invector.CharacterController;
using UnityStandardAssets.Utility;

public class SpiderManController : MonoBehaviour {

	public GameObject mainCam;
	public Transform normalCamPos;
	public Transform swingCamPos;
	public GameObject hook;
	public Transform hookTargetObject;
	public float smoothing;
	public float swingUpForce;
	public float rotationSpeed;
	public float swingEndSpeed;
	public float rotationSpeedHorizontal;
	public Material webMat;

	vThirdPersonController pc;
	Rigidbody rb;
	Animator anime;
	vMeleeCombatInput charInput;

	Vector3 hookTarget;
	bool swinging;
	Vector3 webAttachPoint;
	LineRenderer webLine;

	public bool canSwing   = true;

	bool gameOverOnce=true;

	void Start () {
		pc=GetComponent<vThirdPersonController>();
		charInput = GetComponent<vMeleeCombatInput> ();
		rb=GetComponent<Rigidbody>();
		anime=GetComponent<Animator>();
	}

	void Update()
	{
		// Redrawn every frame while swinging because the hand point moves with the character.
		if (swinging) {
			webLine.SetPosition (0, hookTargetObject.position);
			webLine.SetPosition (1, webAttachPoint);	
		}

		// isDead stays true, so gameOverOnce limits CallDelayedGameOver to a single call.
		if (pc.isDead == true && gameOverOnce == true) {
			gameOverOnce = false;
			GameManager.instance.CallDelayedGameOver ();
		}
	}

	public void ShootWeb(Transform target)
	{
		transform.transform.LookAt (target);
		// Keeps only the yaw, so the character turns toward the target without tilting.
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
	
		anime.SetLayerWeight (7, 1);
		anime.SetTrigger ("ShootWebSling");

		webLine = GetComponent<LineRenderer> ();
		if (webLine == null) webLine = gameObject.AddComponent<LineRenderer> ();
		webLine.material = webMat;
		webLine.SetPosition (0, hookTargetObject.position);
		webLine.SetPosition (1, target.position);
		webLine.SetWidth (0.05f, 0.05f);

		// After two seconds the line is removed only if no swing has taken it over.
		Invoke ("DestroyLineRendere", 2);
	}

	void DestroyLineRendere()
	{
		anime.SetLayerWeight (7, 0);
		if (!swinging) Destroy (GetComponent<LineRenderer> ());
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Explosion")) {
			pc.currentHealth = 0;
		}
	}

	void FixedUpdate()
	{
		// A swing needs the character airborne and the UndoSwinging cooldown finished. canSwing is
		// cleared at once, so one press starts one swing.
		if (CrossPlatformInputManager.GetButtonDown("X") && !pc.isGrounded && canSwing)
		{
			canSwing = false;

			// HingeJoint.anchor is local, so the pivot sits 30 units above and 10 ahead of the
			// character.
			gameObject.AddComponent<HingeJoint> ().anchor = new Vector3 (0,30,10);
			webAttachPoint = GetComponent<HingeJoint> ().connectedAnchor;
			webLine = GetComponent<LineRenderer> ();
			if (webLine == null) webLine = gameObject.AddComponent<LineRenderer> ();
			webLine.material = webMat;
			webLine.SetPosition (0, hookTargetObject.position);
			webLine.SetPosition (1, webAttachPoint);
			webLine.SetWidth (0.05f, 0.05f);

			swinging = true;
			charInput.enabled = false;

			ChangeCamTarget (swingCamPos);

			anime.SetLayerWeight (6, 1);

			// Every swing lasts exactly 1.3 seconds before BreakWeb ends it.
			Invoke ("BreakWeb", 1.3f);
		}

		if ((CrossPlatformInputManager.GetAxis ("Horizontal") != 0)  &&  swinging) {
			transform.Rotate (Vector3.up * rotationSpeedHorizontal * CrossPlatformInputManager.GetAxis ("Horizontal") * Time.deltaTime);
		}

		if (transform.eulerAngles.x != 0 && !swinging) {
			// After a swing, leftover pitch is eased back toward 0, and each step a forward push
			// of swingUpForce is applied until the angle reaches 0.
			transform.eulerAngles = new Vector3 (Mathf.LerpAngle (transform.eulerAngles.x, 0, Time.deltaTime * smoothing), transform.eulerAngles.y, 0);
			GetComponent<Rigidbody> ().AddForce (transform.forward * swingUpForce);
		}

		if (swinging) {
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the pitch rate is
			// rotationSpeed degrees per second.
			transform.Rotate (-Vector3.right * rotationSpeed * Time.deltaTime);
		}

		if (pc.isGrounded) {
			ChangeCamTarget (normalCamPos);
		}

		// Outside a swing, physics and input are switched back on every physics step.
		if (!swinging) {
			rb.isKinematic = false;
			charInput.enabled = true;
		}
	}

	public void BreakWeb()
	{
		// The exit velocity follows the pitched forward direction, so the launch angle depends on
		// how far the swing rotated.
		rb.velocity = transform.forward * swingEndSpeed;
		swinging=false;
		Destroy (GetComponent<HingeJoint> ());
		Destroy (GetComponent<LineRenderer> ());
		charInput.enabled = true;

		// Half-second cooldown before another swing may start.
		Invoke ("UndoSwinging", 0.5f);

		anime.SetLayerWeight (6, 0);

		// Resets the swing camera point's local rotation after each swing.
		swingCamPos.localEulerAngles = Vector3.zero;
	}

	void UndoSwinging()
	{
		canSwing = true;
	}

	void ChangeCamTarget(Transform target)
	{
		CamTargetFollowData camData=target.GetComponent<CamTargetFollowData> ();

		// The four follow settings are copied from a CamTargetFollowData on the target, so every
		// camera point must carry one.
		mainCam.GetComponent<SmoothFollow> ().distance = camData.distance;
		mainCam.GetComponent<SmoothFollow> ().height = camData.height;
		mainCam.GetComponent<SmoothFollow> ().rotationDamping = camData.rotationDamping;
		mainCam.GetComponent<SmoothFollow> ().heightDamping = camData.heightDamping;

		mainCam.GetComponent<SmoothFollow> ().target = target;
	}
}
