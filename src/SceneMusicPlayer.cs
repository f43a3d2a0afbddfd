using UnityEngine;

/// <summary>
/// Starts scene music through the shared MusicHandler using the index set in the inspector.
/// </summary>
public class SceneMusicPlayer : MonoBehaviour
{

    [SerializeField]
    private int m_musicIndex;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void Play()
    {
        MusicHandler.Instance.PlayGameMusic(m_musicIndex);
    }
}
