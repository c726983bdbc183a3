/*
 * Launches its rigidbody forward at 40 units per second and destroys the object after 2.5 seconds,
 * or after a zero-second wait when manualDelete is called.
 */
using UnityEngine;
using System.Collections;

public class TurretBulletSimple : MonoBehaviour {
    float speed = 40f;

    IEnumerator delete (float time) {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

    // Use this for initialization
    void Start () {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
        StartCoroutine(delete(2.5f));
    }

    public void manualDelete() {
        StartCoroutine(delete(0f));
    }
}
