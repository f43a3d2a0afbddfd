using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The behavior class that all nodes and decorators extend.
/// </summary>
public class Behavior<T>
{
    /// <summary>
    /// INVALID means the node needs Initialize on its next tick; composites set children back to it
    /// on terminate.
    /// </summary>
    public BTStatus Status { get; set; }

    /// <summary>
    /// Virtual method for updating the state of the node.
    /// </summary>
    public virtual BTStatus Update(T context, float dt) { return BTStatus.INVALID; }

    /// <summary>
    /// Virtual method called just before the first update.
    /// </summary>
    public virtual void Initialize(T context) { }

    /// <summary>
    /// Virtual method called after node returns SUCCESS or FAILURE.
    /// </summary>
    public virtual void Terminate(T context) { }

    /// <summary>
    /// Handles updating the state of the node. 
    /// Returns the current state status.
    /// </summary>
    public BTStatus Tick(T context, float dt)
    {
        // Initialize runs on the first tick and again after anything resets Status to INVALID.
        if (Status == BTStatus.INVALID)
        {
            Initialize(context);
        }

        Status = Update(context, dt);

        // Terminate runs on every SUCCESS or FAILURE result, but Status is not reset here, so the
        // next tick does not call Initialize again.
        if (Status != BTStatus.RUNNING)
        {
            Terminate(context);
        }

        return Status;
    }
}

/// <summary>
/// Represents a behavior tree with a root node.
/// </summary>
public class BehaviorTree<T>
{
    private Behavior<T> m_root;
    private T m_context;
    private float m_counter = 0;

    /// <summary>
    /// Creates a behavior tree with an optional tick period.
    /// If no period is given the tree ticks every update.
    /// </summary>
    public BehaviorTree(float period = 0)
    {
        Period = period;
    }

    /// <summary>
    /// A float representing the tick period in seconds. 
    /// Ticks the behavior tree every time period. 
    /// Set to 0 to tick every update.
    /// </summary>
    public float Period { get; set; }
    
    /// <summary>
    /// The root behavior node of the tree.
    /// </summary>
    public Behavior<T> Root { get { return m_root; } set { m_root = value; } }

    /// <summary>
    /// The context object to tick with.
    /// </summary>
    public T Context { get { return m_context; } set { m_context = value; } }

    public void Update(float dt)
    {
        // With a zero or negative period the tree ticks once per call and the counter is cleared.
        if (Period <= 0)
        {
            m_counter = 0;
            if (Root != null)
            {
                m_root.Tick(Context, dt);
            }
            return;
        }

        // A long frame may tick several times. For example, with period 0.1 and dt 0.35 from a
        // counter of 0, there are four ticks and the counter ends at 0.05.
        m_counter -= dt;
        while (m_counter <= 0)
        {
            m_counter += Period;
            if (Root != null)
            {
                // Each catch-up tick is passed the period it stands for.
                m_root.Tick(Context, Period);
            }
        }
    }
}

/// <summary>
/// A behavior node base class used to represent the order of execution 
/// for its child nodes.
/// </summary>
public class Composite<T> : Behavior<T>
{
    /// <summary>
    /// Stays null until the first AddChild, so a composite with no children throws when updated.
    /// </summary>
    protected List<Behavior<T>> m_children;

    public void AddChild(Behavior<T> child)
    {
        if (m_children == null)
        {
            m_children = new List<Behavior<T>>();
        }

        m_children.Add(child);
    }
}

/// <summary>
/// Ticks every child each update, fails as soon as one child fails, and succeeds only when all of
/// them succeed.
/// </summary>
public class Parallel<T> : Composite<T>
{
    public Parallel() { }

    public override void Initialize(T context)
    {
        base.Initialize(context);
    }

    public override BTStatus Update(T context, float dt)
    {
        bool success = true;

        // evaluate until a failure is found
        foreach (var child in m_children)
        {
            // Children after a failing one are not ticked on that update.
            child.Tick(context, dt);

            if (child.Status == BTStatus.FAILURE)
            {
                return BTStatus.FAILURE;
            }

            if (child.Status != BTStatus.SUCCESS)
            {
                success = false;
            }
        }

        if (success)
        {
            return BTStatus.SUCCESS;
        }
        return BTStatus.RUNNING;
    }

    public override void Terminate(T context)
    {
        base.Terminate(context);

        // reset the state of all child nodes
        foreach (var child in m_children)
        {
            child.Status = BTStatus.INVALID;
        }
    }
}

/// <summary>
/// Sequences between its children nodes until a node SUCCESS or RUNNING is found.
/// The selector fails evaluation if it runs out of children nodes.
/// </summary>
public class Selector<T> : Composite<T>
{
    private Behavior<T> m_currentChild;
    private int m_currentIndex;

    public Selector() { }

    public override void Initialize(T context)
    {
        base.Initialize(context);
        m_currentIndex = 0;
        m_currentChild = null;
    }

