using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

/// <summary>
/// The hero (tag "Player"). Right mouse button moves to the ground point under the mouse, left
/// mouse button attacks with the sword zone while the sword is equipped and with a kick otherwise,
/// key 1 equips or unequips sword and shield. Holds the stats that the panels, items and attribute
/// buttons change.
/// </summary>
public class OcerlordController : MonoBehaviour {

	[Header("Attribute")]
	public int attributePoint;
	public int baseDamage;
	public int criticalChance;
	public int criticalPercent;
	public int baseHP;
	public float armor;
	public float speed;
	public float healthPoint;
	public float regenSpeed;

	[Header("Item bonus")]
	public int slotVitalityBonus;
	public int slotAttackBonus;
	public int slotCritBonus;
	public int slotCritchanceBonus;
	public float slotRegenBonus;
	public float slotSpeedBonus;
	public float slotArmorBonus;

	[Header("Level")]
	public int money;
	public int xp;
	public int lvl = 1;

	public Slider healthSlider;
	public bool isDead;
	public bool uiIsOnHover;

	[Header("Attack")]
	public GameObject swordZone;
	public GameObject kickZone;
	public Transform attackSpawn;
	public GameObject sword;
	public GameObject shield;

	[Header("Damage")]
	public GameObject dmgCanvas;
	public Transform dmgCanvasSpawn;
	public PlayerSpawnerScript playerSpawner;

	NavMeshAgent agent;
	Vector3 startPosition;
	Quaternion startRotation;
	bool equipped;

	void Start () {
		agent = GetComponent<NavMeshAgent> ();
		startPosition = transform.position;
		startRotation = transform.rotation;
		if (sword)
			equipped = sword.activeSelf;
		healthPoint = baseHP + slotVitalityBonus;
	}

	void Update () {
		// The slider and the agent follow the stats every frame, dead or alive.
		changeAttributeBonus ();
		if (healthSlider)
			healthSlider.value = healthPoint;
		if (isDead)
			return;

		// Regenerates up to the maximum, items included.
		if (healthPoint < baseHP + slotVitalityBonus) {
			healthPoint += (regenSpeed + slotRegenBonus) * Time.deltaTime;
			if (healthPoint > baseHP + slotVitalityBonus)
				healthPoint = baseHP + slotVitalityBonus;
		}

		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			equipped = !equipped;
			if (sword)
				sword.SetActive (equipped);
			if (shield)
				shield.SetActive (equipped);
		}

		// Clicks over the UI belong to the UI, not to the world.
		if (uiIsOnHover)
			return;

		if (Input.GetMouseButtonDown (1)) {
			Vector3 point;
			if (groundPoint (out point) && agent)
				agent.SetDestination (point);
		}
		if (Input.GetMouseButtonDown (0)) {
			Vector3 point;
			if (groundPoint (out point))
				transform.LookAt (new Vector3 (point.x, transform.position.y, point.z));
			GameObject zone = equipped ? swordZone : kickZone;
			if (zone && attackSpawn)
				Instantiate (zone, attackSpawn.position, attackSpawn.rotation);
		}
	}

	/// <summary>
	/// The point of the ground (y = 0) under the mouse.
	/// </summary>
	bool groundPoint (out Vector3 point) {
		point = Vector3.zero;
		if (!Camera.main)
			return false;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		Plane ground = new Plane (Vector3.up, Vector3.zero);
		float enter;
		if (!ground.Raycast (ray, out enter))
			return false;
		point = ray.GetPoint (enter);
		return true;
	}

	/// <summary>
	/// "simple" damage is reduced by the armour, "pure" damage is not. show spawns a floating
	/// number the way HealthScript does.
	/// </summary>
	public void TakeDamage (float damage, string type, bool show) {
		if (isDead)
			return;
		if (type == "simple")
			damage = damage * 100 / (100 + armor + slotArmorBonus);
		healthPoint -= damage;

		if (show && dmgCanvas && dmgCanvasSpawn) {
			dmgCanvas.GetComponentInChildren<Text> ().text = String.Format ("{0:0}", Math.Round (damage, 2));
			dmgCanvas.GetComponentInChildren<Text> ().color = Color.red;
			Instantiate (dmgCanvas, dmgCanvasSpawn.position, dmgCanvasSpawn.rotation);
		}

		if (healthPoint <= 0) {
			healthPoint = 0;
			isDead = true;
			if (agent)
				agent.SetDestination (transform.position);
			if (playerSpawner)
				playerSpawner.InitiateRespawn ();
		}
	}

	/// <summary>
	/// Called by PlayerSpawnerScript when the countdown ends: back at the start, full health.
	/// </summary>
	public void respawn () {
		transform.position = startPosition;
		transform.rotation = startRotation;
		if (agent)
			agent.SetDestination (startPosition);
		healthPoint = baseHP + slotVitalityBonus;
		isDead = false;
	}

	/// <summary>
	/// A level needs lvl*1800/3 xp, as the player panel shows; the rest carries over.
	/// </summary>
	public void TakeXp (int value) {
		xp += value;
		while (xp >= lvl * 1800 / 3) {
			xp -= lvl * 1800 / 3;
			lvl++;
			attributePoint++;
		}
	}

	public void TakeGold (int value) {
		money += value;
	}

	/// <summary>
	/// Reapplies the item and attribute bonuses to the slider and the agent.
	/// </summary>
	public void changeAttributeBonus () {
		if (healthSlider)
			healthSlider.maxValue = baseHP + slotVitalityBonus;
		if (agent)
			agent.speed = speed * 10 + slotSpeedBonus;
	}
}
