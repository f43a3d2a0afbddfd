/*
 * Checks combat pieces by spawning units and projectiles straight from Resources and stepping
 * frames. It covers hwacha volleys, explosion damage against armor, stun, a second attack rate,
 * arrows against armor, weapons and pierce, trigger fire, death spikes, grenade and boulder fuses,
 * and team neon colors. Fire instantiates a prefab and returns one component, Spawn also sets team
 * colors, and Blast fires an explosion with set damage and force, then runs one frame. Crossed
 * treats a unit as killed only when it is flagged dead and its eye shows both crosses with the
 * first pupil hidden.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Game
{
    const string Peasant = "Units/Medieval/Peasant", Knight = "Units/Medieval/Knight";

    static UnitHandler Spawn(string path, int team, Vector3 at)
    {
        UnitHandler unit = Fire<UnitHandler>(path, at);
        unit.SetColors(team, true);
        return unit;
    }

    static T Fire<T>(string prefab, Vector3 at)
    {
        return ((GameObject)Object.Instantiate(Resources.Load(prefab), at, Quaternion.identity)).GetComponent<T>();
    }

    static bool Crossed(UnitHandler unit)
    {
        Eye eye = unit.GetComponentInChildren<Eye>();
        // Checking the eye too makes sure the death visuals ran, not just the dead flag.
        return unit.dead && eye.cross1.activeSelf && eye.cross2.activeSelf && !eye.pupil1.activeSelf;
    }

    static void Blast(Vector3 at, float dmg, float force = 800)
    {
        Explosion blast = Fire<Explosion>("Explosion", at);
        blast.dmg = dmg;
        blast.force = force;
        Host.Frames(1);
    }

    [Fact]
    public void HwachaVolleyKillsThenSelfDestructs()
    {
        // Two completed levels unlock the Asian faction, as the picker test shows.
        PlayerStatsAndProgress.P_CompletedLevels = 2;
        OpenSandbox();
        Host.Click("Asian");
        Place(0, Red[2]);
        Host.Click("Medieval");
        Place(0, Blue[0]);
        Host.Click("StartButton");
        UnitHandler[] units = Object.FindObjectsOfType<UnitHandler>();
        // Single throws if either team has more or fewer than one unit, which also checks the
        // placement.
        UnitHandler hwacha = units.Single(u => u.team == 1), peasant = units.Single(u => u.team == 2);

        // The peasant must die within 150 frames. The hwacha must then die within 300 more, with
        // no enemy left to attack it.
        Assert.True(Host.FramesUntil(() => peasant.dead, 150));
        Assert.True(Crossed(peasant));
        Assert.False(hwacha.dead);
        Assert.True(Host.FramesUntil(() => hwacha.dead, 300));
    }

    [Fact]
    public void ExplosionGivesArmorThirtyPercent()
    {
        OpenSandbox();
        UnitHandler knight = Spawn(Knight, 1, Vector3.zero);
        UnitHandler peasant = Spawn(Peasant, 1, new Vector3(1, 0, 0));
        // The amounts fit armor taking thirty percent against the Knight's 150 health. Thirty
        // percent of 490 is 147, which leaves the Knight alive, and 20 more adds 6 to pass 150.
        Blast(new Vector3(0.5f, 1.5f, 0), 490);
        Assert.True(Crossed(peasant));
        Assert.False(knight.dead);
        Blast(new Vector3(0.5f, 1.5f, 0), 20);
        Assert.True(Crossed(knight));
    }

    [Fact]
    public void ExplosionInTheFrameAUnitSpawnsTakesOnlyItsDamage()
    {
        // The blast is created and given 10 damage before the knight exists in the same frame.
        // Survival shows the knight takes no more than that single small blast.
        Explosion blast = Fire<Explosion>("Explosion", new Vector3(0, 1.5f, 0));
        blast.dmg = 10;
        UnitHandler knight = Spawn(Knight, 1, Vector3.zero);
        Host.Frames(1);
        Assert.False(knight.dead);
    }

    [Fact]
    public void ExplosionStunStopsWalking()
    {
        OpenSandbox();
        UnitHandler walker = Spawn(Peasant, 1, Vector3.zero);
        // A blast with zero damage and zero force still stuns. Over the first 50 frames the walker
        // stays at z 0 despite the enemy 20 units ahead, and by 100 frames it has moved past z 1.
        Blast(walker.Position, 0, 0);
        Spawn(Peasant, 2, new Vector3(0, 0, 20));
        Host.Frames(50);
        Assert.InRange(walker.Position.z, -0.1f, 0.1f);
        Host.Frames(50);
        Assert.True(walker.Position.z > 1);
    }

    /// <summary>
    /// Only Attack2 is counted, so the test sees the second attack apart from the normal one.
    /// </summary>
    class SecondAttackCounter : AttackTypeBase
    {
        public int count;
        public override void Attack() { }
        public override void Attack2() { count++; }
        public override void CloseAttack() { }
    }

    [Fact]
    public void SecondAttackKeepsItsOwnRate()
    {
        UnitHandler red = Spawn(Peasant, 1, Vector3.zero);
        Spawn(Peasant, 2, new Vector3(0, 0, 1.5f));
        // The main attack speed is set to 5 and the second rate to 0.1. Over 50 frames Attack2
        // must fire between 1 and 11 times, so it runs on its own rate and not on the slower main
        // one.
        red.GetComponent<UnitUIInfo>().attackSpeed = 5;
        red.GetComponent<AttackHandler>().rate2 = 0.1f;
        SecondAttackCounter counter = red.gameObject.AddComponent<SecondAttackCounter>();
        Assert.True(Host.FramesUntil(() => red.attacking, 100));
        Host.Frames(50);
        Assert.InRange(counter.count, 1, 11);
    }

    [Fact]
    public void ArrowStopsAtArmorPassesSwordsAndKillsUnarmored()
    {
        UnitHandler knight = Spawn(Knight, 1, Vector3.zero);
        UnitHandler peasant = Spawn(Peasant, 1, new Vector3(5, 0, 0));
        UnitHandler swordsman = Spawn(Peasant, 1, new Vector3(10, 0, 0));
        Projectile atKnight = Fire<Projectile>("ArrowHwacha", new Vector3(0, 1, -1.5f));
        Projectile atPeasant = Fire<Projectile>("ArrowHwacha", new Vector3(5, 1, -1.5f));
        // This arrow starts half a unit to the side of the third peasant. The unit must survive
        // and the arrow must end with no parent, unlike the arrow that sticks in the knight's
        // torso.
        Projectile atSword = Fire<Projectile>("ArrowHwacha", new Vector3(10.5f, 1.15f, -0.5f));
        // All three arrows carry 1000 damage, so surviving depends only on what each arrow hits.
        atKnight.dmg = atPeasant.dmg = atSword.dmg = 1000;
        UnitHandler pierced = Spawn(Peasant, 1, new Vector3(15, 0, 0));
        Projectile piercing = Fire<Projectile>("ArrowHwacha", new Vector3(15, 1, -1.5f));
        // With two pierces the arrow goes through this peasant, which survives, and the count
        // drops to one.
        piercing.NumOfPierce = 2;
        Host.Frames(2);

        Assert.False(swordsman.dead);
        Assert.Null(atSword.transform.parent);
        Assert.False(knight.dead);
        Assert.Equal(500, atKnight.attackForce);
        Assert.Same(knight.anim.torso.transform, atKnight.transform.parent);
        Assert.True(Crossed(peasant));
        Assert.False(pierced.dead);
        Assert.Equal(1, piercing.NumOfPierce);
    }

    [Fact]
    public void FireTriggerBurnsUntilItsLifeEnds()
    {
        UnitHandler peasant = Spawn(Peasant, 1, Vector3.zero);
        GameObject fire = new GameObject("Fire");
        fire.transform.position = new Vector3(0, 1, 0);
        fire.AddComponent<BoxCollider>().isTrigger = true;
        TriggerDamage burn = fire.AddComponent<TriggerDamage>();
        burn.dmg = 20;
        // The trigger deals 20 per hit but lives only 0.03 seconds, so the peasant must survive
        // the 30 frames.
        burn.lifeTime = 0.03f;
        Host.Frames(30);
        Assert.False(peasant.dead);
    }

    [Fact]
    public void DeathSpikePinsTheUnitsTarget()
    {
        UnitHandler red = Spawn(Peasant, 1, Vector3.zero);
        UnitHandler blue = Spawn(Peasant, 2, new Vector3(0, 0, 5));
        // One frame lets the red unit pick the blue one as its target before the spike gets red.
        Host.Frames(1);
        GameObject spike = new GameObject("Spike");
        spike.AddComponent<Rigidbody>();
        spike.AddComponent<DeathSpike>().SendTarget(red);
        Host.Frames(15);
        // The spike joins itself to the torso of the red unit's target, not to the red unit.
        Assert.Same(blue.anim.torso, spike.GetComponent<FixedJoint>().connectedBody);
    }

    [Fact]
    public void GrenadeExplodesOnContactOrFuse()
    {
        OpenSandbox();
        UnitHandler near = Spawn(Peasant, 1, Vector3.zero);
        Grenade landed = Fire<Grenade>("Grenade", new Vector3(1, 0.1f, 0));
        // With no throw force the grenade lies by the peasant. The peasant is still alive after
        // one frame, and four frames later the grenade is gone and the peasant is dead.
        landed.force = landed.upForce = 0;
        Host.Frames(1);
        Assert.False(near.dead);
        Host.Frames(4);
        // Unity objects compare equal to null once destroyed, which is how both grenades are
        // checked for having gone off.
        Assert.True(landed == null);
        Assert.True(Crossed(near));

        // Without gravity and with instantFuse set, this grenade hangs at height 30. It must last
        // 45 frames, be gone by 55, and leave an explosion above 29.
        Grenade aloft = Fire<Grenade>("Grenade", new Vector3(0, 30, 0));
        aloft.GetComponent<Rigidbody>().useGravity = false;
        aloft.instantFuse = true;
        Host.Frames(45);
        Assert.False(aloft == null);
        Host.Frames(10);
        Assert.True(aloft == null);
        Assert.Contains(Object.FindObjectsOfType<Explosion>(), e => e.transform.position.y > 29);
    }

    [Fact]
    public void BoulderSpawnsEffectAfterFuse()
    {
        OpenSandbox();
        // With no force and no gravity the boulder stays near the ground. By 7 frames it plays a
        // ground hit but no explosion, and by 17 frames exactly one explosion and the boulder
        // sound appear.
        BluntProjectile boulder = Fire<BluntProjectile>("Boulder", new Vector3(0, 0.3f, 0));
        boulder.force = boulder.forceUp = 0;
        boulder.GetComponent<Rigidbody>().useGravity = false;
        Host.Frames(7);
        Assert.Empty(Object.FindObjectsOfType<Explosion>());
        Assert.True(Sound(Prefabs.GroundHit).IsPlaying);
        Host.Frames(10);
        Assert.Single(Object.FindObjectsOfType<Explosion>());
        Assert.True(Sound("event:/Weapons/Boulder").IsPlaying);
    }

    [Fact]
    public void TeamNeonTintsBodyAndBeams()
    {
        UnitHandler unit = Fire<UnitHandler>(Peasant, Vector3.zero);
        GameObject beamer = new GameObject("Beamer");
        beamer.transform.SetParent(unit.transform, false);
        beamer.SetActive(false);
        BeamerColorSwitcher beams = beamer.AddComponent<BeamerColorSwitcher>();
        beams.laser = new GameObject("Laser").AddComponent<ParticleSystem>();
        beams.muzzle = new GameObject("Muzzle").AddComponent<ParticleSystem>();
        beams.ring = new GameObject("Ring").AddComponent<ParticleSystem>();
        MaterialHandler neon = Object.FindObjectOfType<MaterialHandler>();

        foreach (int team in new[] { 1, 2 })
        {
            unit.SetColors(team, true);
            Material expected = team == 1 ? neon.RedNeon : neon.BlueNeon;
            Color c = expected.GetColor("_EmissionColor");
            Assert.Same(expected, unit.rend.sharedMaterial);
            // The laser start color is the neon emission with its RGB divided by 4 and its alpha
            // kept, and the ring uses RGB divided by 16. For example, an emission of (0.8, 0.4,
            // 0.2) gives (0.2, 0.1, 0.05) for the laser and (0.05, 0.025, 0.0125) for the ring.
            Assert.Equal(new Color(c.r / 4, c.g / 4, c.b / 4, c.a), beams.laser.main.startColor);
            Assert.Equal(new Color(c.r / 16, c.g / 16, c.b / 16, c.a), beams.ring.main.startColor);
            Assert.Equal(beams.ring.main.startColor, beams.muzzle.main.startColor);
        }
    }
}
