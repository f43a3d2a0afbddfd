/*
 * Drives a menu-to-battle loop through a four-state machine. Its setter switches the tagged UI
 * roots, clears spawned units and, on entering GamePhase, derives the phase mode from the state
 * being left. PlayGame enters GamePhase, instantiates the level prefab from Resources under the
 * level root and collects its UnitHandlers. Update locks the cursor during play, handles Escape
 * and L, and ends the battle when at most one team still has living units. The GameOver coroutine
 * then stores campaign progress in PlayerPrefs, slows time and drives the game-over screen, while
 * Replay, NextLevel and NewGame return to the layout phase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameLogicOLD : MonoBehaviour
{
    public enum GameState
    {
        MainMenu,
        LayoutPhase,
        GamePhase,
        SimulationLayout,
    }

    public enum GamePhaseMode
    {
        None,
        Campaign,
        Simulation,
        Versus,
    }

    public class Team
    {
        public Team(TeamSide teamSide)
        {
            mTeamSide = teamSide;
        }

        public TeamSide TeamSide
        {
            get { return mTeamSide; }
        }

        public int Money
        {
            get { return mMoney; }
        }

        TeamSide mTeamSide;

        public int mPoints = 0;

        int mMoney = 2000;
    }

    public enum TeamSide
    {
        Team1,
        Team2,
    }

    /// <summary>
    /// Index order matches TeamSide, so AddPoints can cast the side to an index: Team1 is 0 and
    /// Team2 is 1.
    /// </summary>
    Team[] mTeams = new Team[] {new Team(TeamSide.Team1), new Team(TeamSide.Team2)};

    public MonoBehaviour look;
    public MonoBehaviour move;

    public bool GameOverBool
    {
        get { return gameOver; }
    }

    AudioSource mMusic;

    public static GameLogicOLD Instance;

    public List<UnitHandler> SpawnedUnits
    {
        get { return m_spawnedUnits; }
    }

    private List<UnitHandler> m_spawnedUnits = new List<UnitHandler>();

    private bool gameOver = false;

    [SerializeField]
    private UIManager m_uiManager;

    private PlayerHandler m_playerHandler;
    public PlayerHandler PlayerHandler
    {
        get { return m_playerHandler; }
    }

    public Animator menuAnim;

    public Text text;

    public Transform gameCamPos;

    /// <summary>
    /// Assigning destroys the previous level object first, so only one loaded level survives a new
    /// PlayGame.
    /// </summary>
    private GameObject P_CurrentLevelObj
    {
        get { return mCurrentLevelObj; }
        set
        {
            Destroy(mCurrentLevelObj);

            mCurrentLevelObj = value;
        }
    }

    private GameState mGameState = GameState.LayoutPhase;

    private GameObject mWinChoice;
    private GameObject mCurrentLevelObj = null;

    private bool P_NewLevel { get { return mIsNewLevel; } }

    /// <summary>
    /// Reads the stored LEVEL key each time, getting 0 if it is absent, and writes both the field
    /// and PlayerPrefs. So ++P_CurrentLevel turns a stored 3 into 4.
    /// </summary>
    public int P_CurrentLevel
    {
        get { return PlayerPrefs.GetInt("LEVEL"); }
        set
        {
            mCurrentLevel = value;
            PlayerPrefs.SetInt("LEVEL", mCurrentLevel);
        }
    }

    bool mIsNewLevel;
    int mCurrentLevel;

    GameObject mSimulationLayout;
    GameObject mMainMenu;
    GameObject mLayoutMenu;
    GameObject mLevelRoot;
    GameObject mGameOverScreen;

    bool mInitialized = false;

    GamePhaseMode mGamePhaseMode;
    /// <summary>
    /// Outside GamePhase the getter reports None while the stored mode is kept, so code that reads
    /// the mode must run after the state is set.
    /// </summary>
    public GamePhaseMode P_GamePhaseMode
    {
        get
        {
            if (P_GameState == GameState.GamePhase)
            {
                return mGamePhaseMode;
            }

            return GamePhaseMode.None;
        }
        set
        {
            mGamePhaseMode = value;
            Debug.Log("GamePhase Changed to: " + mGamePhaseMode);
        }
    }

    public GameState P_GameState
    {
        get { return mGameState; }
        set
        {
            // Comparisons with P_GameState inside this switch see the state being left, because
            // mGameState is only updated after the switch.
            switch (value)
            {
                case GameState.MainMenu:
                    ClearSelectionHandlers();
                    mSimulationLayout.SetActive(false);
                    mMainMenu.SetActive(true);
                    mLayoutMenu.SetActive(false);
                    mLevelRoot.SetActive(false);
                    break;

                case GameState.LayoutPhase:
                    mSimulationLayout.SetActive(false);
                    mMainMenu.SetActive(false);
                    mLayoutMenu.SetActive(true);
                    if (P_GameState == GameState.MainMenu)
                    {
                        ClearSelectionHandlers();
                    }
                    mLevelRoot.SetActive(false);
                    ClearUnits();
                    break;

                case GameState.SimulationLayout:
                    mSimulationLayout.SetActive(true);
                    ClearSelectionHandlers();
                    mMainMenu.SetActive(false);
                    mLayoutMenu.SetActive(false);
                    mLevelRoot.SetActive(false);
                    ClearUnits();
                    break;

                case GameState.GamePhase:

                    // Leaving SimulationLayout selects Simulation and leaving LayoutPhase selects
                    // Campaign; from any other state the previous mode is kept.
                    if (P_GameState == GameState.SimulationLayout)
                    {
                        P_GamePhaseMode = GamePhaseMode.Simulation;
                    }
                    else if(P_GameState == GameState.LayoutPhase)
                    {
                        P_GamePhaseMode = GamePhaseMode.Campaign;
                    }

                    mSimulationLayout.SetActive(false);
                    mMainMenu.SetActive(false);
                    mLayoutMenu.SetActive(false);
                    mLevelRoot.SetActive(true);
                    gameOver = false;
                    break;

                default:
                    break;
            }

            mGameState = value;
            Debug.Log("BuildCamState Changed to: " + mGameState);
        }
    }

    private void ClearSelectionHandlers()
    {
    }

    public bool P_Initialized
    {
        get { return mInitialized; }
    }

    public void StartMenu()
    {
        P_GameState = GameState.MainMenu;
    }

    private void Awake()
    {
        if (Application.isEditor)
        {
            PlayerPrefs.SetInt("PROGRESS", 20);
        }

        Instance = this;

        m_playerHandler = FindObjectOfType<PlayerHandler>();

        mMusic = GetComponent<AudioSource>();

        if (mGameOverScreen == null)
        {
            mGameOverScreen = Instantiate(Resources.Load("gameOverScreen"), Vector3.zero, Quaternion.identity) as GameObject;
        }

        mGameOverScreen.SetActive(false);

        // Searches under the parent, including inactive objects. These lookups must come before
        // the MainMenu assignment below, because its setter dereferences all four.
        mMainMenu = transform.parent.GetComponentInChildren<MainMenuTag>(true).gameObject;

        mLayoutMenu = transform.parent.GetComponentInChildren<LayoutTag>(true).gameObject;

        mLevelRoot = transform.parent.GetComponentInChildren<LevelRootTag>(true).gameObject;

        mSimulationLayout = transform.parent.GetComponentInChildren<SimulationLayoutTag>(true).gameObject;

        P_GameState = GameState.MainMenu;
    }

    public Team GetTeam(int teamIndex)
    {
        return mTeams[teamIndex];
    }

    public void AddPoints(TeamSide side, int points)
    {
        mTeams[(int) side].mPoints += points;
    }

    public void StartSimulation()
    {
        P_GameState = GameState.SimulationLayout;
    }

    void Start()
    {
        StartCoroutine(SetInit());
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so P_Initialized becomes true after four seconds of game
    /// time.
    /// </summary>
    private IEnumerator SetInit()
    {
        yield return new WaitForSeconds(4);
        mInitialized = true;
    }


    void Update()
    {
        if (mGameState == GameState.GamePhase)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        // Escape during an unfinished battle restarts it. Campaign returns to the layout via
        // Replay, and Simulation returns to the simulation layout; None and Versus do nothing.
        if (Input.GetKeyDown(KeyCode.Escape) && P_GameState == GameState.GamePhase && !gameOver)
        {
            switch (P_GamePhaseMode)
            {
                case GamePhaseMode.None:
                    break;
                case GamePhaseMode.Campaign:
                    Replay();
                    break;
                case GamePhaseMode.Simulation:
                    StartSimulation();
                    break;
                case GamePhaseMode.Versus:
                    break;
                default:
                    break;
            }


        }

        if (Input.GetKeyDown(KeyCode.L) && P_GamePhaseMode == GamePhaseMode.Campaign)
        {
            StartCoroutine(GameOver(true));
        }

        // No win check runs until a level has spawned units, since ClearUnits empties the list on
        // each return to a layout state.
        if (m_spawnedUnits.Count < 1)
        {
            return;
        }

        int[] totAlives = new int[2];
        foreach (UnitHandler unit in m_spawnedUnits)
        {
            if (unit.Alive)
            {
                // Team numbers are 1-based, so team 1 counts at index 0 and team 2 at index 1; any
                // other value throws IndexOutOfRangeException.
                totAlives[unit.team - 1]++;
            }
        }

        int teamsWithUnits = 0;
        int activeTeam = -1;
        for (int i = 0; i < totAlives.Length; i++)
        {
            if (totAlives[i] > 0)
            {
                teamsWithUnits++;
                activeTeam = i;
            }
        }

        // Alive counts {3, 0} give activeTeam 0 and a win, while {0, 2} give activeTeam 1 and {0,
        // 0} leave it at -1, both counting as a loss. StartCoroutine runs GameOver up to its first
        // yield at once, setting gameOver before the next Update, so this fires once per battle.
        if (teamsWithUnits <= 1 && !gameOver)
        {
            if (activeTeam == 0)
            {
                Debug.Log("Player Wins!");
                StartCoroutine(GameOver(true));
            }
            else
            {
                StartCoroutine(GameOver(false));
            }
        }
    }


    public void PlayGame()
    {
        // The state must be set first, because the mode getter below returns None outside
        // GamePhase and would always pick the campaign path.
        P_GameState = GameState.GamePhase;

        // Loads LevelPath plus "Simulation" in simulation mode, otherwise LevelPath plus the level
        // number; for example, level 2 loads LevelPath + "2". A missing resource makes Instantiate
        // fail.
        P_CurrentLevelObj = Instantiate(Resources.Load(P_GamePhaseMode == GamePhaseMode.Simulation? Paths.LevelPath + "Simulation" : Paths.LevelPath + P_CurrentLevel),
            Vector3.zero, Quaternion.identity) as GameObject;

        // Tagging the level with RemoveOnMapChange lets ClearUnits destroy it on a later replay.
        P_CurrentLevelObj.AddComponent<RemoveOnMapChange>();

        P_CurrentLevelObj.transform.SetParent(mLevelRoot.transform);

        m_spawnedUnits.AddRange(P_CurrentLevelObj.GetComponentsInChildren<UnitHandler>());

        mMusic.enabled = false;

        move.enabled = true;
        look.enabled = true;

        Camera.main.transform.parent.position = gameCamPos.position;
        Camera.main.transform.parent.rotation = gameCamPos.rotation;
    }

    public void Quit()
    {
        Application.Quit();
    }

    void ClearSelection()
    {
    }

    /// <summary>
    /// Destroys the RemoveOnMapChange objects that FindObjectsOfType returns, which skips inactive
    /// ones, and empties the unit list. Replay calls this before the state change, while the level
    /// root is still active.
    /// </summary>
    void ClearUnits()
    {
        ClearSelection();

        m_spawnedUnits.Clear();

        RemoveOnMapChange[] worldObjects = FindObjectsOfType<RemoveOnMapChange>();

        foreach (RemoveOnMapChange worldObject in worldObjects)
        {
            Destroy(worldObject.gameObject);
        }
    }

    public void PlayButtonPress()
    {
    }

    public void LevelSelectionButtonPress()
    {
    }

    IEnumerator GameOver(bool team1Won)
    {
        // Progress only moves forward on a win: a stored PROGRESS of 1 with current level 3
        // becomes 3, while a stored 5 is left alone.
        if (team1Won && PlayerPrefs.GetInt("PROGRESS", 0) <= Instance.P_CurrentLevel)
        {
            PlayerPrefs.SetInt("PROGRESS",Instance.P_CurrentLevel);
            Debug.Log("Set Progress to " + PlayerPrefs.GetInt("PROGRESS",0));
        }

        Time.timeScale = 0.5f;
        if (mGameOverScreen == null)
        {
            mGameOverScreen = Instantiate(Resources.Load("gameOverScreen"), Vector3.zero, Quaternion.identity) as GameObject;
        }

        mGameOverScreen.SetActive(true);

        GameOverScreen GOS = mGameOverScreen.GetComponent<GameOverScreen>();

        // Switches on the field, which keeps the last mode set, rather than on the property.
        switch (mGamePhaseMode)
        {
            case GamePhaseMode.None:
                throw new Exception("Shit is wrong");
            case GamePhaseMode.Campaign:
                if (team1Won)
                {
                    GOS.Won();
                }
                else
                {
                    GOS.Lose();
                }
                break;
            case GamePhaseMode.Simulation:
                GOS.SimulationEnd(team1Won);
                break;
            case GamePhaseMode.Versus:
                break;
            default:
                throw new Exception("Shit is wrong");
        }

        gameOver = true;
        // The five-second wait runs in scaled time, so at the 0.5 set above it lasts about ten
        // real seconds unless the scale changes in the meantime.
        yield return new WaitForSeconds(5);

        Time.timeScale = 1.0f;
        yield return null;
    }

    public void NextLevel()
    {
        ++P_CurrentLevel;
        Debug.Log("Next Level: " + mCurrentLevel);

        Replay();
    }

    public void NewGame()
    {
        P_CurrentLevel = 0;
        Replay();
    }

    public void ShowLevels()
    {
        menuAnim.SetBool("LevelSelect", !menuAnim.GetBool("LevelSelect"));
    }

    public void Replay()
    {
        ClearUnits();
        Debug.Log("Replay" + Time.timeSinceLevelLoad);
        P_GameState = GameState.LayoutPhase;
    }

    public void OnSubmit(BaseEventData data)
    {
        if (data.selectedObject.tag == "unitButton")
        {
            // Buttons show 1-based numbers and levels are stored 0-based, so a button reading "3"
            // selects level 2; non-numeric text makes int.Parse throw FormatException.
            int level = int.Parse(data.selectedObject.GetComponentInChildren<MapNumber>().GetComponent<Text>().text);
            Debug.Log("level " + level);
            P_CurrentLevel = level - 1;
            Replay();
        }
    }
}
