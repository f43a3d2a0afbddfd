/*
 * A singleton that plays one-shot FMOD weapon sound events at a game object's 3D position,
 * optionally passing a damage value to the event. Each method creates an event instance, sets its
 * parameters and position, starts it and releases it at once.
 */
using UnityEngine;
using FMODUnity;
using FMOD.Studio;

public class WeaponSoundHandler : MonoBehaviour
{
  const string DAMAGE_PARAMETER_NAME = "damageStrength";
  [EventRef]
  public string warMachinceHitSound;
  /// <summary>
  /// Set by the first instance to wake. Later copies remove only this component, not their game
  /// object.
  /// </summary>
  private static WeaponSoundHandler _instance;
  public static WeaponSoundHandler Instance { get { return _instance; } }

  private void Awake()
  {
    if (_instance != null)
    {
      Destroy(this);
    }
    else
    {
      _instance = this;
    }
  }
  public void DoStrikeSoundEvent(GameObject positionToPlayFrom, string weaponEventToPlay)
  {
    var eventName = weaponEventToPlay;
    // A missing event path makes the call silently do nothing. DoWarmachineHit logs an error
    // instead.
    if (string.IsNullOrEmpty(eventName)) return;
    var weaponEvent = RuntimeManager.CreateInstance(eventName);
    weaponEvent.set3DAttributes(positionToPlayFrom.To3DAttributes());
    weaponEvent.start();
    // Releasing right after start lets the event finish playing, then be freed without keeping a
    // handle.
    weaponEvent.release();
  }

  public void DoHitEvent(GameObject positionToPlayFrom, string weaponEventToPlay, float damage = 0)
  {
    var eventName = weaponEventToPlay;
    if (string.IsNullOrEmpty(eventName)) return;
    var weaponEvent = RuntimeManager.CreateInstance(eventName);
    // The damage is passed into the "damageStrength" event parameter. The default of 0 is used
    // when the caller omits it.
    weaponEvent.setParameterValue(DAMAGE_PARAMETER_NAME, damage);
    weaponEvent.set3DAttributes(positionToPlayFrom.To3DAttributes());
    weaponEvent.start();
    weaponEvent.release();
  }

  public void DoWarmachineHit(GameObject positionToPlayFrom, float damage = 0)
  {
    var eventName = warMachinceHitSound;
    if (string.IsNullOrEmpty(eventName))
    {
      Debug.LogError("Weapon Event from: " + positionToPlayFrom.name + " is null", positionToPlayFrom);
      return;
    }
    var weaponEvent = RuntimeManager.CreateInstance(eventName);
    weaponEvent.setParameterValue(DAMAGE_PARAMETER_NAME, damage);
    weaponEvent.set3DAttributes(positionToPlayFrom.To3DAttributes());
    weaponEvent.start();
    weaponEvent.release();
    Debug.Log("PLaying warmachine sound");
  }
}
