/*
 * Drives one enemy's behavior each frame. It reads trigger zones through PlayerDetector components
 * and chooses between chasing, attacking, shooting, idling or going home, then plays the matching
 * Animator parameter or legacy Animation clip for the GameObject's tag. Start finds the player,
 * the optional runestone and the components, and randomizes worn equipment through initiateWeapon,
 * which also hands the visible pieces to MouseOverDetector outline slots. Update sets the attack,
 * shoot and detection flags that FixedUpdate uses to turn toward the target; starting an attack
 * clears canMove until the EnableMove coroutine restores it. Damage spheres and bullets come from
 * delayed coroutines that fire only if the attack animation is still running by then.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class MovementScript : MonoBehaviour
{
    /// <summary>
    /// Slerp factor per second in FixedUpdate; multiplied by the step time, it gives the fraction
    /// of the remaining turn covered in each physics step.
    /// </summary>
    private float rotationSpeed = 10;
    /// <summary>
    /// Zone whose PlayerDetector.home flag is read every Update for non-mobile enemies; while that
    /// flag reads false, the moveZone radius is reset each frame.
    /// </summary>
    public GameObject homeZone;
    /// <summary>
    /// Its PlayerDetector.detected flag decides whether to chase the player, for both mobile and
    /// non-mobile enemies.
    /// </summary>
    public GameObject moveZone;
    private Transform player;
    private Transform runestone;
    private NavMeshAgent agent;
    private Vector3 _direction;
    /// <summary>
    /// Copies of the homeZone and moveZone detector flags, refreshed only on the non-mobile path of
    /// Update.
    /// </summary>
    private bool home, move;
    /// <summary>
    /// Time.time thresholds: a melee attack or a shot may start only once Time.time has passed
    /// them.
    /// </summary>
    private float nextAttack, nextShot;
    /// <summary>
    /// Extra pause added after each melee attack's own length before the next attack can start.
    /// </summary>
    private float attackInterval = 0.5f;
    /// <summary>
    /// Length in seconds of the current attack. damageGear writes it for melee and the tag switch
    /// in Update writes it for shots; tags that set neither keep the last value.
    /// </summary>
    private float attackTime;
    /// <summary>
    /// Shared scratch value for every random roll in this class; each roll overwrites it before
    /// use.
    /// </summary>
    private int rndValue;
    private Animator _animator;
    private Animation _animation;
    /// <summary>
    /// Supplies the player's isDead flag, read every frame in Update.
    /// </summary>
    private OcerlordController OC;
    /// <summary>
    /// Supplies isDead, damage and basePoint, which are used throughout the class.
    /// </summary>
    private HealthScript HS;
    /// <summary>
    /// Time.time after which the troll, minotaur and rhino may pick a new random idle animation.
    /// </summary>
    private float nextIdle;
    /// <summary>
    /// True for enemies that march on the runestone and chase the player; false for enemies that
    /// guard a home point and return to it.
    /// </summary>
    public bool mobile;
    private RunestoneScript RS;
    /// <summary>
    /// Cleared when an attack or shot starts and set again by EnableMove; while it is false, no new
    /// destination is set and no idle or move animation is played.
    /// </summary>
    private bool canMove = true;
    /// <summary>
    /// Mobile-only flags: playerDetected comes from moveZone and runestoneDetected from the attack
    /// or shoot zone; a detected player overrides the runestone.
    /// </summary>
    private bool playerDetected;
    private bool runestoneDetected;
    /// <summary>
    /// Found among the children in Start; when absent, addOutlineObject does nothing.
    /// </summary>
    private MouseOverDetector MOD;

    [Header("For Melee")]
    public Transform dmgSpawn;
    public Transform dmgSpawn2;
    /// <summary>
    /// Prefab cloned as the melee damage sphere; damageGear overwrites its EnemyDmgScript damage
    /// before each attack.
    /// </summary>
    public GameObject damageObject;
    /// <summary>
    /// Its PlayerDetector feeds attack and, for mobile melee enemies, runestoneDetected.
    /// </summary>
    public GameObject attackZone;
    /// <summary>
    /// True while the target counts as inside attackZone; it drives melee attacks and blocks the
    /// idle and move animations in movementGear.
    /// </summary>
    private bool attack;

    [Header("with weapon")]
    public Transform shield1;
    public Transform shield2;
    public Transform weapon1;
    public Transform weapon2;
    public Transform weapon3;
    public Transform helmet1;
    public Transform helmet2;
    public Transform helmet3;
    public Transform helmet4;
    public Transform backpack;
    /// <summary>
    /// The weapon chosen by initiateWeapon; it stays null when no weapon variants are assigned.
    /// </summary>
    private Transform weapon;
    /// <summary>
    /// Local position forced onto the Axe3 weapon on every physics step.
    /// </summary>
    private Vector3 attackingLocalPosition;
    private Vector3 movingLocalPosition;

    [Header("For Ranged")]
    public bool ranged;
    /// <summary>
    /// LookAt turns it toward the target before each shot, and bullets are cloned at its position
    /// and rotation.
    /// </summary>
    public Transform bulletSpawn;
    public GameObject bulletObject;
    public GameObject shootZone;
    public GameObject standZone;

    /// <summary>
    /// True while the player, or the runestone for mobile enemies, counts as inside shootZone.
    /// </summary>
    private bool shoot;
    private float lt;

    /// <summary>
    /// Stores the child named "outline object" of a visible equipment piece in one
    /// MouseOverDetector slot: 2 for the helmet, 3 for the shield, 4 for the weapon and 5 for the
    /// backpack, as the callers in initiateWeapon use them. Nothing happens when there is no
    /// MouseOverDetector, no such child, or any other slot number.
    /// </summary>
    void addOutlineObject(GameObject outlineObjectParent, int number)
    {
        if (MOD && outlineObjectParent.transform.FindChild("outline object"))
        {
            switch (number)
            {
                case 2:
                    MOD.outlineObject2 = outlineObjectParent.transform.FindChild("outline object").gameObject;
                    break;
                case 3:
                    MOD.outlineObject3 = outlineObjectParent.transform.FindChild("outline object").gameObject;
                    break;
                case 4:
                    MOD.outlineObject4 = outlineObjectParent.transform.FindChild("outline object").gameObject;
                    break;
                case 5:
                    MOD.outlineObject5 = outlineObjectParent.transform.FindChild("outline object").gameObject;
                    break;
            }
            
        }
    }

    /// <summary>
    /// Randomly equips the enemy with one of the assigned weapons, possibly a shield matching it,
    /// possibly a helmet and possibly a backpack. Each present piece is hidden first, so only the
    /// rolled ones stay active, and each piece shown is registered for mouse-over outlining.
    /// </summary>
    void initiateWeapon()
    {
        int rndValueMax = 1;    //Should get the number of items plus one        
        // The integer Random.Range excludes its upper bound, so the maximum is one past the last
        // weapon index. With weapon3 assigned the roll is 1 to 3; with only weapon1 assigned it is
        // always 1.
        if (weapon3) rndValueMax = 4;
        else if (weapon2) rndValueMax = 3;
        else rndValueMax = 2;
        rndValue = Random.Range(1, rndValueMax);

        if (weapon1) weapon1.gameObject.SetActive(false);
        if (weapon2) weapon2.gameObject.SetActive(false);
        if (weapon3) weapon3.gameObject.SetActive(false);

        // The chosen weapon is kept in weapon, which the shield check below, FixedUpdate and
        // settingsWeapon all read.
        switch (rndValue)   //Set weapons
        {
            case 1:
                weapon1.gameObject.SetActive(true);
                weapon = weapon1;
                addOutlineObject(weapon1.gameObject, 4);

                break;
            case 2:
                weapon2.gameObject.SetActive(true);
                weapon = weapon2;
                addOutlineObject(weapon2.gameObject, 4);
                break;
            case 3:
                weapon3.gameObject.SetActive(true);
                weapon = weapon3;
                addOutlineObject(weapon3.gameObject, 4);
                break;
        }
        // Shields are paired with the weapon by its object name: a Mace can only get shield1 and a
        // Sword01 only shield2, so any other weapon gets no shield even on a winning roll.
        if (shield1 || shield2) { 
            if (shield1) shield1.gameObject.SetActive(false);
            if (shield2) shield2.gameObject.SetActive(false);

            // The roll is 1 or 2, and only 1 allows a shield.
            rndValue = Random.Range(1, 3);
            if (rndValue == 1) { //Should be 50/50
                if (weapon.name == "Mace" && shield1)
                {
                    shield1.gameObject.SetActive(true);
                    addOutlineObject(shield1.gameObject, 3);
                }
                else if(weapon.name == "Sword01" && shield2)
                {
                    shield2.gameObject.SetActive(true);
                    addOutlineObject(shield2.gameObject, 3);
                }
            }
        }
        
        if (helmet1 || helmet2 || helmet3 || helmet4) { 
            if (helmet1) helmet1.gameObject.SetActive(false);
            if (helmet2) helmet2.gameObject.SetActive(false);
            if (helmet3) helmet3.gameObject.SetActive(false);
            if (helmet4) helmet4.gameObject.SetActive(false);

            // The roll runs from 1 to 9. Results 6 to 9 each select one helmet, and if the
            // selected helmet isn't assigned, the head stays bare.
            rndValue = Random.Range(1, 10);
            switch (rndValue) //Should be 50/50
            {
                case 1:    //Means no helmet
                case 2:
                case 3:
                case 4:
                case 5:
                    break;
                case 6:
                    if (helmet1) {
                        helmet1.gameObject.SetActive(true);
                        addOutlineObject(helmet1.gameObject, 2);
                        
                    }
                    break;
                case 7:
                    if (helmet2)
                    {
                        helmet2.gameObject.SetActive(true);
                        addOutlineObject(helmet2.gameObject, 2);
                    }
                    break;
                case 8:
                    if (helmet3)
                    {
                        helmet3.gameObject.SetActive(true);
                        addOutlineObject(helmet3.gameObject, 2);
                    }
                    break;
                case 9:
                    if (helmet4)
                    {
                        helmet4.gameObject.SetActive(true);
                        addOutlineObject(helmet4.gameObject, 2);
                    }
                    break;
            }
        }
        // The backpack is hidden first and shown again only on the winning roll below.
        if (backpack)
        {
            backpack.gameObject.SetActive(false);

            rndValue = Random.Range(1, 5);              //Should be 20/80
            if (rndValue == 4)
            {
                backpack.gameObject.SetActive(true);
                addOutlineObject(backpack.gameObject, 5);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Needs a GameObject tagged Player; its OcerlordController supplies the isDead flag that
        // Update checks.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        OC = player.GetComponent<OcerlordController>();
        // Fetched before initiateWeapon runs, because addOutlineObject writes into it.
        MOD = GetComponentInChildren<MouseOverDetector>();
        // Only mobile enemies look up the runestone. runestone and RS stay null otherwise, and
        // every read of them sits on a mobile path.
        if (mobile)
        {
            runestone = GameObject.FindGameObjectWithTag("Runestone").transform;
            RS = runestone.GetComponentInParent<RunestoneScript>();
        }
        // Equipment is rolled only when at least one weapon variant is assigned.
        if (weapon1 || weapon2 || weapon3)
        {
            initiateWeapon();
        }

        agent = GetComponent<NavMeshAgent>();    //Get navMeshAgent
        // An enemy may carry an Animator, a legacy Animation, or both; a missing component leaves
        // its field null.
        if (GetComponent<Animator>())
        {
            _animator = GetComponent<Animator>();
        }
        if (GetComponent<Animation>())
        {
            _animation = GetComponent<Animation>();
        }

        // Update reads this component's isDead every frame.
        HS = GetComponent<HealthScript>();

        // Sets the starting idle pose: Animator-driven tags set Move to 0, while legacy-Animation
        // tags play their own idle clip name.
        switch (tag) {
            case "EnemySkeleton":
            case "EnemyCreature":
            case "EnemyTripod":
            case "EnemyMonster":
            case "EnemyRhino":
                //Set the animation for idle
                _animator.SetInteger("Move", 0);
                break;
            case "EnemyMinotaur":
                //Set the animation for idle
                _animation.Play("Idle_1");
                break;
            case "EnemySkeletonBig":
                //Set the animation for idle
                _animation.Play("Idle1");
                break;
            case "EnemyTroll":
                //Set the animation for idle
                _animation.Play("Idle_01");
                break;
            case "EnemyCyclop":
                //Set the animation for idle
                _animation.Play("idle");
                break;
            case "EnemySpider":
                //Set the animation for idle
                _animation.Play("Idle");
                break;
            case "EnemyAlienChar":
                break;
            case "Demon":
                _animation.Play("Idle");
                break;
            case "Totem":
                break;
        }

        // Ranged enemies copy the HealthScript damage into the bullet prefab's TurretDmgScript, so
        // bullets cloned from it in instantiateShot carry that damage. The first shot waits until
        // Time.time passes 0.8 seconds.
        if (ranged)
        {
            nextShot = 0.8f;
            if (bulletObject){
                bulletObject.GetComponentInChildren<TurretDmgScript>().damage = HS.damage;
            }
        } 
        else
        {
            nextAttack = 0;
        }      
    }

    void FixedUpdate()
    {
        // Axe1 and Axe2 keep a yaw of -160 and a local height of -0.1. When the Animator's
        // Attacking bool is false, the pitch is also pinned to 40; otherwise the animated pitch is
        // left alone.
        if (weapon && tag == "EnemyMonster") //If is monster, rotate weapon
        {
            if (weapon.name == "Axe1" || weapon.name == "Axe2")
            {
                if (_animator.GetBool("Attacking"))
                    weapon.transform.localRotation = Quaternion.Euler(weapon.transform.localRotation.eulerAngles.x, -160, weapon.transform.localRotation.eulerAngles.z);
                else
                    weapon.transform.localRotation = Quaternion.Euler(40, -160, weapon.transform.localRotation.eulerAngles.z);
                weapon.transform.localPosition = new Vector3(weapon.transform.localPosition.x, -0.1f, weapon.transform.localPosition.z);
            }
            else if (weapon.name == "Axe3")
            {
                // Axe3 follows the same yaw rule with a pitch of 50 when not attacking, and is
                // held at local position (0.1, 0.6, 0) in both states.
                attackingLocalPosition = new Vector3(0.1f, 0.6f, 0);
                if (_animator.GetBool("Attacking"))
                {
                    weapon.transform.localRotation = Quaternion.Euler(weapon.transform.localRotation.eulerAngles.x, -160, weapon.transform.localRotation.eulerAngles.z);
                    weapon.transform.localPosition = attackingLocalPosition;
                }
                else
                {
                    weapon.transform.localRotation = Quaternion.Euler(50, -160, weapon.transform.localRotation.eulerAngles.z);
                    weapon.transform.localPosition = attackingLocalPosition;
                }
            }
        }
        //Spin towards target if is at attack range
        if ((attack && !ranged || runestoneDetected || shoot && ranged))
        {
            // && binds tighter than ||, so the turn happens for a melee enemy with attack set, a
            // ranged enemy with shoot set, or any enemy that sees the runestone; a dead enemy
            // never turns.
            if (!HS.isDead)
            {
                if (mobile)
                {
                    // A detected player takes priority; otherwise the enemy faces the runestone
                    // while it still stands. If neither holds, _direction keeps its previous
                    // value.
                    if (playerDetected)
                    {
                        _direction = player.transform.position - transform.position;  //Find direction to move
                    }
                    else if (!RS.isDead)
                    {
                        _direction = runestone.transform.position - transform.position;  //Find direction to move
                    }
                }
                else {
                    _direction = player.transform.position - transform.position;  //Find direction to move
                }
                
                // Slerp with a factor of rotationSpeed times the step time covers a fixed fraction
                // of the remaining angle on each step. With a 0.02 s physics step that fraction is
                // 0.2, so the turn eases in instead of snapping.
                _direction.y = 0;   //Clear the vertical direction, if there is,
                //to keep the orientation flat 

                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(_direction), rotationSpeed * Time.deltaTime);  //Move target slowly
            }
        }
    }

    /// <summary>
    /// Each frame, while the enemy is alive, this refreshes the detection flags, picks the idle or
    /// move animation, and either starts an attack or shot or sets a navigation destination. The
    /// monster's weapon collider is kept in sync even after death.
    /// </summary>
    void Update()
    {
        if (!HS.isDead)
        {
            if (mobile)
            {
                // The runestone counts only while RunestoneScript reports it alive. The zone read
                // matches the attack style: shootZone for ranged enemies and attackZone for melee
                // ones.
                if (!RS.isDead)
                {
                    if (ranged)
                    {
                        runestoneDetected = shootZone.GetComponent<PlayerDetector>().runestoneDetected;
                    }
                    else
                    {
                        runestoneDetected = attackZone.GetComponent<PlayerDetector>().runestoneDetected;
                    }
                }
                else runestoneDetected = false;

                // A dead player counts as undetected, and the melee attack flag is cleared as
                // well.
                if (!OC.isDead)
                {
                    playerDetected = moveZone.GetComponent<PlayerDetector>().detected;
                }
                else
                {
                    playerDetected = false;
                    attack = false;
                }

                // Order matters here. A detected player first clears runestoneDetected, and then a
                // remaining runestone detection clears attack and shoot, so the enemy engages one
                // target at a time. attack and shoot are refreshed only while the player is in
                // moveZone; otherwise they keep their values until cleared.
                if (playerDetected)
                {
                    runestoneDetected = false;
                    if (ranged)
                    {
                        shoot = shootZone.GetComponent<PlayerDetector>().detected;
                    }
                    else
                    {
                        attack = attackZone.GetComponent<PlayerDetector>().detected;
                    }
                }
                if (runestoneDetected)
                {
                    attack = shoot = false;
                }

            }
            else
            {
                //Enemy detects player
                if (ranged)
                {
                    shoot = shootZone.GetComponent<PlayerDetector>().detected;
                }
                else
                {
                    attack = attackZone.GetComponent<PlayerDetector>().detected;
                }
                // Non-mobile enemies read all their zones every frame: move decides whether to
                // chase, and home is the home zone's flag.
                move = moveZone.GetComponent<PlayerDetector>().detected;
                home = homeZone.GetComponent<PlayerDetector>().home;

                // While the home flag reads false, PlayerDetector.changeRadius is called on
                // moveZone every frame.
                if (!home)   // when enemy has reach home zone
                {
                    moveZone.GetComponent<PlayerDetector>().changeRadius();  //return zone detector to the normal
                }
            }

            //Movement style
            if (agent.hasPath)
            {
                // An agent with a path counts as moving, and one without counts as idle.
                // movementGear itself skips both animations while the enemy is attacking,
                // shooting, or has canMove cleared.
                movementGear(false);
            }
            else
            {
                movementGear(true);
            }

            //Attack style
            if ((attack && !ranged || runestoneDetected || shoot && ranged))  //If player detected and not attacking yet
            {
                //Stop running
                agent.SetDestination(transform.position);

                //Shooting Sytle: Shoot bullet
                if (Time.time > nextShot && bulletObject && ranged)
                {
                    // A shot starts only after nextShot has passed and a bullet prefab is set.
                    // Movement stays locked for a fixed 0.5 s through EnableMove below, whatever
                    // attackTime is.
                    canMove = false;

                    // Shot cooldown per tag: a Tripod firing at Time.time 10 can fire again after
                    // 11.2. Other ranged tags reuse whatever value attackTime last held.
                    switch (tag)
                    {
                        case "EnemyTripod":
                            attackTime = 1.2f;
                            break;
                        case "EnemyAlienChar":
                            attackTime = 0.8f;
                            break;
                        case "Demon": 
                            attackTime = 1.5f;
                            break;
                    }

                    nextShot = Time.time + attackTime;                                                                                      //Time between shot and shot
                    // A mobile enemy without the player in range aims at the runestone's
                    // RunestoneHeart child; otherwise it aims 1.3 units above the player's pivot.
                    if (mobile && !playerDetected)
                    {
                        bulletSpawn.LookAt(new Vector3(runestone.FindChild("RunestoneHeart").position.x, runestone.FindChild("RunestoneHeart").position.y, runestone.FindChild("RunestoneHeart").position.z));
                    }
                    else
                    {
                        bulletSpawn.LookAt(new Vector3(player.position.x, player.position.y + 1.3f, player.position.z));
                    }

                    // instantiateShot spawns the bullet after a short delay, and only if the
                    // shooting animation is still on by then.
                    switch (tag) { //Animation
                        case "EnemyTripod":
                        case "EnemyAlienChar":
                            _animator.SetInteger("Move", 2);
                            StartCoroutine(instantiateShot(0.2f));
                            break;
                        case "Demon":
                            _animation.Play("Hit");
                            StartCoroutine(instantiateShot(0.5f));
                            break;
                    }
                    StartCoroutine(EnableMove(0.5f));
                }

                //Melee Attack Style
                if (Time.time > nextAttack && damageObject && !ranged)
                {
                    canMove = false;               
                    int atkStyle = 10;                     //Number of different attacks                  
                
                    // The default of 10 covers tags with no entry here. Random.Range(1, atkStyle)
                    // yields 1 to atkStyle minus 1: 3 gives 1 or 2 and 4 gives 1 to 3, matching
                    // the case counts below.
                    switch (tag)
                    {
                        case "EnemyTroll":
                            atkStyle = 3; //Attack_01 !!!2
                            break;
                        case "EnemyMonster":
                        case "EnemyCyclop":
                            atkStyle = 3; //Attack_01
                            break;
                        case "EnemyCreature":
                        case "EnemyMinotaur":
                        case "EnemySpider":
                            atkStyle = 4; //Attack_01 !!!3
                            break;
                        case "Totem":
                            break;
                    }
                    rndValue = Random.Range(1, atkStyle);       //Get Random attack based on the number
                
                    // Each damageGear call passes, in order: Animator or legacy Animation, the
                    // parameter or clip name, the Move value, the attack length, the delay before
                    // the damage sphere, the damage, whether the weapon collider deals the damage,
                    // and a hit index. Example: Cyclop attack_1 at Time.time 20 sets attackTime to
                    // 1.6, spawns the sphere at 20.9 if the clip still plays, and allows the next
                    // attack after 22.1.
                    if (tag == "EnemyCyclop")
                    {
                        switch (rndValue)
                        {
                            case 1:
                                damageGear(false, "attack_1", 0, 1.6f, 0.9f, HS.damage, false, 1f);
                                break;
                            case 2:
                                damageGear(false, "attack_2", 0, 1.533f, 0.9f, HS.damage, false, 1f);
                                break;
                        }
                    }
                    else if (tag == "EnemySpider")
                    {
                        switch (rndValue)
                        {
                            case 1:
                                damageGear(false, "Attack", 0, 1.458f, 1f, HS.damage, false, 1f);
                                break;
                            case 2:
                                damageGear(false, "Attack_Left", 0, 1.417f, 0.65f, HS.damage, false, 1f);
                                break;
                            case 3:
                                damageGear(false, "Attack_Right", 0, 1.417f, 0.65f, HS.damage, false, 1f);
                                break;
                        }
                    }                    
                    else if (tag == "EnemyRhino" || tag == "EnemySkeleton")
                    {
                        // Rhino, Skeleton and SkeletonBig have a single attack and ignore the roll.
                        damageGear(true, "Move", 2, 1.233f, 0.6f, HS.damage, false, 1f);
                    }
                    else if (tag == "EnemyCreature")
                    {
                        switch (rndValue)
                        {
                            case 1:
                                damageGear(true, "Move", 2, 0.833f, 0.4f, HS.damage, false, 1f);
                                break;
                            case 2:
                                // The tentacle attack makes two calls. The first plays Move 3 and
                                // schedules a hit at 0.38 s. The second, named instantiatePlus,
                                // plays nothing and leaves attackTime at 1.367, but schedules a
                                // second hit at 1 s with hit index 2, which instantiateDmg uses to
                                // reset Move to 0.
                                damageGear(true, "Move", 3, 1.367f, 0.38f, HS.damage, false, 1f);
                                damageGear(true, "instantiatePlus", 0, 0f, 1f, HS.damage, false, 2f);    //Tentacle
                                break;
                            case 3:
                                damageGear(true, "Move", 4, 0.8f, 0.4f, HS.damage, false, 1f);
                                break;
                        }
                    }
                    else if (tag == "EnemyMinotaur")
                    {
                        switch (rndValue)
                        {
                            case 1:
                                damageGear(false, "Attack_1", 0, 1.06f, 0.48f, HS.damage, false, 1f);
                                break;
                            case 2:
                                damageGear(false, "Attack_2", 0, 1.19f, 0.55f, HS.damage, false, 1f);
                                break;
                            case 3:
                                damageGear(false, "Attack_3", 0, 2.26f, 1.21f, HS.damage, false, 1f);
                                break;
                        }
                    }
                    else if (tag == "EnemySkeletonBig")
                    {
                        damageGear(false, "Attack1h1", 0, 1.333f, 0.6f, HS.damage, false, 1f);
                    }
                    else if (tag == "EnemyTroll")
                    {
                        switch (rndValue)
                        {
                            case 1:
                                damageGear(false, "Attack_01", 0, 1.53f, 0.9f, HS.damage, false, 1f);
                                break;
                            // One animation deals three hits: spheres at 0.57 s at dmgSpawn, 1.1 s
                            // at dmgSpawn2 and 1.8 s at dmgSpawn, each only if an Attack clip is
                            // still playing. attackTime stays at 2.7 from the first call.
                            case 2:
                                //First hit
                                damageGear(false, "Attack_02", 0, 2.7f, 0.57f, HS.damage, false, 1f);
                                //Second hit
                                damageGear(false, "instantiatePlusInSpawn2", 0, 0f, 1.1f, HS.damage, false, 2f);    //DmgSphere 2
                                //Third hit
                                damageGear(false, "instantiatePlus", 0, 0f, 1.8f, HS.damage, false, 3f);            //DmgSphere          
                                break;
                        }
                    }
                    else if (tag == "EnemyMonster") //Weapon damage toggles in side script
                    {
                        // Monster attacks pass isWeapon as true, so no sphere is spawned. The
                        // damage comes from the weapon's EnemyDmgScript, whose collider
                        // settingsWeapon toggles with the Animator's Attacking bool.
                        switch (rndValue) 
                        {
                            case 1:
                                damageGear(true, "Move", 2, 0.867f, 0f, HS.damage, true, 1f);
                                break;
                            case 2:
                                damageGear(true, "Move", 3, 1.067f, 0f, HS.damage, true, 1f);
                                break;
                        }
                    }
                    nextAttack = Time.time + attackInterval + attackTime;  //Time between attack and attack                  
                    // Movement unlocks once the attack length has passed, half a second before the
                    // next attack may start.
                    StartCoroutine(EnableMove(attackTime));
                }
            }
            else
            {
                //Movement Style             
                bool rotateAnimation = false;

                // rotateAnimation becomes true only when the tag's attack animation isn't playing,
                // so no destination is set mid-swing; Totem and unlisted tags never move here.
                switch (tag)
                {
                    case "EnemySkeleton":
                    case "EnemyCreature":
                    case "EnemyTripod":
                    case "EnemyAlienChar":
                    case "EnemyMonster":
                    case "EnemyRhino":
                        if (!_animator.GetBool("Attacking"))    rotateAnimation = true;
                        break;
                    case "EnemyTroll":
                        if (!_animation.IsPlaying("Attack_01") && !_animation.IsPlaying("Attack_02"))
                            rotateAnimation = true;
                        break;
                    case "EnemySkeletonBig":
                        if (!_animation.IsPlaying("Attack1h1")) rotateAnimation = true;
                        break;
                    case "EnemyMinotaur":
                        if (!_animation.IsPlaying("Attack_1") && !_animation.IsPlaying("Attack_2") && !_animation.IsPlaying("Attack_3"))
                            rotateAnimation = true;
                        break;
                    case "Demon":
                        if (!_animation.IsPlaying("Hit")) rotateAnimation = true;
                        break;
                    case "Totem":
                        break;
                    case "EnemyCyclop":
                        if (!_animation.IsPlaying("attack_1") && !_animation.IsPlaying("attack_2"))
                            rotateAnimation = true;
                        break;
                    case "EnemySpider":
                        if (!_animation.IsPlaying("Attack") && !_animation.IsPlaying("Attack_Left") && !_animation.IsPlaying("Attack_Right"))
                            rotateAnimation = true;
                        break;
                }
                //If player inside chase zone
                if (rotateAnimation && canMove) //If enemy not playing attack animations and can move
                {
                    // Mobile enemies chase a detected player, or else head for a standing
                    // runestone. Static enemies chase while the player is in moveZone and
                    // otherwise walk back to HealthScript's basePoint.
                    if (mobile)
                    {
                        if (playerDetected)
                        {
                            agent.SetDestination(player.position);
                        }
                        else if (!RS.isDead)
                        {
                            agent.SetDestination(runestone.position);
                        }
                    }
                    else
                    { 
                        if (move)
                            agent.SetDestination(player.position);
                        else  //When the enemies go back to their orignial position
                        {
                            agent.SetDestination(HS.basePoint.position);
                        }
                    }
                }
            }

            // Final override: a mobile enemy whose player and runestone are both dead stops where
            // it stands. A static enemy whose player died returns to basePoint, replacing any
            // destination set above.
            if (mobile)
            {             
                if (OC.isDead && RS.isDead) agent.SetDestination(transform.position);
            }
            else { 
                if (OC.isDead)            //When character is dead
                {
                    agent.SetDestination(HS.basePoint.position);
                }
            }
        }

        // This runs whether or not the enemy is dead, so the monster's weapon collider always
        // follows the Attacking bool.
        if (weapon && tag == "EnemyMonster")  //Attacking animation for monster
        {
            if (_animator.GetBool("Attacking"))
            {

                settingsWeapon(true);
            }
            else
            {
                settingsWeapon(false);
            }
        }
    }

    /// <summary>
    /// Coroutine that sets canMove again after the given delay. Several may overlap, and the first
    /// to finish unlocks movement.
    /// </summary>
    IEnumerator EnableMove(float time)
    {
        yield return new WaitForSeconds(time);
        canMove = true;
    }

    /// <summary>
    /// Starts one melee hit. The names instantiatePlus and instantiatePlusInSpawn2 mark follow-up
    /// hits that play no animation and leave attackTime alone. Any other name is either an Animator
    /// integer set to moveNumber or a legacy clip to play, and atkTime becomes attackTime. Without
    /// isWeapon, a sphere is scheduled after initDmgTime: at dmgSpawn2 for instantiatePlusInSpawn2,
    /// and at dmgSpawn otherwise.
    /// </summary>
    void damageGear(bool animator, string playName, int moveNumber, float atkTime, float initDmgTime, float damage, bool isWeapon, float dmgNumber)
    {
        //Animation
        if (playName != "instantiatePlus" && playName != "instantiatePlusInSpawn2") {
            if (animator)
            {
                _animator.SetInteger(playName, moveNumber);
            }
            else
            {
                _animation.Play(playName);
            }
            attackTime = atkTime;
        }
        //Damage
        if (damageObject){ 
            // The damage goes onto the sphere prefab, so spheres cloned afterwards carry it; with
            // isWeapon it is also set on the weapon's own EnemyDmgScript.
            damageObject.GetComponent<EnemyDmgScript>().damage = damage;
        }
        if (isWeapon && weapon && weapon.GetComponent<EnemyDmgScript>()) //If is weapon, set to damage the same
        {
            weapon.GetComponent<EnemyDmgScript>().damage = damage;
        }
        //Spawn damage sphere
        if (!isWeapon) {
            if (playName == "instantiatePlusInSpawn2")
            {
                StartCoroutine(instantiateDmg(initDmgTime, 2, dmgNumber));
            }
            else {
                StartCoroutine(instantiateDmg(initDmgTime, 1, dmgNumber));
            }
        }
    }

    /// <summary>
    /// Turns the weapon's BoxCollider on or off; a weapon without one is left untouched.
    /// </summary>
    void settingsWeapon(bool enable)
    {
        if (weapon.GetComponent<BoxCollider>()) {
            if (enable)
            {
                weapon.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                weapon.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Waits for the delay, then spawns the damage sphere only if the tag's attack animation is
    /// still playing, so an attack cut off before its hit frame deals no damage.
    /// </summary>
    IEnumerator instantiateDmg(float time, int spawnNumber, float dmgNumber)
    {
        bool stillAttacking = false;
        yield return new WaitForSeconds(time);
        switch (tag)
        {
            case "EnemyTroll":
                if (_animation.IsPlaying("Attack_01") || _animation.IsPlaying("Attack_02"))
                {
                    stillAttacking = true;
                }
                break;
            // For these Animator tags the check also ends the attack. Move 2 or 4 is reset to 0 at
            // the hit, while Move 3 holds until the hit with index 2 resets it, so the tentacle's
            // first hit leaves the animation running.
            case "EnemySkeleton":
            case "EnemyCreature":
            case "EnemyRhino":
                if(_animator.GetInteger("Move") == 2 || _animator.GetInteger("Move") == 4)
                {
                    _animator.SetInteger("Move", 0);
                    stillAttacking = true;
                }
                if (_animator.GetInteger("Move") == 3)
                {
                    if (dmgNumber == 2)
                    {
                        _animator.SetInteger("Move", 0);
                    }
                    stillAttacking = true;
                }
                break;
            case "EnemyMonster":
                if (_animator.GetInteger("Move") == 2 || _animator.GetInteger("Move") == 3)
                {
                    stillAttacking = true;
                }
                break;
            case "EnemySkeletonBig":
                if (_animation.IsPlaying("Attack1h1")) stillAttacking = true;
                break;
            case "EnemyMinotaur":
                if (_animation.IsPlaying("Attack_1") || _animation.IsPlaying("Attack_2") || _animation.IsPlaying("Attack_3")) stillAttacking = true;
                break;
            // Totem and any tag not listed never spawn a sphere.
            case "Totem":
                break;
            case "EnemyCyclop":
                if (_animation.IsPlaying("attack_1") || _animation.IsPlaying("attack_2")) stillAttacking = true;
                break;
            case "EnemySpider":
                if (_animation.IsPlaying("Attack") || _animation.IsPlaying("Attack_Left") || _animation.IsPlaying("Attack_Right")) stillAttacking = true;
                break;
        }
        if (stillAttacking)
        {
            // Spawn number 1 uses dmgSpawn and spawn number 2 uses dmgSpawn2; a missing spawn
            // point skips the hit.
            if (spawnNumber == 1 && dmgSpawn)
            {
                Instantiate(damageObject, dmgSpawn.position, dmgSpawn.rotation);
            }
            else if (spawnNumber == 2 && dmgSpawn2)
            {
                Instantiate(damageObject, dmgSpawn2.position, dmgSpawn2.rotation);
            }
        }
    }

     /// <summary>
     /// Works like instantiateDmg, but for bullets. After the delay, the bullet is cloned at
     /// bulletSpawn, which Update aimed just before, but only while Move is still 2 or the Demon's
     /// Hit clip is still playing.
     /// </summary>
     IEnumerator instantiateShot(float time)
    {
        bool stillShooting = false;
        yield return new WaitForSeconds(time);
        switch (tag)
        {
            case "EnemyTripod":
            case "EnemyAlienChar":
                if (_animator.GetInteger("Move") == 2)
                {
                    stillShooting = true;
                }
                break;
            case "Demon":
                if (_animation.IsPlaying("Hit")) stillShooting = true;
                break;
        }
        if (stillShooting) {
            Instantiate(bulletObject, bulletSpawn.position, bulletSpawn.rotation);
        }        
    }

    /// <summary>
    /// Plays the idle animation when idle is true and the move animation otherwise, and neither
    /// while the enemy is attacking, shooting or has canMove cleared. The first block never sets
    /// idle to false, so at most one block runs per call.
    /// </summary>
    void movementGear(bool idle)
    {
        if(idle && ((!attack && !ranged || !shoot && ranged) && canMove)) //If enemy not attacking and is idle
        {
            switch (tag)
            {
                case "EnemySkeleton":
                case "EnemyCreature":
                case "EnemyTripod":
                case "EnemyAlienChar":
                case "EnemyMonster":
                    //Set the animation for idle
                    _animator.SetInteger("Move", 0);
                    break;
                case "EnemyTroll":
                    //Set the animation for idle
                    if (Time.time > nextIdle)   //Play every five seconds
                    {
                        idle = true;
                        nextIdle = Time.time + 5;
                        // The roll is 1 to 4: three results play Idle_01 and one plays Idle_02. A
                        // new clip is chosen at most every five seconds.
                        rndValue = Random.Range(1, 5);
                        switch (rndValue)
                        {
                            case 1:
                            case 2:
                            case 3: //75%
                                _animation.Play("Idle_01");
                                break;
                            case 4:
                                _animation.Play("Idle_02");
                                break;
                        }
                    }
                    break;
                case "EnemySkeletonBig":
                    //Set the animation for idle
                    _animation.Play("Idle1");
                    break;
                case "EnemyMinotaur":
                    //Set the animation for idle
                    if (Time.time > nextIdle)
                    {
                        idle = true;
                        nextIdle = Time.time + 5;
                        // A roll of 1 or 2 picks between the two idle clips, at most every five
                        // seconds.
                        rndValue = Random.Range(1, 3);
                        switch (rndValue)
                        {
                            case 1:
                                _animation.Play("Idle_1");
                                break;
                            case 2:
                                _animation.Play("Idle_2");
                                break;
                        }
                    }
                    break;
                case "Demon":
                    //Set the animation for idle
                    _animation.Play("Idle");
                    break;
                case "Totem":
                    break;
                case "EnemyRhino":
                    //Set the animation for idle
                    _animator.SetInteger("Move", 0);
                    if (Time.time > nextIdle)   //Play every five seconds
                    {
                        idle = true;
                        nextIdle = Time.time + 5;
                        // Move is reset to 0 on every idle call, but the Idle integer, 0 to 2 from
                        // a roll of 1 to 3, is rerolled only every five seconds.
                        rndValue = Random.Range(1, 4);
                        switch (rndValue)
                        {
                            case 1:
                                _animator.SetInteger("Idle", 0); break;
                            case 2:
                                _animator.SetInteger("Idle", 1); break;
                            case 3:
                                _animator.SetInteger("Idle", 2);
                                break;
                        }
                    }
                    break;
                case "EnemyCyclop":
                    //Set the animation for idle
                    _animation.Play("idle");
                    break;
                case "EnemySpider":
                    //Set the animation for idle
                    _animation.Play("Idle");
                    break;
            }
        }       

        // Runs when the agent has a path: Animator tags set Move to 1, and legacy tags play their
        // own walk or run clip.
        if(!idle && (!attack && !ranged || !shoot && ranged) && canMove)    //If enemy is moving
        {
            switch (tag)
            {
                case "EnemySkeleton":
                case "EnemyCreature":
                case "EnemyTripod":
                case "EnemyAlienChar":
                case "EnemyMonster":
                case "EnemyRhino":
                    //Set the animation for moving
                    _animator.SetInteger("Move", 1);
                    break;
                case "EnemyTroll":
                    //Set the animation for moving
                    _animation.Play("Run");
                    break;
                case "EnemySkeletonBig":
                    //Set the animation for moving
                    _animation.Play("Walk");
                    break;
                case "EnemyMinotaur":
                    //Set the animation for moving
                    _animation.Play("RunCycle");
                    break;
                case "Demon":
                    //Set the animation for moving
                    _animation.Play("Walk");
                    break;
                case "EnemyCyclop":
                    //Set the animation for moving
                    _animation.Play("walk");
                    break;
                case "EnemySpider":
                    //Set the animation for moving
                    _animation.Play("Run");
                    break;
                case "Totem":
                    break;
            }
        }     
    }
}
