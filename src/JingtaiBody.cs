using UnityEngine;

public class JingtaiBody : MonoBehaviour {
	
	// Sound
	public AudioSource hitSound;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name == "Car")
		{
			// Any collision with an object named exactly "Car" ends the game.
			GameData.isGameOver = true;
			if (GameData.isOnSound) {
			hitSound.volume = GameData.soundValue;
			hitSound.Play();
			}
			Handheld.Vibrate();
		}
	}
}
