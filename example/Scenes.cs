/*
 * Builds each scene's objects in code and registers the builders with Host under their scene
 * names. BuildLevel is the main path: it makes the shared damage-number and minimap-icon prefabs,
 * then the HUD, the hero, camera, lights, music and enemy bases, and finally the runestone or the
 * totem. The static fields dmgCanvas and mapIcon carry those prefabs into BuildHero, Health and
 * everything built through Health, so they must be set before any of these run. BuildMenu clears
 * dmgCanvas, so the menu hero is built without attack zones. The object names given here are the
 * names that Commands' commands and Show's output use.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The four scenes, built in code from the game's scripts with blank placeholder art, the way the
/// scene files would lay them out. Build indices: 0 Intro, 1 StartScene, 2 Level1 (runestone),
/// 3 Level2 (totem).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registration order matches the build indices in the summary. Both levels share one builder,
    /// and the flag only picks the objective.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("Intro", BuildIntro);
        Host.AddScene("StartScene", BuildMenu);
        // false builds the runestone level, true the totem level.
        Host.AddScene("Level1", () => BuildLevel(false));
        Host.AddScene("Level2", () => BuildLevel(true));
    }

    // ---------------------------------------------------------------- small helpers

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>
    /// SetParent with false keeps local values, and the position is then set as a local position.
    /// pos is therefore relative to the parent, or to the world when there is no parent. No tag is
    /// assigned unless one is given.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, Vector3 pos = default, string tag = null)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent, false);
        go.transform.localPosition = pos;
        if (tag != null) go.tag = tag;
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static RawImage Raw(string name, Transform parent, Texture texture)
    {
        var r = Obj(name, parent).AddComponent<RawImage>();
        r.texture = texture;
        return r;
    }

    static Slider Bar(string name, Transform parent, float max = 1)
    {
        var s = Obj(name, parent).AddComponent<Slider>();
        s.minValue = 0;
        s.maxValue = max;
        // A bar starts full, with value equal to max. A caller that wants an empty bar sets value
        // afterwards, as the ExpSlider does.
        s.value = max;
        return s;
    }

    /// <summary>A UI button: Image + Button, with a child Text named "NAME Text" when a label is given.</summary>
    static Button Btn(string name, Transform parent, string label, Action onClick)
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        // An empty label still makes the child Text; only null leaves it out, which is how the
        // slot and shop buttons are built.
        if (label != null) Label(name + " Text", go.transform, label);
        // The listener looks up the Action only at click time, so the action may use variables
        // assigned after Btn returns.
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }

    /// <summary>A hidden panel (scene object made inactive) with one Text.</summary>
    static GameObject Panel(string name, Transform parent, string text, string tag = null)
    {
        // The panel sits at its parent's origin, with the optional tag for scripts that look it
        // up.
        var p = Obj(name, parent, default, tag);
        p.AddComponent<Image>();
        Label(name + " Text", p.transform, text);
        return p;
    }

    static SphereCollider Sphere(GameObject go, float radius)
    {
        var c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        // All colliders made by Sphere and Box are triggers, so overlaps are reported as trigger
        // events and push nothing.
        c.isTrigger = true;
        return c;
    }

    static BoxCollider Box(GameObject go, Vector3 size)
    {
        var c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = true;
        return c;
    }

    /// <summary>A sensing sphere (PlayerDetector) that regrows to its radius after being collapsed.</summary>
    static GameObject Zone(string name, Transform parent, float radius)
    {
        var z = Obj(name, parent);
        Sphere(z, radius);
        var pd = z.AddComponent<PlayerDetector>();
        // The detector's radius is the same as its sphere's.
        pd.radius = radius;
        pd.activeUpdate = true;
        return z;
    }

    /// <summary>
    /// The generic overload returns the component, so callers keep a typed reference such as an
    /// Image or ParticleSystem.
    /// </summary>
    static T Prefab<T>(T c) where T : Component { Host.MakePrefab(c.gameObject); return c; }
    static GameObject Prefab(GameObject go) { Host.MakePrefab(go); return go; }

    static Texture2D Tex(string name)
    {
        // A blank 2x2 texture. Its name is what Show prints for a RawImage, for example "[Minimap]
        // minimap".
        var t = new Texture2D(2, 2);
        t.name = name;
        return t;
    }

    /// <summary>Sets a public field by name (used for the numbered fields: item1..22, slot1Button..8, bulletSpawn1..6).</summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    static Camera MainCamera(string name, Transform parent, Vector3 pos)
    {
        // The MainCamera tag makes this the Camera.main that the move, attack and show commands
        // use.
        var cam = Obj(name, parent, pos, "MainCamera").AddComponent<Camera>();
        return cam;
    }

    // ---------------------------------------------------------------- 0: Intro

    static void BuildIntro()
    {
        MainCamera("Main Camera", null, V(0, 1, -10));
        var intro = Obj("Intro");
        intro.AddComponent<Canvas>();
        // The intro is just a camera and a canvas that carries EntranceVideoScript and its prompt.
        intro.AddComponent<EntranceVideoScript>();
        Label("Intro Text", intro.transform, "press any key");
    }

    // ---------------------------------------------------------------- 1: StartScene (menu)

    static void BuildMenu()
    {
        MainCamera("Main Camera", null, V(0, 2, -8));
        var menu = Obj("Menu");
        menu.AddComponent<Canvas>();
        menu.AddComponent<StartScript>();
        Label("Title", menu.transform, "Main menu");
        var about = Panel("About Panel", menu.transform, "Fight the monsters, defend the runestone, destroy the totem.");
        var settings = Panel("Settings Panel", menu.transform, "Settings: resolution and view distance.");
        // Both panels start hidden. The About and Settings buttons act on them through
        // ButtonScript.
        about.SetActive(false);
        settings.SetActive(false);

        // The Button listener reads bs only when clicked, after the ButtonScript has been added.
        // Every menu button shares the same two panels.
        ButtonScript MenuButton(string name, string label, Action<ButtonScript> act)
        {
            ButtonScript bs = null;
            var b = Btn(name, menu.transform, label, () => act(bs));
            bs = b.gameObject.AddComponent<ButtonScript>();
            bs.about = about;
            bs.settings = settings;
            return bs;
        }
        // loadlevel takes build indices: 2 is Level1, 3 is Level2.
        MenuButton("Level1", "Level 1 - Runestone", bs => bs.loadlevel(2));
        MenuButton("Level2", "Level 2 - Totem", bs => bs.loadlevel(3));
        MenuButton("About", "About", bs => bs.AboutPanel());
        MenuButton("Settings", "Settings", bs => bs.SettingsPanel());
        MenuButton("Exit", "Exit", bs => bs.ExitGame());

        // The HUD scripts hide themselves in "StartScene"; they need the hero (tag Player) to start.
        dmgCanvas = null;
        // dmgCanvas is static and can still hold a prefab from an earlier level build. It is
        // cleared just above, so BuildHero gives the menu hero no sword or kick zone, and items
        // and empty may be null because a partial HUD never reads them.
        var hud = BuildHud(false, null, null);
        // In the menu the hero has no PlayerSpawnerScript.
        BuildHero(V(0, 0, 0), hud, null);
    }

    // ---------------------------------------------------------------- the HUD

    class Hud
    {
        /// <summary>
        /// The parts of the HUD that BuildLevel and BuildHero wire up after BuildHud returns.
        /// </summary>
        public GameObject root, playerPanel;
        public Slider heroHealth;
    }

    static Hud BuildHud(bool full, Texture2D[] items, Texture2D empty)
    {
        var h = new Hud();
        h.root = Obj("HUD");
        h.root.AddComponent<Canvas>();
        var hudT = h.root.transform;
        var hs = h.root.AddComponent<HudScript>();

        // Player panel: the children PlayerPanelScript names in StartScene.
        var pp = h.playerPanel = Obj("PlayerPanel", hudT);
        var pps = pp.AddComponent<PlayerPanelScript>();
        pp.AddComponent<UIMouseScript>();
        Obj("Back", pp.transform).AddComponent<Image>();
        pps.hpText = Label("hpText", pp.transform, "");
        pps.xpText = Label("xpText", pp.transform, "");
        // Max 1000 matches the hero's baseHP set in BuildHero.
        h.heroHealth = Bar("HealthSlider", pp.transform, 1000);
        Bar("ExpSlider", pp.transform, 600).value = 0;
        var lvlImage = Obj("lvl Image", pp.transform);
        lvlImage.AddComponent<Image>();
        pps.LvlText = Label("LvlText", lvlImage.transform, "1");
        hs.playerPanel = pp;
        // The same hpText serves both PlayerPanelScript and HudScript.
        hs.healthText = pps.hpText;

        // Attribute panel and its mini twin (AttributePanelScript splits on the name).
        var ap = Obj("Attribute Panel", hudT);
        var aps = ap.AddComponent<AttributePanelScript>();
        ap.AddComponent<UIMouseScript>();
        var apMini = Obj("Attribute Panel Mini", hudT);
        apMini.AddComponent<Image>();
        var apsMini = apMini.AddComponent<AttributePanelScript>();
        apMini.AddComponent<UIMouseScript>();
        // Both twins point to the same pair of panels, so either script can switch between the
        // full panel and the mini one.
        aps.attributePanel = ap;
        aps.attributePanelMini = apMini;
        apsMini.attributePanel = ap;
        apsMini.attributePanelMini = apMini;
        aps.attributePointText = Label("Attribute Point Text", ap.transform, "");
        apsMini.attributePointText = Label("Attribute Mini Text", apMini.transform, "");
        hs.attributePanel = ap;
        hs.attributePanelMini = apMini;

        // Shop panel and its mini twin.
        var sp = Obj("Shop Panel", hudT);
        var sps = sp.AddComponent<ShopPanelScript>();
        sp.AddComponent<UIMouseScript>();
        var spMini = Obj("Shop Panel Mini", hudT);
        spMini.AddComponent<Image>();
        var spsMini = spMini.AddComponent<ShopPanelScript>();
        spMini.AddComponent<UIMouseScript>();
        // The shop twins are cross-linked the same way as the attribute twins.
        sps.shopPanel = spsMini.shopPanel = sp;
        sps.shopPanelMini = spsMini.shopPanelMini = spMini;
        sps.moneyText = Label("Money Text", sp.transform, "");
        spsMini.moneyText = Label("Shop Mini Text", spMini.transform, "");

        // items and empty are read only past this point, so the menu passes null for both.
        if (!full)
            return h;

        // A click on a mini panel opens the full one.
        spMini.AddComponent<Button>().onClick.AddListener(spsMini.mClick);
        apMini.AddComponent<Button>().onClick.AddListener(apsMini.mClick);

        // Show looks up the active object named "Minimap" and counts the Images under it as map
        // icons.
        hs.minimapImage = Raw("Minimap", hudT, Tex("minimap"));
        hs.minimapBorder = Obj("MinimapBorder", hudT).AddComponent<Image>();

        // The 7 attribute buttons: each button's Text is also the panel's stat text.
        var attributes = new (string name, string field, Action<AttributeButtonScript> act)[] {
            ("Damage Button", "damageText", a => a.changeDamage()),
            ("Armor Button", "armorText", a => a.changeArmor()),
            ("Critical Chance Button", "critChanceText", a => a.changeCriticalChance()),
            ("Critical Damage Button", "critDmgText", a => a.changeCriticalDmg()),
            ("Speed Button", "speedText", a => a.changeSpeed()),
            ("MaxHP Button", "maxhpText", a => a.changeMaxHP()),
            ("Regen Speed Button", "regenText", a => a.changeRegenSpeed()),
        };
        foreach (var (name, field, act) in attributes)
        {
            AttributeButtonScript abs = null;
            // An empty label still creates the child Text, which GetComponentInChildren finds.
            // That Text becomes both the button's txt and the panel's stat field, such as
            // damageText for the Damage Button.
            var b = Btn(name, ap.transform, "", () => act(abs));
            abs = b.gameObject.AddComponent<AttributeButtonScript>();
            abs.txt = b.GetComponentInChildren<Text>();
            // The tuple's field name selects the AttributePanelScript field through reflection.
            Set(aps, field, abs.txt);
        }

        // Item panel (tag ItemPanel): 8 slots, a drag image and the info panel.
        var ip = Obj("ItemPanel", hudT, default, "ItemPanel");
        var ips = ip.AddComponent<ItemPanelScript>();
        ip.AddComponent<UIMouseScript>();
        hs.itemPanel = ip;
        ips.emptySlotTexture = empty;
        // items is filled from index 1, so item1..item22 take items[1]..items[22] and index 0 is
        // never read.
        for (int i = 1; i <= 22; i++)
            Set(ips, "item" + i, items[i]);
        var dragImage = Raw("Drag Image", ip.transform, empty);
        // The drag image starts disabled, and all eight slots share it.
        dragImage.enabled = false;
        for (int i = 1; i <= 8; i++)
        {
            // A null label means no Text child, so the icon is the first RawImage under the button
            // and the Key label comes after it.
            var slot = Btn("Slot" + i, ip.transform, null, null);
            Raw("Slot" + i + " Icon", slot.transform, empty); // first RawImage below the button: the slot's item
            var sbs = slot.gameObject.AddComponent<SlotButtonScript>();
            // Both right-button events are created here; only the press is wired, to SellItem.
            sbs.onRightDown = new SlotButtonScript.RightButton();
            sbs.onRightUp = new SlotButtonScript.RightButton();
            sbs.onRightDown.AddListener(sbs.SellItem);
            sbs.slotImageDrag = dragImage;
            // The shortcut label shows the slot number, 1 to 8.
            sbs.shortkey = Label("Slot" + i + " Key", slot.transform, "" + i);
            Set(ips, "slot" + i + "Button", slot);
        }
        var info = ips.itemInfoPanel = Obj("Item Info", ip.transform);
        info.AddComponent<Image>();
        ips.itemTitle = Label("Item Title", info.transform, "");
        ips.itemDescription = Label("Item Description", info.transform, "");
        ips.itemSell = Label("Item Sell", info.transform, "");
        ips.itemBuy = Label("Item Buy", info.transform, "");

        // The 22 shop buttons; the name picks the item.
        for (int i = 1; i <= 22; i++)
        {
            ShopButtonScript sbs = null;
            // The click reads sbs after the ShopButtonScript is added. The icon is added before
            // the border, so it is the first RawImage under ItemN.
            var b = Btn("Item" + i, sp.transform, null, () => sbs.BuyItem());
            Raw("Item" + i + " Icon", b.transform, items[i]);
            sbs = b.gameObject.AddComponent<ShopButtonScript>();
            // The border RawImage has no texture, so Show does not list it.
            sbs.border = Raw("Item" + i + " Border", b.transform, null);
        }

        // Tips panel (+ mini, + previous/next buttons).
        var tp = Obj("Tips Panel", hudT);
        var tps = tp.AddComponent<TipsPanelScript>();
        tp.AddComponent<UIMouseScript>();
        tps.titleText = Label("Tips Title", tp.transform, "");
        tps.tipsText = Label("Tips Text", tp.transform, "");
        var tpMini = tps.tipsPanelMini = Obj("Tips Panel Mini", hudT);
        tpMini.AddComponent<UIMouseScript>();
        Label("Tips Mini Text", tpMini.transform, "T - Tips");
        foreach (var next in new[] { true, false })
        {
            TipsButtonScript tbs = null;
            // Each foreach iteration has its own next, so the first button steps forward and the
            // second steps back.
            var b = Btn(next ? "Next Tip" : "Previous Tip", tp.transform, next ? ">" : "<", () => tbs.changeTips(next));
            tbs = b.gameObject.AddComponent<TipsButtonScript>();
        }

        // Timer, enemy hover panel, end-of-game panels.
        var timer = Obj("Timer", hudT, default, "Timer");
        timer.AddComponent<TimerScript>();
        Label("Timer Text", timer.transform, "");
        var ep = Obj("EnemyPanel", hudT, default, "EnemyPanel");
        ep.AddComponent<EnemyPanelScript>();
        Label("Enemy Panel Text", ep.transform, "");
        // This panel is tagged CongratsPanel and left active when built.
        Panel("Congrats Panel", hudT, "Congratulations, the Cyclop is dead!", "CongratsPanel");
        return h;
    }

    // ---------------------------------------------------------------- the hero

    static OcerlordController BuildHero(Vector3 pos, Hud hud, PlayerSpawnerScript spawner)
    {
        // The hero is tagged Player, which the HUD scripts need in order to start.
        var hero = Obj("Hero", null, pos, "Player");
        var oc = hero.AddComponent<OcerlordController>();
        oc.baseHP = 1000;
        oc.baseDamage = 50;
        oc.armor = 10;
        oc.speed = 0.7f;
        oc.regenSpeed = 2;
        oc.criticalPercent = 50;
        oc.criticalChance = 10;
        oc.lvl = 1;
        // Starting stats of a new hero; money 3000 is its shop budget at the start.
        oc.money = 3000;
        hero.AddComponent<NavMeshAgent>();
        var capsule = hero.AddComponent<CapsuleCollider>();
        capsule.isTrigger = true;
        capsule.radius = 0.5f;
        capsule.height = 3;
        // This renderer is what Show checks when it marks the hero out of view.
        hero.AddComponent<SkinnedMeshRenderer>();
        oc.sword = Obj("Sword", hero.transform, V(0.5f, 1, 0.3f));
        oc.shield = Obj("Shield", hero.transform, V(-0.5f, 1, 0.3f));
        // The attack spawn is 1.5 ahead of the hero and the damage numbers 3 above it, both as
        // children so they move with it.
        oc.attackSpawn = Obj("AttackSpawn", hero.transform, V(0, 0, 1.5f)).transform;
        oc.dmgCanvasSpawn = Obj("HeroDmgSpawn", hero.transform, V(0, 3, 0)).transform;
        oc.healthSlider = hud.heroHealth;
        oc.playerSpawner = spawner;
        // Only level builds set dmgCanvas before the hero is built, so only there does the hero
        // get damage numbers and attack zones.
        if (dmgCanvas)
        {
            oc.dmgCanvas = dmgCanvas;
            var sword = Obj("SwordZone");
            // The sword zone is a 2.5 by 3 by 2.5 box and the kick zone a sphere of radius 1.2,
            // both triggers kept as prefabs.
            Box(sword, V(2.5f, 3, 2.5f));
            sword.AddComponent<SwordScript>();
            sword.AddComponent<DamageZoneScript>();
            oc.swordZone = Prefab(sword);
            var kick = Obj("KickZone");
            Sphere(kick, 1.2f);
            kick.AddComponent<KickScript>();
            kick.AddComponent<DamageZoneScript>();
            oc.kickZone = Prefab(kick);
        }
        return oc;
    }

    // ---------------------------------------------------------------- shared prefabs of a level

    static GameObject dmgCanvas;   // floating damage number
    static Image mapIcon;          // minimap icon

    static GameObject DmgCanvas()
    {
        var root = Obj("DmgCanvas");
        root.AddComponent<Rigidbody>();
        // The root has a Rigidbody and the script; the number itself is the DmgText under the
        // child canvas, starting at "0".
        var dcs = root.AddComponent<DmgCanvasScript>();
        dcs.canvas = Obj("DmgCanvas Canvas", root.transform).AddComponent<Canvas>();
        Label("DmgText", dcs.canvas.transform, "0");
        return Prefab(root);
    }

    static Image MapIcon()
    {
        var icon = Obj("Map Icon").AddComponent<Image>();
        icon.gameObject.AddComponent<MinimapImageDestroyer>();
        // Every minimap icon clones this Image, which carries MinimapImageDestroyer.
        return Prefab(icon);
    }

    /// <summary>Health bar canvas, level text, damage numbers, hover detector and minimap icon.</summary>
    static HealthScript Health(GameObject go, float canvasHeight)
    {
        var hs = go.AddComponent<HealthScript>();
        // The canvas floats canvasHeight above the object's pivot, and damage numbers spawn 0.5
        // higher: for an enemy at 3.5 the spawn point is at 4.0.
        var canvas = hs.EnemyCanvas = Obj(go.name + " Canvas", go.transform, V(0, canvasHeight, 0)).AddComponent<Canvas>();
        hs.healthSlider = Bar(go.name + " Health", canvas.transform);
        hs.levelText = Label(go.name + " Level", canvas.transform, "1");
        // Reads the static prefabs, so BuildLevel must have set them before any call to Health.
        hs.dmgCanvas = dmgCanvas;
        hs.dmgCanvasSpawn = Obj(go.name + " DmgSpawn", go.transform, V(0, canvasHeight + 0.5f, 0)).transform;
        // Putting the detector on the object itself places it in Chain, so enter and exit on an
        // enemy's name reach it.
        go.AddComponent<MouseOverDetector>();
        go.AddComponent<MakeMapObject>().icon = mapIcon;
        return hs;
    }

    /// <summary>A damage sphere spawned by melee attacks (destroyed after 0.5 s or on its first hit).</summary>
    static GameObject DamageSphere(string name, float radius)
    {
        var d = Obj(name);
        Sphere(d, radius);
        d.AddComponent<EnemyDmgScript>();
        d.AddComponent<DamageZoneScript>();
        return Prefab(d);
    }

    // ---------------------------------------------------------------- enemies

    /// <summary>
    /// An enemy prefab. kind: "monster" (Animator, axe weapon), "troll" (legacy Animation, damage
    /// spheres), "tripod" (Animator, ranged), "cyclop" (legacy Animation, boss).
    /// </summary>
    static GameObject Enemy(string name, string kind, bool mobile = false, Transform basePoint = null)
    {
        // Any kind other than monster, troll or tripod falls through to EnemyCyclop.
        string tag = kind == "monster" ? "EnemyMonster" : kind == "troll" ? "EnemyTroll" : kind == "tripod" ? "EnemyTripod" : "EnemyCyclop";
        var e = Obj(name, null, default, tag);
        var capsule = e.AddComponent<CapsuleCollider>();
        capsule.isTrigger = true;
        // The cyclop's body radius is 1, all other kinds 0.6.
        capsule.radius = kind == "cyclop" ? 1 : 0.6f;
        capsule.height = 3;
        e.AddComponent<NavMeshAgent>().speed = 3.5f;
        e.AddComponent<SkinnedMeshRenderer>();
        e.AddComponent<ViewDistance>().skinned = true;
        bool animator = kind == "monster" || kind == "tripod";
        if (animator) e.AddComponent<Animator>();
        else e.AddComponent<Animation>();

        var hs = Health(e, 3.5f);
        hs.basePoint = basePoint;
        var ms = e.AddComponent<MovementScript>();
        ms.mobile = mobile;
        // HealthScript and MovementScript share the same move zone object, radius 10.
        ms.moveZone = hs.moveZone = Zone("MoveZone", e.transform, 10);
        ms.homeZone = Zone("HomeZone", e.transform, 1);
        if (kind == "tripod")
        {
            ms.ranged = true;
            // Ranged tripods get a shoot zone of 8 and a bullet prefab instead of an attack zone
            // and damage spheres.
            ms.shootZone = Zone("ShootZone", e.transform, 8);
            ms.bulletSpawn = Obj("BulletSpawn", e.transform, V(0, 1.3f, 1)).transform;
            var bullet = Obj(name + " Bullet");
            bullet.AddComponent<TripodBullet>().speed = 20;
            bullet.AddComponent<Rigidbody>();
            Sphere(bullet, 0.3f);
            var bulletDmg = Obj(name + " Bullet Damage", bullet.transform);
            Sphere(bulletDmg, 0.3f);
            bulletDmg.AddComponent<TurretDmgScript>();
            // The bullet prefab carries its damage sphere as a child, both radius 0.3.
            ms.bulletObject = Prefab(bullet);
        }
        else
        {
            float reach = kind == "cyclop" ? 3 : 2; // the damage spheres land where the attack zone starts the attack
            ms.attackZone = Zone("AttackZone", e.transform, reach);
            // The first spawn sits half a unit inside the reach, 1.5 ahead for most kinds and 2.5
            // for the cyclop. The second spawn is shifted 0.5 to the right.
            ms.dmgSpawn = Obj("DmgSpawn1", e.transform, V(0, 0, reach - 0.5f)).transform;
            ms.dmgSpawn2 = Obj("DmgSpawn2", e.transform, V(0.5f, 0, reach - 0.5f)).transform;
            // Damage spheres have radius 1.5 for the cyclop and 1 for the others.
            ms.damageObject = DamageSphere(name + " Damage", kind == "cyclop" ? 1.5f : 1);
        }
        if (kind == "monster")
        {
            // The axe hurts while the Animator's attack states (Move 2 and 3) hold "Attacking".
            var axe = Obj("Axe1", e.transform, V(0, 0, 1.2f));
            // The axe collider starts disabled, so it touches nothing until it is enabled again.
            Box(axe, V(2, 3, 2)).enabled = false;
            var eds = axe.AddComponent<EnemyDmgScript>();
            eds.weapon = true;
            axe.AddComponent<DamageZoneScript>().weapon = true;
            ms.weapon1 = axe.transform;
            var anim = e.GetComponent<Animator>();
            Host.AddState(anim, "Move", 2, new AnimatorSubStateScript { attack = true });
            Host.AddState(anim, "Move", 3, new AnimatorSubStateScript { attack = true });
        }
        // Enemies are returned as prefabs for the bases and the totem to spawn.
        return Prefab(e);
    }

    /// <summary>A turret prefab: body (root, HealthScript) and a turning head (TurretControllerSimple).</summary>
    static GameObject Turret(string canon)
    {
        var t = Obj("Turret " + canon, null, default, "EnemyTurret");
        Box(t, V(2, 2, 2));
        t.AddComponent<MeshRenderer>();
        t.AddComponent<ViewDistance>();
        var hs = Health(t, 3);
        hs.turret = true;
        hs.canon = canon;
        hs.body = t.transform;
        // The death material's name is the only thing set; the material is otherwise blank.
        hs.deathMaterial = new Material { name = "dead turret" };
        var head = Obj("Head", t.transform, V(0, 1, 0));
        head.AddComponent<CapsuleCollider>().isTrigger = true;
        head.AddComponent<MeshRenderer>();
        Sphere(head, 15); // detection range
        hs.head = head.transform;
        var tc = head.AddComponent<TurretControllerSimple>();
        tc.canon = canon;
        tc.rotationSpeed = 5;
        tc.maxBullet = 10;
        tc.chargeSpeed = 2;
        tc.body = t.transform;
        // The cartridge bar's max of 10 matches maxBullet and sits on the turret's health canvas.
        tc.cartridgeSlider = Bar("Cartridge", hs.EnemyCanvas.transform, 10);
        tc.shootZone = Zone("ShootZone", head.transform, 12);
        // The canon names "1 canon", "2 canon" and "6 canon" build barrels; "redFirer" and
        // "blueFirer" build a flame instead.
        if (canon.EndsWith("canon"))
        {
            // The leading digit gives the barrel count: '6' - '0' is 6, so bulletSpawn1..6 are
            // set.
            int n = canon[0] - '0';
            for (int i = 1; i <= n; i++)
                Set(tc, "bulletSpawn" + i, Obj("BulletSpawn" + i, head.transform, V(0.3f * i - 0.3f * (n + 1) / 2, 0, 1.2f)).transform);
            var bullet = Obj("Turret Bullet");
            bullet.AddComponent<TurretBulletSimple>();
            bullet.AddComponent<Rigidbody>();
            var bulletDmg = Obj("Turret Bullet Damage", bullet.transform);
            Sphere(bulletDmg, 0.3f);
            bulletDmg.AddComponent<TurretDmgScript>();
            bulletDmg.AddComponent<MeshRenderer>();
            tc.bullet = Prefab(bullet);
            var fire = Obj("Muzzle Fire");
            fire.AddComponent<TurretBulletFire>();
            tc.fire = Prefab(fire);
        }
        else
        {
            // Any firer name other than redFirer gets the blue flame.
            bool red = canon == "redFirer";
            var flame = Obj(red ? "RedFlame" : "BlueFlame", head.transform, V(0, 0, 1.2f)).AddComponent<ParticleSystem>();
            flame.gameObject.AddComponent<ParticleDmgScript>();
            if (red) tc.redFire = flame; else tc.blueFire = flame;
            var light = tc.flameLight = Obj("FlameLight", head.transform, V(0, 0, 2)).AddComponent<Light>();
            // The flame light starts switched off at zero intensity.
            light.intensity = 0;
            light.enabled = false;
        }
        return Prefab(t);
    }

    /// <summary>An enemy base: countdown Text and zone RawImage in its canvas, a trigger (tag EnemyZone).</summary>
    static EnemyHomeScript Base(string name, Vector3 pos, float radius, params Vector3[] spots)
    {
        var b = Obj(name, null, pos, "EnemyZone");
        Sphere(b, radius);
        var ehs = b.AddComponent<EnemyHomeScript>();
        // respawnTimeMin is set to 1 for every base.
        ehs.respawnTimeMin = 1;
        var canvas = Obj(name + " Canvas", b.transform, V(0, 4, 0));
        canvas.AddComponent<Canvas>();
        Label(name + " Timer", canvas.transform, "");
        // The zone picture's texture is named "zone", which is how Show lists it.
        ehs.zone = Raw(name + " Zone", canvas.transform, Tex("zone"));
        // The spots become spot1, spot2 and so on, in order and relative to the base; three spots
        // set spot1..spot3.
        for (int i = 0; i < spots.Length; i++)
            Set(ehs, "spot" + (i + 1), Obj(name + " Spot" + (i + 1), b.transform, spots[i]).transform);
        return ehs;
    }

    // ---------------------------------------------------------------- 2 and 3: the levels

    static void BuildLevel(bool totemLevel)
    {
        // Length 23, so indices 1..22 match the item numbers.
        var items = new Texture2D[23];
        for (int i = 1; i <= 22; i++)
            items[i] = Tex("item" + i);
        var empty = Tex("emptyslot");
        // These static prefabs must exist before BuildHud, BuildHero or any Health call reads
        // them.
        dmgCanvas = DmgCanvas();
        mapIcon = MapIcon();

        var hud = BuildHud(true, items, empty);

        // Player spawner: respawn countdown Text, tomb, player panel.
        var spawnerGo = Obj("PlayerSpawner", hud.root.transform);
        var spawner = spawnerGo.AddComponent<PlayerSpawnerScript>();
        Label("Respawn Text", spawnerGo.transform, "");
        // The tomb stands at the origin, where the hero is placed.
        spawner.tomb = Obj("Tomb", null, V(0, 0, 0));
        spawner.tomb.AddComponent<MeshRenderer>();
        spawner.playerPanel = hud.playerPanel;
        BuildHero(V(0, 0, 0), hud, spawner);

        // Camera rig: follows the hero until the hero is inside the camera collider.
        var rig = Obj("CameraRig", null, V(0, 0, -40));
        var cs = rig.AddComponent<CameraScript>();
        cs.cameraSpeed = 4;
        // The camera sits 20 above the rig, so it starts at (0, 20, -40) in world space.
        var cam = MainCamera("Main Camera", rig.transform, V(0, 20, 0));
        // The sepia effect is present but starts disabled.
        cam.gameObject.AddComponent<SepiaTone>().enabled = false;
        var camCollider = Obj("CameraCollider", rig.transform, default, "CameraCollider");
        Box(camCollider, V(1, 1, 1));
        camCollider.AddComponent<CameraDetector>();

        // Sun, lamps, music, names.
        var sun = Obj("Sun", null, V(0, 50, 0), "Sun");
        sun.transform.eulerAngles = V(50, 30, 0);
        sun.AddComponent<Light>();
        sun.AddComponent<SunScript>().speed = 10;
        // Two lamps, at x = 5 and x = -5, with a light of intensity 5 and a fire particle each;
        // Show counts their lights.
        foreach (var (name, x) in new[] { ("Lamp1", 5f), ("Lamp2", -5f) })
        {
            var lamp = Obj(name, null, V(x, 3, 5));
            var ls = lamp.AddComponent<LightScript>();
            ls.l = lamp.AddComponent<Light>();
            ls.l.intensity = 5;
            ls.ps = Obj(name + " Fire", lamp.transform).AddComponent<ParticleSystem>();
            ls.withParticle = true;
        }
        var music = Obj("Soundtrack");
        music.AddComponent<AudioSource>();
        music.AddComponent<SoundtrackScript>();
        Obj("NameGenerator", null, default, "NameGenerator").AddComponent<NameGenerator>();

        // Enemy bases: regular, turrets, firers, boss.
        var monsters = Base("Monster Base", V(30, 0, 0), 12, V(0, 0, -3), V(3, 0, 0), V(0, 0, 3));
        monsters.enemy1 = Enemy("Monster Green", "monster");
        monsters.enemy2 = Enemy("Troll", "troll");
        monsters.enemy3 = Enemy("Tripod", "tripod");

        var turrets = Base("Turret Base", V(0, 0, 35), 8, V(0, 0, 0));
        turrets.Turret = true;
        // spot1 was set by Base just above, so turretSpot is the base's own spot.
        turrets.turretSpot = turrets.spot1;
        turrets.turretObject1 = Turret("1 canon");
        turrets.turretObject2 = Turret("2 canon");
        turrets.turretObject3 = Turret("6 canon");
        // The counts match the objects assigned: three turrets here, two firers, and one boss
        // below.
        turrets.turretCount = 3;

        var firers = Base("Firer Base", V(-35, 0, 30), 8, V(0, 0, 0));
        firers.Turret = true;
        firers.turretSpot = firers.spot1;
        firers.turretObject1 = Turret("redFirer");
        firers.turretObject2 = Turret("blueFirer");
        firers.turretCount = 2;

        var boss = Base("Boss Base", V(40, 0, 40), 10, V(0, 0, 0));
        boss.Boss = true;
        boss.bossObject1 = Enemy("Cyclop", "cyclop");
        boss.bossCount = 1;

        if (!totemLevel)
            BuildRunestone(hud);
        else
            BuildTotem(hud);
    }

    /// <summary>Level 1: the runestone and a base of mobile enemies that go for it.</summary>
    static void BuildRunestone(Hud hud)
    {
        var stone = Obj("Runestone", null, V(0, 0, -25), "Runestone");
        stone.AddComponent<MeshRenderer>();
        stone.AddComponent<ViewDistance>();
        var hs = Health(stone, 4);
        hs.runestone = true;
        stone.AddComponent<RunestoneScript>().gameOverPanel = Panel("Game Over Panel", hud.root.transform, "GAME OVER - the runestone is destroyed");
        Box(Obj("RunestoneBody", stone.transform, default, "RunestoneBody"), V(2, 4, 2));
        Obj("RunestoneHeart", stone.transform, V(0, 1.5f, 0));

        // The raiders start 60 units west, at the runestone's z, and their enemies are built as
        // mobile.
        var raiders = Base("Raider Base", V(-60, 0, -25), 8, V(0, 0, -3), V(3, 0, 0), V(0, 0, 3));
        raiders.enemy1 = Enemy("Troll Raider", "troll", true);
        raiders.enemy2 = Enemy("Monster Red", "monster", true);
        raiders.enemy3 = Enemy("Tripod Raider", "tripod", true);
    }

    /// <summary>Level 2: the totem, its waves of npcs, healing/damaging particles and victory panel.</summary>
    static void BuildTotem(Hud hud)
    {
        var totem = Obj("totem#1", null, V(0, 0, -30), "Totem");
        Sphere(totem, 12); // range: heals wounded enemies, sends damage particles to the hero
        totem.AddComponent<MeshRenderer>();
        totem.AddComponent<ViewDistance>();
        var hs = Health(totem, 5);
        hs.totem = true;
        hs.deathMaterial = new Material { name = "dead totem" };
        var zone = Obj("TotemZone", totem.transform, default, "EnemyZone"); // home of its npcs
        // Its zone, radius 14, is wider than the totem's own range of 12.
        Sphere(zone, 14);
        var ts = totem.AddComponent<TotemScript>();
        ts.dmgCanvas = dmgCanvas;
        ts.dmgCanvasSpawn = hs.dmgCanvasSpawn;
        ts.congratsObject = Panel("Totem Congrats Panel", hud.root.transform, "Congratulations, the totem is destroyed! R: replay, Escape: menu");
        ts.particleSpawner = Obj("ParticleSpawner", totem.transform, V(0, 4, 0)).transform;
        var particle = Obj("HealParticle").AddComponent<ParticleSystem>();
        particle.gameObject.AddComponent<ParticleDmgScript>();
        particle.gameObject.AddComponent<ParticleFollowObject>();
        // The heal particle is a prefab; its ParticleDmgScript target is what the hit command
        // matches clones by.
        ts.healParticle = Prefab(particle);
        var npcs = new[] { ("Totem Troll", "troll"), ("Totem Tripod", "tripod"), ("Monster Dark", "monster") };
        for (int i = 0; i < npcs.Length; i++)
        {
            // The spawners sit at x = 4i - 4, that is -4, 0 and 4, each 4 ahead of the totem.
            var spawnPoint = Obj("NpcSpawner" + (i + 1), totem.transform, V(4 * i - 4, 0, 4)).transform;
            Set(ts, "npcSpawner" + (i + 1), spawnPoint);
            // Each npc is a non-mobile enemy whose basePoint is its own spawner; npc1..3 and
            // npcSpawner1..3 are set by field name.
            Set(ts, "npc" + (i + 1), Enemy(npcs[i].Item1, npcs[i].Item2, false, spawnPoint));
        }
    }
}
