/*
 * Keeps three flags that say whether this object's trigger currently overlaps colliders tagged
 * Player, EnemyZone or RunestoneBody. The trigger callbacks set and clear the flags by tag. When
 * activeUpdate is on, FixedUpdate grows an attached SphereCollider toward the target radius.
 */
using UnityEngine;

public class PlayerDetector : MonoBehaviour
{
	public bool detected;
	public bool home;
	public bool activeUpdate, runestoneDetected;
	public float radius;

	/// <summary>
	/// Set once in Start, so a SphereCollider added later is never resized.
	/// </summary>
	private bool sphereCollider;

	void Start () {
		if ( GetComponent<SphereCollider> () )
			sphereCollider = true;
	}

	void OnTriggerEnter (Collider other){
		if (other.tag == "Player") {
			if (detected == false) {
				detected = true;
			}
		}
		if (other.tag == "EnemyZone") {
			if ( home == false)
				home = true;
		}
		if (other.tag == "RunestoneBody") {
			if (runestoneDetected == false)
				runestoneDetected = true;
		}
	}
	/// <summary>
	/// Repeats the enter logic. If one of two same-tagged colliders exits and clears a flag, the
	/// one still overlapping sets it again on the next physics step.
	/// </summary>
	void OnTriggerStay (Collider other){
		if (other.tag == "Player") {
			if (detected == false) {
				detected = true;
			}
		}
		if (other.tag == "EnemyZone") {
			if (home == false)
				home = true;
		}	
		if (other.tag == "RunestoneBody") {
			if (runestoneDetected == false)
				runestoneDetected = true;
		}
	}

	void OnTriggerExit (Collider other){
		if (other.tag == "Player") {
			if (detected == true) {
				detected = false;
			}
		}
		if (other.tag == "EnemyZone") {
			if (home == true)
				home = false;
		}
		if (other.tag == "RunestoneBody") {
			if (runestoneDetected == true)
				runestoneDetected = false;
		}
	}

	/// <summary>
	/// Collapses the sphere to zero, so FixedUpdate can grow it again from nothing.
	/// </summary>
	public void changeRadius(){
		if (sphereCollider)
			GetComponent<SphereCollider> ().radius = 0;
	}

	void FixedUpdate (){
		if (activeUpdate) {
			if (sphereCollider) {
				if (GetComponent<SphereCollider> ().radius < radius) {
					// Grows by 15% of the target per second, so it reaches the target in about 6.7
					// seconds. For radius 10, that is 1.5 units per second.
					GetComponent<SphereCollider> ().radius += radius*1.2f / 8 * Time.deltaTime;
				}
				// Clamps any overshoot left by the last growth step.
				if (GetComponent<SphereCollider> ().radius > radius)
					GetComponent<SphereCollider> ().radius = radius;
			}
		}
	}
}
