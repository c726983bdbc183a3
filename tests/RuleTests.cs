/*
 * Checks the game's rules against exact numbers by loading a scene through Play, setting hero or
 * enemy fields directly, driving the UI with text commands and stepping frames. Each test starts
 * from a fresh Load, so values such as the hero's 3000 gold or 1000 health come from the scene
 * rather than from earlier tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The rules the jobs rest on: prices, recipes, stats, damage, levels, bases, turrets, totem slots.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Builds a 9-entry inventory for getItemValue: index 0 stays null, the given names fill slots
    /// 1 upward in order, and every remaining slot is named emptyslot.
    /// </summary>
    static Texture[] Slots(params string[] items)
    {
        var slots = new Texture[9];
        for (int i = 1; i < 9; i++)
            slots[i] = new Texture2D(1, 1) { name = i <= items.Length ? items[i - 1] : "emptyslot" };
        return slots;
    }

    /// <summary>
    /// Item8 costs 1600 with nothing owned, and each pair of owned components lowers that price by
    /// a different amount.
    /// </summary>
    [Fact]
    public void PricesDeductTheComponentsAlreadyOwned()
    {
        Load(3);
        var shop = Get<ShopButtonScript>("Item8");
        Assert.Equal(1600, shop.getItemValue("Item8", true, Slots()));
        Assert.Equal(300, shop.getItemValue("Item8", true, Slots("item7", "item3")));
        Assert.Equal(750, shop.getItemValue("Item8", true, Slots("item2", "item3")));
        Assert.Equal(900, shop.getItemValue("Item8", true, Slots("item7", "item2")));
        // The name is passed in Unity's "name (Type)" ToString form with the flag false; with two
        // item2 owned, item7 costs 450.
        Assert.Equal(450, shop.getItemValue("item7 (UnityEngine.Texture2D)", false, Slots("item2", "item2")));
        Assert.Equal(5800, shop.getItemValue("Item15", true, Slots("item11")));
    }

    /// <summary>
    /// Buying components one after another merges them in the inventory, so four purchases leave
    /// only item16 in slot 1 and item17 in slot 2.
    /// </summary>
    [Fact]
    public void RecipesMergeSimpleAndDoubleComponents()
    {
        Load(3);
        Hero.money = 20000;
        foreach (var item in new[] { "Item12", "Item13", "Item16", "Item17" })
            Do("enter " + item, "click " + item);
        Assert.Equal("item16", Get<RawImage>("Slot1 Icon").texture.name);
        Assert.Equal("item17", Get<RawImage>("Slot2 Icon").texture.name);

        // Item20 absorbs both items: slot 1 holds it, slot 2 is emptied and slotHistory[2] is
        // reset to 0.
        Do("enter Item20", "click Item20");
        Assert.Equal("item20", Get<RawImage>("Slot1 Icon").texture.name);
        Assert.Equal("emptyslot", Get<RawImage>("Slot2 Icon").texture.name);
        Assert.Equal(0, Get<ItemPanelScript>("ItemPanel").slotHistory[2]);

        Do("enter Item19", "click Item19", "enter Item22", "click Item22");
        Assert.Equal("item22", Get<RawImage>("Slot2 Icon").texture.name);
        Assert.Equal("emptyslot", Get<RawImage>("Slot3 Icon").texture.name);
    }

    /// <summary>
    /// Eight Item2 purchases fill slots 1 to 8, so a plain item can no longer be bought.
    /// </summary>
    [Fact]
    public void FullInventoryBuysOnlyRecipes()
    {
        Load(3);
        Hero.money = 20000;
        for (int i = 0; i < 8; i++)
            Do("enter Item2", "click Item2");
        int money = Hero.money;
        // Money stays unchanged, which shows the Item3 purchase was refused.
        Do("enter Item3", "click Item3");
        Assert.Equal(money, Hero.money);
        // Item7 still goes through because it uses owned item2s, costs the 450 from the price test
        // and lands in slot 1.
        Do("enter Item7", "click Item7");
        Assert.Equal(money - 450, Hero.money);
        Assert.Equal("item7", Get<RawImage>("Slot1 Icon").texture.name);
    }

    /// <summary>
    /// Seven points and seven buttons: each click spends one point on its stat, leaving 0.
    /// </summary>
    [Fact]
    public void EachAttributeButtonRaisesItsStat()
    {
        Load(3);
        Hero.attributePoint = 7;
        foreach (var button in new[] { "Damage", "Armor", "Critical Chance", "Critical Damage", "Speed", "MaxHP", "Regen Speed" })
            Do("click " + button + " Button");
        // The short wait lets the hero refresh derived values such as the health slider and the
        // speed label.
        Do("wait 0.1");
        Assert.Equal(0, Hero.attributePoint);
        Assert.Equal(70, Hero.baseDamage);
        Assert.Equal(15, Hero.armor);
        Assert.Equal(15, Hero.criticalChance);
        Assert.Equal(60, Hero.criticalPercent);
        Assert.Equal(4, Hero.regenSpeed);
        Assert.Equal(1250, Hero.baseHP);
        Assert.Equal(1250, Hero.healthSlider.maxValue);
        Assert.Equal(8.15f, Hero.GetComponent<UnityEngine.AI.NavMeshAgent>().speed, 3);
        Assert.Equal("Speed: 8.15", Text("Speed Button Text"));
    }

    /// <summary>
    /// The template's level is set before each Instantiate, so every clone starts from that level.
    /// The frame then lets the clones compute their stats.
    /// </summary>
    [Fact]
    public void EnemyStatsFollowTagAndClampedLevel()
    {
        Load(2);
        var home = Get<EnemyHomeScript>("Monster Base");
        var troll = home.enemy2.GetComponent<HealthScript>();
        troll.level = 3;
        var three = Object.Instantiate(home.enemy2).GetComponent<HealthScript>();
        troll.level = 12;
        var twelve = Object.Instantiate(home.enemy2).GetComponent<HealthScript>();
        var turret = Get<EnemyHomeScript>("Turret Base").turretObject3.GetComponent<HealthScript>();
        turret.level = 2;
        var sixCanon = Object.Instantiate(turret.gameObject).GetComponent<HealthScript>();
        Host.Frame();

        Assert.Equal(2200, three.maxHealth);
        Assert.Equal(360, three.damage);
        // A level of 12 is stored as 10, and the stats are computed from that clamped level.
        Assert.Equal(10, twelve.level);
        Assert.Equal(5000, twelve.maxHealth);
        Assert.Equal(400, sixCanon.maxHealth);
        Assert.Equal("Turret", sixCanon.label);
        Assert.Equal(1500, Get<HealthScript>("Runestone").maxHealth);
    }

    [Fact]
    public void HeroDamageArmourAndLevels()
    {
        Load(3);
        // Regen is zeroed so health changes only through TakeDamage. From 1000 health, armour
        // bonus 90 halves 200 simple damage to 100, giving 900, while 200 pure damage lands in
        // full, giving 700.
        Hero.regenSpeed = 0;
        Hero.slotArmorBonus = 90;
        Hero.TakeDamage(200, "simple", false);
        Assert.Equal(900, Hero.healthPoint, 3);
        Hero.TakeDamage(200, "pure", false);
        Assert.Equal(700, Hero.healthPoint, 3);

        // 599 xp is not enough for a level. After 1206 more (1805 in total) the hero is level 3
        // with 5 xp left and one attribute point per level gained.
        Hero.TakeXp(599);
        Assert.Equal(1, Hero.lvl);
        Hero.TakeXp(1206);
        Assert.Equal(3, Hero.lvl);
        Assert.Equal(5, Hero.xp);
        Assert.Equal(2, Hero.attributePoint);
        Hero.TakeGold(40);
        Assert.Equal(3040, Hero.money);
    }

    [Fact]
    public void BaseWaitsWhileTheHeroIsInsideAndSpawnsOneTurret()
    {
        // Exactly one active turret clone exists after loading, and the base's three living
        // enemies are killed so that it has to respawn them.
        Load(2);
        Assert.Single(Commands.SceneObjects(), o => o.activeInHierarchy && o.name.StartsWith("Turret ") && o.name.EndsWith("canon(Clone)"));
        var home = Get<EnemyHomeScript>("Monster Base");
        foreach (var name in new[] { "Monster Green(Clone)", "Troll(Clone)", "Tripod(Clone)" })
            Get<HealthScript>(name).TakeDamage(9999, false, false);
        // While the hero stands on the base for 62 seconds, playerIn holds and number stays 0.
        Hero.transform.position = home.transform.position;
        Do("wait 62");
        Assert.True(home.playerIn);
        Assert.Equal(0, home.number);

        Hero.transform.position = Vector3.zero;
        Assert.True(Until(() => home.number == 3, 61));
    }

    /// <summary>
    /// A cannon hits for 5 and its bullet for 13, while the flame turret deals 1 and harms rather
    /// than heals. Only one of RedFlame or BlueFlame exists, which is why both names are tried.
    /// </summary>
    [Fact]
    public void TurretModesSetDamageAndAmmunition()
    {
        Load(2);
        var canon = Commands.SceneObjects().First(o => o.name.EndsWith("canon(Clone)")).GetComponentInChildren<TurretControllerSimple>();
        Assert.Equal(5, canon.damage);
        Assert.Equal(13, canon.bullet.GetComponentInChildren<TurretDmgScript>().damage);
        var flame = (Obj("RedFlame") ?? Obj("BlueFlame")).GetComponent<ParticleDmgScript>();
        Assert.Equal(1, flame.GetComponentInParent<TurretControllerSimple>().damage);
        Assert.Equal(1, flame.value);
        Assert.False(flame.heal);

        // Health is multiplied by 100 so the hero outlives the turret's fire while standing 6
        // units away on -z until the cartridge empties.
        Hero.baseHP = Hero.baseHP * 100;
        Hero.healthPoint = Hero.baseHP;
        Hero.transform.position = canon.transform.position + new Vector3(0, 0, -6);
        var slider = canon.cartridgeSlider;
        Assert.True(Until(() => slider.value == 0, 10));
        int bullets = Commands.SceneObjects().Count(o => o.name == "Turret Bullet(Clone)");
        // After one second the slider has begun refilling, and the bullet count has not grown, so
        // no shots were fired while reloading.
        Do("wait 1");
        Assert.True(slider.value > 0);
        Assert.True(Commands.SceneObjects().Count(o => o.name == "Turret Bullet(Clone)") <= bullets);
    }

    [Fact]
    public void TotemHealsWoundedEnemiesUntilFullOrDead()
    {
        // Waiting 3 seconds lets the totem troll appear; wounding it by 20 makes a heal particle
        // spawn that targets it.
        Load(3);
        Do("wait 3");
        var troll = Get<HealthScript>("Totem Troll(Clone)");
        troll.healthPoint = troll.maxHealth - 20;
        Assert.True(Until(() => GameObject.Find("HealParticle(Clone)"), 1));
        var particle = GameObject.Find("HealParticle(Clone)").GetComponent<ParticleDmgScript>();
        Assert.True(particle.heal);
        Assert.Same(troll.gameObject, particle.objectTargeted);

        // Hitting the hero leaves the troll unchanged, while hitting the troll restores 2 health.
        Do("hit HealParticle(Clone) Hero");
        Assert.Equal(troll.maxHealth - 20, troll.healthPoint);
        Do("hit HealParticle(Clone) Totem Troll(Clone)");
        Assert.Equal(troll.maxHealth - 18, troll.healthPoint);

        // Killing the troll stops the particle, and 1.5 seconds later it has been destroyed, so
        // Unity's bool check on it is false.
        troll.TakeDamage(9999, false, false);
        Assert.True(Until(() => particle.stop, 1));
        Do("wait 1.5");
        Assert.False(particle);
    }
}
