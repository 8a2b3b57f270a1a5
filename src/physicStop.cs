/*
 * Freezes this rigidbody while GameData.isStop is set. Once per pause it saves both velocities and
 * makes the body kinematic; on resume it turns physics back on and restores them, so the motion
 * carries on.
 */
using UnityEngine;

public class physicStop : MonoBehaviour {
	
	private Vector3 saveVelocity;
	private Vector3 saveAngleVelocity;
	private bool hasSave = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameData.isStop && !hasSave) {
			hasSave = true;
			saveVelocity = rigidbody.velocity;
			saveAngleVelocity = rigidbody.angularVelocity;
			rigidbody.isKinematic = true;
			Debug.Log ("dsfsdfd");
		}
		if (!GameData.isStop && hasSave) {
			rigidbody.isKinematic = false;
			hasSave = false;
			rigidbody.velocity = saveVelocity;
			rigidbody.angularVelocity = saveAngleVelocity;
		}
	}
	
	void FixUpdate ()
	{
		
	}
	
}
