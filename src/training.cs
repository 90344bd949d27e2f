using UnityEngine;

public class training : MonoBehaviour {

	private float startTime;

	private Vector3 sunrise = new Vector3(-5, 0, -9);
	private Vector3 sunset = new Vector3(5, 0, 9);

	private float journeyTime = 1f;

	// Use this for initialization
	void Start () {
		// Keep a note of the time the movement started.
		startTime = Time.time;
	
	}
	
	// Update is called once per frame
	void Update () {
			
		// These endpoints average to the origin; lowering that centre by 10 makes the arc rise
		// above the ground.
		Vector3 center = (sunrise + sunset) * 0.5F;
	
		// it's stuck in the ground at this point
		// this is the result we get when the center is in the ground
		center -= new Vector3 (0, 10F, 0);
		Vector3 riseRelCenter = sunrise - center;
		Vector3 setRelCenter = sunset - center;

		// Fancy function to move an object from to places on a circle
		// Ex: from left to right of a circle
		//     or from up to down
		float fracComplete = (Time.time - startTime) / journeyTime;
		// CODE TO INTERPOLATE ON A CIRCLE
		transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
		// Slerp turns about the origin, so the arc is built relative to center and shifted back
		// here.
		transform.position += center;
	}
}
