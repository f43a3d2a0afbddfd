/*
 * Checks that a pool with an initial size of two hands out distinct objects, parks a returned
 * object inactive under itself, reuses it first, and adds one object when empty. The constructor
 * sets the pool's private fields between Engine.BeginLoad and Engine.EndLoad, and xUnit builds a
 * new instance per test, so each test starts from a fresh pool.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTests : Game
{
    readonly GameObjectPool pool;

    public PoolTests()
    {
        GameObject ball = new GameObject("Ball");
        Resources.Register("Ball", ball);
        Engine.BeginLoad();
        pool = new GameObject("Pool").AddComponent<GameObjectPool>();
        Engine.SetField(pool, "m_prefab", ball);
        Engine.SetField(pool, "m_initialPoolSize", 2);
        Engine.EndLoad();
    }

    /// <summary>
    /// Counts only active clones, since FindObjectsOfType skips inactive objects and the prefab
    /// itself keeps the plain name Ball.
    /// </summary>
    static int Balls() => Object.FindObjectsOfType<Transform>().Count(t => t.name == "Ball(Clone)");

    [Fact]
    public void FetchHandsOutPooledObjectsAndReturnTakesThemBack()
    {
        // Zero despite the initial size of two, because pooled objects stay inactive until
        // fetched.
        Assert.Equal(0, Balls());
        GameObject a = pool.Fetch(), b = pool.Fetch();
        Assert.NotSame(a, b);
        Assert.Equal(2, Balls());
        pool.Return(a);
        Assert.False(a.activeSelf);
        Assert.Same(pool.transform, a.transform.parent);
        Assert.Same(a, pool.Fetch());
        Assert.True(a.activeSelf);
        Assert.Null(a.transform.parent);
    }

    [Fact]
    public void EmptyPoolGrowsByOne()
    {
        pool.Fetch();
        pool.Fetch();
        GameObject grown = pool.Fetch();
        // Three is the two pooled objects plus the one added when the pool ran dry.
        Assert.Equal(3, Balls());
        Assert.True(grown.activeInHierarchy);
    }
}
