/*
 * Runs a totem that spawns enemy waves and sends particles at nearby characters. When the timer's
 * minute reaches the awaited value, FixedUpdate queues up to five NPCs at staggered delays with a
 * level derived from that minute. While characters stay in its trigger, it tracks up to ten
 * particles in two parallel arrays: a damaging one for the player and a healing one for wounded
 * enemies with listed tags. Update and OnTriggerExit retire them. When its own HealthScript
 * reports death and congrats is set, it shows the victory object and waits for restart or menu
 * keys.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TotemScript : MonoBehaviour {
    
    [Header ("NPC")] 
    public GameObject npc1,npc2, npc3, npc4, npc5;

    private int level;
    private float nextLevel;
    private float minute;
    
    public Transform npcSpawner1, npcSpawner2, npcSpawner3, npcSpawner4, npcSpawner5;

    public Transform dmgCanvasSpawn;

    public GameObject dmgCanvas;

    public GameObject goba;

    private Transform player;
    private Transform chronometer;
    private OcerlordController OC;
    public Material deathMaterial;

    private TimerScript TS;
    private float minB;

    public ParticleSystem ps;

    public Light redLight;
    
    private ParticleSystem.EmissionModule em;

    private HealthScript HS;
    /// <summary>
    /// Fallback heal and damage amounts, used until getHealDamageValueAfter copies the HealthScript
    /// values 2 seconds after Start.
    /// </summary>
    private float healValue = 5;

    private float damageValue = 10;

    [Header("Particle")] public Transform particleSpawner;
    public ParticleSystem healParticle;

    private ParticleSystem[] particleList;
    /// <summary>
    /// Instance ID of the collider tracked in each slot, parallel to particleList; 0 marks a free
    /// slot.
    /// </summary>
    private int[] location;

    public GameObject congratsObject;
    public bool congrats;
    private bool congratsScreenActive;
    
    void Start(){
        particleList = new ParticleSystem[10];
        location = new int[10];
        player = GameObject.FindGameObjectWithTag("Player").transform;
        OC = player.GetComponent<OcerlordController>();
        GameObject timer = GameObject.FindGameObjectWithTag("Timer");
        if (timer){
            chronometer = timer.transform;
        }
        if (chronometer){
            TS = chronometer.GetComponent<TimerScript>();
        }
        if(GetComponent<HealthScript>()){
            HS = GetComponent<HealthScript>();
        }
        if (HS){
            StartCoroutine(getHealDamageValueAfter(2));
        }

        if (congratsObject){
            congratsObject.SetActive(false);
        }
    }

    IEnumerator getHealDamageValueAfter(float t){
        yield return new WaitForSeconds(t);
        healValue = HS.heal;
        damageValue = HS.damage;
    }

    void Update(){
        if (particleList.Length > 0){
            // A slot is freed once its particle's ParticleDmgScript sets stop, which lets the same
            // target be picked up again on a later trigger stay.
            for (int i = 0; i < 10; i++){
                if (particleList[i]) {
                    if (particleList[i].GetComponent<ParticleDmgScript>().stop){
                        removeLocation(i);
                    }
                }
            }
        }

        // R and Escape are accepted while congratsScreenActive is set, from the moment the
        // victory screen appears.
        if (congratsScreenActive){
            if (Input.GetKeyDown(KeyCode.R))
            {
                LoadingScreenManager.LoadScene(3);
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneManager.LoadScene(1);
            }
        }
        // Clearing congrats makes this block run once, even though isDead stays true on later
        // frames.
        if (HS.isDead && congrats){
            congrats = false;
            congratsScreenActive = true;
            if (congratsObject){
                congratsObject.SetActive(true);
            }
            StartCoroutine(congratsFunction());
        }
    }

    void setupNPC(GameObject npc, Transform spawner, float time){
        if (npc.GetComponent<HealthScript>()){
            // The level is set on the passed object before the delayed Instantiate. getLevel(2)
            // gives one level per two minutes: minute 3 gives ceil(1.5) = 2, and minute 0 gives 0.
            // Without a TimerScript the level stays 1.
            npc.GetComponent<HealthScript>().level = getLevel(2);
            StartCoroutine(instantiateAfter(npc, spawner, time));
        }
    }

    IEnumerator instantiateAfter(GameObject npc, Transform spawner, float time)
    {
        yield return new WaitForSeconds(time);
        Instantiate(npc, spawner.position, spawner.rotation);
    }
    
    int getLevel(int divide){
        int l = 1;
        if (TS){
            l = Mathf.CeilToInt(TS.min/(float)divide);
        }
        return l;
    }
    
    void FixedUpdate(){
        // minute and TS.min are compared exactly, so a wave fires only when the timer shows the
        // awaited minute; with minute starting at 0, the first wave comes when TS.min is 0.
        if (TS && minute == TS.min)
        {
            minute += 1;
            if (npc1 && npcSpawner1)
            {
                // Delays of 0, 0.6, 1.2, 1.8 and 2.4 seconds stagger the five spawns of one wave.
                setupNPC(npc1, npcSpawner1, 0);
            }

            if (npc2 && npcSpawner2)
            {
                setupNPC(npc2, npcSpawner2, 0.6f);
            }
            
            if (npc3 && npcSpawner3)
            {
                setupNPC(npc3, npcSpawner3, 1.2f);
            }
            if (npc4 && npcSpawner4)
            {
                setupNPC(npc4, npcSpawner4, 1.8f);
            }
            if (npc5 && npcSpawner5)
            {
                setupNPC(npc5, npcSpawner5, 2.4f);
            }

        }
    }

    bool checkIfAlreadyIn(int id){
        bool truth = false;
        for (int i = 0; i < 10; i++){
            if (location[i] == id){
                truth = true;
                // Setting i to 10 ends the loop at the first match.
                i = 10;
            }
        }
        return truth;
    }
    /// <summary>
    /// Returns the first empty slot. When all ten are taken it returns 0, so a new target reuses
    /// slot 0 once its particle is retired.
    /// </summary>
    int getLocation(){
        int loc = 0;

        for (int i = 0; i < 10; i++){
            if (!particleList[i]){
                loc = i;
                i = 10;
            }
        }
        if (particleList[loc]){
            removeLocation(loc);
        }
        return loc;
    }
    /// <summary>
    /// Returns 0 when the id is not found, so callers check location[loc] against the id before
    /// acting on slot 0.
    /// </summary>
    int getLocationById(int id){
        int loc = 0;

        for (int i = 0; i < 10; i++){
            if (location[i] == id){
                loc = i;
                i = 10;
            }
        }
        return loc;
    }
    /// <summary>
    /// Out-of-range indices are ignored; the slot is cleared at once while its particle fades out
    /// over a second.
    /// </summary>
    void removeLocation(int i){
        if (i >= 0 && i < 10)
        {
            location[i] = 0;
            if (particleList[i]){
                StartCoroutine(destroyParticle(particleList[i]));
            }
            
            particleList[i] = null;
        }
    }

    IEnumerator destroyParticle (ParticleSystem ps){
        // A zero start size keeps new particles from showing while those already emitted play out
        // before the object is destroyed.
        ps.startSize = 0;
        yield return new WaitForSeconds(1);
        Destroy(ps.gameObject);
    }
    
    
    void initiateParticle(Transform objTransform, int loc){
        // The target is written on the healParticle object itself just before it is instantiated
        // at the spawner.
        healParticle.GetComponent<ParticleFollowObject>().target = objTransform;
        particleList[loc] = Instantiate(healParticle, particleSpawner.position, particleSpawner.rotation);
    }

    void settingParticleDamageScript(ParticleSystem ps, bool heal, float value, GameObject obj){
        ps.GetComponent<ParticleDmgScript>().heal = heal;
        ps.GetComponent<ParticleDmgScript>().value = value;
        ps.GetComponent<ParticleDmgScript>().objectTargeted = obj;
    }

    void OnTriggerStay(Collider Other){
        
        if(healParticle && particleSpawner){
            // Only trigger colliders are tracked, and an ID already in a slot is skipped, so each
            // collider has one particle at a time; the player receives a damaging particle (heal
            // false, damageValue).
            if (Other.tag == "Player" && !checkIfAlreadyIn(Other.GetInstanceID()) && Other.isTrigger && OC.healthPoint >= 0){

                int loc = getLocation();
                location[loc] = Other.GetInstanceID();

                // The particle follows the cached player transform rather than Other's transform.
                initiateParticle(player.transform, loc);
                if (particleList[loc].GetComponent<ParticleDmgScript>())
                {
                    settingParticleDamageScript(particleList[loc], false, damageValue, Other.gameObject);
                }

            }
            else if (Other.tag == "EnemyAlienChar" || Other.tag == "EnemyMinotaur" || Other.tag == "EnemyTroll" || Other.tag == "EnemyTripod" || Other.tag == "EnemyTurret" || Other.tag == "EnemySkeletonBig" ||  Other.tag == "Demon" || Other.tag == "EnemyCreature"){
                if (Other.isTrigger && Other.GetComponent<HealthScript>()){
                    
                    if (!checkIfAlreadyIn(Other.GetInstanceID()))
                    {
                        // Healing particles go only to enemies with health in [0, maxHealth), e.g.
                        // 40 of 100; an enemy at 100 of 100 gets none.
                        if (Other.GetComponent<HealthScript>().healthPoint >= 0 && Other.GetComponent<HealthScript>().healthPoint < Other.GetComponent<HealthScript>().maxHealth){

                            int loc = getLocation();
                            location[loc] = Other.GetInstanceID();
                            initiateParticle(Other.transform, loc);
                            if (particleList[loc].GetComponent<ParticleDmgScript>())
                            {
                                settingParticleDamageScript(particleList[loc], true, healValue, Other.gameObject);
                            }
                            
                        }
                    }

                    else{
                        // A tracked enemy that has healed to full has its particle retired while
                        // it is still inside the trigger.
                        if (Other.GetComponent<HealthScript>().healthPoint >= Other.GetComponent<HealthScript>().maxHealth){
                            int loc = getLocationById(Other.GetInstanceID());
                            if (location[loc] == Other.GetInstanceID())
                            {
                                if (particleList[loc] != null){ 
                                    removeLocation(loc);
                                }
                            }
                        }
                    }
                }
            }
            
        }
    }

    void OnTriggerExit(Collider Other){
        if (Other.tag == "Player" || Other.tag == "EnemyAlienChar" || Other.tag == "EnemyMinotaur" || Other.tag == "EnemyTroll" || Other.tag == "EnemyTripod" || Other.tag == "EnemyTurret" || Other.tag == "EnemySkeletonBig" ||  Other.tag == "Demon" || Other.tag == "EnemyCreature")
            {
                // Leaving the trigger frees the slot of any tracked collider with a listed tag,
                // using the same lookup-then-check as the full-health case.
                int loc = getLocationById(Other.GetInstanceID());
                if (location[loc] == Other.GetInstanceID())
                {
                    if (particleList[loc] != null){ 
                        removeLocation(loc);
                    }
                }
            }
            
    }
    
    /// <summary>
    /// Keeps the restart and menu keys on once the victory screen has been up for 1 second.
    /// </summary>
    IEnumerator congratsFunction(){
        yield return new WaitForSeconds(1);
        congratsScreenActive = true;
    }
    
}
