/*
 * Singleton that keeps the player's settings in an OptionsPrefs object and exposes them through
 * read-only properties. UI-facing setters write new values into that object. The three volume
 * setters also push the value to an FMOD Studio VCA fader at once, while the graphics, camera and
 * language values are only stored. Awake must run before any property is read, since every getter
 * reads m_prefs.
 */
using UnityEngine;
using FMODUnity;

public class Options : MonoBehaviour
{
    public int Language
    {
        get { return m_prefs.Language; }
    }

    public float MasterVolume
    {
        get { return m_prefs.MasterVolume; }
    }

    public float MusicVolume
    {
        get { return m_prefs.MusicVolume; }
    }

    public float EffectsVolume
    {
        get { return m_prefs.EffectsVolume; }
    }

    public bool SSAO
    {
        get { return m_prefs.Ssao; }
    }

    public bool AntiAliasing
    {
        get { return m_prefs.AntiAliasing; }
    }

    public bool DepthOfField
    {
        get { return m_prefs.DepthOfField; }
    }

    public bool Bloom
    {
        get { return m_prefs.Bloom; }
    }

    public int Fov
    {
        get { return m_prefs.Fov; }
    }

    public float Sensitivity
    {
        get { return m_prefs.Sensitivity; }
    }

    public bool InvertedX
    {
        get { return m_prefs.InvertedX; }
    }

    public bool InvertedY
    {
        get { return m_prefs.InvertedY; }
    }

    /// <summary>
    /// Null until the first Options has run Awake.
    /// </summary>
    public static Options Instance
    {
        get { return _Instance; }
    }

    [SerializeField]
    private bool m_flushOptions;

    private OptionsPrefs m_prefs;
    private FMOD.Studio.System m_studioSystem;
    private FMOD.Studio.VCA m_masterVCA;
    private FMOD.Studio.VCA m_musicVCA;
    private FMOD.Studio.VCA m_soundEffectsVCA;

    private static Options _Instance;

    void Awake()
    {
        // A second Options destroys only this component, not its GameObject, and returns before
        // touching FMOD or prefs, so the first instance stays in charge.
        if (_Instance != null)
        {
            Destroy(this);
            return;
        }
        else
        {
            _Instance = this;
        }

        m_studioSystem = FMODUnity.RuntimeManager.StudioSystem;

        FMOD.Studio.CPU_USAGE cpuUsage = new FMOD.Studio.CPU_USAGE();
        m_studioSystem.getCPUUsage(out cpuUsage);
        // VCA handles are looked up by path once here; the volume setters reuse them directly.
        m_studioSystem.getVCA("vca:/Master", out m_masterVCA);
        m_studioSystem.getVCA("vca:/Music", out m_musicVCA);
        m_studioSystem.getVCA("vca:/Sound Effects", out m_soundEffectsVCA);

        // With m_flushOptions ticked in the inspector, the stored preferences are flushed before
        // being applied.
        m_prefs = new OptionsPrefs(m_flushOptions);
        if (m_flushOptions)
        {
            m_prefs.FlushPrefs();
        }

        SynchPrefs();
       
        Debug.Log("Finished Loading Options");
    }

    /// <summary>
    /// Reapplies stored volumes to FMOD. Stored values are fractions and the setters divide by 100,
    /// so they are scaled up first: a stored 0.8 becomes 80 and is written back as a fader level of
    /// 0.8.
    /// </summary>
    void SynchPrefs()
    {
        SetMasterVolume(m_prefs.MasterVolume * 100);
        SetMusicVolume(m_prefs.MusicVolume * 100);
        SetEffectsVolume(m_prefs.EffectsVolume * 100);
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SetLanguage(int index)
    {
        Debug.Log("Trying to set language: " + index);
        
        // The Localizer object is found by name on every call, and the index is cast straight to
        // Localizer.Language, so it must follow that enum's order.
        Localizer localizer = GameObject.Find("Localizer").GetComponent<Localizer>();
        localizer.LocalizeLanguage((Localizer.Language)index);
        localizer.SetScenePhrases();

        m_prefs.Language = index;
    }

    /// <summary>
    /// Takes a 0 to 100 slider value; 50 is stored and applied as a fader level of 0.5.
    /// </summary>
    public void SetMasterVolume(float value)
    {
		m_prefs.MasterVolume = value / 100;
        m_masterVCA.setFaderLevel(m_prefs.MasterVolume);
	}

	public void SetMusicVolume(float value)
    {
        m_prefs.MusicVolume = value / 100;
        m_musicVCA.setFaderLevel(m_prefs.MusicVolume);
    }

	public void SetEffectsVolume(float value)
    {
        m_prefs.EffectsVolume = value / 100;
        m_soundEffectsVCA.setFaderLevel(m_prefs.EffectsVolume);
    }

	public void SetSSAO(bool value)
    {
        m_prefs.Ssao = value;
    }
		
	public void SetAntiAliasing(bool value)
    {
        m_prefs.AntiAliasing = value;
    }
		
	public void SetDepthOfField(bool value)
    {
        m_prefs.DepthOfField = value;
    }

	public void SetBloom(bool value)
    {
        m_prefs.Bloom = value;
    }

	/// <summary>
	/// The float is truncated toward zero, so 72.9 is stored as 72.
	/// </summary>
	public void SetFov(float value)
    {
        m_prefs.Fov = (int)value;
    }

	public void SetSensitivity(float value)
    {
        m_prefs.Sensitivity = value;
    }

	public void SetInvertedX(bool value)
    {
        m_prefs.InvertedX = value;
    }

	public void SetInvertedY(bool value)
    {
        m_prefs.InvertedY = value;
    }

	public void SubmitPrefs()
    {
        Debug.Log("Submitting preferences");
        m_prefs.SubmitPrefs();
    }
}
