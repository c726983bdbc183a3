/*
 * Tracks the health, level-scaled stats and death of one enemy, turret, totem or runestone. Start
 * picks a label, then either fixed values or base and per-level values chosen by tag, object name
 * or the canon field, which setAttribute turns into damage, max health, xp and gold. Update
 * mirrors healthPoint into the sliders, turns the enemy canvas toward the camera and calls die
 * once health reaches zero, while other code changes health through TakeDamage and TakeHealth. die
 * marks the object dead, plays its death effect and starts delete, which pays xp and gold to the
 * player controller, waits a per-tag time and then removes the object or shows the congrats panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System;
using System.Collections;
using System.Collections.Generic;




public class HealthScript : MonoBehaviour {

	public Transform dmgCanvasSpawn ;
	public Transform basePoint ;
	public Slider healthSlider ;
	public Slider screenHealthSlider ;
	public Canvas EnemyCanvas ;
	public bool isDead ;
	public GameObject dmgCanvas ;
	public GameObject moveZone ;
	public string label ;
	public string labelColor ;
	/// <summary>
	/// Used only by "EnemyMonster" objects; delete pays their rewards only when this is true.
	/// </summary>
	private bool playerDetected ;//for monster

	[Header("Totem or runestone")]
	public bool runestone ;
	public bool totem ;
	public  float heal ;


	[Header("for Turret")]
	public string canon ;
	public Transform head ;
	public Transform body ;
	public Material deathMaterial ;
	public GameObject canon1 ;
	public GameObject canon2 ;
	public bool turret ;



	[Header("Level")]
	public Text levelText ;
	public int level ; 



	[Header("Attribute")]
	public float damage ;
	/// <summary>
	/// Rewards paid to the player in delete; runestones never set them, so they pay 0.
	/// </summary>
	int gold ;
	int xpValue ;



	/// <summary>
	/// Stat at level 0 of the setAttribute formula; the matching Plus field is added once per
	/// level.
	/// </summary>
	float hpBase ;
	float dmgBase ;
	int xpBase ;
	int goldBase ;

	float hpPlus ;
	float dmgPlus ;
	int xpPlus ;
	int goldPlus ;

	public  float healthPoint ;
	public float maxHealth ;
	NavMeshAgent agent ;
	EnemyHomeScript EHS ;
	Animator _animator ;
	Animation _animation ;
	OcerlordController OC ;
	Transform player ;
	Transform nameGenerator ;
	NameGenerator NG ;
	Transform EnemyPanel ;
	EnemyPanelScript EPS ;
	MouseOverDetector MOD ;

	/// <summary>
	/// Each stat is base plus per-level value times level, e.g. "Monster Green(Clone)" at level 3
	/// gets health 152+22*3=218, damage 13+6*3=31, xp 20+10*3=50 and gold 10+2*3=16. It sets
	/// healthPoint as well as maxHealth, so it must run after the base values are set, and any
	/// later call refills health.
	/// </summary>
	void setAttribute() {

		damage = dmgBase + dmgPlus * level ;
		maxHealth = healthPoint = hpBase + hpPlus * level;
		xpValue = xpBase + xpPlus * level ;
		gold = goldBase + goldPlus * level ;

	}
	public GameObject congratsObject ;
	private bool congratsScreenActive ;



	void Start () {

		player = GameObject.FindGameObjectWithTag ("Player").transform ;

		if (tag == "EnemyCyclop") { //get congrats panel object if the Enemy is the cyclop
			congratsObject = GameObject.FindGameObjectWithTag ("CongratsPanel");
		}

		// Hidden at start so it only appears after the cyclop dies.
		if (congratsObject) { //Disable congrats panel
			congratsObject.SetActive (false);
		}

		OC = player.GetComponent<OcerlordController>() ;

		agent = GetComponent<NavMeshAgent> ();
		_animator = GetComponent<Animator> ();
		_animation = GetComponent<Animation> ();
		EnemyPanel = GameObject.FindGameObjectWithTag ("EnemyPanel").transform;

		if (EnemyPanel) {
			EPS = EnemyPanel.GetComponent <EnemyPanelScript> ();
		}
		MOD = GetComponentInChildren<MouseOverDetector> ();
		if (runestone) {
			label = "Runestone" ;
		}
		else if (totem) {
			label = "Goba";
		}
		else if (turret) {
			label = "Turret";
		}
		else {
			// Only ordinary enemies get a generated name; if no NameGenerator component is found,
			// label keeps its inspector value.
			nameGenerator = GameObject.FindGameObjectWithTag ("NameGenerator").transform;
			if (nameGenerator) {
				NG = nameGenerator.GetComponent<NameGenerator> ();
			}
			if (NG) {
				label = NG.giveMeName ();
			}
		}
		// Passed to the enemy panel when it is hidden in delete.
		if (runestone) {
			labelColor = "#00ff00ff" ;
		}
		else {
			labelColor = "#ff0000ff" ;
		}
			
		if (basePoint) {
			EHS = basePoint.GetComponentInParent<EnemyHomeScript> ();
			if (EHS) {
				// Counts this enemy as alive in its home; die takes it back off.
				EHS.number += 1 ;
			}
		}


		if (!runestone && !totem) {
			// Level is clamped to 1..10, so 0 becomes 1 and 12 becomes 10; runestones and totems
			// skip this and their levelText is left unchanged.
			if (level <= 0) {
				level = 1 ;
			}
			if (level >= 10) {
				level = 10;
			}
			levelText.text = level.ToString();
		}

		if (runestone) {
			maxHealth = healthPoint = 1500 ;
			damage = 2 ;
			heal = 5 ;

		}

		else if (totem) {
			// Totem stats come from the object name; any other name leaves them at their previous
			// values.
			switch (transform.name) {
			case "totem#1":
				maxHealth = healthPoint = 4000 ;
				damage = 5 ;
				xpValue = 400 ;
				gold = 600 ;
				heal = 2 ;
				break ;

			case "totem#2":
				maxHealth = healthPoint = 3000 ;
				damage = 5 ;
				xpValue = 300 ;
				gold = 500 ;
				heal = 2 ;
				break ;

			case "totem#3":
				maxHealth = healthPoint = 2500 ;
				damage = 5 ;
				xpValue = 250 ;
				gold = 400 ;
				heal = 2 ;
				break ;
			}

		}

		else if (turret) {
			// An unmatched canon string leaves every base value at 0, so setAttribute gives max
			// health 0 and Update kills the turret on its first frame.
			switch (canon) {
			case "1 canon":
				hpBase = 200 ;
				hpPlus = 70 ;

				dmgBase = 0 ;
				dmgPlus = 1 ;

				xpBase = 50 ;
				xpPlus = 50 ;

				goldBase = 50 ;
				goldPlus = 100 ;

				break ; 

			case "2 canon":
				hpBase = 200 ;
				hpPlus = 80 ;

				dmgBase = 0 ;
				dmgPlus = 1 ;

				xpBase = 100 ;
				xpPlus = 50 ;

				goldBase = 50 ;
				goldPlus = 200 ;

				break ;
			case "6 canon":
				hpBase = 200 ;
				hpPlus = 100 ;

				dmgBase = 0 ;
				dmgPlus = 1 ;

				xpBase = 300 ;
				xpPlus = 50 ;

				goldBase = 100 ;
				goldPlus = 200 ;

				break ;
			case "redFirer":
				hpBase = 300 ;
				hpPlus = 200 ;

				dmgBase = 1 ;
				dmgPlus = 2 ;

				xpBase = 200 ;
				xpPlus = 50 ;

				goldBase = 150 ;
				goldPlus = 100 ;

				break ;
			case "blueFirer":
				hpBase = 400 ;
				hpPlus = 200 ;

				dmgBase = 1 ;
				dmgPlus = 3 ;

				xpBase = 200 ;
				xpPlus = 70 ;

				goldBase = 150 ;
				goldPlus = 125 ;

				break ;

			}

			setAttribute ();

		}

		else {

			// As with turrets, an unmatched tag leaves all bases at 0 and the object dies on its
			// first Update.
			switch (transform.tag) {

			case "EnemyMonster":
				// Names carry "(Clone)" because they are compared against instantiated copies; any
				// other monster name gets the Dark values.
				if (transform.name == "Monster Green(Clone)") {
					hpBase = 152 ;
					hpPlus = 22 ;
					dmgBase = 13 ;
					dmgPlus = 6 ;
					xpBase = 20 ;
					xpPlus = 10 ;
					goldBase = 10 ;
					goldPlus = 2 ;
				} else if (transform.name == "Monster Red(Clone)") {
					hpBase = 178 ;
					hpPlus = 24 ;
					dmgBase = 17 ;
					dmgPlus = 8 ;
					xpBase = 25 ;
					xpPlus = 10 ;
					goldBase = 12 ;
					goldPlus = 2 ;
				} else if (transform.name == "Monster Dark(Clone)") {
					hpBase = 204 ;
					hpPlus = 26 ;
					dmgBase = 20 ;
					dmgPlus = 10 ;
					xpBase = 30 ;
					xpPlus = 10 ;
					goldBase = 14 ;
					goldPlus = 2 ;
				} else {
					hpBase = 204 ;
					hpPlus = 26 ;
					dmgBase = 20 ;
					dmgPlus = 10 ;
					xpBase = 30 ;
					xpPlus = 10 ;
					goldBase = 14 ;
					goldPlus = 2 ;
				}
				break ;

			case "EnemyAlienChar":
				hpBase = 220 ;
				hpPlus = 20 ;

				dmgBase = 5 ;
				dmgPlus = 3 ;

				xpBase = 50 ;
				xpPlus = 15 ;

				goldBase = 8 ;
				goldPlus = 3 ;
				break ;

			case "EnemyTripod":
				hpBase = 320 ;
				hpPlus = 40 ;

				dmgBase = 3 ;
				dmgPlus = 3 ;

				xpBase = 50 ;
				xpPlus = 25 ;

				goldBase = 12 ; 
				goldPlus = 6 ;
				break ;

			case "EnemyTroll":
				hpBase = 1000 ;
				hpPlus = 400 ;

				dmgBase = 300 ;
				dmgPlus = 20 ;

				xpBase = 600 ;
				xpPlus = 120 ;

				goldBase = 160 ;
				goldPlus = 10 ;
				break ;


			case "EnemyCreature":
				hpBase = 800 ;
				hpPlus = 500 ;

				dmgBase = 200 ;
				dmgPlus = 20 ;

				xpBase = 600 ;
				xpPlus = 150 ;

				goldBase = 180 ;
				goldPlus = 10 ;
				break ;
			case "EnemyMinotaur":
				hpBase = 550 ;
				hpPlus = 650 ;

				dmgBase = 315 ;
				dmgPlus = 30 ;

				xpBase = 600 ;
				xpPlus = 180 ;

				goldBase = 200 ;
				goldPlus = 10 ;
				break ;

			case "EnemyCyclop":
				hpBase = 1500 ;
				hpPlus = 1000 ;

				dmgBase = 400 ;
				dmgPlus = 50 ;

				xpBase = 1000 ;
				xpPlus = 400 ;

				goldBase = 500 ;
				goldPlus = 100 ;
				break ;
			case "EnemySpider" :
				hpBase = 200 ;
				hpPlus = 50 ;

				dmgBase = 25 ;
				dmgPlus = 12 ;

				xpBase = 50 ;
				xpPlus = 60 ;

				goldBase = 10 ;
				goldPlus = 6 ;
				break ;
			case "EnemyRhino" :
				hpBase = 300 ;
				hpPlus = 50 ;

				dmgBase = 40 ;
				dmgPlus = 10 ;

				xpBase = 70 ;
				xpPlus = 70 ;

				goldBase = 12 ;
				goldPlus = 6 ;
				break ;

			}
			setAttribute () ;
		}


		// Runs after every branch so the sliders span the final maxHealth.
		healthSlider.value = healthSlider.maxValue = maxHealth;
		if (screenHealthSlider) {
			screenHealthSlider.value = screenHealthSlider.maxValue = maxHealth;
				
		}
			
	}


	// Update is called once per frame
	void Update () {

		if (tag == "EnemyMonster") {
			// Detection stops updating once the player dies, so the last value seen is the one
			// delete uses.
			if (!OC.isDead) {
				playerDetected = moveZone.GetComponent<PlayerDetector> ().detected;
			}

		}


				

		if (!isDead) {

			healthSlider.value = healthPoint;
			if (screenHealthSlider) {
				screenHealthSlider.value = healthPoint;
			}
				
			// Copying the camera's rotation keeps the health canvas facing the view.
			EnemyCanvas.transform.rotation = Quaternion.Euler(Camera.main.transform.eulerAngles.x,Camera.main.transform.eulerAngles.y,Camera.main.transform.eulerAngles.z);

		}
		// Health is clamped to 0 before die, and the agent is stopped by sending it to its own
		// position.
		if (healthPoint <= 0 && !isDead) {
			if (MOD) {
				MOD.sendDeadMessage ();
				MOD.disableOutlineObject ();
			}
			healthPoint = 0 ;
			die ();
			if (agent) {
				agent.SetDestination (transform.position);
			}

		}



	}

	/// <summary>
	/// Ignored once health is already 0 or less; health is not clamped here, so it can go negative
	/// until Update sets it to 0.
	/// </summary>
	public void TakeDamage(float damage, bool critical, bool show){
		if (healthPoint > 0) {
			healthPoint -= damage;
			// "{0:0}" shows a whole number, e.g. 12.6 is shown as "13".
			dmgCanvas.GetComponentInChildren<Text>().text = String.Format ("{0:0}", Math.Round (damage, 2));
			dmgCanvas.GetComponentInChildren<Text>().color = Color.red ;

			if (critical) {
				
				dmgCanvas.GetComponentInChildren<Text>().fontStyle = FontStyle.Bold;
				dmgCanvas.GetComponentInChildren<Text>().fontSize = 30;
			}
			else {
				
				dmgCanvas.GetComponentInChildren<Text>().fontStyle = FontStyle.Normal;
				dmgCanvas.GetComponentInChildren<Text>().fontSize = 20;
			}

			// Only hits that are both critical and shown spawn a copy of the edited damage canvas.
			if (show && critical) {
				Instantiate (dmgCanvas, dmgCanvasSpawn.position, dmgCanvasSpawn.rotation);
			}


		}

	}
	/// <summary>
	/// Health is not capped at maxHealth; the slider only displays up to its maxValue.
	/// </summary>
	public void TakeHealth(float iniHealth){
		healthPoint += iniHealth;
		}





	/// <summary>
	/// The isDead check makes the death steps run once even if die is called again.
	/// </summary>
	void die(){
		if (!isDead) {
			// Turrets release their map object in delete instead.
			if (!turret) {
				if (GetComponent <MakeMapObject>()) {
					GetComponent <MakeMapObject>().manualDestroy (); 
				}
			}
			if (EHS) {
				EHS.number -=1 ;
			}
			if (runestone) { 
				// Assumes the component exists on runestones and totems.
				GetComponent <RunestoneScript>().gameOver = true ; //GameOver
			}
			if (totem) {
				GetComponent <TotemScript>().congrats = true ; //Congrats
			}

			isDead = true ;


			switch (transform.tag) {

			case "EnemyAlienChar":
				_animator.SetBool ("Die", true);
				break;

			case "EnemyMinotaur":
				_animation.Play("Die");
				break;

			case "EnemyTroll":
				_animation.Play("Die");
				break;

			case "EnemyCreature":
				_animator.SetBool ("Die", true);
				break;

			case "EnemyTripod":
				_animator.SetBool ("Die", true);
				break;

			case "EnemyMonster":
				_animator.SetBool ("Die", true);
				break;

			case "EnemyCyclop":
				_animation.Play("death");
				break;

			case "EnemySpider":
				_animation.Play("Death");
				break;

			case "EnemyRhino":
				_animator.SetBool ("Die", true);
				break;
		

			case "Totem":
				break;
			}
		

			// The death material is applied only to totems and to the turret parts that are
			// assigned.
			if (deathMaterial) {
				if (totem) {
					GetComponent <Renderer>().material = deathMaterial ;
				}
				if (turret) {
					if (head) {
						head.GetComponent<Renderer>().material = deathMaterial ;
					}
					if (body) {
						body.GetComponent<Renderer>().material = deathMaterial ;
					}
					if (canon1) {
						canon1.GetComponent<Renderer>().material = deathMaterial ;
					}
					if (canon2) {
						canon2.GetComponent<Renderer>().material = deathMaterial ;
					}
				}

			}


			if (agent) {
				// Shrinks the dead agent to zero size so it takes up no room for avoidance.
				agent.radius = 0 ;
				agent.height = 0 ;

			}
			StartCoroutine(delete());
		}
	}
	/// <summary>
	/// Rewards are paid before the wait, and a monster pays only if it had detected the player.
	/// </summary>
	IEnumerator delete(){

		if (tag == "EnemyMonster") {
			if (playerDetected) {
				OC.TakeXp (xpValue);
				OC.TakeGold (gold);
			
			}
		} else {
			OC.TakeXp (xpValue);
			OC.TakeGold (gold);
		}


		EnemyCanvas.gameObject.SetActive (false);

		if (turret)
		{
			if (GetComponent <MakeMapObject>()) {
				
				GetComponent <MakeMapObject>().manualDestroy (); }
			if (body.GetComponent<BoxCollider>()) {body.GetComponent<BoxCollider>().enabled = false;} 
			if (head.GetComponent<CapsuleCollider>()) {head.GetComponent<CapsuleCollider>().enabled = false;}
		}


		// Seconds to wait before removal, chosen by tag; unlisted tags keep 1.
		float t = 1;
		switch ( transform.tag ) {
		case "EnemyAlienChar":
			t = 2 ;
			break ;
		case "EnemyMinotaur":
			t = 1.9f ;
			break ;
		case "EnemyTroll":
			t = 1.5f ;
			break ;
		case "EnemyTripod":
		case "EnemyCreature":
			t = 2.5f ;
			break ;
		case "EnemyMonster":
			t = 2 ;
			break ;
		case "EnemyTurret":
			t = 2 ;
			break ;
		case "Totem":
			break ;
		case "EnemyCyclop":
			t = 4 ;
			break ;
		case "EnemySpider":
			t = 2;
			break ;
		case "EnemyRhino":
			t = 2 ;
			break ;
		}

		//Set Enemy panel info object to invisible
		if (MOD && EPS) {
			// The panel is only cleared when the mouse detector reports it as showing this object.
			if (MOD.appears) {
				EPS.changeVisibility (false, "", 0f, 0f, 1f, labelColor);
			}

		}


		yield return new WaitForSeconds (t);

		// Removal happens only while the canvas is still hidden; runestones and totems are never
		// removed, turrets lose only their head, and the cyclop stays to show the congrats panel.
		if (!EnemyCanvas.gameObject.activeSelf) {
			
			if (runestone ||  totem) {
				yield break;
			}
			if (turret) {
				Destroy (head.gameObject);
			}
			else if (tag == "EnemyCyclop") {
				congratsScreenActive = true;

				if(congratsObject){
					congratsObject.SetActive (true);
				}
				StartCoroutine (congratsFunction ());

			} 
			else {
				Destroy (gameObject);
			}
		}
	}


	/// <summary>
	/// Keeps congratsScreenActive true for one second after the congrats panel opens.
	/// </summary>
	IEnumerator congratsFunction() {
		yield return new WaitForSeconds (1f);
		congratsScreenActive = false;			
	}


}
