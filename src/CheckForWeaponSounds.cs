/*
 * Plays impact sounds through WeaponSoundHandler, passing the collision's relative speed. A
 * weapon-on-weapon event plays when the other object also carries this component; otherwise a
 * ground-hit event plays when the other object is on the map layer.
 */
using UnityEngine;

public class CheckForWeaponSounds : MonoBehaviour
{
    [SerializeField, FMODUnity.EventRef] string mWeaponOnWeaponHit;

    [SerializeField, FMODUnity.EventRef] string mWeaponOnGroundHit;

    /// <summary>
    /// Layer index treated as map geometry; colliders on any other layer without this component
    /// make no sound.
    /// </summary>
    const int MAP_LAYER_INT= 8;

    void OnCollisionEnter(Collision otherCollision)
    {

        var otherVelocity = otherCollision.relativeVelocity.magnitude;
        GameObject otherGameObject = otherCollision.gameObject;

        CheckForWeaponSounds weaponScript= otherGameObject.GetComponent<CheckForWeaponSounds>();
        if (weaponScript != null) {
            WeaponSoundHandler.Instance.DoHitEvent(gameObject, mWeaponOnWeaponHit, otherVelocity);
        } else {
            int otherLayerInt= otherGameObject.layer;
            if (otherLayerInt == MAP_LAYER_INT) {
                WeaponSoundHandler.Instance.DoHitEvent(gameObject, mWeaponOnGroundHit, otherVelocity);
            }
        }
    }

}
