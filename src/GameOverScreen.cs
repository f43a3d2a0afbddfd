/*
 * Shows the end-of-battle result and routes the player onward. GameLogicOLD calls Won, Lose or
 * SimulationEnd. DonePlaying or ResetAndReturnToMenu later hand control to the placement menu and
 * remove this screen a frame later, and DonePlaying reads the flags that Won and Lose set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour
{
    public GameObject mWin;
    public GameObject mLose;
    public GameObject mGameComplete;

    private bool mWon = false;
    bool mGameCompleteb = false;

    GameObject mMessageObject;

    void Awake()
    {
        mMessageObject = GetComponentInChildren<MessageTag>(true).gameObject;
    }

    // Use this for initialization
    void Start()
    {
        if (mWin == null || mLose == null)
        {
            Debug.Log("Couldn't find win or lose objects", gameObject);
        }
    }


    /// <summary>
    /// The flag selects red for true and blue for false; GameLogicOLD passes whether team 1 won.
    /// </summary>
    public void SimulationEnd(bool redWon)
    {
        mMessageObject.SetActive(true);
        string message = string.Empty;

        if (redWon)
        {
            message += "RED VICTORY";
        }
        else
        {
            message += "BLUE VICTORY!";
        }

        mMessageObject.GetComponent<Text>().text = message;
    }
    
    public void Won()
    {
        // True on the last level: with 10 levels, current level 9 gives 10 >= 10, so the
        // completion path runs instead of the normal win.
        if (PlayerStatsAndProgress.P_CurrentLevel + 1 >= TABS_Constants.P_NumberOfLevels)
        {
            mGameCompleteb = true;

            Time.timeScale = 0.5f;

            FindObjectOfType<PlaybackViewCam>().enabled = false;
            FindObjectOfType<MouseLookCustom>().enabled = false;
            FindObjectOfType<RemoveMouse>().enabled = false;
            Cursor.visible = true;

            GameObject g = Instantiate(mGameComplete);
            g.SetActive(true);
            StartCoroutine(RemoveAfterOneFrame());

            // Advances stored progress, then resets the current level to 0. The early return
            // leaves mWon false and only mGameCompleteb set.
            PlayerStatsAndProgress.NextLevel();
            PlayerStatsAndProgress.SetCurrentLevel(0);

            return;
        }

        MusicHandler.Instance.Win();
        mWin.SetActive(true);
        mWon = true;
    }

    public void Lose()
    {
        MusicHandler.Instance.Lose();
        mLose.SetActive(true);
        mWon = false;
    }

    /// <summary>
    /// Waiting one frame lets the calling method finish before the screen is destroyed, and the
    /// time scale is reset to 1 on the way out.
    /// </summary>
    System.Collections.IEnumerator RemoveAfterOneFrame()
    {
        yield return null;

        Time.timeScale = 1f;

        Destroy(gameObject);
    }

    public void DonePlaying()
    {
        if (MainMenuHandler.Instance.CurrentMenuState == MainMenuHandler.MenuState.Sandbox)
        {
            PlacementMenu.Instance.EndBattle(false);
            StartCoroutine(RemoveAfterOneFrame());
            return;
        }


        if (mGameCompleteb)
        {
            Time.timeScale = 1.0f;
            StartCoroutine(RemoveAfterOneFrame());
            return;
        }

        // Disables the cameras FindObjectsOfType returns, which covers only active objects, before
        // the next level or the menu takes over.
        Camera[] gameCams = FindObjectsOfType<Camera>();

        foreach (Camera camera in gameCams)
        {
            camera.enabled = false;
        }
        if (mWon)
        {
            PlacementMenu.Instance.NextLevel();
        }
        else
        {
            PlacementMenu.Instance.EndBattle(false);
        }

        StartCoroutine(RemoveAfterOneFrame());
    }

    /// <summary>
    /// The destroy is only scheduled, so the level teardown and menu calls after it still run on
    /// this frame.
    /// </summary>
    public void ResetAndReturnToMenu()
    {
        StartCoroutine(RemoveAfterOneFrame());
        LevelLoaderHandler.Instance.DestroyCurrentLoadedLevel();
        PlacementMenu.Instance.EndBattle(true);
        MainMenuHandler.Instance.BackToMenu();
    }
}
