/*
 * Each fact loads one of the example's scenes with Load and drives it with text commands given to
 * Do, such as keys, clicks, waits, moves, attacks, hovers and drags. It then checks the scene
 * name, object states, UI text and script fields. The helpers come from the statically imported
 * Play class, and Hero and Scene read the live game. Some facts call the game's scripts directly
 * (TakeDamage, TakeXp) or set fields (criticalChance, Timer.min, regenSpeed) to reach a state
 * faster than playing would. Until polls a condition with a limit in seconds, and facts call Load
 * again before each new section.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// One test a job, started from the example's scenes and played through its commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void Job01_IntroSkipsOnAnyKeyOrAfterFourSeconds()
    {
        Load(0);
        Do("key Space");
        Assert.Equal("StartScene", Scene);

        Load(0);
        // The 3.8 and 0.4 second waits bracket four seconds: with no key pressed, the scene is
        // still Intro at 3.8 s and has moved on by 4.2 s.
        Do("wait 3.8");
        Assert.Equal("Intro", Scene);
        Do("wait 0.4");
        Assert.Equal("StartScene", Scene);
    }

    [Fact]
    public void Job02_MenuOpensPanelsLoadsLevelsAndExits()
    {
        Load(1);
        Do("click About");
        Assert.True(Obj("About Panel").activeSelf);
        // About is clicked again before Settings, so the check covers both a repeated click on an
        // open panel and a switch to another panel.
        Do("click About", "click Settings");
        Assert.False(Obj("About Panel").activeSelf);
        Assert.True(Obj("Settings Panel").activeSelf);
        Do("click Level2");
        Assert.Equal("Level2", Scene);

        Load(1);
        Do("click Level1");
        Assert.Equal("Level1", Scene);
        Load(1);
        // Application.Quit in the stub only sets Host.QuitRequested and raises quitting, so the
        // test reads that flag while the process keeps running.
        Do("click Exit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Job03_HeroMovesAttacksAndEquips()
    {
        Load(3);
        // move takes x and z, so the hero is expected within 0.1 of (6, 0, 4) after two seconds.
        Do("wait 3", "move 6 4", "wait 2");
        Assert.True(Vector3.Distance(new Vector3(6, 0, 4), Hero.transform.position) < 0.1f);

        // The attack aims at z = 10 from z of about 4, so the spawned sword zone must lie ahead of
        // the hero, beyond z = 4.
        Do("attack 6 10");
        Assert.NotNull(GameObject.Find("SwordZone(Clone)"));
        Assert.True(GameObject.Find("SwordZone(Clone)").transform.position.z > 4);
        // After Alpha1 the same attack must use the kick: sword and shield are hidden, and the
        // KickZone clone is gone again within one second.
        Do("key Alpha1", "attack 6 10");
        Assert.False(Hero.sword.activeSelf);
        Assert.False(Hero.shield.activeSelf);
        Assert.NotNull(GameObject.Find("KickZone(Clone)"));
        Do("wait 1");
        Assert.Null(GameObject.Find("KickZone(Clone)"));
    }

    [Fact]
    public void Job04_HeroTakesDamageRegeneratesDiesAndRespawns()
    {
        Load(3);
        Do("move 5 5", "wait 1");
        // From 1000 health, 110 simple damage must leave 900 to two decimals, so only 100 of the
        // 110 lands.
        Hero.TakeDamage(110, "simple", true);
        Assert.Equal(900, Hero.healthPoint, 2);
        Assert.NotNull(GameObject.Find("DmgCanvas(Clone)"));
        Do("wait 1.05");
        // About a second later the bar reads 902: two points regained on top of 900.
        Assert.Equal("902 / 1000", Text("hpText"));

        // After a 5000 pure hit the hero is dead. The respawn counter shows 14 and the player
        // panel is hidden, and 14.2 s later the hero is back at full 1000 health at the origin
        // with the panel shown.
        Hero.TakeDamage(5000, "pure", false);
        Do("wait 1");
        Assert.True(Hero.isDead);
        Assert.Equal("14", Text("Respawn Text"));
        Assert.False(Obj("PlayerPanel").activeSelf);
        Do("wait 14.2");
        Assert.False(Hero.isDead);
        Assert.Equal(1000, Hero.healthPoint);
        Assert.Equal(Vector3.zero, Hero.transform.position);
        Assert.True(Obj("PlayerPanel").activeSelf);
    }

    [Fact]
    public void Job05_AttributePointsAreSpentOnThePanel()
    {
        Load(3);
        // 600 xp must bring level 2 with one attribute point, and the count is wrapped in yellow
        // rich-text markup (#ffff00ff).
        Hero.TakeXp(600);
        Do("wait 0.1");
        Assert.Equal("2", Text("LvlText"));
        Assert.Equal(Color.yellow, Get<Text>("LvlText").color);
        Assert.Equal("U - Attribute point: <color=#ffff00ff>1</color>", Text("Attribute Point Text"));

        Do("click Damage Button");
        Assert.Equal(70, Hero.baseDamage);
        Assert.Equal(0, Hero.attributePoint);
        Assert.Equal("Attack: 70", Text("Damage Button Text"));
        // A second click with no points left must change nothing, so baseDamage stays at 70.
        Do("click Damage Button");
        Assert.Equal(70, Hero.baseDamage);

        // U closes the attribute panel by scaling it to zero, not by deactivating it.
        Do("key U");
        Assert.Equal(Vector3.zero, Obj("Attribute Panel").transform.localScale);
    }

    [Fact]
    public void Job06_ShopSellsItemsAndMergesRecipes()
    {
        Load(3);
        // Money starts at 3000 (Job09 expects 3000 + 170 after a kill), so Item2 costs 250 and
        // Item7 a further 450.
        Do("click Item2");
        Assert.Equal(2750, Hero.money);
        Assert.Equal("item2", Get<RawImage>("Slot1 Icon").texture.name);

        // After Item7 is bought, slot 1 holds item7 and slot 2 is empty again, so the item2 bought
        // before went into the recipe. The result gives 15 armor.
        Do("click Item7");
        Assert.Equal(2300, Hero.money);
        Assert.Equal("item7", Get<RawImage>("Slot1 Icon").texture.name);
        Assert.Equal("emptyslot", Get<RawImage>("Slot2 Icon").texture.name);
        Assert.Equal(15, Hero.slotArmorBonus);
        Assert.Equal("2300 Or", Text("Money Text"));
    }

    [Fact]
    public void Job07_InventoryBonusesSwapSellAndInfo()
    {
        Load(3);
        // Each item is hovered before it is clicked. Afterwards the bonuses split as item2 giving
        // 5 armor and item3 giving 20 attack.
        Do("enter Item2", "click Item2", "enter Item3", "click Item3");
        Assert.Equal(5, Hero.slotArmorBonus);
        Assert.Equal(20, Hero.slotAttackBonus);

        // Dragging Slot1 onto Slot2 swaps their icons, and the attack bonus stays 20 because it
        // follows the item, not the slot.
        Do("drag Slot1 Slot2");
        Assert.Equal("item3", Get<RawImage>("Slot1 Icon").texture.name);
        Assert.Equal("item2", Get<RawImage>("Slot2 Icon").texture.name);
        Assert.Equal(20, Hero.slotAttackBonus);

        Do("enter Slot1");
        Assert.Equal(Vector3.one, Obj("Item Info").transform.localScale);
        Assert.Contains("300 Or", Text("Item Sell"));

        int money = Hero.money;
        // A right click sells slot 1, now item3, for the 300 shown in its info. That removes its
        // 20 attack and keeps item2's 5 armor.
        Do("rclick Slot1");
        Assert.Equal(money + 300, Hero.money);
        Assert.Equal("emptyslot", Get<RawImage>("Slot1 Icon").texture.name);
        Assert.Equal(0, Hero.slotAttackBonus);
        Assert.Equal(5, Hero.slotArmorBonus);
    }

    [Fact]
    public void Job08_SwordAndKickHitEnemiesWithCrits()
    {
        Load(2);
        var troll = Near("Troll(Clone)", new Vector3(0, 0, 2));
        // With criticalChance 100, each of five sword hits on the troll near (0, 0, 2) must take
        // between 60 and 90 health. The 0.1 s wait after each attack lets the hit land before
        // health is read.
        Hero.criticalChance = 100;
        float health = troll.healthPoint;
        for (int i = 0; i < 5; i++)
        {
            Do("attack 0 2", "wait 0.1");
            Assert.InRange(health - troll.healthPoint, 60, 90);
            health = troll.healthPoint;
        }
        Assert.NotNull(GameObject.Find("DmgCanvas(Clone)"));

        // With criticalChance at -1 and the kick chosen by Alpha1, each hit must take between 40
        // and 60.
        Hero.criticalChance = -1;
        Do("key Alpha1");
        for (int i = 0; i < 5; i++)
        {
            Do("attack 0 2", "wait 0.1");
            Assert.InRange(health - troll.healthPoint, 40, 60);
            health = troll.healthPoint;
        }
    }

    [Fact]
    public void Job09_EnemyNamesHoverPanelRewardsAndMinimapIcon()
    {
        Load(2);
        var troll = Get<HealthScript>("Troll(Clone)");
        Assert.Equal(1400, troll.maxHealth);
        Assert.False(string.IsNullOrEmpty(troll.label));
        Do("enter Troll(Clone)");
        // The hover text is the label, a newline, then current and maximum health in red rich text
        // at size 9.
        Assert.Equal(troll.label + "\n<color=#ff0000ff><size=9>1400 / 1400</size></color>", Text("Enemy Panel Text"));
        int icons = Obj("Minimap").GetComponentsInChildren<Image>().Length;

        // The popup shows the full 5000 even though the troll has only 1400 health. Within two
        // seconds the troll and one minimap Image are gone, and the hero is at level 2 with 120 xp
        // and 170 more money.
        troll.TakeDamage(5000, true, true);
        Assert.Equal("5000", GameObject.Find("DmgCanvas(Clone)").GetComponentInChildren<Text>().text);
        Do("wait 2");
        Assert.Null(GameObject.Find("Troll(Clone)"));
        Assert.Equal(icons - 1, Obj("Minimap").GetComponentsInChildren<Image>().Length);
        Assert.Equal(2, Hero.lvl);
        Assert.Equal(120, Hero.xp);
        Assert.Equal(3000 + 170, Hero.money);
    }

    [Fact]
    public void Job10_EnemiesAttackInMeleeAndAtRange()
    {
        Load(2);
        Near("Troll(Clone)", new Vector3(0, 0, 2));
        // Each attacker must bring out its damage object within 3 s and lower the hero's health
        // within 1 s more.
        Assert.True(Until(() => GameObject.Find("Troll Damage(Clone)"), 3));
        Assert.True(Until(() => Hero.healthPoint < 1000, 1));

        Load(2);
        Near("Tripod(Clone)", new Vector3(0, 0, 6));
        Assert.True(Until(() => GameObject.Find("Tripod Bullet(Clone)"), 3));
        Assert.True(Until(() => Hero.healthPoint < 1000, 1));

        // The monster's axe keeps its tilt while it swings.
        Load(2);
        var monster = Near("Monster Green(Clone)", new Vector3(0, 0, 2));
        Assert.True(Until(() => monster.GetComponent<Animator>().GetBool("Attacking"), 3));
        Do("wait 0.1");
        // While the Attacking flag is set, the axe's local x rotation must still be 40 degrees, to
        // within 1.
        Assert.Equal(40, monster.transform.FindChild("Axe1").localRotation.eulerAngles.x, 1);

        // A skeleton attacks with a damage sphere.
        Load(2);
        // Retagging the Monster Green as EnemySkeleton must switch it to spawning a damage sphere.
        Near("Monster Green(Clone)", new Vector3(0, 0, 2)).tag = "EnemySkeleton";
        Assert.True(Until(() => GameObject.Find("Monster Green Damage(Clone)"), 3));
        Assert.True(Until(() => Hero.healthPoint < 1000, 1));
    }

    [Fact]
    public void Job11_EnemyBaseRespawnsItsEnemiesWithTheirLevel()
    {
        Load(2);
        var home = Get<EnemyHomeScript>("Monster Base");
        Assert.Equal(3, home.number);
        foreach (var name in new[] { "Monster Green(Clone)", "Troll(Clone)", "Tripod(Clone)" })
            Get<HealthScript>(name).TakeDamage(9999, false, false);
        Do("wait 3");
        Assert.Equal(0, home.number);
        Assert.Null(GameObject.Find("Troll(Clone)"));

        Get<TimerScript>("Timer").min = 3;
        Assert.True(Until(() => home.number == 3, 60));
        Do("wait 0.1");
        Assert.Equal(2, Get<HealthScript>("Tripod(Clone)").level);
        Assert.Equal(1, Get<HealthScript>("Troll(Clone)").level);
    }

    [Fact]
    public void Job12_TurretsShootAndFlamesBurn()
    {
        Load(2);
        // From (0, 0, 26) a turret bullet must appear within 6 s and hurt the hero within 1 s
        // more.
        Do("move 0 26");
        Assert.True(Until(() => GameObject.Find("Turret Bullet(Clone)"), 6));
        Assert.True(Until(() => Hero.healthPoint < 1000, 1));

        Load(2);
        var flame = Obj("RedFlame") ?? Obj("BlueFlame");
        Hero.transform.position = new Vector3(-35, 0, 20);
        Do("wait 1");
        Assert.True(flame.GetComponent<ParticleSystem>().emission.enabled);
        // With regeneration off, one flame hit must cost exactly 100 / 110 health, about 0.91, to
        // two decimals.
        Hero.regenSpeed = 0;
        float before = Hero.healthPoint;
        Do("hit " + flame.name + " Hero");
        Assert.Equal(before - 100f / 110, Hero.healthPoint, 2);

        // A red firer that also holds a blue flame sets up its red one.
        Load(2);
        var prefab = Get<EnemyHomeScript>("Firer Base").turretObject1.GetComponentInChildren<TurretControllerSimple>();
        // The prefab's controller is given a blue flame before a copy of its parent is made at
        // (-35, 0, -20). The copy's red flame damage script must still hold value 1.
        prefab.blueFire = new GameObject("Spare BlueFlame").AddComponent<ParticleSystem>();
        prefab.blueFire.gameObject.AddComponent<ParticleDmgScript>();
        var red = Object.Instantiate(prefab.transform.parent.gameObject, new Vector3(-35, 0, -20), Quaternion.identity).GetComponentInChildren<TurretControllerSimple>();
        Do("wait 0.1");
        Assert.Equal(1, red.redFire.GetComponent<ParticleDmgScript>().value);
    }

    [Fact]
    public void Job13_TotemSendsWavesParticlesAndGivesVictory()
    {
        Load(3);
        Do("wait 3");
        Assert.NotNull(GameObject.Find("Totem Troll(Clone)"));
        Assert.NotNull(GameObject.Find("Monster Dark(Clone)"));

        Hero.transform.position = new Vector3(0, 0, -20);
        Assert.True(Until(() => GameObject.Find("HealParticle(Clone)"), 1));
        var particle = GameObject.Find("HealParticle(Clone)");
        float z = particle.transform.position.z;
        Do("wait 0.2");
        // The heal particle must move toward larger z within 0.2 s, and touching the hero lowers
        // its health.
        Assert.True(particle.transform.position.z > z);
        float before = Hero.healthPoint;
        Do("hit HealParticle(Clone) Hero");
        Assert.True(Hero.healthPoint < before);

        Get<HealthScript>("totem#1").TakeDamage(9999, false, false);
        Do("wait 0.1");
        Assert.True(Obj("Totem Congrats Panel").activeSelf);
        // The congrats panel opens as soon as the totem dies. After 1.5 s, R must load Level2 and
        // close the panel.
        Do("wait 1.5", "key R", "wait 0.1");
        Assert.Equal("Level2", Scene);
        Assert.False(Obj("Totem Congrats Panel").activeSelf);

        // The wave at minute 3 is level 2 (3 / 2 rounded up).
        var timer = Get<TimerScript>("Timer");
        // Each minute is set in turn with its own 0.1 s wait, so the totem sees every minute and
        // not just the last.
        for (int min = 1; min <= 3; min++)
        {
            timer.min = min;
            Do("wait 0.1");
        }
        Assert.Equal(2, Get<TotemScript>("totem#1").npc1.GetComponent<HealthScript>().level);
    }

    [Fact]
    public void Job14_RunestoneIsAttackedAndItsDeathEndsTheGame()
    {
        Load(2);
        var raider = GameObject.Find("Troll Raider(Clone)");
        float distance = Vector3.Distance(raider.transform.position, Obj("Runestone").transform.position);
        Do("wait 2");
        // In two seconds the raider must close at least 5 units on the runestone, and the game
        // over panel stays hidden until the stone dies.
        Assert.True(Vector3.Distance(raider.transform.position, Obj("Runestone").transform.position) < distance - 5);
        Assert.False(Obj("Game Over Panel").activeSelf);

        Get<HealthScript>("Runestone").TakeDamage(9999, false, false);
        Do("wait 0.1");
        Assert.True(Get<RunestoneScript>("Runestone").isDead);
        Assert.True(Obj("Game Over Panel").activeSelf);
    }

    [Fact]
    public void Job15_HudFitsTheScreenShowsTimerTipsAndHover()
    {
        // With Load given 300 and 400, the HUD must shrink: the minimap to 60 by 60 and the player
        // panel to 0.45 scale.
        Load(3, 300, 400);
        Assert.Equal(new Vector2(60, 60), Get<RawImage>("Minimap").rectTransform.sizeDelta);
        Assert.Equal(new Vector3(0.45f, 0.45f, 1), Obj("PlayerPanel").transform.localScale);

        Do("wait 25");
        Assert.StartsWith("00 : 2", Text("Timer Text"));
        // At 25 s the timer reads 00 : 2x. It must show 01 : 00 within 37 more seconds, by about
        // 62 s in all.
        Assert.True(Until(() => Text("Timer Text") == "01 : 00", 37));

        Do("key T", "wait 0.1");
        Assert.Equal(Vector3.one, Obj("Tips Panel").transform.localScale);
        // Next Tip moves to tip 2 of 5, the one about attacking with the left mouse button.
        Do("click Next Tip", "wait 0.1");
        Assert.Equal("Tips (2/5)", Text("Tips Title"));
        Assert.Equal("Use the left mouse button to attack.", Text("Tips Text"));

        Do("enter Shop Panel");
        Assert.True(Hero.uiIsOnHover);
        var at = Hero.transform.position;
        // While the pointer is over the shop panel, the move order must be ignored, so the hero
        // stays where it was.
        Do("move 5 5", "wait 1");
        Assert.Equal(at, Hero.transform.position);
    }

    [Fact]
    public void Job16_CameraFollowsTheHeroAndSizesItsCollider()
    {
        Load(3, 400, 300);
        var collider = Obj("CameraCollider").transform;
        Do("wait 0.1");
        // With Load given 400 and 300, the collider is (20, 50, 15) and keeps that size 0.02 s
        // later. With 1920 and 1080 it is (45, 50, 40); only the height 50 is the same.
        Assert.Equal(new Vector3(20, 50, 15), collider.localScale);
        Do("wait 0.02");
        Assert.Equal(new Vector3(20, 50, 15), collider.localScale);

        Load(3, 1920, 1080);
        Do("wait 0.1");
        Assert.Equal(new Vector3(45, 50, 40), Obj("CameraCollider").transform.localScale);
        var rig = Obj("CameraRig").transform;
        float z = rig.position.z;
        Do("wait 2");
        // The rig's z must grow over two seconds.
        Assert.True(rig.position.z > z);
    }

    [Fact]
    public void Job17_LampsLightAtNight()
    {
        Load(3);
        // At 2.1 s it is day and Lamp1's light is off. 13 s later it is night, the light is on and
        // the lamp's fire emits.
        Do("wait 2.1");
        Assert.True(Get<SunScript>("Sun").isDay);
        Assert.False(Get<Light>("Lamp1").enabled);
        Do("wait 13");
        Assert.False(Get<SunScript>("Sun").isDay);
        Assert.True(Get<Light>("Lamp1").enabled);
        Assert.True(Get<ParticleSystem>("Lamp1 Fire").emission.enabled);
    }

    [Fact]
    public void Job18_SoundtrackPlaysAndFadesIn()
    {
        Load(3);
        var audio = Get<AudioSource>("Soundtrack");
        // Resources.LoadAll names each clip after its file. The soundtrack starts on the clip
        // named silence at volume 0 and must be above 0 after 2 s.
        Assert.Equal("silence", audio.clip.name);
        Assert.True(audio.isPlaying);
        Assert.Equal(0, audio.volume);
        Do("wait 2");
        Assert.True(audio.volume > 0);
    }

    [Fact]
    public void Job19_ObjectsOutOfViewAreNotDrawn()
    {
        Load(2);
        var troll = Near("Troll(Clone)", new Vector3(0, 0, 2));
        Do("wait 2");
        Assert.True(troll.GetComponent<SkinnedMeshRenderer>().enabled);
        // Near (0, 0, 2) the troll's renderer is on. Moved out to (80, 0, 80), it must be disabled
        // within 0.1 s.
        troll.transform.position = new Vector3(80, 0, 80);
        Do("wait 0.1");
        Assert.False(troll.GetComponent<SkinnedMeshRenderer>().enabled);
    }
}
