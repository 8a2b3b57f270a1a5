/*
 * Animates a loading bar. While the car's x is below -0.6, the car moves right at 2 units/s. The
 * stripe, which starts at x scale 0.05 and x -2.67, moves at 1.01 units/s and widens by 5/6 scale
 * per second.
 */
using UnityEngine;

public class LoadingWidgetControl : MonoBehaviour {
	
	public tk2dSprite car;
	public tk2dSprite LoadingStripe;
	public tk2dSpriteAnimator animation1;
	
	
	private float scaleX;
	
	// Use this for initialization
	void Start () {
		scaleX = 0.05f;
		animation1.Play("Dot");
		LoadingStripe.transform.localScale = new Vector3(scaleX,1,1);
		LoadingStripe.transform.position = new Vector3(-2.67f,LoadingStripe.transform.position.y,LoadingStripe.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		if (car.transform.position.x < -0.6)
		{
			car.transform.Translate(2.0f*Time.deltaTime,0,0);
			LoadingStripe.transform.Translate(1.01f*Time.deltaTime,0,0);
			scaleX = scaleX + 5.0f/6.0f*Time.deltaTime;
			LoadingStripe.transform.localScale = new Vector3(scaleX,1,1);
		}
	}
}
