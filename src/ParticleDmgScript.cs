using UnityEngine;

/// <summary>
/// Damage or heal carried by a particle system: flames of the firer turrets and the totem's
/// homing particles. A targeted particle only acts on its target, and raises stop once the target
/// is gone or dead so that TotemScript frees its slot.
/// </summary>
public class ParticleDmgScript : MonoBehaviour {

	public bool heal;
	public bool stop;
	public float value;
	public GameObject objectTargeted;
	bool targeted;

	void Update () {
		if (objectTargeted) {
			targeted = true;
			HealthScript HS = objectTargeted.GetComponent<HealthScript> ();
			OcerlordController OC = objectTargeted.GetComponent<OcerlordController> ();
			if ((HS && HS.isDead) || (OC && OC.isDead))
				stop = true;
		} else if (targeted) {
			stop = true;
		}
	}

	void OnParticleCollision (GameObject other) {
		if (objectTargeted && other != objectTargeted)
			return;
		if (heal) {
			HealthScript HS = other.GetComponent<HealthScript> ();
			if (HS)
				HS.TakeHealth (value);
		} else {
			OcerlordController OC = other.GetComponent<OcerlordController> ();
			if (OC)
				OC.TakeDamage (value, "simple", false);
		}
	}
}
