/*
 * On Start, aims at target, waits 0.2 seconds, then snaps the target onto the child rigidbody's
 * position and welds it there with a FixedJoint. LookAt runs before the first yield, so target
 * must already be set when Start runs.
 */
using UnityEngine;
using System.Collections;

public class DeathSpike : MonoBehaviour {

    public Rigidbody target;

    private Rigidbody rig;

	// Use this for initialization
	void Start ()
	{
        rig = GetComponentInChildren<Rigidbody>();

        StartCoroutine(Spike());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator Spike()
    {
        transform.LookAt(target.transform.position);

        yield return new WaitForSeconds(0.2f);

        target.transform.position = rig.position;

        rig.gameObject.AddComponent<FixedJoint>().connectedBody = target;
    }

    public void SendTarget(UnitHandler handler)
    {
        // Takes the first Rigidbody under the root of the handler's target transform.
        target = handler.target.root.GetComponentInChildren<Rigidbody>();
    }
}
