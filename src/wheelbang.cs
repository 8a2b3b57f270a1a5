/*
 * Keeps a wheel model on its WheelCollider. Each frame it casts a ray down from the collider's
 * center, sets the wheel one radius above the hit or at full suspension drop, and turns it by
 * steer angle and spin.
 */
using UnityEngine;

public class wheelbang : MonoBehaviour {
	
	float rotationValue = 0;
	
	public WheelCollider CorrespondingCollider;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Vector3 ColliderCenterPoint=CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center );
		
		if ( Physics.Raycast (ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit,CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius)) {
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{

			transform.position=
				ColliderCenterPoint - (CorrespondingCollider.transform.up*CorrespondingCollider.suspensionDistance);
		}
		
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(rotationValue, CorrespondingCollider.steerAngle, 90);
		
		// rpm * 6 converts revolutions per minute into degrees per second (360 / 60), so 100 rpm
		// spins 600 degrees a second.
		rotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
	}
}
