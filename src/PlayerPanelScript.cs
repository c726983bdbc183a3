/*
 * Draws the player's level, health and experience text from the Player-tagged object's
 * OcerlordController on every frame. In StartScene it also hides the panel's named children by
 * scaling them to zero. The player and controller are looked up once in Start, so the Player
 * object must exist by then.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerPanelScript : MonoBehaviour {

	public GameObject iconDark;
	public GameObject icon;
	public Text LvlText;
	public Text hpText;
	public Text xpText;

	OcerlordController OC;
	GameObject player;
	Scene scene;

	void Start () {
		player = GameObject.FindWithTag ("Player");
		OC = player.GetComponent <OcerlordController> ();
		// The scene is captured once, so the StartScene check keeps the scene that was active at
		// Start.
		scene = SceneManager.GetActiveScene ();
	}

	void Update () {
		// Scaling to zero hides each child while leaving it active. This runs every frame, and
		// each child is skipped if it is missing.
		if ( scene.name == "StartScene"){
			if ( transform.FindChild ("Back"))
				transform.FindChild ("Back").transform.localScale = new Vector3 (0,0,0);
			if ( transform.FindChild ("hpText"))
				transform.FindChild ("hpText").transform.localScale = new Vector3 (0,0,0);
			if ( transform.FindChild ("xpText"))
				transform.FindChild ("xpText").transform.localScale = new Vector3 (0,0,0);
			if ( transform.FindChild ("HealthSlider"))
				transform.FindChild ("HealthSlider").transform.localScale = new Vector3 (0,0,0);
			if ( transform.FindChild ("ExpSlider"))
				transform.FindChild ("ExpSlider").transform.localScale = new Vector3 (0,0,0);
			if ( transform.FindChild ("lvl Image"))
				transform.FindChild ("lvl Image").transform.localScale = new Vector3 (0,0,0);
		}

		// Maximum health is baseHP plus slotVitalityBonus. At or above that maximum, healthPoint
		// is printed as it is.
		if (OC.healthPoint >= OC.baseHP + OC.slotVitalityBonus)
			hpText.text = OC.healthPoint + " / " + (OC.baseHP + OC.slotVitalityBonus);
		else if (OC.healthPoint <= 0)
			hpText.text = "0" + " / " + (OC.baseHP + OC.slotVitalityBonus);
		else
			hpText.text = (int)OC.healthPoint + " / " + (OC.baseHP + OC.slotVitalityBonus);
	
		// The experience needed is lvl * 1800 / 3. At level 2 this gives 3600 / 3, which is 1200
		// EXP.
		xpText.text = OC.xp + " / " + OC.lvl * 1800 / 3 + " EXP";

		// Yellow marks that attribute points are waiting to be spent.
		if (OC.attributePoint > 0)
			LvlText.color = Color.yellow;
		else
			LvlText.color = Color.white;
		LvlText.text = ""+OC.lvl;
	}
}
