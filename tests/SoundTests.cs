/*
 * Checks the FMOD events the game starts: swing and weapon-hit sounds in battle, hits between bare
 * blade objects, war-machine hits from explosions, a knight's armor loop, random clip picks and
 * menu hover, click and music. The helpers count playing instances by event path through
 * RuntimeManager.CreatedInstances and read each instance's damageStrength parameter, which the
 * asserts use as the measure of how hard a hit was.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : Game
{
    /// <summary>
    /// Team 1 colors are applied right after instantiation, as the other unit tests do.
    /// </summary>
    static UnitHandler Spawn(string path, Vector3 at)
    {
        UnitHandler unit = ((GameObject)Object.Instantiate(Resources.Load(path), at, Quaternion.identity)).GetComponent<UnitHandler>();
        unit.SetColors(1, true);
        return unit;
    }

    static float Strength(FMOD.Studio.EventInstance sound)
    {
        sound.getParameterValue("damageStrength", out float value);
        return value;
    }

    static int Count(string path)
    {
        // Counts only instances that are still playing, so stopped or finished sounds are left
        // out.
        return FMODUnity.RuntimeManager.CreatedInstances.Count(i => i.Path == path && i.IsPlaying);
    }

    /// <summary>
    /// Builds a thin box with a rigidbody that moves at the given velocity without gravity. Its
    /// CheckForWeaponSounds gets the weapon-hit and ground-hit events through private fields.
    /// </summary>
    static void Blade(Vector3 at, Vector3 velocity)
    {
        GameObject go = new GameObject("Blade");
        go.transform.position = at;
        go.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 1);
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = velocity;
        CheckForWeaponSounds sounds = go.AddComponent<CheckForWeaponSounds>();
        Engine.SetField(sounds, "mWeaponOnWeaponHit", Prefabs.WeaponHit);
        Engine.SetField(sounds, "mWeaponOnGroundHit", Prefabs.GroundHit);
    }

    [Fact]
    public void BattlePlaysSwingsAndWeaponHits()
    {
        OpenSandbox();
        Place(0, Red[0], Red[1]);
        Place(1, Blue[0]);
        Host.Click("StartButton");
        Assert.True(Host.FramesUntil(() => Sound(Prefabs.WeaponHit) != null, 3000));
        Assert.True(Sound(Prefabs.Swing).IsPlaying);
        Assert.True(Strength(Sound(Prefabs.WeaponHit)) > 0);
    }

    [Fact]
    public void BladesSoundOnBladesAndGroundOnly()
    {
        // The second blade moves at 10 toward the still first blade 1.2 units away, and the third
        // falls at 4 from just above the ground. The fourth blade moves at 10 toward Post, a plain
        // collider with no rigidbody or sound component.
        Blade(new Vector3(0, 5, 0), Vector3.zero);
        Blade(new Vector3(0, 5, 1.2f), new Vector3(0, 0, -10));
        Blade(new Vector3(5, 0.1f, 0), new Vector3(0, -4, 0));
        Blade(new Vector3(10, 5, 0), new Vector3(0, 0, -10));
        new GameObject("Post").AddComponent<BoxCollider>().transform.position = new Vector3(10, 5, -0.5f);
        Host.Frames(3);

        // Two weapon hits and one ground hit are expected, with strengths of 10 and 4 that match
        // the speeds set above.
        Assert.Equal(2, Count(Prefabs.WeaponHit));
        Assert.Equal(10, Strength(Sound(Prefabs.WeaponHit)), 3);
        Assert.Equal(1, Count(Prefabs.GroundHit));
        Assert.Equal(4, Strength(Sound(Prefabs.GroundHit)), 3);
    }

    [Fact]
    public void ExplosionOnWarMachinePlaysItsHit()
    {
        OpenSandbox();
        Spawn("Units/Medieval/Peasant", new Vector3(2, 0, 0));
        UnitHandler hwacha = Spawn("Units/Asian/Hwacha", Vector3.zero);
        // The explosion is placed between the peasant and the hwacha, and exactly one war-machine
        // hit instance must be playing one frame later.
        Object.Instantiate(Resources.Load("Explosion"), new Vector3(1, 1, 0), Quaternion.identity);
        Host.Frames(1);
        Assert.Equal(1, Count("event:/Warmachines/Hit"));
        Assert.Equal(60, Strength(Sound("event:/Warmachines/Hit")));
    }

    [Fact]
    public void KnightRattlesUntilDeath()
    {
        UnitHandler knight = Spawn("Units/Medieval/Knight", Vector3.zero);
        FMOD.Studio.EventInstance loop = Sound("event:/Units/ArmorRattle");
        Host.Frames(5);
        Assert.True(loop.IsPlaying);
        // A hit of 1000 kills the knight, and one frame later the armor loop must be both stopped
        // and released.
        knight.TakeDamage(1000, Vector3.up, "test", Vector3.zero);
        Host.Frames(1);
        Assert.False(loop.IsPlaying);
        Assert.True(loop.IsReleased);
    }

    [Fact]
    public void RandomSoundPicksAmongAllClips()
    {
        AudioClip[] clips = { new AudioClip(), new AudioClip() };
        HashSet<AudioClip> picked = new HashSet<AudioClip>();
        // Twenty objects each pick one of the two clips, and the test passes only if both clips
        // were picked at least once.
        for (int i = 0; i < 20; i++)
        {
            GameObject go = new GameObject("Cluck");
            AudioSource source = go.AddComponent<AudioSource>();
            go.AddComponent<PlayRandomSound>().clips = clips;
            Host.Frames(1);
            picked.Add(source.clip);
        }
        // Sorting the set by each clip's array index removes the dependence on HashSet order, so
        // equality holds only when both clips, and nothing else, were picked.
        Assert.Equal(clips, picked.OrderBy(c => System.Array.IndexOf(clips, c)));
    }

    [Fact]
    public void MenuHoverClickAndOneMusicAtATime()
    {
        Host.Hover("SandboxButton");
        Assert.True(Sound("event:/UI/Hover").IsPlaying);
        Assert.Null(Sound("event:/UI/Click"));
        Host.Click("SandboxButton");
        Assert.True(Sound("event:/UI/Click").IsPlaying);
        FMOD.Studio.EventInstance menuMusic = Sound("event:/Music/Menu");
        Assert.True(menuMusic.IsPlaying);

        // Switching from sandbox to campaign must start a new menu music instance and release the
        // old one, leaving one playing.
        Host.Click("BackButton");
        Host.Click("CampaignButton");
        Assert.NotSame(menuMusic, Sound("event:/Music/Menu"));
        Assert.Equal(1, Count("event:/Music/Menu"));
        Assert.True(menuMusic.IsReleased);
    }
}
