using UnityEngine;

/// <summary>
/// Moves a homing particle (the totem's) toward its target each frame.
/// </summary>
public class ParticleFollowObject : MonoBehaviour {

	public Transform target;
	public float speed = 10;

	void Update () {
		if (target)
			transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
	}
}
