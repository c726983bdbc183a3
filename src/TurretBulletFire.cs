/*
 * Destroys its own game object a tenth of a second after starting.
 */
using UnityEngine;
using System.Collections;

public class TurretBulletFire : MonoBehaviour {


	// Use this for initialization
	void Start () {
        StartCoroutine(delete());
	}

    IEnumerator delete() {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }
}
