/*
 * Deals one randomised hit of damage to any enemy-tagged collider that enters this object's
 * trigger, then destroys this object. The damage range comes from the player's OcerlordController,
 * found through the Player tag in Start.
 */
using UnityEngine;

public class KickScript : MonoBehaviour {
	private float damage;
	private OcerlordController OC;
	private GameObject player;

	void Start () {
		player = GameObject.FindWithTag ("Player");
		OC = player.GetComponent<OcerlordController> ();

	}


	void OnTriggerEnter (Collider  Other){
		//enemies
		if (Other.tag == "EnemyAlienChar" || Other.tag == "EnemyMinotaur" || Other.tag == "EnemyTroll" || Other.tag == "EnemyTripod" || Other.tag == "EnemySkeleton" || Other.tag == "EnemyTurret" || Other.tag == "Totem" || Other.tag == "EnemySkeletonBig" || Other.tag == "EnemyGoblin" || Other.tag == "Demon" || Other.tag == "EnemyCreature") {
			if (Other.transform.GetComponent<HealthScript>()) {
				Other.transform.GetComponent<HealthScript>().TakeDamage(getDamage(), false, true);
			}
		}
		// Si un ennemi
		if (Other.tag == "EnemyAlienChar" || Other.tag == "EnemyMinotaur" || Other.tag == "EnemyTroll" || Other.tag == "EnemyTripod" || Other.tag == "EnemySkeleton" || Other.tag == "EnemyTurret" || Other.tag == "Totem" || Other.tag == "EnemySkeletonBig" || Other.tag == "EnemyGoblin" || Other.tag == "Demon" || Other.tag == "EnemyCreature") {
			// On detruit le coup
			Destroy (gameObject);
		}
	}

	private float getDamage(){
		int minusValue = OC.baseDamage - 10;
		int plusValue = OC.baseDamage + 10;
		// Random.Range with ints excludes the upper bound, hence the + 1: baseDamage 5 gives -5 to
		// 15, and anything below 1 becomes 1.
		damage = Random.Range (minusValue, plusValue + 1);
		if(damage < 1){
			damage = 1;
		}
		return damage;
	}
}
