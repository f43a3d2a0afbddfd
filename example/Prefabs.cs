/*
 * Builds the game's prefab assets in code and registers each under a resource path through Asset,
 * which names the root after the last path segment. Register creates the units, the Hwacha and its
 * arrow, the explosion, grenade and boulder, the end screens, and one level per campaign index.
 * Several assets are tied by name or path strings rather than references: the grenade and boulder
 * name Explosion, and levels name units by path. A unit is assembled from rigidbody parts driven
 * by PhysicsAnimation, with damage on a weapon trigger.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs the game loads from Resources: units of three factions, the arrow, grenade,
/// boulder and explosion, the game-over screen and the campaign levels.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Event paths used by more than one asset: Swing by every unit, GroundHit by the unit blade
    /// and by the boulder.
    /// </summary>
    public const string Swing = "event:/Weapons/Swing";
    public const string WeaponHit = "event:/Weapons/WeaponOnWeapon";
    public const string GroundHit = "event:/Weapons/WeaponOnGround";

    public static void Register()
    {
        // Arguments run path, cost, health, speed, attack speed, damage and armored; the knight
        // costs 150 against the peasant's 50 and is the only armored unit.
        Unit("Units/Medieval/Peasant", 50, 60, 3, 1, 10, false);
        Unit("Units/Medieval/Knight", 150, 150, 2, 1.5f, 25, true);
        // NetPeasant repeats the peasant's numbers under Units/Misc, outside the Units/Medieval
        // folder that MainScene loads into the UnitDatabase.
        Unit("Units/Misc/NetPeasant", 50, 60, 3, 1, 10, false);
        Hwacha("Units/Asian/Hwacha", 300);
        Arrow("ArrowHwacha");
        Explosion("Explosion");
        Grenade("Grenade");
        Boulder("Boulder");
        GameOverScreen();
        // One level per index from 0 to TABS_Constants.P_NumberOfLevels minus one.
        for (int i = 0; i < TABS_Constants.P_NumberOfLevels; i++)
        {
            Level(i);
        }
    }

    static GameObject Asset(string path)
    {
        // Units/Medieval/Knight gives Knight; for Explosion, LastIndexOf returns -1, so the
        // substring starts at 0 and keeps the whole name.
        GameObject root = Make.Obj(path.Substring(path.LastIndexOf('/') + 1));
        Resources.Register(path, root);
        return root;
    }

    /// <summary>
    /// A walking unit: torso with head, arms and a weapon that swings at the target and damages
    /// what it passes through.
    /// </summary>
    public static GameObject Unit(string path, int cost, float health, float speed, float attackSpeed, float damage, bool armored)
    {
        GameObject root = Asset(path);
        root.tag = "Unit";
        UnitHandler handler = root.AddComponent<UnitHandler>();
        handler.attackRange = 2;
        handler.unitType = armored ? UnitHandler.UnitType.armored : UnitHandler.UnitType.normal;

        // The torso stands at height 1 and the head 0.9 above it, so the head centre is at 1.9;
        // the arms sit 0.6 to each side.
        GameObject torso = Make.Obj("Torso", root.transform, new Vector3(0, 1, 0));
        Rigidbody torsoBody = Make.Body(torso);
        Make.Box(torso, new Vector3(0.8f, 1.2f, 0.5f));
        torso.AddComponent<PhysicsDamageChecker>();
        torso.AddComponent<MeshRenderer>();
        if (armored)
        {
            torso.AddComponent<ArmorTag>();
        }

        GameObject head = Make.Obj("Bip001 Head", torso.transform, new Vector3(0, 0.9f, 0));
        Make.Body(head);
        Make.Sphere(head, 0.3f);
        head.AddComponent<PhysicsDamageChecker>();
        head.AddComponent<FirstPersonCameraTAG>();
        Make.Obj("View", head.transform, new Vector3(0, 0, 0.2f));
        Eye eye = Make.Obj("Eyes", head.transform, new Vector3(0, 0, 0.25f)).AddComponent<Eye>();
        eye.pupil1 = Make.Obj("Pupil1", eye.transform);
        eye.pupil2 = Make.Obj("Pupil2", eye.transform);
        // The crosses start inactive while the pupils stay active.
        eye.cross1 = Make.Obj("Cross1", eye.transform, default(Vector3), false);
        eye.cross2 = Make.Obj("Cross2", eye.transform, default(Vector3), false);

        Rigidbody leftArm = Make.Body(Make.Obj("LeftArm", torso.transform, new Vector3(-0.6f, 0.2f, 0)));
        Rigidbody rightArm = Make.Body(Make.Obj("RightArm", torso.transform, new Vector3(0.6f, 0.2f, 0)));
        Transform forward = Make.Obj("Forward", torso.transform).transform;

        GameObject weapon = Make.Obj("Weapon", torso.transform, new Vector3(0.5f, 0.2f, 0.9f));
        weapon.tag = "weapon";
        // Drag 8 damps the weapon body, and the armored flag doubles as its gravity switch.
        Rigidbody weaponBody = Make.Body(weapon, 8, armored);
        // The weapon box is a trigger, so it passes through bodies while TriggerDamage deals the
        // unit's damage; the Blade child's box is solid and carries the hit-sound checker.
        Make.Box(weapon, new Vector3(0.15f, 0.15f, 1f), true);
        TriggerDamage edge = weapon.AddComponent<TriggerDamage>();
        edge.dmg = damage;
        edge.cd = 0.5f;
        edge.lifeTime = 100000;
        edge.enterDamage = true;
        GameObject blade = Make.Obj("Blade", weapon.transform);
        blade.tag = "weapon";
        Make.Box(blade, new Vector3(0.1f, 0.1f, 0.9f));
        CheckForWeaponSounds sounds = blade.AddComponent<CheckForWeaponSounds>();
        Make.Set(sounds, "mWeaponOnWeaponHit", WeaponHit);
        Make.Set(sounds, "mWeaponOnGroundHit", GroundHit);
        // The FixedJoint locks the weapon body to the right arm.
        rightArm.gameObject.AddComponent<FixedJoint>().connectedBody = weaponBody;
        if (armored)
        {
            // The knight's sword is heavy: gravity pulls it and the grip holds it up.
            HoldWeapon hold = weapon.AddComponent<HoldWeapon>();
            hold.rig = weaponBody;
            hold.force = 9.81f;
            Make.Set(root.AddComponent<PlaySoundLoopWhileAlive>(), "soundLoopToPlay", "event:/Units/ArmorRattle");
        }

        PhysicsAnimation anim = root.AddComponent<PhysicsAnimation>();
        anim.torso = torsoBody;
        anim.leftArm = leftArm;
        anim.rightArm = rightArm;
        anim.forward = forward;
        // 1 << 8 is 256, a mask of MapLayer only, so the ground box counts as ground and the
        // placement areas on layer 9 do not.
        anim.groundMask = 1 << Make.MapLayer;

        UnitUIInfo info = root.AddComponent<UnitUIInfo>();
        info.Cost = cost;
        info.health = health;
        info.speed = speed;
        info.attackSpeed = attackSpeed;
        root.AddComponent<AttackHandler>();
        SwingAttack swing = root.AddComponent<SwingAttack>();
        swing.weapon1 = weaponBody;
        swing.weaponStrikeSound = Swing;
        root.AddComponent<FirstPersonCameraTarget>();
        return root;
    }

    /// <summary>A war machine that fires its rack of arrows once, then destroys itself.</summary>
    public static GameObject Hwacha(string path, int cost)
    {
        GameObject root = Asset(path);
        root.tag = "Unit";
        // Range 25 against 2 for walking units, and speed 0; the cart and head bodies below are
        // kinematic, so physics forces do not move them.
        root.AddComponent<UnitHandler>().attackRange = 25;
        UnitUIInfo info = root.AddComponent<UnitUIInfo>();
        info.Cost = cost;
        info.health = 80;
        info.speed = 0;
        info.attackSpeed = 5;
        Make.Set(root.AddComponent<WarmachineSoundhandler>(), "mMoveSound", "event:/Warmachines/Roll");

        GameObject cart = Make.Obj("Cart", root.transform, new Vector3(0, 0.6f, 0));
        Make.Body(cart).isKinematic = true;
        Make.Box(cart, new Vector3(1.4f, 1f, 2f));
        cart.AddComponent<PhysicsDamageChecker>();
        cart.AddComponent<MeshRenderer>();
        GameObject head = Make.Obj("Bip001 Head", root.transform, new Vector3(0, 1.4f, -0.6f));
        Make.Body(head).isKinematic = true;
        Make.Sphere(head, 0.3f);

        Hwacha hwacha = Make.Obj("Rack", root.transform, new Vector3(0, 1.4f, 0.5f)).AddComponent<Hwacha>();
        // Four arrows 0.3 apart, centred on the rack: i from 0 to 3 gives x -0.45, -0.15, 0.15 and
        // 0.45.
        hwacha.arrows = new GameObject[4];
        for (int i = 0; i < hwacha.arrows.Length; i++)
        {
            hwacha.arrows[i] = Make.Obj("Arrow" + i, hwacha.transform, new Vector3(-0.45f + 0.3f * i, 0, 0));
        }
        Make.Set(hwacha, "mHwachaHitSound", "event:/Warmachines/ArrowHit");
        Make.Set(hwacha, "mHwachaGroundHitSound", "event:/Warmachines/ArrowGround");
        Make.Set(hwacha, "mHwachaShootSound", "event:/Warmachines/Shoot");
        return root;
    }

    static void Arrow(string path)
    {
        GameObject arrow = Asset(path);
        // Arrows fall with gravity and no drag, the collider starts disabled, and the projectile
        // mask leaves out only PlacementLayer.
        Make.Body(arrow, 0, true);
        Make.Box(arrow, new Vector3(0.05f, 0.05f, 0.8f)).enabled = false;
        arrow.AddComponent<InterpolateFixer>();
        Projectile projectile = arrow.AddComponent<Projectile>();
        projectile.force = 2000;
        projectile.upForce = 3;
        projectile.dmg = 40;
        projectile.pierce = true;
        projectile.spawn = string.Empty;
        projectile.mask = ~(1 << Make.PlacementLayer);
        Make.Set(projectile, "mProjectileName", "arrow");
    }

    static void Explosion(string path)
    {
        GameObject root = Asset(path);
        Explosion explosion = root.AddComponent<Explosion>();
        explosion.dmg = 60;
        explosion.range = 4;
        explosion.force = 800;
        explosion.stun = 1.5f;
        AddShake shake = root.AddComponent<AddShake>();
        shake.value = 0.3f;
        shake.time = 0.4f;
    }

    static void Grenade(string path)
    {
        GameObject root = Asset(path);
        Make.Body(root, 0, true);
        Make.Sphere(root, 0.2f);
        Grenade grenade = root.AddComponent<Grenade>();
        grenade.force = 10;
        grenade.upForce = 4;
        // The grenade and the boulder refer to the Explosion asset by its registered name, not by
        // holding the object.
        grenade.spawnedObject = "Explosion";
    }

    static void Boulder(string path)
    {
        GameObject root = Asset(path);
        Make.Body(root, 0, true);
        Make.Sphere(root, 0.5f);
        BluntProjectile boulder = root.AddComponent<BluntProjectile>();
        boulder.force = 15;
        boulder.forceUp = 5;
        boulder.fuse = 0.2f;
        boulder.effectName = "Explosion";
        boulder.groundHitSoundFromParent = GroundHit;
        Make.Set(boulder, "mSoundToPlay", "event:/Weapons/Boulder");
    }

    static void GameOverScreen()
    {
        // GameComplete is built first because the game-over screen keeps it as mGameComplete; its
        // menu button calls the object's own GoToMenuScript.
        GameObject complete = Asset("GameComplete");
        complete.AddComponent<GoToMenuScript>();
        complete.AddComponent<TransitionScene>();
        Make.Label("Thanks", complete.transform, "THANKS FOR PLAYING");
        Make.Button("BackToMenu", complete.transform, "MENU", complete.GetComponent<GoToMenuScript>().ResetAndReturnToMenu);

        GameObject root = Asset("gameOverScreen");
        GameOverScreen screen = root.AddComponent<GameOverScreen>();
        // The message, win and lose labels all start inactive; the screen holds win and lose,
        // while the message label is marked only by MessageTag.
        Make.Label("Message", root.transform, string.Empty, false).gameObject.AddComponent<MessageTag>();
        screen.mWin = Make.Label("Win", root.transform, "VICTORY", false).gameObject;
        screen.mLose = Make.Label("Lose", root.transform, "DEFEAT", false).gameObject;
        screen.mGameComplete = complete;
        Make.Button("Done", root.transform, "DONE", screen.DonePlaying);
        Make.Button("Menu", root.transform, "MENU", screen.ResetAndReturnToMenu);
    }

    /// <summary>Campaign level i: (i mod 4) + 1 computer units on the blue side, the fourth a knight.</summary>
    static void Level(int i)
    {
        GameObject level = Asset(Paths.LevelPath + i);
        // n runs 0 through i mod 4: for i = 5, 5 % 4 = 1 gives two peasants; for i = 3 or 7, four
        // units with the knight at n = 3.
        for (int n = 0; n <= i % 4; n++)
        {
            string unit = n == 3 ? "Units/Medieval/Knight" : "Units/Medieval/Peasant";
            // Each child is named with the unit's full resource path; x = -3 + 2n puts up to four
            // units at -3, -1, 1 and 3, on z 8 inside the blue area.
            GameObject box = Make.Obj(unit, level.transform, new Vector3(-3 + 2 * n, 0.1f, 8));
            // Yaw 180 turns them toward the red side at negative z.
            box.transform.rotation = Quaternion.Euler(0, 180, 0);
            box.AddComponent<UnitBoxTAG>();
        }
    }
}
