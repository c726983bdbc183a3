/*
 * Fires a projectile straight along its forward direction at a set speed. It destroys itself after
 * 2.5 seconds, or sooner when its trigger touches the player or a runestone body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TripodBullet : MonoBehaviour {
    public float speed;
    IEnumerator delete()
    {
        yield return new WaitForSeconds(2.5f);
        Destroy(gameObject);
    }

    // Use this for initialization
    void Start () {
        // The velocity is set once and needs a Rigidbody on the same GameObject.
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
        StartCoroutine(delete());
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "RunestoneBody")
        {
            Destroy(this.gameObject);
        }
    }

    IEnumerator speedDelete(){
        yield return new WaitForSeconds(0.00005f);
        Destroy(this.gameObject);
    }
}
