/*
 * Drives a turret that tracks the player, with its behaviour chosen by the canon string. The "1
 * canon", "2 canon" and "6 canon" modes spawn bullet and muzzle-fire objects on timers, while
 * "blueFirer" and "redFirer" switch a particle flame on and off and fade a light. Trigger
 * callbacks set detected when the Player touches this collider, and the shootZone's PlayerDetector
 * supplies inTarget. Update reads both flags to aim, fire and spend the cartridge, then
 * FixedUpdate turns toward the direction Update stored. A cartridge that runs dry stops firing
 * until it has refilled to maxBullet at chargeSpeed per second.
 */
using UnityEngine;
using System.Collections;

public class TurretControllerSimple : MonoBehaviour {
    [Header("turret settings")]
    public float rotationSpeed;
    /// <summary>
    /// Compared against "1 canon", "2 canon", "6 canon", "blueFirer" and "redFirer"; any other
    /// value still aims and reloads but never fires.
    /// </summary>
    public string canon;
    /// <summary>
    /// maxBullet is both the starting cartridge and the refill cap, and chargeSpeed is rounds
    /// regained per second; Start overwrites damage, so the Inspector value is ignored.
    /// </summary>
    public float maxBullet, chargeSpeed, damage;

    [Header("game object")]
    public GameObject bullet;
    public GameObject fire, shootZone;
    public Material deathMaterial;
    public GameObject canon1,canon2;

    [Header("spawn")]
    public Transform bulletSpawn1;
    /// <summary>
    /// bulletSpawn3 to bulletSpawn6 are read only by the "6 canon" mode.
    /// </summary>
    public Transform bulletSpawn2, bulletSpawn3, bulletSpawn4, bulletSpawn5, bulletSpawn6, body;

    [Header("canvas")]
    public UnityEngine.UI.Slider cartridgeSlider;
    public UnityEngine.UI.Text Name;

    /// <summary>
    /// cartridge is fractional because it refills by chargeSpeed times deltaTime, and nextShot is
    /// the Time.time the guns must pass before firing again.
    /// </summary>
    float cartridge, nextShot;
    /// <summary>
    /// empty latches on at zero and clears only at a full cartridge, and firstCanon alternates the
    /// two barrels of "2 canon".
    /// </summary>
    bool detected, firstCanon, empty, inTarget;
    /// <summary>
    /// Starts at 0, so the first "6 canon" shot leaves from spawn 1.
    /// </summary>
    int canonNumber;
    /// <summary>
    /// Written by Update and read by FixedUpdate, which skips turning while it is zero.
    /// </summary>
    Vector3 turretDir;
    Transform player, nameGenerator;
    OcerlordController OC;
    NameGenerator NG;
    HealthScript HS;

    [Header("blue fire && red fire")]
    public ParticleSystem blueFire;
    public ParticleSystem redFire;
    public Light flameLight;
    float turnOffSpeed;
    bool activeLight;
    /// <summary>
    /// Emission of the chosen flame, assigned only in setupPDS and toggled by Update.
    /// </summary>
    ParticleSystem.EmissionModule em;

    // Use this for initialization
    void Start() {
        // Requires a Player-tagged object carrying an OcerlordController.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        OC = player.GetComponent<OcerlordController>();
        HS = GetComponentInParent<HealthScript>();

        // Damage starts at 1 and becomes 5 for the three gun modes, so the flame modes keep 1.
        damage = 1f;
        cartridge = maxBullet;
        inTarget = false;

        switch (canon) {
            case "2 canon":
                damage = 5f;
                break;
            case "6 canon":
                damage = 5f;
                break;
            case "1 canon":
                damage = 5f;
                break;
        }

        // The slider's range and fill both start at a full cartridge of maxBullet.
        cartridgeSlider.maxValue = cartridgeSlider.value = cartridge;

        if (canon == "blueFirer") {
            cartridgeSlider.enabled = false;
        }

        canonNumber = 0;

        // Set on the referenced bullet object before any Instantiate, so every copy carries damage
        // plus 8 per player level, for example 5 + 8 × 3 = 29 at level 3.
        if (bullet) {
            bullet.GetComponentInChildren<TurretDmgScript>().damage = damage + (8 * OC.lvl);
        }

        // Only the flame matching the mode is prepared, and only when it carries a
        // ParticleDmgScript.
        if (((canon == "blueFirer") && blueFire) || ((canon == "redFirer") && redFire)) {
            if (canon == "blueFirer") {
                if (blueFire.GetComponent<ParticleDmgScript>()){
                    setupPDS(blueFire);
                }
            }
            else if (redFire) {
                if (redFire.GetComponent<ParticleDmgScript>()){
                    setupPDS(redFire);
                }
            }
        }
    }

