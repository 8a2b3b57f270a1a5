using UnityEngine;

/// <summary>
/// On-screen steering wheel: the touching finger rotates it, clamped to ±360 degrees, and it
/// springs back toward zero at backSpeed degrees per second when released.
/// </summary>
public class PanCtrl : MonoBehaviour {
	
	public float angle;
	private float nowAngle;
	private Vector2 panCenter;
	private Vector2 cPoint;
	private Vector2 sPoint;
	
	public Camera UIcamera;
	
	private bool isTouch;
	private int fId;
	private Touch nowTouch;
	
	// visual feedback
	private tk2dSprite sprite;
	
	// constant parameter
	public float backSpeed = 50;
	
	// auxiliary variable
	private int touchIndex = -1;
	// Use this for initialization
	void Start () {
		// The wheel centre in screen pixels; angles are taken around this point.
		Vector3 center = UIcamera.WorldToScreenPoint(this.transform.position);
		panCenter.Set(center.x, center.y);
		
		Debug.Log(panCenter);
		sprite = this.GetComponent<tk2dSprite>();
		sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
	}
	
	// Update is called once per frame
	void Update () {
		
		RaycastHit hit;
		Ray myRay;
		bool isCast = false;
		Touch eachTouch;
		
		// When one finger points the volante
		if(!isTouch){
			// check every finger action
			for (int i = 0; i < Input.touchCount; i++) {
				eachTouch = Input.GetTouch(i);
				myRay = UIcamera.ScreenPointToRay(eachTouch.position);
				isCast = collider.Raycast(myRay, out hit, 100000000);
				// Get touch
				if (isCast && eachTouch.phase == TouchPhase.Began) {
					isTouch = true;
					// visual feedback
					sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					
			    	// 设定本次回合关键标志位。
			    	fId = eachTouch.fingerId;
					nowTouch = eachTouch;
					touchIndex = i;
					
					// acquired preliminarily corner value
					cPoint.Set(nowTouch.position.x, nowTouch.position.y);
					cPoint = cPoint - panCenter;
					sPoint = cPoint;
					break;
				}
			}
		} else {
			for (int i = 0; i < Input.touchCount; i++) {
				eachTouch = Input.GetTouch(i);
				if ((eachTouch.phase == TouchPhase.Ended || eachTouch.phase == TouchPhase.Canceled) && eachTouch.fingerId == fId){
					// Lose touch
					isTouch = false;
					// visual feedback
					sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
					break;
				}
			}
		}
		// When finger leave, execute the recovery of original state.
		
		if(isTouch){
			// React new touch and the touched location
			foreach (Touch myTouch in Input.touches) {
				if (myTouch.fingerId == fId) {
					cPoint = myTouch.position;
				}
			}
			
			// acquired the new value
			cPoint = cPoint - panCenter;
			int sign = 0;
			// The sign of the turn from sPoint to cPoint; Vector2.Angle gives only the unsigned size.
			float p1_ang = Mathf.Atan2(cPoint.y, cPoint.x);
			float p0_ang = Mathf.Atan2(sPoint.y, sPoint.x);

			if(Mathf.Sin(p1_ang - p0_ang) > 0){
				sign = 1;
			} else {
				sign = -1;
			}
			
			nowAngle = sign*Vector2.Angle(cPoint, sPoint);
			
			// Adds per-frame deltas, so turning beyond one revolution keeps accumulating up to the
			// clamp.
			angle = angle + nowAngle;
			nowAngle = 0;
			
			sPoint = cPoint;
			
			if (angle > 360) {
				angle = 360;
			}
			if (angle < -360){
				angle = -360;
			}
			this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
		}
		else
		{
			// recover range between -2 and 2
			if (Mathf.Ceil(angle) > 0){
				angle -= backSpeed*Time.deltaTime;
			}
			if (Mathf.Ceil(angle) < 0){
				angle += backSpeed*Time.deltaTime;
			}
			this.transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		}
	}
}
