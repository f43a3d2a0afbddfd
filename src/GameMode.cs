/*
 * Holds the chosen battle type and campaign level in a single instance; the defaults are sandbox
 * and level -1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameMode : MonoBehaviour
{
    public static GameMode Instance { get; private set; }

    public enum BattleType
    {
        CAMPAIGN,
        SANDBOX
    }

    public BattleType BattleMode { get; set; }

    public int CampaignLevelToLoad { get; set; }

    private void Awake()
    {
        Debug.Log("GameMode Woke Up!");

        if (Instance != null)
        {
            // Destroys only this duplicate component, not its game object, and keeps the first
            // instance.
            Destroy(this);
            return;
        }

        Instance = this;
        BattleMode = BattleType.SANDBOX;
        CampaignLevelToLoad = -1;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