    /// <summary>
    /// Keeps the flame's emission module for Update to toggle, and sets its ParticleDmgScript to
    /// damage rather than heal, by this turret's damage.
    /// </summary>
    void setupPDS(ParticleSystem ps){
        em = ps.emission;
        ps.GetComponent<ParticleDmgScript> ().heal = false;
        ps.GetComponent<ParticleDmgScript> ().value = damage;
    }

    /// <summary>
    /// Slerp with rotationSpeed times deltaTime covers that fraction of the remaining angle each
    /// step, so a speed of 5 with a 0.02 s step turns 10% of the way.
    /// </summary>
    void FixedUpdate(){
        if (detected && !empty && !HS.isDead && !OC.isDead && turretDir != Vector3.zero) {
            transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (turretDir), rotationSpeed * Time.deltaTime);
        }
    }

    void Update() {
        // Once set, empty stays true until the refill below reaches maxBullet, so a turret that
        // runs dry cannot fire again until it is fully reloaded.
        if (cartridge <= 0) {
            empty = true;
        }

        // While the turret is alive the slider mirrors the cartridge; once it is dead, the flame's
        // emission stops and the light is set to fade.
        if (!HS.isDead) {
            cartridgeSlider.value = cartridge;
        } else {
            if (canon == "blueFirer" || canon == "redFirer") {
                em.enabled = false;
                activeLight = false;
            }
        }

        // The light rises 2 intensity per second up to a cap of 2, so it goes from 0 to full in
        // one second.
        if (activeLight) {
            if (flameLight) {
                if (flameLight.intensity < 2) {
                    flameLight.intensity += 2 * Time.deltaTime;
                }
                if (flameLight.intensity > 2) {
                    flameLight.intensity = 2;
                }
            }
        } else {
            // The light fades at 2 per second for redFirer and 2.25 for blueFirer; other modes
            // keep the field's default of 0, so their light never dims.
            if (flameLight) {
                if (canon == "redFirer") {
                    turnOffSpeed = 2f;
                } else if (canon == "blueFirer") {
                    turnOffSpeed = 2.25f;
                }

                if (flameLight.intensity > 0) {
                    flameLight.intensity -= turnOffSpeed * Time.deltaTime;
                }
                if (flameLight.intensity < 0) {
                    flameLight.intensity = 0;
                }
            }
        }

        // inTarget is refreshed only while the turret is alive and a shootZone is set; otherwise
        // it keeps its last value.
        if (shootZone && !HS.isDead) {
            inTarget = shootZone.GetComponent<PlayerDetector> ().detected;
        }

        // Reloading runs while the turret is empty or the player is outside the trigger: with
        // maxBullet 30 and chargeSpeed 10, an empty cartridge is full again after 3 seconds.
        if (empty || !detected) {
            if (!HS.isDead) {
                cartridge += chargeSpeed * Time.deltaTime;
                if (cartridge >= maxBullet) {
                    cartridge = maxBullet;
                    empty = false;
                }
                if (canon == "redFirer") {
                    em.enabled = false;
                }
            }
        }

        //red fire fix

        if ((detected == false) && (canon == "redFirer")) {
            // The red flame's emission is forced off whenever the player is undetected, even on a
            // dead turret.
            em.enabled = false;
        }

        // Firing needs detection, a non-empty cartridge, and both the turret and the player alive;
        // zeroing y keeps the stored direction horizontal.
        if (detected && !empty && !HS.isDead && !OC.isDead) {
            turretDir = player.transform.position - transform.position;
            turretDir.y = 0;

            switch (canon) {

                case "2 canon":
                    // A shot needs the player in the shoot zone and nextShot passed, giving one
                    // shot every 0.4 s.
                    if (Time.time > nextShot && inTarget) {
                        nextShot = Time.time + 0.4f;
                        if (cartridge > 0) {
                            cartridge -= 1;
                        }
                        // firstCanon starts false, so the first shot leaves from bulletSpawn2 and
                        // the barrels alternate after that.
                        if (firstCanon) {
                            Instantiate (bullet, bulletSpawn1.position, bulletSpawn1.rotation);
                            Instantiate (fire, bulletSpawn1.position, bulletSpawn1.rotation);
                        } else {
                            Instantiate (bullet, bulletSpawn2.position, bulletSpawn2.rotation);
                            Instantiate (fire, bulletSpawn2.position, bulletSpawn2.rotation);
                        }
                        firstCanon = !firstCanon;
                    }
                    break;

                case "6 canon":
                    if (Time.time > nextShot && inTarget) {
                        // A 0.15 s interval gives about 6.7 shots per second, spread over six
                        // spawn points.
                        nextShot = Time.time + 0.15f;
                        if (cartridge > 0) {
                            cartridge -= 1;
                        }
                        // Counts 1 to 6 and wraps from 6 back to 1, so each barrel fires once per
                        // six shots.
                        if (canonNumber < 6) {
                            canonNumber += 1;
                        } else {
                            canonNumber = 1;
                        }
                        switch (canonNumber) {
                            case 1:
                                Instantiate (bullet, bulletSpawn1.position, bulletSpawn1.rotation);
                                Instantiate (fire, bulletSpawn1.position, bulletSpawn1.rotation);
                                break;
                            case 2:
                                Instantiate (bullet, bulletSpawn2.position, bulletSpawn2.rotation);
                                Instantiate (fire, bulletSpawn2.position, bulletSpawn2.rotation);
                                break;
                            case 3:
                                Instantiate (bullet, bulletSpawn3.position, bulletSpawn3.rotation);
                                Instantiate (fire, bulletSpawn3.position, bulletSpawn3.rotation);
                                break;
                            case 4:
                                Instantiate (bullet, bulletSpawn4.position, bulletSpawn4.rotation);
                                Instantiate (fire, bulletSpawn4.position, bulletSpawn4.rotation);
                                break;
                            case 5:
                                Instantiate (bullet, bulletSpawn5.position, bulletSpawn5.rotation);
                                Instantiate (fire, bulletSpawn5.position, bulletSpawn5.rotation);
                                break;
                            case 6:
                                Instantiate (bullet, bulletSpawn6.position, bulletSpawn6.rotation);
                                Instantiate (fire, bulletSpawn6.position, bulletSpawn6.rotation);
                                break;
                        }
                    }
                    break;
                case "1 canon":
                    if (Time.time > nextShot && inTarget) {
                        // A 0.3 s interval from the single spawn point gives about 3.3 shots per
                        // second.
                        nextShot = Time.time + 0.3f;
                        if (cartridge > 0) {
                            cartridge -= 1;
                        }

                        Instantiate (bullet, bulletSpawn1.position, bulletSpawn1.rotation);
                        Instantiate (fire, bulletSpawn1.position, bulletSpawn1.rotation);
                    }
                    break;
                case "blueFirer":
                    // The blue flame never spends the cartridge: it emits while the player is in
                    // the shoot zone, and when the player leaves, emission stops and the light is
                    // scheduled to switch off.
                    if (inTarget) {
                        em.enabled = true;
                        if (!flameLight.enabled) {
                            flameLight.enabled = true;
                        }
                        if (!activeLight) {
                            activeLight = true;
                        }
                    } else {
                        em.enabled = false;
                        if (activeLight) {
                            activeLight = false;
                        }
                        if (flameLight.enabled) {
                            StartCoroutine (turnOffLight ());
                        }
                    }
                    break;
                case "redFirer":
                    // One round is spent every frame the player is detected, whether or not they
                    // are in the shoot zone, so a 60-round cartridge lasts about a second at 60
                    // frames per second.
                    if (cartridge > 0) {
                        cartridge -= 1;
                    }

                    // At zero, activeLight is cleared and a light shutdown is queued, but the
                    // inTarget check below can set activeLight again in the same frame; from the
                    // next frame, empty keeps this branch from running and the reload path turns
                    // emission off.
                    if (cartridge <= 0) {
                        if (activeLight) {
                            activeLight = false;
                        }
                        if (flameLight.enabled) {
                            StartCoroutine (turnOffLight ());
                        }
                    }

                    if (inTarget) {
                        em.enabled = true;
                        if (!flameLight.enabled) {
                            flameLight.enabled = true;
                        }
                        if (!activeLight) {
                            activeLight = true;
                        }
                    } else {
                        em.enabled = false;
                        if (activeLight) {
                            activeLight = false;
                        }
                        if (!em.enabled && flameLight.enabled) {
                            StartCoroutine (turnOffLight ());
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Lets the light fade over a second before switching it off, unless the flame is back on by
    /// then; Update may start several of these while the flame stays off.
    /// </summary>
    IEnumerator turnOffLight() {
        yield return new WaitForSeconds (1);
        if (!activeLight) {
            flameLight.enabled = false;
        }
    }


    /// <summary>
    /// Enter and Stay both mark a Player-tagged collider as detected, which allows aiming and
    /// firing in Update.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            detected = true;
        }
    }

    void OnTriggerStay(Collider other) {
        if (other.tag == "Player") {
            detected = true;
        }
    }

    /// <summary>
    /// Losing the player starts reloading and, for redFirer, cuts emission.
    /// </summary>
    void OnTriggerExit(Collider other) {
        if (other.tag == "Player") {
            detected = false;
        }
    }


}
