/*
 * Checks the behaviour-tree types against leaves that return a fixed status and count their ticks.
 * The tests cover when a tree ticks its root under a period, how composites move through their
 * children over successive ticks, and how decorators map, replace or skip their child's result.
 */
using System;
using System.Linq;
using Xunit;
using static BTStatus;

public class BehaviorTreeTests : Game
{
    class Leaf : Behavior<int>
    {
        public BTStatus Result;
        public int Ticks;

        public override BTStatus Update(int context, float dt)
        {
            Ticks++;
            return Result;
        }
    }

    static Leaf L(BTStatus result) => new Leaf { Result = result };

    /// <summary>
    /// Adds one leaf per given status to the node, in order. It then ticks the node the given
    /// number of times with context 0 and step 0.1 and returns each tick's result, so a count of 0
    /// only adds the children.
    /// </summary>
    static BTStatus[] Run(Composite<int> node, int ticks, params BTStatus[] children)
    {
        foreach (BTStatus child in children)
        {
            node.AddChild(L(child));
        }
        return Enumerable.Range(0, ticks).Select(_ => node.Tick(0, 0.1f)).ToArray();
    }

    [Fact]
    public void TreeWithPeriodTicksOncePerElapsedPeriod()
    {
        Leaf root = L(RUNNING);
        BehaviorTree<int> tree = new BehaviorTree<int>(0.1f) { Root = root };
        // The counts fit one tick at the start and one at each 0.1 boundary passed: 0.35 s gives
        // 4, 0.39 s still 4, 0.41 s gives 5. With Period 0, one Update gives exactly one tick,
        // even for a whole second.
        tree.Update(0.35f);
        Assert.Equal(4, root.Ticks);
        tree.Update(0.04f);
        Assert.Equal(4, root.Ticks);
        tree.Update(0.02f);
        Assert.Equal(5, root.Ticks);
        tree.Period = 0;
        tree.Update(1f);
        Assert.Equal(6, root.Ticks);
    }

    [Fact]
    public void CompositesStepThroughChildrenAndReportTheirResult()
    {
        // Selector and Sequence report RUNNING after their first child and give their result on
        // the second tick. Parallel settles within the single tick.
        Assert.Equal(new[] { RUNNING, SUCCESS }, Run(new Selector<int>(), 2, FAILURE, SUCCESS));
        Assert.Equal(new[] { RUNNING, FAILURE }, Run(new Selector<int>(), 2, FAILURE, FAILURE));
        Assert.Equal(new[] { RUNNING, FAILURE }, Run(new Sequence<int>(), 2, SUCCESS, FAILURE));
        Assert.Equal(new[] { RUNNING, SUCCESS }, Run(new Sequence<int>(), 2, SUCCESS, SUCCESS));
        Assert.Equal(new[] { RUNNING }, Run(new Parallel<int>(), 1, SUCCESS, RUNNING));
        Assert.Equal(new[] { SUCCESS }, Run(new Parallel<int>(), 1, SUCCESS, SUCCESS));
        Parallel<int> parallel = new Parallel<int>();
        Leaf late = L(SUCCESS);
        // A first child that fails ends the Parallel with FAILURE before the later child is ever
        // ticked.
        Run(parallel, 0, FAILURE);
        parallel.AddChild(late);
        Assert.Equal(FAILURE, parallel.Tick(0, 0.1f));
        Assert.Equal(0, late.Ticks);
    }

    [Fact]
    public void DecoratorsMapOrIgnoreTheirChild()
    {
        Assert.Equal(FAILURE, new Invert<int>(L(SUCCESS)).Tick(0, 0));
        Assert.Equal(SUCCESS, new Invert<int>(L(FAILURE)).Tick(0, 0));
        Assert.Equal(RUNNING, new Invert<int>(L(RUNNING)).Tick(0, 0));
        Assert.Throws<ArgumentNullException>(() => new Invert<int>(null).Tick(0, 0));
        Assert.Equal(RUNNING, new UntilFail<int>(L(SUCCESS)).Tick(0, 0));
        Assert.Equal(SUCCESS, new UntilFail<int>(L(FAILURE)).Tick(0, 0));
        Assert.Equal(RUNNING, new UntilSuccess<int>(L(FAILURE)).Tick(0, 0));
        Assert.Equal(SUCCESS, new UntilSuccess<int>(L(SUCCESS)).Tick(0, 0));
        Leaf never = L(SUCCESS);
        // AlwaysFail and AlwaysSucceed answer without ticking their child. Include ticks the
        // included tree once and reports SUCCESS although that root failed.
        Assert.Equal(FAILURE, new AlwaysFail<int>(never).Tick(0, 0));
        Assert.Equal(SUCCESS, new AlwaysSucceed<int>(never).Tick(0, 0));
        Assert.Equal(0, never.Ticks);
        Leaf included = L(FAILURE);
        Assert.Equal(SUCCESS, new Include<int>(new BehaviorTree<int> { Root = included }).Tick(0, 0));
        Assert.Equal(1, included.Ticks);
    }
}
