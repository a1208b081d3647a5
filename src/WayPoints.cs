/*
 * Moves an object along a loop of waypoint transforms, turning toward the current target and
 * spinning its wheels each frame. Entering WayPoint-tagged triggers advances the target. Touching
 * the Player stops the object and reports an objective, with a falling-and-web sequence when the
 * object is named EscapingTheif.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class WayPoints : MonoBehaviour 
{
    public Transform[] wayPoints;
    public Transform[] wheels;
    public float speed;
    public float rotationSpeed, wheelRotationSpeed;
    public int currentTargetIndex;
    public Transform currentTarget;
    Quaternion targetRotation;
    List<Transform> coverdWayPoints=new List<Transform>();
    public bool move=true;
    bool callOnce = true;

	void Start () 
    {
        // currentTargetIndex must be a valid index into wayPoints, set in the inspector.
        currentTarget = wayPoints[currentTargetIndex]; 
	}
    void Update()
    {
        if (!move)
            return;
        targetRotation = Quaternion.LookRotation(currentTarget.position - transform.position);
        // Turn rate scales with speed, so faster movers turn faster; the next line flattens pitch
        // and roll to keep the object upright.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationSpeed*speed*Time.deltaTime);
        transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
        transform.Translate(transform.forward * speed * Time.deltaTime,Space.World);

        foreach (Transform wheel in wheels)
        {
            // Each wheel turns a fixed angle per frame around its local x axis.
            wheel.Rotate(Vector3.right * wheelRotationSpeed);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("WayPoint"))
        {
            // coverdWayPoints keeps a waypoint from advancing the target twice, such as on
            // repeated trigger entries.
            if (!coverdWayPoints.Contains(other.transform))
            {
                coverdWayPoints.Add(other.transform);
                ChangeTarget();
            }
        }
        else if (other.CompareTag("Player") && transform.name != "EscapingTheif")
        {
            // callOnce limits the capture to the first Player contact.
            if(callOnce)
            {
                callOnce = false;
                move = false;
                GetComponent<Rigidbody>().isKinematic = true;
				GameManager.instance.updateObjective();
            }
        }
        else if (other.CompareTag("Player") && transform.name == "EscapingTheif" && callOnce)
        {
            callOnce = false;
            move = false;
            GetComponent<Animator>().SetTrigger("Fall");
            GetComponent<Rigidbody>().isKinematic = true;
            other.GetComponent<SpiderManController>().ShootWeb(transform.GetChild(0));
            // The objective is reported three seconds later, after the fall animation and the web
            // shot.
            Invoke("InvokeVictory", 3.0f);
        }
    }

    void InvokeVictory()
    {
        GameManager.instance.updateObjective();
    }

    void ChangeTarget()
    {
        // After the last waypoint, the index wraps to 0 and the covered list is cleared so the
        // loop can repeat; with 4 waypoints, index 3 advances to 0.
        currentTargetIndex++;
        if (currentTargetIndex >= wayPoints.Length)
        {
            currentTargetIndex = 0;
            coverdWayPoints.Clear();
        }
        currentTarget = wayPoints[currentTargetIndex]; 
    }
}
