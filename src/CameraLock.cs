/*
 * Each frame places cam1 at this object's position plus cam1Offset, with a small random x/y shake
 * scaled by deltaTime and bus speed.
 */
using UnityEngine;

public class CameraLock : MonoBehaviour {
	
	public Transform cam1;
	public Vector3 cam1Offset;
	RoadManager busScript;
	private float xShake;
	private float yShake;
	// Use this for initialization
	void Start () {
		busScript = GameObject.Find("RoadMgr").GetComponent<RoadManager>();
	}
	
	// Update is called once per frame
	void Update () {
        // At speed 1 and 60 frames per second, the shake is at most 0.05/60, under 0.001 units per
        // axis.
        xShake = Random.Range(-0.05f, 0.05f) * Time.deltaTime * busScript.Speed;
        yShake = Random.Range(-0.05f, 0.05f) * Time.deltaTime * busScript.Speed;
        cam1.position = new Vector3(transform.position.x + cam1Offset.x + xShake, transform.position.y + cam1Offset.y + yShake, transform.position.z + cam1Offset.z);
	}
}
