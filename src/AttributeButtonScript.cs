/*
 * Spends the player's attribute points on one stat at a time and writes that stat's label on this
 * button. Each change method checks for a spare point, raises one field on the player's controller
 * and takes the point away. It then calls changeText while points remain, or resetText once they
 * run out. changeText shows a yellow preview of the next gain and sets the parent panel's
 * textChanging flag, which stops the panel from overwriting the stat labels; resetText clears the
 * flag and writes the plain label. The GameObject's name picks which label either method writes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.SceneManagement;

public class AttributeButtonScript : MonoBehaviour {

	/// <summary>
	/// Found through the object tagged Player in Start; every method reads and writes stats on this
	/// controller, so Start has to run before any button call.
	/// </summary>
	private OcerlordController OC;
	/// <summary>
	/// Parent panel whose textChanging flag and point label are shared with that panel's own
	/// Update.
	/// </summary>
	private AttributePanelScript APS;
	private GameObject player;
	public Text txt;
	/// <summary>
	/// Green rich-text suffixes holding the equipment slot bonus, rebuilt on each changeText or
	/// resetText call and left empty when the bonus is zero or less.
	/// </summary>
	public string bonusAttack;
	public string bonusRegen;
	public string bonusArmor;
	public string bonusSpeed;
	public string bonusVitality;
	public string bonusCrit;
	public string bonusCritChance;

	void Start () {
		player = GameObject.FindWithTag ("Player");
		OC = player.GetComponent<OcerlordController> ();
		APS = GetComponentInParent<AttributePanelScript> ();
	}
		
	public void changeDamage()
	{
		// With no points left the method does nothing, so clicks at zero points change no stat.
		if (OC.attributePoint > 0) {

			OC.baseDamage += 20;
			OC.attributePoint--;
			// Outside StartScene the panel's Update writes this label in its own format on the
			// next frame.
			APS.attributePointText.text = "Attribute point: " + OC.attributePoint;

			// The point was already taken away above, so spending the last one lands here and
			// returns the button to white instead of previewing a gain that can no longer be
			// bought.
			if (OC.attributePoint <= 0) {
				resetText ();
			} else {
				changeText ();
			}
		}

	}

	public void changeArmor()
	{
		if (OC.attributePoint > 0) {

			OC.armor += 5;
			OC.attributePoint--;
			APS.attributePointText.text = "Attribute point: " + OC.attributePoint;

			if (OC.attributePoint <= 0) {
				resetText ();
			} else {
				changeText ();
			}
		}
	}

	public void changeCriticalChance()
	{
		if (OC.attributePoint > 0) {

			OC.criticalChance += 5;
			OC.attributePoint--;
			APS.attributePointText.text = "Attribute point: " + OC.attributePoint;

			if (OC.attributePoint <= 0) {
				resetText ();
			} else {
				changeText ();
			}
		}
	}

	public void changeCriticalDmg()
	{
		if (OC.attributePoint > 0) {
			
			OC.criticalPercent += 10;
			OC.attributePoint--;
			APS.attributePointText.text = "Attribute point: " + OC.attributePoint;

			if (OC.attributePoint <= 0) {
				resetText ();
			} else {
				changeText ();
			}
		}
	}

	public void changeSpeed()
	{
		if (OC.attributePoint > 0) {

			// The label shows speed times ten, so this step appears as +1.15: a speed of 0.5 shows
			// 5.00 and becomes 6.15 after one point.
			OC.speed += 0.115f;
			OC.attributePoint--;
			APS.attributePointText.text = "Attribute point: " + OC.attributePoint;

			if (OC.attributePoint <= 0) {
				resetText ();
			} else {
				changeText ();
			}
		}
	}

	public void changeMaxHP()
	{
		if (OC.attributePoint > 0) {

			// Current health grows with the maximum so the new 250 hp is usable at once, and the
			// slider's range covers base plus equipment vitality.
			OC.baseHP += 250;
			OC.healthPoint += 250;
			OC.attributePoint--;
			APS.attributePointText.text = "Attribute point: " + OC.attributePoint;
			OC.healthSlider.maxValue = OC.baseHP + OC.slotVitalityBonus;

			if (OC.attributePoint <= 0) {
				resetText ();
			} else {
				changeText ();
			}
		}
	}

	public void changeRegenSpeed()
	{
		if (OC.attributePoint > 0) {

			OC.regenSpeed += 2;
			OC.attributePoint--;
			APS.attributePointText.text = "Attribute point: " + OC.attributePoint;

			if (OC.attributePoint <= 0) {
				resetText ();
			} else {
				changeText ();
			}
		}
	}

	public void changeText()
	{
		// Checked again because the method is public and can be called on its own; with no points
		// it leaves the label and the flag unchanged.
		if (OC.attributePoint > 0) {

			// Set before the label is written, so the panel's Update skips its stat labels and
			// does not overwrite this preview.
			APS.textChanging = true;
			GetComponent<Image> ().color = Color.yellow;
			
			if(OC.slotAttackBonus>0)
			{
				bonusAttack = "<Color=#00ff55ff> +" + OC.slotAttackBonus.ToString() + "</color>";
			}else
			{
				bonusAttack = string.Empty;
			}

			if(OC.slotRegenBonus>0)
			{
				bonusRegen = "<Color=#00ff55ff> +" + OC.slotRegenBonus.ToString() + "</color>";
			}else
			{
				bonusRegen = string.Empty;
			}

			if(OC.slotSpeedBonus>0)
			{
				bonusSpeed = "<Color=#00ff55ff> +" + OC.slotSpeedBonus.ToString() + "</color>";
			}else
			{
				bonusSpeed = string.Empty;
			}

			if(OC.slotArmorBonus>0)
			{
				bonusArmor = "<Color=#00ff55ff> +" + OC.slotArmorBonus.ToString() + "</color>";
			}else
			{
				bonusArmor = string.Empty;
			}

			if(OC.slotVitalityBonus>0)
			{
				bonusVitality = "<Color=#00ff55ff> +" + OC.slotVitalityBonus.ToString() + "</color>";
			}else
			{
				bonusVitality = string.Empty;
			}

			if(OC.slotCritBonus>0)
			{
				bonusCrit = "<Color=#00ff55ff> +" + OC.slotCritBonus.ToString() + "</color>";
			}else
			{
				bonusCrit = string.Empty;
			}

			if(OC.slotCritchanceBonus>0)
			{
				bonusCritChance = "<Color=#00ff55ff> +" + OC.slotCritchanceBonus.ToString() + "</color>";
			}else
			{
				bonusCritChance = string.Empty;
			}

			// A button whose name matches no case keeps its current label; each case appends, in
			// yellow, the fixed gain of the matching change method.
			switch (name)
			{
			case "MaxHP Button":
				txt.text = "Vitality: " + OC.baseHP + bonusVitality + " <color=#ffff00ff>(+ 250)</color> hp";
				break;
			case "Regen Speed Button":
				txt.text = "Health regeneration: +" + OC.regenSpeed + bonusRegen + " <color=#ffff00ff>(+ 2)</color> hp/s";
				break;
			case "Armor Button":
				txt.text = "Armor: " + OC.armor + bonusArmor + " <color=#ffff00ff>(+ 5)</color>";
				break;
			case "Speed Button":
				// Rounding to two places and then the 0.00 format gives two decimals; for example,
				// a speed of 0.615 shows as 6.15.
				txt.text = "Speed: " + String.Format("{0:0.00}", Math.Round(OC.speed*10,2)) + bonusSpeed + " <color=#ffff00ff>(+ 1.15)</color>";
				break;
			case "Damage Button":
				txt.text = "Attack: " + OC.baseDamage + bonusAttack + " <color=#ffff00ff>(+ 20)</color>";
				break;
			case "Critical Damage Button":
				txt.text = "Critical hit: " + OC.criticalPercent + bonusCrit + " <color=#ffff00ff>(+ 10)</color> %";
				break;
			case "Critical Chance Button":
				txt.text = "Critical hit chance: " + OC.criticalChance + bonusCritChance + " <color=#ffff00ff>(+ 5)</color> %";
				break;
			}
		}
	}

	public void resetText()
	{
		// Cleared first so the panel's Update resumes refreshing the stat labels from the next
		// frame.
		APS.textChanging = false;
		GetComponent<Image> ().color = Color.white;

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

		// Same names as in changeText but without the yellow gain, matching the label the panel
		// writes itself.
		switch (name) {
		case "MaxHP Button":
			txt.text = "Vitality: " + OC.baseHP + bonusVitality + " hp";
			break;
		case "Regen Speed Button":
			txt.text = "Health regeneration: +" + OC.regenSpeed + bonusRegen + " hp/s";
			break;
		case "Armor Button":
			txt.text = "Armor: " + OC.armor + bonusArmor;
			break;
		case "Speed Button":
			txt.text = "Speed: " + String.Format ("{0:0.00}", Math.Round (OC.speed * 10, 2)) + bonusSpeed;
			break;
		case "Damage Button":
			txt.text = "Attack: " + OC.baseDamage + bonusAttack;
			break;
		case "Critical Damage Button":
			txt.text = "Critical hit: " + OC.criticalPercent + bonusCrit + " %";
			break;
		case "Critical Chance Button":
			txt.text = "Critical hit chance: " + OC.criticalChance + bonusCritChance + " %";
			break;
		}
	}
}
