using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleUIActivator : MonoBehaviour
{

    // Use this for initialization
	void Start ()
	{
	    // Kept across scene loads so the same UI object persists.
	    DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    //Activates UI in this object and children.
    //We desire children to activate UI by default
    public void Activate()
    {
        // Only direct children are activated; deeper objects keep their own active state.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Loading MainScene hides all direct children again.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        Scene scene = SceneManager.GetSceneByBuildIndex(level);
        if (scene.name == "MainScene")
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }
    }
}
