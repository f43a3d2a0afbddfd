/*
 * Runs the network test manager with NetworkBehaviour's three role flags set by hand. One test
 * sends the held mouse position, and the other spawns a peasant per team. Dispose clears all three
 * flags so roles never carry into the next test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class NetworkTests : Game, IDisposable
{
    public void Dispose() => NetworkBehaviour.SetRoles(false, false, false);

    [Fact]
    public void HoldingTheMouseSendsItsPositionThroughCommandAndRpc()
    {
        // With the first two flags set, holding the mouse carries (300, 200) into mousePosition
        // within one frame. Once the second flag is cleared, moving the mouse leaves the value
        // unchanged.
        NetworkBehaviour.SetRoles(true, true, false);
        TestManager net = Host.Find("NetworkTest").GetComponent<TestManager>();
        Host.MouseMove(300, 200);
        Input.SetMouseButton(0, true);
        Host.Frames(1);
        Assert.Equal(new Vector3(300, 200, 0), net.mousePosition);
        NetworkBehaviour.SetRoles(true, false, false);
        Host.MouseMove(500, 100);
        Host.Frames(1);
        Assert.Equal(new Vector3(300, 200, 0), net.mousePosition);
    }

    [Fact]
    public void PSpawnsAPeasantAtEachSidesSpawnInItsColours()
    {
        // One frame runs with the first two flags set, then only the third is set and a client
        // manager is added. Pressing P must then spawn exactly two peasants, one for each team.
        NetworkBehaviour.SetRoles(true, true, false);
        Host.Frames(1);
        NetworkBehaviour.SetRoles(false, false, true);
        new GameObject("Client").AddComponent<TestManager>();
        Host.Key(KeyCode.P);
        MaterialHandler materials = UnityEngine.Object.FindObjectOfType<MaterialHandler>();
        UnitHandler[] peasants = UnityEngine.Object.FindObjectsOfType<UnitHandler>();
        Assert.Equal(2, peasants.Length);
        Check(peasants.Single(p => p.team == 1), "RedSpawn", materials.RedNeon);
        Check(peasants.Single(p => p.team == 2), "BlueSpawn", materials.BlueNeon);
    }

    /// <summary>
    /// Each peasant must be named from NetPeasant, stand within 0.5 of its side's spawn marker and
    /// share that team's neon material instance.
    /// </summary>
    static void Check(UnitHandler peasant, string spawn, Material material)
    {
        Assert.StartsWith("NetPeasant", peasant.name);
        Assert.True(Vector3.Distance(Host.Find(spawn).transform.position, peasant.transform.position) < 0.5f);
        Assert.Same(material, peasant.rend.sharedMaterial);
    }
}
