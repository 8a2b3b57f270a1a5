/*
 * Trigger zone that counts how long a rigidbody named Car stays inside and remembers that object;
 * StopStage reads two of these zones.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {
	
	public float time;
	
	public GameObject hitObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (time > 0 && time <= 2) {

		}
	}
	
	void OnTriggerEnter(Collider other) {

		if (other.attachedRigidbody.gameObject.name == "Car") {
			hitObject = other.attachedRigidbody.gameObject;
		}
	}
	
	void OnTriggerStay (Collider other) {
		if (other.attachedRigidbody.gameObject.name == "Car") {
			// Each stay callback adds one physics step.
			time += Time.fixedDeltaTime;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.attachedRigidbody.gameObject.name == "Car") {
			time = 0;
		}
	}
}
