using UnityEngine;

using FMODUnity;
using FMOD.Studio;

/// <summary>
/// Menu hover and click sounds, played as one-shots. Its object is named "MenuSounds".
/// </summary>
public class MenuSounds : MonoBehaviour
{
    public static MenuSounds Instance { get; private set; }

    [EventRef]
    [SerializeField]
    string mHoverSound = null;

    [EventRef]
    [SerializeField]
    string mClickSound = null;

    void Awake()
    {
        Instance = this;
    }

    public void Hover()
    {
        PlayOneShot(mHoverSound);
    }

    public void Click()
    {
        PlayOneShot(mClickSound);
    }

    void PlayOneShot(string path)
    {
        EventInstance sound = RuntimeManager.CreateInstance(path);
        sound.start();
        sound.release();
    }
}
