using UnityEngine;

/// <summary>
/// Takes the game back to the main menu.
/// </summary>
public class TransitionScene : MonoBehaviour
{
    public void Trigger()
    {
        MainMenuHandler.Instance.BackToMenu();
    }
}
