/*
 * Runs an enemy home with a respawn countdown and a zone display that changes color while the
 * player is inside its trigger. Update clamps the public number, hides the countdown text and zone
 * while number is above 0, and recolors the text, logo and zone from playerIn. A countdown that
 * ticks once per second restarts at respawnTimeMin minutes. On the first frame, or when the
 * countdown is full, number is 0 and the player is outside, it spawns a random turret, a random
 * boss, or up to six fixed enemies through setBase. setBase sets each object's HealthScript level
 * from the TimerScript minute count and its base point, then instantiates it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;

public class EnemyHomeScript : MonoBehaviour
{
    public Transform spot1;
    public Transform spot2;
    public Transform spot3;
    public Transform spot4;
    public Transform spot5;
    public Transform spot6;
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public GameObject enemy4;
    public GameObject enemy5;
    public GameObject enemy6;
    /// <summary>
    /// A value of 0 allows a respawn and shows the countdown, and any other value hides it. Update
    /// clamps negatives to 0, and nothing in this script raises the value.
    /// </summary>
    public int number;
    [Range(1, 10)]
    public int respawnTimeMin;
    Text text;
    int sec;
    /// <summary>
    /// The time at which sec next drops by one. It starts at 0, so the first Update already
    /// subtracts a second.
    /// </summary>
    float nxtSec;
    public bool playerIn;

    [Header("zone settings")]
    public RawImage zone;
    public Canvas homeCanvas;
    RawImage homeLogo;
    public Texture texture1;
    public Texture texture2;
    [Range(0, 1)]
    public float animSpeed;
    public bool box;
    /// <summary>
    /// These are translucent colors with alpha 0.2, built in Start and used for the zone when box
    /// is set.
    /// </summary>
    Color redAlpha;
    Color blackAlpha;

    [Header("Turret")]
    public bool Turret;
    GameObject turretObject;
    public GameObject turretObject1;
    public GameObject turretObject2;
    public GameObject turretObject3;
    public Transform turretSpot;
    public int turretCount;
    /// <summary>
    /// The slot chosen on the last turret or boss roll.
    /// </summary>
    int rndValue;

    [Header("Boss")]
    public bool Boss;
    GameObject bossObject;
    public GameObject bossObject1;
    public GameObject bossObject2;
    public GameObject bossObject3;
    public int bossCount;

    TimerScript TS;
    Transform chronometer;
    Animator _animator;

    /// <summary>
    /// Every lookup here is optional, and anything not found stays null. Update and setBase test
    /// for null before using it.
    /// </summary>
    void Start()
    {
        if (GetComponentInChildren<Text>())
        {
            text = GetComponentInChildren<Text>();
        }
        sec = 60 * respawnTimeMin;
        // Without an object tagged Timer, TS stays null and getLevel gives 1.
        GameObject timer = GameObject.FindGameObjectWithTag("Timer");
        if (timer)
        {
            chronometer = timer.transform;
        }
        if (chronometer)
        {
            TS = chronometer.GetComponent<TimerScript>();
        }
        if (zone)
        {
            if (zone.GetComponent<Animator>())
            {
                _animator = zone.GetComponent<Animator>();
            }
            if (_animator)
            {
                // animSpeed, from 0 to 1, scales the playback rate of the zone's animation.
                _animator.speed = animSpeed;
            }
        }
        if (homeCanvas && homeCanvas.GetComponent<RawImage>())
        {
            homeLogo = homeCanvas.GetComponent<RawImage>();
        }
        redAlpha = Color.red;
        redAlpha.a = 0.2f;
        blackAlpha = Color.black;
        blackAlpha.a = 0.2f;
    }

    /// <summary>
    /// Update starts one of these on each frame a turret home has number 0, so several can be
    /// waiting at once. Each one only turns the text and zone on.
    /// </summary>
    IEnumerator enableTextAfter(float time)
    {
        yield return new WaitForSeconds(time);
        text.enabled = true;
        zone.enabled = true;
    }

    void Update()
    {
        if (number < 0)
        {
            number = 0;
        }
        // Text and zone are toggled only when both exist.
        if (number > 0)
        {
            if (text && zone)
            {
                text.enabled = false;
                zone.enabled = false;
            }
        }
        else
        {
            if (text && zone)
            {
                // Turret homes show the countdown and zone after 2 s instead of at once.
                if (Turret)
                {
                    StartCoroutine(enableTextAfter(2f));
                }
                else
                {
                    text.enabled = true;
                    zone.enabled = true;
                }
            }
        }
        // Black marks the player inside and red marks the player outside.
        if (playerIn)
        {
            if (text && text.color != Color.black)
            {
                text.color = Color.black;
            }
            // The logo turns black only once number is 0, but it turns red whatever number is.
            if (homeLogo && number <= 0)
            {
                if (homeLogo.color != Color.black)
                {
                    homeLogo.color = Color.black;
                }
            }
            if (zone)
            {
                // A box zone uses the 0.2 alpha color in place of the solid one.
                if (box)// box
                {
                    if (zone.color != blackAlpha)
                    {
                        zone.color = blackAlpha;
                    }
                }
                else
                {
                    if (zone.color != Color.black)
                    {
                        zone.color = Color.black;
                    }
                }
                // Textures are swapped only when they are assigned, and an unassigned one leaves
                // the zone's texture as it is.
                if (texture1 && zone.texture != texture1)
                {
                    zone.texture = texture1;
                }
            }
        }
        else
        {
            if (text && text.color != Color.red)
            {
                text.color = Color.red;
            }
            if (homeLogo)
            {
                if (homeLogo.color != Color.red)
                {
                    homeLogo.color = Color.red;
                }
            }
            if (zone)
            {
                if (box)// box
                {
                    if (zone.color != redAlpha)
                    {
                        zone.color = redAlpha;
                    }
                }
                else
                {
                    if (zone.color != Color.red)
                    {
                        zone.color = Color.red;
                    }
                }
                if (texture2 && zone.texture != texture2)
                {
                    zone.texture = texture2;
                }
            }
        }
        // sec drops by at most 1 per frame, about once a second.
        if (Time.time > nxtSec)
        {
            sec--;
            nxtSec = Time.time + 1;
        }
        // The countdown wraps back to full at 0, so the display never shows 0. With 1 minute it
        // reads 60 down to 1, then 60 again.
        if (sec <= 0)
        {
            sec = 60 * respawnTimeMin;
        }
        // starting forces one spawn on the first Update whatever the countdown, number or player
        // position. After that, a spawn needs sec at its full value, which lasts about a second
        // after each reset, plus number 0 and the player outside. The test runs on every frame in
        // that window.
        if ((sec == (60 * respawnTimeMin) && number == 0 && !playerIn) || starting == true)
        {
            starting = false;
            if (Turret)
            {
                // Random.Range with int arguments excludes the maximum, so turretCount 3 picks 1,
                // 2 or 3. A value above 3, or an unassigned slot, leaves turretObject at its
                // previous pick, or null before any pick.
                rndValue = Random.Range(1, turretCount + 1);
                switch(rndValue)
                {
                    case 1:
                        if(turretObject1)
                        {
                        turretObject = turretObject1;
                        }
                        break;
                    case 2:
                        if(turretObject2)
                        {
                        turretObject = turretObject2;
                        }
                        break;
                    case 3:
                        if(turretObject3)
                        {
                        turretObject = turretObject3;
                        }
                        break;
                }
                if(turretObject)
                {
                    setBase(turretObject, turretSpot);
                }
            }
            else if (Boss)
            {
                rndValue = Random.Range(1, bossCount + 1);
                switch(rndValue)
                {
                    case 1:
                        if(bossObject1)
                        {
                        bossObject = bossObject1;
                        }
                        break;
                    case 2:
                        if(bossObject2)
                        {
                        bossObject = bossObject2;
                        }
                        break;
                    case 3:
                        if(bossObject3)
                        {
                        bossObject = bossObject3;
                        }
                        break;
                }
                if(bossObject)
                {
                    // A boss always spawns at spot1, chosen the same way as a turret.
                    setBase(bossObject, spot1);
                }
            }
            else
            {
                // Each assigned enemy spawns at the spot with the same number.
                if (enemy1)
                {
                    setBase(enemy1, spot1);
                }
                if (enemy2)
                {
                    setBase(enemy2, spot2);
                }
                if (enemy3)
                {
                    setBase(enemy3, spot3);
                }
                if (enemy4)
                {
                    setBase(enemy4, spot4);
                }
                if (enemy5)
                {
                    setBase(enemy5, spot5);
                }
                if (enemy6)
                {
                    setBase(enemy6, spot6);
                }
            }
        }
        if (text)
        {
            text.transform.rotation = Quaternion.Euler(Camera.main.transform.eulerAngles.x, Camera.main.transform.eulerAngles.y, Camera.main.transform.eulerAngles.z);
            text.text = sec.ToString();
        }
    }
    /// <summary>
    /// True until the first Update has spawned.
    /// </summary>
    bool starting = true;
    /// <summary>
    /// Troll, Minotaur and Creature tags level at half the rate of the others. At minute 8 they get
    /// getLevel(4) = 2, and the rest get getLevel(2) = 4. The level and basePoint are set on the
    /// given object before Instantiate.
    /// </summary>
    void setBase(GameObject enemy, Transform spot)
    {
        if (enemy.GetComponent<HealthScript>())
        {
            if (enemy.tag == "EnemyTroll" || enemy.tag == "EnemyMinotaur" || enemy.tag == "EnemyCreature")
            {
                enemy.GetComponent<HealthScript>().level = getLevel(4);
            }
            else
            {
                enemy.GetComponent<HealthScript>().level = getLevel(2);
            }
        }
        // Turret homes set basePoint on a HealthScript found in the object or its children, and
        // they spawn at this home's own position, not at the spot.
        if (Turret)
        {
            enemy.GetComponentInChildren<HealthScript>().basePoint = spot;
            Instantiate(enemy, transform.position, transform.rotation);
        }
        else
        {
            // Only these tags get basePoint set here, and other tags are instantiated without it.
            switch (enemy.tag)
            {
                case "EnemyGoblin":
                case "EnemyAlienChar":
                case "EnemyMinotaur":
                case "EnemyTroll":
                case "EnemyTripod":
                case "EnemySkeletonBig":
                case "EnemyCreature":
                case "EnemyMonster":
                case "EnemyCyclop":
                case "EnemySpider":
                case "EnemyRhino":
                    enemy.GetComponent<HealthScript>().basePoint = spot;
                    break;
            }
            Instantiate(enemy, spot.position, spot.rotation);
        }
    }
    int getLevel(int divide)
    {
        int level = 1;
        if (TS)
        {
            // Rounded up: min 7 and divide 2 gives 4. At minute 0 the level is 0.
            level = Mathf.CeilToInt(TS.min / (float)divide);
        }
        return level;
    }

    /// <summary>
    /// These callbacks fire only if this object's collider is a trigger and one of the two objects
    /// has a Rigidbody.
    /// </summary>
    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player"&&!playerIn)
        {
            playerIn = true;
        }
    }

    void OnTriggerStay(Collider Other)
    {
        // Stay also raises the flag for a player already overlapping, even if no Enter was seen
        // for it.
        if (Other.tag == "Player"&&!playerIn)
        {
            playerIn = true;
        }
    }

    void OnTriggerExit(Collider Other)
    {
        // Any Player-tagged collider leaving clears the flag, even if another one is still inside.
        if (Other.tag == "Player" && playerIn)
        {
            playerIn = false;
        }
    }
}
