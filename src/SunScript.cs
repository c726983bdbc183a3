using UnityEngine;

/// <summary>
/// Turns the sun (tag "Sun") around for the day–night cycle. isDay is true while the sun is above
/// the horizon, which LightScript reads to switch the lights.
/// </summary>
public class SunScript : MonoBehaviour {

	/// <summary>
	/// Degrees per second.
	/// </summary>
	public float speed = 1;
	public bool isDay;
	float angle, yaw;

	void Start () {
		angle = transform.eulerAngles.x;
		yaw = transform.eulerAngles.y;
	}

	void Update () {
		angle = (angle + speed * Time.deltaTime) % 360;
		transform.rotation = Quaternion.Euler (angle, yaw, 0);
		// Between 0 and 180 degrees the sun points down onto the ground.
		isDay = angle < 180;
	}
}
