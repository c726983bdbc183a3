/*
 * Deals damage on trigger contact to the object tagged Player or to a collider tagged
 * RunestoneBody, using components looked up once in Start. Unless weapon is set, the damaging
 * object destroys itself after the first hit it lands.
 */
using UnityEngine;

public class EnemyDmgScript : MonoBehaviour
{
    public float damage;
    public bool weapon;

    private OcerlordController OC;
    private HealthScript HS;
    private GameObject player;
    private GameObject runestone;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        runestone = GameObject.FindWithTag("Runestone");
        if (player)
        {
            OC = player.GetComponent<OcerlordController>();
        }

        if (runestone)
        {
            // The HealthScript may sit on the runestone or on one of its parents.
            HS = runestone.GetComponentInParent<HealthScript>();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (OC && player)
            {
                // If Start found no player or no controller, contact does nothing and the object
                // is not destroyed.
                OC.TakeDamage(damage, "simple", true);
                if (gameObject && !weapon)
                {
                    Destroy(gameObject);
                }
            }
        }

        if (other.tag == "RunestoneBody")
        {
            if (HS && runestone)
            {
                if (HS)
                {
                    HS.TakeDamage(damage, false, true);
                }

                if (gameObject && !weapon)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
