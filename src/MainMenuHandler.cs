using UnityEngine;

/// <summary>
/// The main menu's campaign and sandbox buttons: they set the mode and open placement.
/// </summary>
public class MainMenuHandler : MonoBehaviour
{
    public enum MenuState
    {
        MainMenu,
        Campaign,
        Sandbox
    }

    public static MainMenuHandler Instance { get; private set; }

    public MenuState CurrentMenuState { get; private set; }

    [SerializeField]
    GameObject mMainMenu;

    // The PlacementMenu's object, inactive while the menu shows so its OnEnable runs on a mode
    // choice.
    [SerializeField]
    GameObject mPlacementMenu;

    void Awake()
    {
        Instance = this;
        CurrentMenuState = MenuState.MainMenu;
    }

    public void PlayCampaign()
    {
        CurrentMenuState = MenuState.Campaign;
        GameMode.Instance.BattleMode = GameMode.BattleType.CAMPAIGN;
        OpenPlacement();
        LevelLoaderHandler.Instance.NextLevel();
    }

    public void PlaySandbox()
    {
        CurrentMenuState = MenuState.Sandbox;
        GameMode.Instance.BattleMode = GameMode.BattleType.SANDBOX;
        OpenPlacement();
    }

    /// <summary>
    /// The state and battle mode are set before this, since PlacementMenu.OnEnable reads them.
    /// </summary>
    void OpenPlacement()
    {
        mMainMenu.SetActive(false);
        mPlacementMenu.SetActive(true);
        PlacementMenu.Instance.Enable();
    }

    public void BackToMenu()
    {
        CurrentMenuState = MenuState.MainMenu;
        PlacementMenu.Instance.Disable();
        mPlacementMenu.SetActive(false);
        mMainMenu.SetActive(true);
    }
}
