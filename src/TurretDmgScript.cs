/*
 * Applies damage from a trigger collider on a turret bullet or flame. When the Player enters the
 * trigger, the player takes damage once, typed "pure" or "simple" by the pure flag. If the
 * collider sits under a TurretBulletSimple, the bullet also hides its mesh and deletes itself.
 * While contact lasts, the player takes the same damage on every trigger-stay callback. A
 * runestone's HealthScript is damaged by contact with a RunestoneBody-tagged collider.
 */
using UnityEngine;

public class TurretDmgScript : MonoBehaviour {
    public float damage;
    public bool pure;
    OcerlordController OC;
    HealthScript HS;
    GameObject player, runestone;
    TurretBulletSimple tbs;

    // Use this for initialization
    void Start() {
        player = GameObject.FindWithTag("Player");
        runestone = GameObject.FindGameObjectWithTag("Runestone");

        OC = player.GetComponent<OcerlordController>();
        
        // Without a Runestone-tagged object, HS stays null and contact with a runestone body does
        // nothing.
        if (runestone) {
            HS = runestone.GetComponentInParent<HealthScript>();
        }
        tbs = GetComponentInParent<TurretBulletSimple> ();
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player" && OC) {
            if (pure) {
                OC.TakeDamage(damage, "pure", false);
            } else {
                OC.TakeDamage(damage, "simple", false);
            }
            if (tbs) {
                if (GetComponent<MeshRenderer>()) {
                    GetComponent<MeshRenderer>().enabled = false;
                }
                tbs.manualDelete ();
            }
        }
    }

    void OnTriggerStay(Collider other) {
        if (other.tag == "Player" && OC) {
            if (pure) {
                OC.TakeDamage(damage, "pure", false);
            } else {
                OC.TakeDamage(damage, "simple", false);
            }
        }

        if (other.tag == "RunestoneBody" && HS) {
            HS.TakeDamage(damage, false, true);
        }
    }
}
