/*
 * Pushes a unit's rigidbody toward its handler's target each frame. It uses stronger force plus
 * lift while attacking, and moves away horizontally while flee time remains. It plays a random
 * clip on spawn and on collisions.
 */
using UnityEngine;

public class chicken : MonoBehaviour {

    public UnitHandler handler;

    private Rigidbody rig;

    public float speed = 2000;
    public float speedA = 5000;

    public float fly = 100;

    private float flee = 0;

    public AudioClip[] clips;

    private AudioSource au;

    void Start() {
        rig = GetComponent<Rigidbody>();
        au = GetComponent<AudioSource>();

        if (Random.value > 0.5f)
        {
            au.PlayOneShot(clips[Random.Range(0, clips.Length)]);
        }
    }
    void Update() {

        if (handler.target != null)
        {
            if (flee <= 0)
            {
                if (handler.attacking)
                {
                    // Scaling by Time.deltaTime makes the push per second roughly independent of
                    // frame rate.
                    rig.AddForce((handler.target.position - transform.position).normalized * Time.deltaTime * speedA);
                    rig.AddForce(Vector3.up * Time.deltaTime * fly);
                }
                else
                {
                    rig.AddForce((handler.target.position - transform.position).normalized * Time.deltaTime * speed);
                }
            }
            else
            {
                // The y component is zeroed before normalizing, so fleeing stays on the ground
                // plane.
                rig.AddForce(new Vector3((transform.position - handler.target.position).x, 0, (transform.position - handler.target.position).z).normalized * Time.deltaTime * speed);
            }
        }

        flee -= Time.deltaTime;
    }
    void OnCollisionEnter(Collision other) {
        // There is a 50% chance of a sound on each collision. An empty clips array would make the
        // index call fail.
        if (Random.value > 0.5f)
        {
            au.PlayOneShot(clips[Random.Range(0, clips.Length)]);
        }
    }
}
