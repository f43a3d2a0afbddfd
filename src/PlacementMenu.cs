/*
 * Runs the unit placement screen as a singleton. Clicking a faction rebuilds a grid of unit
 * buttons from the prefabs in Resources/Units/<faction>, sorted by ascending cost, and then slides
 * the bar in or wiggles it. Hovering a button moves and fades in an info panel and records that
 * unit's resource path in unitPath. OnSubmit later hands that path to the Builder, so the path
 * follows the most recent hover. StartLevel, EndBattle, NextLevel and L_BackToMenu switch between
 * placing and playing by toggling the placement canvas and the Builder and by calling StartManager
 * and LevelLoaderHandler, while the clear buttons shown depend on whether the game mode is
 * campaign.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlacementMenu : MonoBehaviour {
	public Animator anim;
	public Transform textObj;
	Text infoText;
	public GameObject blinker;

	public GameObject buttonCellPrefab;
	public GameObject buttonGrid;

	/// <summary>
	/// Set by DisplayUnitBar and not reset anywhere in this class, so only the first faction click
	/// plays the entry animation and later clicks wiggle the bar.
	/// </summary>
	bool barIsOpen;

	bool firstText = true;
	bool firstTime;
    
	UIEffectHandler effects;
    /// <summary>
    /// Stays Vector3.zero until the first hover; Update only moves the info panel once this is
    /// nonzero.
    /// </summary>
    Vector3 targetTextPos;
    bool textOn;

	Builder builder;

    [SerializeField]
    GameObject mPlacementCanvas;

    [SerializeField]
    GameObject mClearButtonCampaign;

    [SerializeField]
    GameObject mClearButtonsSandbox;

	/// <summary>
	/// Each entry sits inside a grid cell, so its parent GameObject is what gets destroyed or
	/// toggled.
	/// </summary>
	List<UnitButton> unitButtons = new List<UnitButton>();
	string unitPath = string.Empty;

    string currentFaction = string.Empty;

    private bool IsCampaign{
        get {
            return GameMode.Instance.BattleMode == GameMode.BattleType.CAMPAIGN;
        }
    }

    private static PlacementMenu _Instance = null;
    public static PlacementMenu Instance {
        get {
            return _Instance;
        }
    }

    Camera[] mCameras;
	void Awake()
	{
        // A second instance removes only this component, not its GameObject, and skips the setup
        // below.
        if (_Instance != null)
        {
            Destroy(this);
            return;
        }
        _Instance = this;
		infoText = textObj.transform.GetChild(0).GetComponent<Text>();
		effects = GetComponentInChildren<UIEffectHandler>();
		builder = transform.root.GetComponentInChildren<Builder>();

        // Includes inactive cameras, so EndBattle and NextLevel can switch back on ones that were
        // turned off.
        mCameras = GetComponentsInChildren<Camera>(true);
    }

    void Start()
    {
    }

    void OnEnable()
    {
        EnableClearButtons();
        // Uses the main-menu state here, while the clear buttons above follow GameMode.BattleMode.
        bool isCampaign = MainMenuHandler.Instance.CurrentMenuState == MainMenuHandler.MenuState.Campaign;
        OnlyActiveIfCampaign[] components = base.GetComponentsInChildren<OnlyActiveIfCampaign>(true);
        foreach (OnlyActiveIfCampaign cmp in components){
            // These objects are shown while the main menu is in Campaign state and hidden
            // otherwise.
            cmp.gameObject.SetActive(isCampaign);
        }
    }

    void Update () {
		if (targetTextPos != Vector3.zero) {
			// Eases toward the target by deltaTime*10 of the remaining gap each frame; at 60 fps
			// that is about one sixth of the gap per frame.
			textObj.transform.position = Vector3.Lerp(textObj.transform.position, targetTextPos, Time.deltaTime*10f);
		}
        
        if (textOn)
        {
            infoText.color = Color.Lerp(infoText.color, Color.white, Time.deltaTime * 10f);
        }else
        {
            infoText.color = Color.Lerp(infoText.color, new Color(1f, 1f, 1f, 0f), Time.deltaTime * 10f);
            // Lerp only approaches zero, so alpha is snapped to fully transparent once it drops
            // below 0.01.
            if (infoText.color.a < 0.01f)
            {
                infoText.color = new Color(1f, 1f, 1f, 0f);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // if we have victory or gameover screen -> click it away before escaping menu
            GameOverScreen gmOverScreen = FindObjectOfType<GameOverScreen>();
            if (gmOverScreen != null)
            {
                Destroy(gmOverScreen.gameObject);
            }
            // Escape ends the battle but keeps the placed layout, since clearLayout defaults to
            // false.
            EndBattle();
        }
    }

    public void EndBattle(bool clearLayout = false)
    {
        StartManager.Instance.EndLevel();
        WhilePlaying.FLAGSTOP();
        // Enable(false) shows the placement canvas again and re-enables the Builder without
        // treating it as a new level.
        Enable(false);
        builder.Enable(false);
        if (clearLayout)
        { 
            builder.Clear();
            builder.DeleteEvent();
        }
        Time.timeScale = 1.0f;

        foreach (var cam in mCameras)
        {
            cam.enabled = true;
        }
    }

    public void NextLevel()
    {
        // Progress is advanced before EndLevel is asked; the canvas and the next level load only
        // when EndLevel returns true.
        PlayerStatsAndProgress.NextLevel();
        if(StartManager.Instance.EndLevel())
        { 
            Enable(true);
            LevelLoaderHandler.Instance.NextLevel();
            // The game-over screen switched every camera off before moving on.
            foreach (var cam in mCameras)
            {
                cam.enabled = true;
            }
        }
    }

    public void L_BackToMenu()
    {
        builder.Clear();
        builder.DeleteEvent();
        LevelLoaderHandler.Instance.DestroyCurrentLoadedLevel();
        MainMenuHandler.Instance.BackToMenu();
    }

	public void OnSubmit(BaseEventData data)
	{
		// Relies on unitPath from the last hover; the faction button's GameObject name doubles as
		// the faction folder name.
		if(data.selectedObject.GetComponent<UnitButton>())
			builder.SetUnit(unitPath);

		if(data.selectedObject.GetComponent<FactionButton>())
        { 
			CheckConditionBase check = data.selectedObject.GetComponent<CheckConditionBase>();
            ClickFaction(data.selectedObject.name, check);
        }
	}

	void LoadButtons(string faction)
	{
        currentFaction = faction;

		// Cells of the previous faction are removed; Destroy takes effect at the end of the frame.
		if (unitButtons.Count > 0)
        {
			foreach(UnitButton button in unitButtons)
            {
				Destroy(button.transform.parent.gameObject);
            }
        }
		unitButtons.Clear ();
		
		// Everything loaded is cast to GameObject below, so the folder is expected to hold only
		// prefabs.
		var prefabs = Resources.LoadAll("Units/" + faction);
		
		// Bubble sort by ascending Cost over prefabs.Length passes; costs [30, 10, 20] become [10,
		// 20, 30] after the first pass. A left-hand prefab without UnitUIInfo is skipped rather
		// than compared.
		for (int k = 0; k < prefabs.Length; k++)
        {
            for (int i = 0; i < prefabs.Length - 1; i++)
            {
                GameObject swap = (GameObject)prefabs[i];
                UnitUIInfo swapUnit = swap.GetComponent<UnitUIInfo>();
                GameObject swapWith = (GameObject)prefabs[i + 1];
                UnitUIInfo swapWithUnit = swapWith.GetComponent<UnitUIInfo>();
                if (swapUnit == null)
                    continue;

                if (swapUnit.Cost > swapWithUnit.Cost)
				{
                    var t = prefabs[i + 1];
                    prefabs[i + 1] = prefabs[i];
                    prefabs[i] = t;
                }
            }
        }
		
		for (int i = 0; i < prefabs.Length; i++)
        {
			GameObject pref = (GameObject)prefabs[i];
			UnitUIInfo info = pref.GetComponent<UnitUIInfo>();
			// The cell template is activated after cloning and parented with worldPositionStays
			// false, so the grid layout places it.
			GameObject cell = Instantiate(buttonCellPrefab);
			cell.SetActive(true);
            cell.transform.SetParent (buttonGrid.transform,false);

	        Transform thumbnail = cell.GetComponentInChildren<UnitThumbnailTAG>().transform;
            
            // SET PRICE
            Text costText = cell.GetComponentInChildren<Text>();
            costText.text = info.Cost.ToString();

            thumbnail.GetComponent<Image> ().sprite = info.thumbnail;
			unitButtons.Add(cell.GetComponentInChildren<UnitButton>());
            cell.GetComponentInChildren<UnitButton>().AddInfo (pref.GetComponent<UnitUIInfo>());
            
		}
	}
    
    void ChangeUnitText(UnitUIInfo info)
    {
        string health = "health";
        string speed = "speed";
        string attackspeed = "attackspeed";
        // Localizer keys are the lowercased object name; an object named Archer looks up archer
        // and archerdescription.
        string displayName = info.gameObject.name.ToLower();
        string descName = displayName + "description";
        Localizer loc = GameObject.Find("Localizer").GetComponent<Localizer>();
        string healthString = loc.GetSinglePhrase(health);
        string speedString  = loc.GetSinglePhrase(speed);
        string attackspeedString = loc.GetSinglePhrase(attackspeed);
        string localizedDisplayName = loc.GetSinglePhrase(displayName);
        string localizedDescName = loc.GetSinglePhrase(descName);
        // SET PATH
        unitPath = "Units/" + currentFaction + "/" + info.GetRealName();

        var displayNameUpper = info.gameObject.name.ToUpper();
        if(info.DisplayName != string.Empty)
            displayNameUpper = info.DisplayName.ToUpper();

        // Rich-text panel with a large bold name, then health, speed and attack speed, the last
        // suffixed with s.
        infoText.text = "<b><size=70>"+localizedDisplayName + "</size></b>" +
                        "" +
                        "\n\n<b>"+ healthString+" </b>" + info.health + "" +
                        "\n<b>" + speedString + " </b>" + info.speed + "" +
                        "\n<b>" + attackspeedString + " </b>" + info.attackSpeed + "s";
    }
    

	public void HoverUnit(Vector3 pos,bool closeIt, UnitUIInfo info)
	{
		if (closeIt)
			textOn = false;
		else
        {
			textOn = true;
			// The panel targets a point 70 units below the hovered button's position.
			targetTextPos = pos + Vector3.up * -70f;
            ChangeUnitText(info);
		}
	}

	/// <summary>
	/// A faction whose condition is not yet cleared gets an empty bar plus its fail object; the bar
	/// still opens or wiggles afterwards.
	/// </summary>
	public void ClickFaction(string faction, CheckConditionBase condition = null)
	{
        // only check if campaign Mode && we've added any condition in the inspector
        if (condition != null)
        {
            if (condition.HasClearedCondition())
            {
                LoadButtons(faction);
            }
            else
            {
                // clear old buttons
                if (unitButtons.Count > 0)
                {
                    foreach (UnitButton button in unitButtons)
                    {
                        Destroy(button.transform.parent.gameObject);
                    }
                }
                unitButtons.Clear();
                condition.ShowConditionFailObject();
            }
        }else 
        {
            LoadButtons(faction);
        }

        

        if (barIsOpen)
			ChangeButtons();
		else
			DisplayUnitBar();
	}

	public void DisplayUnitBar()
	{
		StartCoroutine (EnableButtons());
		anim.Play("BarEnter",-1,0);
		barIsOpen = true;
	}

	public void ChangeButtons()
	{
		anim.Play("BarWiggle",-1,0);
		StartCoroutine (EnableButtons());
	}

	/// <summary>
	/// Hides every cell, waits for the end of the frame, then reveals the cells one at a time 0.03
	/// s apart; ten buttons take about 0.3 s.
	/// </summary>
	IEnumerator EnableButtons()
	{
		for (int i = 0;i<unitButtons.Count;i++) {
			unitButtons[i].transform.parent.gameObject.SetActive(false);
		}
		yield return new WaitForEndOfFrame();
		for (int i = 0;i<unitButtons.Count;i++) {
			unitButtons[i].transform.parent.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.03f);
		}
	}

    /// <summary>
    /// Both BLUE and RED must have at least one placed unit; otherwise the call only logs and the
    /// placement screen stays up.
    /// </summary>
    public void StartLevel(bool force = false)
	{
        UnitLayout layout = builder.CurrentUnitLayoutToPlay;

        if(layout.NumberOfUnitsInTeam(Area.TEAM.BLUE) == 0 || layout.NumberOfUnitsInTeam(Area.TEAM.RED) == 0)
        {
            Debug.Log("ZERO units in some team");
            return;
        }

        Disable();

        StartManager.Instance.StartLevelWithLayout(layout);
    }
    
    public void Disable()
    {
        mPlacementCanvas.SetActive(false);
		builder.Disable ();
	}

    public void Enable(bool newLevel = false)
    {
        mPlacementCanvas.SetActive(true);
        builder.Enable (newLevel);
    }

    // This assumes we are in: Menu->sandbox->Build->Play
    void EnableClearButtons()
    {
        mClearButtonCampaign.SetActive(false);
        mClearButtonsSandbox.SetActive(false);

        if (IsCampaign)
        {
            mClearButtonCampaign.SetActive(true);
        }
        else
        {
            mClearButtonsSandbox.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the sandbox group and activates the matching team's button, found even while inactive;
    /// the other team's button keeps its current state.
    /// </summary>
    public void EnableClearButtonForTeam(bool isBlue)
    {
        mClearButtonCampaign.SetActive(false);
        mClearButtonsSandbox.SetActive(true);

        if (isBlue)
        { 
            mClearButtonsSandbox.GetComponentInChildren<ClearButtonBlue>(true).gameObject.SetActive(true);
        }else
        {
            mClearButtonsSandbox.GetComponentInChildren<ClearButtonRed>(true).gameObject.SetActive(true);
        }
    }
}
