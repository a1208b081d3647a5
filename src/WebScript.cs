/*
 * Web projectile that finds the SpiderMan object at start and is pushed along its forward axis by
 * a Rigidbody force every frame until Destroy removes it.
 */
using UnityEngine;

public class WebScript : MonoBehaviour {

    public Vector3 hookTarget;
    public GameObject nodePrefab;
    public GameObject player;
    public GameObject lastNode;
    public float webSpeed = 1;
    public float distance = 2;
    public float forceValue;
    bool doOnce;
    void Start()
    {
        player = GameObject.Find("SpiderMan");
        lastNode = gameObject;
    }
    void Update()
    {

        GetComponent<Rigidbody>().AddForce(transform.forward * webSpeed * Time.deltaTime);
    }
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
