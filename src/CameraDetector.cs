/*
 * When the player enters or stays in this trigger, turns off the parent CameraScript's toThePlayer
 * after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class CameraDetector : MonoBehaviour {

	private CameraScript CS;

	void Start ()
	{
		CS = GetComponentInParent<CameraScript> ();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") {

			StartCoroutine ( disable() );
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player") {

			StartCoroutine ( disable() );
		}
	}

	IEnumerator disable ()
	{
		yield return new WaitForSeconds(0.2f);
		CS.toThePlayer = false;
	}
}
