/*
 * Keeps the WhilePlaying thanks flag on while this object is enabled, and on request tears down
 * the level and triggers a scene transition.
 */
using UnityEngine;

public class GoToMenuScript : MonoBehaviour
{
    private void OnEnable()
    {
        WhilePlaying.SetThanks(true);
    }

    private void OnDisable()
    {
        WhilePlaying.SetThanks(false);
    }

    public void ResetAndReturnToMenu()
    {
        LevelLoaderHandler.Instance.DestroyCurrentLoadedLevel();
        PlacementMenu.Instance.EndBattle(true);
        GetComponent<TransitionScene>().Trigger();

        Destroy(gameObject);
    }
}
