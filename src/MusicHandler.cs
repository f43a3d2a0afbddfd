using UnityEngine;

using FMODUnity;
using FMOD.Studio;

/// <summary>
/// Plays one piece of music at a time: the win and lose music and the scenes' game music.
/// </summary>
public class MusicHandler : MonoBehaviour
{
    public static MusicHandler Instance { get; private set; }

    [EventRef]
    [SerializeField]
    string mWinMusic = null;

    [EventRef]
    [SerializeField]
    string mLoseMusic = null;

    [EventRef]
    [SerializeField]
    string[] mGameMusic = null;

    EventInstance mMusic;

    void Awake()
    {
        Instance = this;
    }

    public void Win()
    {
        Play(mWinMusic);
    }

    public void Lose()
    {
        Play(mLoseMusic);
    }

    public void PlayGameMusic(int index)
    {
        Play(mGameMusic[index]);
    }

    void Play(string path)
    {
        if (mMusic != null)
        {
            mMusic.stop(STOP_MODE.ALLOWFADEOUT);
            mMusic.release();
        }
        mMusic = RuntimeManager.CreateInstance(path);
        mMusic.start();
    }
}
