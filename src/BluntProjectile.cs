/*
 * Launches a physics projectile and reacts to what it touches. Start may randomise the aim, then
 * applies one forward-and-up impulse and an optional random spin. On each contact step it plays a
 * hit sound and triggers any assigned explosion. It may also spawn an effect prefab loaded by
 * name, limited by a cooldown and delayed by a fuse. With destroy set, it then hides its meshes
 * and colliders.
 */
using UnityEngine;

public class BluntProjectile : ProjectileBase
{
    [SerializeField]
    [FMODUnity.EventRef]
    string mSoundToPlay;

    [Header("SPAWN")]
    public float force = 100;
    public float forceUp = 100;
    public float randomRot;
    public float spread;

    [Header("COLLISION")]
    public float fuse;
    public bool destroy = false;
    public Explosion explosion;
    public bool forwardSpawn;
    public bool veclocitySpawn;
    public bool straightUpSpawn;
    public bool onlyGround;
    public float addParticleVelocity = 0;

    public string effectName = string.Empty;
    public float effectCD = 0.5f;

    /// <summary>
    /// Starts below zero so the first qualifying contact can spawn an effect at once.
    /// </summary>
    float counter = -1;
    bool done;
    bool collided;

    // Use this for initialization
    void Start()
    {
        if (spread > 0)
        {
            // Each Euler axis is offset on its own by up to plus or minus spread degrees.
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x + Random.Range(-spread, spread), transform.rotation.eulerAngles.y + Random.Range(-spread, spread), transform.rotation.eulerAngles.z + Random.Range(-spread, spread));
        }
        rig = GetComponent<Rigidbody>();
        rig.AddForce(force * transform.forward + Vector3.up * forceUp, ForceMode.Impulse);
        if(randomRot > 0)
        rig.AddTorque(Vector3.up * Random.Range(-randomRot, randomRot) + Vector3.right * Random.Range(-randomRot, randomRot) + Vector3.forward * Random.Range(-randomRot, randomRot), ForceMode.Impulse);
    }

    Rigidbody rig;

    // Update is called once per frame
    void Update()
    {
        counter -= Time.deltaTime;
        if (collided && !done)
        {
            // The fuse burns only after a first contact has armed it, so the effect waits fuse
            // seconds and spawns on a later contact step.
            fuse -= Time.deltaTime;
        }
    }

    void OnCollisionStay(Collision col)
    {
        // Once the effect has spawned on a destroy projectile, later contacts are ignored
        // entirely.
        if (done && destroy) return;

        if (WeaponSoundHandler.Instance)
            WeaponSoundHandler.Instance.DoHitEvent(gameObject, groundHitSoundFromParent, col.relativeVelocity.magnitude);

        if (explosion)
        {
            explosion.Explode();
        }

        if (effectName != string.Empty)
        {
            if (counter < 0)
            {
                Quaternion spawnRotation = transform.rotation;

                // Against anything not rooted in a Unit, the effect faces the contact normal
                // unless forwardSpawn keeps the projectile's rotation, and velocity and then
                // straight-up spawning override it in turn. Hitting a unit keeps the projectile's
                // rotation, or with onlyGround stops here and skips the hiding too.
                if (col.transform.root.tag != "Unit")
                {
                    if (!forwardSpawn)
                    {
                        spawnRotation = Quaternion.LookRotation(col.contacts[0].normal);
                    }
                    if (veclocitySpawn)
                    {

                        spawnRotation = Quaternion.LookRotation(rig.velocity);
                    }
                    if (straightUpSpawn)
                    {
                        spawnRotation = Quaternion.identity;
                    }
                }
                else if (onlyGround) return;
                if (fuse > 0)
                {
                    collided = true;
                    return;
                }
                else done = true;

                var effect = (GameObject)Instantiate(Resources.Load(effectName), col.contacts[0].point, spawnRotation);

                // With effectCD at 0.5, another effect can spawn no sooner than half a second
                // later.
                counter = effectCD;

                if (addParticleVelocity > 0)
                {
                    var part = effect.GetComponentInChildren<ParticleSpeed>().GetComponent<ParticleSystem>();

                    var vel = part.velocityOverLifetime;
                    // Sets the velocity along the projectile's forward axis, so forward (0,0,1)
                    // with addParticleVelocity 3 gives (0,0,3).
                    vel.x = transform.forward.x * addParticleVelocity;
                    vel.y = transform.forward.y * addParticleVelocity;
                    vel.z = transform.forward.z * addParticleVelocity;
                }
                if (WeaponSoundHandler.Instance)
                    WeaponSoundHandler.Instance.DoStrikeSoundEvent(effect, mSoundToPlay);
            }
        }

        if (destroy)
        {
            foreach (MeshRenderer m in GetComponentsInChildren<MeshRenderer>())
            {
                m.enabled = false;
            }
            foreach (Collider m in GetComponentsInChildren<Collider>())
            {
                m.enabled = false;
            }
        }
    }
}
