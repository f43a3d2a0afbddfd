/*
 * Watches the battle each frame and starts a game-over sequence when either team has no units
 * left. After a short delay, the sequence can be cancelled through FLAGSTOP. Otherwise it slows
 * time and shows a win, lose or sandbox-result screen from a prefab loaded once. It restores
 * normal time after the screen has been shown. The state is static, so other scripts can query or
 * change it.
 */
using UnityEngine;
using System.Collections;

public class WhilePlaying : MonoBehaviour
{
    private static bool STOP_FLAG = false;
    public const float TIME_DELAY = 0.5f;
    private MainMenuHandler.MenuState mGameState { get { return MainMenuHandler.Instance.CurrentMenuState; } }

    private static bool mGameOver = false;

	void Start () {
        
    }

    private static bool thanks = false;

    public static void SetThanks(bool val)
    {
        WhilePlaying.thanks = val;
    }

    /// <summary>
    /// Also true once thanks is set. While it holds, Update does no more win or loss checks.
    /// </summary>
    public static bool IsGameOver { get { return mGameOver || thanks; } }
	
	void Update () {
        if (!StartManager.Instance.Playing || IsGameOver)
            return;

        // The user team is checked first, so if both teams reach zero in the same frame, the
        // result is a loss.
        int team1Units = StartManager.Instance.GetUnitsAliveForTeam(TEAM.USER);
        if (team1Units == 0)
        {
            StartCoroutine(GameOver(false));
            return;
        }

        int team2Units = StartManager.Instance.GetUnitsAliveForTeam(TEAM.COMPUTER);
        if (team2Units == 0)
        {
            StartCoroutine(GameOver(true));
        }
    }

    private void LateUpdate()
    {
        if (!StartManager.Instance.Playing || mGameOver)
            return;

        // The flag is cleared every frame. A FLAGSTOP call cancels the pending game over only if
        // the coroutine sees it before this LateUpdate, since coroutines resume after Update and
        // before LateUpdate.
        STOP_FLAG = false;

        const KeyCode cheatKey = KeyCode.Alpha9;
        // In the editor, pressing 9 forces a win.
        if (Input.GetKeyDown(cheatKey) && Application.isEditor)
        {
            StartCoroutine(GameOver(true));
        }
    }

    public static void FLAGSTOP()
    {
        STOP_FLAG = true;
    }

    public static void SetGameOver()
    {
        mGameOver = false;
    }

    private GameObject mGameOverScreen;
    private IEnumerator GameOver(bool team1Won)
    {
        // This guard stops a second coroutine, started while one is running, from doing anything.
        if (IsGameOver)
            yield break;

        mGameOver = true;
        float counter = 0;
        // The delay is counted in scaled frame time. With TIME_DELAY 0.5 at 60 fps, this takes
        // about 30 frames.
        while (counter < TIME_DELAY)
        {
            counter += Time.deltaTime;
            if (STOP_FLAG)
            {
                Debug.Log("Stop_Flag");
                break;
            }
            yield return 0;
        }

        if (STOP_FLAG)
        {
            STOP_FLAG = false;
            // A cancelled sequence clears mGameOver, so the checks in Update can trigger again.
            mGameOver = false;
            yield break;
        }

        bool isPlaying = StartManager.Instance.Playing;
        Debug.Log("Isplaying: " + isPlaying);
        if (!isPlaying)
            yield break;
        Debug.Log("Popping Game Over screen: PLAYING: " + StartManager.Instance.Playing);
        Time.timeScale = 0.5f;

        if (mGameOverScreen == null)
            mGameOverScreen = (GameObject) Instantiate(Resources.Load("gameOverScreen"), Vector3.zero, Quaternion.identity);
        mGameOverScreen.SetActive(true);
        GameOverScreen GOS = mGameOverScreen.GetComponent<GameOverScreen>();
        switch (mGameState)
        {
            case MainMenuHandler.MenuState.Campaign:
                if (team1Won)
                    GOS.Won();
                else
                    GOS.Lose();
                break;
            case MainMenuHandler.MenuState.Sandbox:
                GOS.SimulationEnd(team1Won);
                break;
            default:
                throw new System.Exception("Shit is wrong");
        }
        
        // The wait uses scaled time. At a time scale of 0.5, these 5 seconds take about 10 real
        // seconds.
        yield return new WaitForSeconds(5);
        Time.timeScale = 1f;
        mGameOver = false;
        yield return null;
    }
}
