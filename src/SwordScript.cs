/*
 * Deals damage when the sword's trigger touches an enemy, turret or totem, then destroys the
 * sword's GameObject. The damage is rolled from the player's base damage, with a chance of a
 * critical bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordScript : MonoBehaviour
{
    private float damage;
    private int critChance;
    private bool crit;
    private OcerlordController OC;
    private GameObject player;


    void Start()
    {
        player = GameObject.FindWithTag("Player");
        OC = player.GetComponent<OcerlordController>();
    }


    void OnTriggerEnter(Collider Other)
    {
        // For these enemy tags, GetComponentInParent checks the hit object itself first, so the
        // component the check found is the one that takes damage.
        if (Other.tag == "EnemyAlienChar" || Other.tag == "EnemyMinotaur" || Other.tag == "EnemyTroll" || Other.tag == "EnemyTripod" || Other.tag == "EnemyCreature" || Other.tag == "EnemyMonster" || Other.tag == "EnemyCyclop" || Other.tag == "EnemySpider" || Other.tag == "EnemyRhino")
        {
            if (Other.transform.GetComponent<HealthScript>())
            {
                // Arguments are evaluated left to right, so getDamage sets crit before crit is
                // read in the same call.
                Other.transform.GetComponentInParent<HealthScript>().TakeDamage(getDamage(), crit, true);
            }
        }
        if (Other.tag == "EnemyTurret")
        {
            if (Other.transform.GetComponentInChildren<HealthScript>())
            {
                // Turrets and totems are never hit as critical, even when the roll succeeded.
                Other.transform.GetComponentInChildren<HealthScript>().TakeDamage(getDamage(), false, true);
            }
        }
        if (Other.tag == "Totem")
        {
            if (Other.transform.GetComponentInParent<HealthScript>())
            {
                Other.transform.GetComponentInParent<HealthScript>().TakeDamage(getDamage(), false, true);
            }
        }

        // The sword is destroyed on any of these tags, even when no HealthScript was found.
        if (Other.tag == "EnemyAlienChar" || Other.tag == "EnemyMinotaur" || Other.tag == "EnemyTroll" || Other.tag == "EnemyTripod" || Other.tag == "EnemyTurret" || Other.tag == "Totem" || Other.tag == "EnemyCreature" || Other.tag == "EnemyMonster" || Other.tag == "EnemyCyclop" || Other.tag == "EnemySpider" || Other.tag == "EnemyRhino")
        {
            Destroy(this.gameObject);
        }
    }

    private float getDamage()
    {
        crit = false;
        // Damage is uniform over the base damage ±10. For example, a base of 50 gives 40 to 60,
        // and the +1 is needed because the integer Random.Range excludes its upper bound.
        int baseDamageMin = OC.baseDamage - 10;
        int baseDamageMax = OC.baseDamage + 10;
        damage = Random.Range(baseDamageMin, baseDamageMax + 1);
        // Roll is 1 to 100, so a critical chance of N succeeds N times in 100.
        critChance = Random.Range(1, 101);
        if (critChance <= OC.criticalChance)
        {
            crit = true;
            // The critical percent is added on top of the damage, so 50 damage with a critical
            // percent of 50 becomes 75.
            damage = damage + damage * OC.criticalPercent / 100f;
        }
        else
        {
            crit = false;
        }
        // Damage never goes below 1, even when the base damage is low.
        if (damage < 1)
        {
            damage = 1f;
        }
        return damage;
    }
}
