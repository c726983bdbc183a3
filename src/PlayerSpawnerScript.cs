/*
 * Runs a death countdown. InitiateRespawn hides the player panel, shows the tomb, turns on the
 * camera's SepiaTone and starts a 15-second count. FixedUpdate counts down, calls respawn on the
 * controller once, and then restores the normal view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class PlayerSpawnerScript : MonoBehaviour
{
	OcerlordController OC;
	Transform player;
	Text text;
	int sec;
	bool isRespawn;
	public GameObject tomb;
	float nxtSec;
	SepiaTone ST;
	public GameObject playerPanel;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		OC = player.GetComponent<OcerlordController> ();
		if (Camera.main)
			ST = Camera.main.GetComponent<SepiaTone> ();

		if (GetComponentInChildren<Text> ())
			text = GetComponentInChildren<Text> ();
		if (text)
			text.enabled = false;
	}

	void FixedUpdate () {
		// nxtSec is already past when the count starts, so the first decrement happens on the next
		// physics step. The count therefore goes from 15 to 0 in about 14 seconds.
		if (Time.time > nxtSec && sec > 0) {
			sec--;
			nxtSec = Time.time + 1.0f;
		}
			
		if (text)
			text.text = sec + "";
		// Clearing isRespawn ensures respawn is called only once for each countdown.
		if ( sec <= 0 && OC.isDead == true && isRespawn){
			isRespawn = false;
			OC.respawn ();
		}
		// This restore step runs on every physics step while sec is zero, including before any
		// death.
		if (sec <= 0) {
			text.enabled = false;
			if (tomb) {
				tomb.SetActive (false);
			}
			if (ST)
				ST.enabled = false;
			if (playerPanel)
				playerPanel.SetActive (true);
		}
	}

	public void InitiateRespawn(){
		if (playerPanel)
			playerPanel.SetActive (false);
		if (tomb ) {
			tomb.SetActive (true);
		}
		if (ST)
			ST.enabled = true;
		sec = 15;
		isRespawn = true;
		text.enabled = true;
	}
}
