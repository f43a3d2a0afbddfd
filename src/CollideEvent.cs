/*
 * Invokes a UnityEvent when this object hits anything whose root carries a UnitHandler. With
 * hasTeam set, it fires only when that unit's team differs from this root's team; otherwise it
 * fires on any unit hit.
 */
using UnityEngine;
using UnityEngine.Events;

public class CollideEvent : MonoBehaviour
{
    public UnityEvent myCollisionEvent;
    UnitHandler handler;
    public bool hasTeam = true;

    // Use this for initialization
    void Start()
    {
        if(hasTeam)
            handler = transform.root.GetComponent<UnitHandler>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision other)
    {
        // Reads the UnitHandler from the other collider's root, so a hit on any child part of a
        // unit counts.
        UnitHandler otherHandler = other.transform.root.GetComponent<UnitHandler>();

        if(otherHandler)
        {
            if(hasTeam)
            {
                if (otherHandler.team != handler.team && myCollisionEvent != null)
                    myCollisionEvent.Invoke();
            }
            else
            {
                myCollisionEvent.Invoke();
            }
        }
        
    }
}