    /// <summary>
    /// Moves to the next child only on the next tick after a failure, so trying n children takes at
    /// least n ticks.
    /// </summary>
    public override BTStatus Update(T context, float dt)
    {
        m_currentChild = m_children[m_currentIndex];
        BTStatus result = m_currentChild.Tick(context, dt);

        if (result != BTStatus.FAILURE)
        {
            return result;
        }

        ++m_currentIndex;
        // Once every child has failed, the index wraps to 0 and the selector fails.
        if (m_currentIndex == m_children.Count)
        {
            m_currentIndex = 0;
            return BTStatus.FAILURE;
        }

        return BTStatus.RUNNING;
    }

    public override void Terminate(T context)
    {
        base.Terminate(context);

        // reset the state of all child nodes
        foreach (var child in m_children)
        {
            child.Status = BTStatus.INVALID;
        }
    }
}

/// <summary>
/// Sequences between its children nodes until a node FAILURE or RUNNING is found.
/// The sequence succeeds execution if it runs out of children nodes.
/// </summary>
public class Sequence<T> : Composite<T>
{
    private Behavior<T> m_currentChild;
    private int m_currentIndex;

    public Sequence() { }

    public override void Initialize(T context)
    {
        base.Initialize(context);
        m_currentIndex = 0;
        m_currentChild = null;
    }

    /// <summary>
    /// Each child that succeeds hands over to the next child on the following tick; the sequence
    /// succeeds after the last one.
    /// </summary>
    public override BTStatus Update(T context, float dt)
    {
        m_currentChild = m_children[m_currentIndex];
        BTStatus result = m_currentChild.Tick(context, dt);

        if (result != BTStatus.SUCCESS)
        {
            return result;
        }

        ++m_currentIndex;
        if (m_currentIndex == m_children.Count)
        {
            // move back to the first child
            m_currentIndex = 0;
            return BTStatus.SUCCESS;
        }

        return BTStatus.RUNNING;
    }

    public override void Terminate(T context)
    {
        base.Terminate(context);

        // reset the state of all child nodes
        foreach (var child in m_children)
        {
            child.Status = BTStatus.INVALID;
        }
    }
}

/// <summary>
/// Decorators wrap other behavior tree nodes, usually to modify their behavior.
/// </summary>
public class Decorator<T> : Behavior<T>
{
    /// <summary>
    /// Decorator base class constructor wraps the given child node.
    /// </summary>
    public Decorator(Behavior<T> child)
    {
        m_child = child;
    }

    protected Behavior<T> m_child;
    /// <summary>
    /// Replaces the wrapped child instead of adding another.
    /// </summary>
    public void AddChild(Behavior<T> child)
    {
        m_child = child;
    }
}

/// <summary>
/// The wrapped child is never ticked; this node always fails.
/// </summary>
public class AlwaysFail<T> : Decorator<T>
{
    public AlwaysFail(Behavior<T> child) : base(child) { }

    public override BTStatus Update(T context, float dt)
    {
        return BTStatus.FAILURE;
    }
}

/// <summary>
/// The wrapped child is never ticked; this node always succeeds.
/// </summary>
public class AlwaysSucceed<T> : Decorator<T>
{
    public AlwaysSucceed(Behavior<T> child) : base(child) { }

    public override BTStatus Update(T context, float dt)
    {
        return BTStatus.SUCCESS;
    }
}

/// <summary>
/// Includes another behavior tree into this one. 
/// Behaves like a decorator.
/// </summary>
public class Include<T> : Decorator<T>
{
    private BehaviorTree<T> m_childTree;

    /// <summary>
    /// Has no wrapped node; it drives the whole child tree, which uses its own Context instead of
    /// the one passed in.
    /// </summary>
    public Include(BehaviorTree<T> childTree) : base(null)
    {
        m_childTree = childTree;
    }

    public override BTStatus Update(T context, float dt)
    {
        m_childTree.Update(dt);
        // Reports success whatever the child tree did.
        return BTStatus.SUCCESS;
    }
}

public class Invert<T> : Decorator<T>
{
    public Invert(Behavior<T> child) : base(child) { }

    public override BTStatus Update(T context, float dt)
    {
        if (m_child == null)
        {
            throw new System.ArgumentNullException("Inverter requires child to not be null!");
        }

        BTStatus status = m_child.Tick(context, dt);

        if (status == BTStatus.SUCCESS)
        {
            return BTStatus.FAILURE;
        }

        if (status == BTStatus.FAILURE)
        {
            return BTStatus.SUCCESS;
        }

        // RUNNING and other statuses pass through unchanged.
        return status;
    }
}

public class UntilFail<T> : Decorator<T>
{
    public UntilFail(Behavior<T> child) : base(child) { }

    public override BTStatus Update(T context, float dt)
    {
        // Unlike Invert, a null child is not checked here.
        BTStatus status = m_child.Tick(context, dt);

        if (status != BTStatus.FAILURE)
        {
            return BTStatus.RUNNING;
        }

        return BTStatus.SUCCESS;
    }
}

public class UntilSuccess<T> : Decorator<T>
{
    public UntilSuccess(Behavior<T> child) : base(child) { }

    public override BTStatus Update(T context, float dt)
    {
        BTStatus status = m_child.Tick(context, dt);

        if (status != BTStatus.SUCCESS)
        {
            return BTStatus.RUNNING;
        }

        return BTStatus.SUCCESS;
    }
}
