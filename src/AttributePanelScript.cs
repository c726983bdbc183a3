/*
 * Shows the attribute panel and its collapsed mini form, and keeps their text in step with the
 * player's stats. The same script runs on both objects and branches on the GameObject's name.
 * Outside StartScene, both forms show the point count, and the full panel rewrites every stat
 * label each frame unless a button preview has set textChanging. A click outside the HUD collapses
 * the full panel and expands the mini one, U flips either one, and mClick swaps from mini to full.
 * Hiding scales the transform to zero instead of deactivating it, so Update keeps reading input.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.SceneManagement;

public class AttributePanelScript : MonoBehaviour {

	private OcerlordController OC;
	private HudScript HS;
	private GameObject player; 
	public Text damageText;
	public Text regenText;
	public Text speedText;
	public Text armorText;
	public Text maxhpText;
	public Text critDmgText;
	public Text critChanceText;
	public Text attributePointText;
	public GameObject attributePanelMini;
	public GameObject attributePanel;
	Scene scene;
	/// <summary>
	/// The full panel's script, looked up from attributePanel in Start so mClick can mark that
	/// panel active.
	/// </summary>
	AttributePanelScript APS;
	public bool textChanging;
	public string bonusAttack;
	public string bonusRegen;
	public string bonusArmor;
	public string bonusSpeed;
	public string bonusVitality;
	public string bonusCrit;
	public string bonusCritChance;
	public bool active;

	void Start ()
	{
		player = GameObject.FindWithTag ("Player");
		OC = player.GetComponent<OcerlordController> ();
		HS = GetComponentInParent<HudScript> ();

		if (attributePanel != null) {
			
			APS = attributePanel.GetComponent<AttributePanelScript> ();
		}

		textChanging = false;

		// In StartScene both forms stay hidden and Update does nothing; otherwise the full panel
		// starts open and the mini one closed.
		if (SceneManager.GetActiveScene ().name == "StartScene") {
			hide ();
		} else if (name == "Attribute Panel") {
			show ();
			active = true;
		} else if (name == "Attribute Panel Mini") {
			hide ();
		}
	}

	void Update ()
	{
		if (SceneManager.GetActiveScene ().name != "StartScene") {
			
			// With points to spend the count turns yellow; at zero or less it reads a plain 0.
			if (OC.attributePoint > 0) {
				attributePointText.text = "U - Attribute point: <color=#ffff00ff>" + OC.attributePoint + "</color>";
			} else {
				attributePointText.text = "U - Attribute point: 0";
			}

			if (name == "Attribute Panel") {
				
				if (OC.slotAttackBonus > 0) {
					bonusAttack = "<Color=#00ff55ff> +" + OC.slotAttackBonus.ToString () + "</color>";
				} else {
					bonusAttack = string.Empty;
				}

				if (OC.slotRegenBonus > 0) {
					bonusRegen = "<Color=#00ff55ff> +" + OC.slotRegenBonus.ToString () + "</color>";
				} else {
					bonusRegen = string.Empty;
				}

				if (OC.slotSpeedBonus > 0) {
					bonusSpeed = "<Color=#00ff55ff> +" + OC.slotSpeedBonus.ToString () + "</color>";
				} else {
					bonusSpeed = string.Empty;
				}

				if (OC.slotArmorBonus > 0) {
					bonusArmor = "<Color=#00ff55ff> +" + OC.slotArmorBonus.ToString () + "</color>";
				} else {
					bonusArmor = string.Empty;
				}

				if (OC.slotVitalityBonus > 0) {
					bonusVitality = "<Color=#00ff55ff> +" + OC.slotVitalityBonus.ToString () + "</color>";
				} else {
					bonusVitality = string.Empty;
				}

				if (OC.slotCritBonus > 0) {
					bonusCrit = "<Color=#00ff55ff> +" + OC.slotCritBonus.ToString () + "</color>";
				} else {
					bonusCrit = string.Empty;
				}

				if (OC.slotCritchanceBonus > 0) {
					bonusCritChance = "<Color=#00ff55ff> +" + OC.slotCritchanceBonus.ToString () + "</color>";
				} else {
					bonusCritChance = string.Empty;
				}

				// Skipped while an attribute button shows its preview, so that button's yellow
				// text stays until resetText clears the flag.
				if (!textChanging) {
					damageText.text = "Attack: " + OC.baseDamage + bonusAttack;
					regenText.text = "Health regeneration: +" + OC.regenSpeed + bonusRegen + " hp/s";
					speedText.text = "Speed: " + String.Format ("{0:0.00}", Math.Round (OC.speed * 10, 2)) + bonusSpeed;
					armorText.text = "Armor: " + OC.armor + bonusArmor;
					maxhpText.text = "Vitality: " + OC.baseHP + bonusVitality + " hp";
					critDmgText.text = "Critical hit: " + OC.criticalPercent + bonusCrit + " %";
					critChanceText.text = "Critical hit chance: " + OC.criticalChance + bonusCritChance + " %";
				}
			}

			if (Input.GetMouseButtonDown (0) || Input.GetMouseButtonDown (1)) {
				// Without a HudScript on this object or a parent, clicks never change visibility;
				// clicks while uiIsOnHover is true are ignored.
				if (HS) {
					if (!HS.uiIsOnHover) {
						if (name == "Attribute Panel") {
							active = false;
						} else if (name == "Attribute Panel Mini") {
							active = true;
						}
						changeVisibility ();
					}
				}
			}

			if (Input.GetKeyDown (KeyCode.U)) {
				active = !active;
				changeVisibility ();
			}
		}
	}

	private void changeVisibility (){
		if (active) {
			show ();
		} else {
			hide ();
		}
	}

	public void mClick()
	{
		transform.localScale = Vector3.zero;
		// Same small-screen test as show, but with a 0.8 scale, and without the 320 by 480 tier.
		if( (Screen.width <= 300) & (Screen.height <= 400) )
		{
			attributePanel.transform.localScale = new Vector3(0.8f,0.8f,1f);
		}else
		{
			attributePanel.transform.localScale = new Vector3(1f,1f,1f);
		}
		// Both flags are set so the next U press or outside click starts from the new state: mini
		// hidden, full shown.
		active = false;

		if (APS) {
			APS.active = true;
		}
	}

	void hide()
	{
		transform.localScale = Vector3.zero;
	}

	void show()
	{
		// Checked in order: a 300 by 400 screen takes 0.7, a 320 by 480 screen fails the first
		// test and takes 0.9, and anything larger uses full size.
		if( (Screen.width <= 300) & (Screen.height <= 400) )
		{
			transform.localScale = new Vector3(0.7f,0.7f,1f);
		}else if( (Screen.width <= 320) & (Screen.height <= 480) )
		{
			transform.localScale = new Vector3(0.9f,0.9f,1f);
		}else
		{
			transform.localScale = new Vector3(1f,1f,1f);
		}
	}
}
