/*
 * Dispatches a UI button's click to one action chosen by the buttonAction field: loading scenes,
 * pausing and closing the pause menu, confirming a level result, and cycling the world-select
 * camera. Start finds the Manager and the LevelLogic on "Cannon-Controller", and the handlers read
 * and write game state and save data through Manager. Async loads keep their AsyncOperation in ao,
 * which Update copies into State.LoadPercent and OnGUI draws as a progress bar. World navigation
 * wraps CurrentWorldSelect within 1..Worlds, leaves only that world's button active and moves the
 * CRLT camera to the matching "WorldSelect" object.
 */
using UnityEngine;

public class GUIButtonAction : MonoBehaviour {
	public ButtonAction buttonAction;
	public string loadLevelName;
	public GameObject animationPrefab;
	public GameObject cameraFollow;
	public string cameraPathName;
	public GameObject cameraFocus;
	public float cameraSize;
    public GameObject[] deactivateObjects;
    public GameObject[] activateObjects;
	private AsyncOperation ao;
	private Manager manager;
    
	private LevelLogic levelLogic;
	// Use this for initialization
	void Start () {
		try {
			// If either object is missing, the exception is caught and the field keeps its
			// default.
			manager = GameObject.Find("Manager").GetComponent<Manager>();
			levelLogic = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		} catch {
			
		}
        // On start, a Confirm button removes itself when the other side has won; for YouWon and
        // Paused it stays.
        switch (buttonAction) {
			case ButtonAction.Confirm :
				switch (manager.State.Status) {
					case GameStateStatus.TheyWon :
						Destroy(this.gameObject);
						break;
					case GameStateStatus.YouWon :
						break;
					case GameStateStatus.Paused :
						break;
				}
				break;
			default :
				break;
        }
	}
		
	
    // Update is called once per frame
	void Update () {
		// ao is set only by LoadLevelAsync, so progress is reported only while an async load started
		// here is running.
		if (ao != null) {
			manager.State.LoadPercent = ao.progress;
			print("progress%:" + ao.progress.ToString());	
		}
	}
	
	public void ButtonClick()
	{
		// Each ButtonAction value maps to one handler; any value without a case does nothing.
		switch (buttonAction) {
			case ButtonAction.RestartLevel :
				// Application.loadedLevel is the index of the current scene, so this reloads it
				// asynchronously, with progress reported by Update and OnGUI.
				LoadLevelAsync(Application.loadedLevel);
				break;
			case ButtonAction.LevelSelect :
				TransitionManager.Instance.LoadScene("_LevelSelect", true);
				break;
			case ButtonAction.MainMenu :
				AdMobUnityPlugin.HideAds();
				Application.LoadLevel("AF3DTitleScene");
				break;
			case ButtonAction.LoadLevel :
				AdMobUnityPlugin.ShowAds();
				LoadLevel();
				break;
			case ButtonAction.PauseGame :
				PauseGame();
				break;
			case ButtonAction.CloseMenu :
				CloseMenu();
				break;
			case ButtonAction.Confirm :
				Confirm();
				break;
			case ButtonAction.Play :
				WorldSelect();				
				break;
			case ButtonAction.MoveLeft :
				MoveLeft();
				break;
			case ButtonAction.MoveRight :
				MoveRight();
				break;
			case ButtonAction.Credits :
				Application.LoadLevel("AF3DCredits");
				break;
			case ButtonAction.DeactivateObjects :
				print("deactivating objects");
				DeactivateObjects();
				break;
		}
	}
	
	/// <summary>
	/// Steps forward through the worlds and wraps, so with Worlds = 3 a press at world 3 goes back
	/// to 1.
	/// </summary>
	private void MoveRight () {
		cameraFollow.GetComponent<CRLT>().lookTarget = cameraFocus.transform;
		if (manager.State.CurrentWorldSelect < manager.State.Worlds) {
			manager.State.CurrentWorldSelect++;
		} else {
			manager.State.CurrentWorldSelect = 1;	
		}
		print(">>>>>>>>>>>>>>>>>>>>>" + manager.State.CurrentWorldSelect.ToString());
		SetWorldSelectActive();
		// The target is the scene object named "WorldSelect" plus the new index, for example
		// "WorldSelect2", and it must be active for Find to return it.
		cameraFollow.GetComponent<CRLT>().MoveTo(GameObject.Find("WorldSelect" + manager.State.CurrentWorldSelect.ToString()).transform.position, 2f);
	}
	
	private void MoveLeft () {
		cameraFollow.GetComponent<CRLT>().lookTarget = cameraFocus.transform;
		// Steps back and wraps, so from world 1 it goes to Worlds, for example 3 when there are
		// three worlds.
		if (manager.State.CurrentWorldSelect > 1) {
			manager.State.CurrentWorldSelect--;
		} else {
			manager.State.CurrentWorldSelect = manager.State.Worlds;	
		}
		print(">>>>>>>>>>>>>>>>>>>>>" + manager.State.CurrentWorldSelect.ToString());
		SetWorldSelectActive();
		cameraFollow.GetComponent<CRLT>().MoveTo(GameObject.Find("WorldSelect" + manager.State.CurrentWorldSelect.ToString()).transform.position,2f);
	}
	
	/// <summary>
	/// Shows the current world's button, puts the camera on the cameraPathName path looking at
	/// cameraFocus, and moves it to "WorldSelect1" over 2 seconds before swapping the object sets.
	/// </summary>
	private void WorldSelect() {
		print(">>>>>>>>>>>>>>>>>>>>>" + manager.State.CurrentWorldSelect.ToString());
		SetWorldSelectActive();
		cameraFollow.GetComponent<CRLT>().pathName = cameraPathName;
		cameraFollow.GetComponent<CRLT>().lookTarget = cameraFocus.transform;
		cameraFollow.GetComponent<CRLT>().MoveTo(GameObject.Find("WorldSelect1").transform.position, 2f);
		cameraFollow.GetComponentInChildren<Camera>().orthographicSize = cameraSize;
		// Activation runs before deactivation, so an object listed in both arrays ends up
		// inactive.
		ActivateObjects ();
		DeactivateObjects ();
	}
	
	private void ActivateObjects () {
		for (int i=0; i < activateObjects.Length; i++) {
			activateObjects[i].SetActiveRecursively(true);
		}
	}
	
	private void DeactivateObjects () {
		for (int i=0; i < deactivateObjects.Length; i++) {
			deactivateObjects[i].SetActiveRecursively(false);
		}	
	}
	
	/// <summary>
	/// Worlds are numbered from 1 while WorldSelectButtons is indexed from 0, hence i-1;
	/// WorldSelectButtons needs at least Worlds entries.
	/// </summary>
	private void SetWorldSelectActive() {
		for (int i=1; i <= manager.State.Worlds; i++) {
			print("world:" + i.ToString());
			if (i != manager.State.CurrentWorldSelect) {
				manager.State.WorldSelectButtons[i-1].SetActiveRecursively(false);
			} else {
				manager.State.WorldSelectButtons[i-1].SetActiveRecursively(true);	}
		}
	}
	
	private void PauseGame ()
	{
		// Skipped when the game is already paused or a side has won, so only one pause panel
		// exists per pause.
		if (!manager.State.Paused && manager.State.Status != GameStateStatus.TheyWon && manager.State.Status != GameStateStatus.YouWon) {
			manager.State.Paused = true;
			GameObject panel = GameObject.Instantiate(animationPrefab, this.transform.position, Quaternion.Euler(animationPrefab.transform.rotation.eulerAngles)) as GameObject; 
			// LevelLogic keeps the panel in guiBox so DestroyMenu can remove it later.
			levelLogic.guiBox = panel;
		}
	}
	
	private void  CloseMenu()
	{	
		DestroyMenu();
		// Returns to the level-select scene named "_LS" plus the saved world number, for example
		// "_LS2".
		Application.LoadLevel("_LS" + manager.Save.GetGameInfo().CurrentWorldSelect.ToString());
	}

	/// <summary>
	/// Undoes PauseGame: clears the paused flag, toggles LevelLogic's pause, hides its score panel
	/// and destroys the panel kept in guiBox.
	/// </summary>
	private void DestroyMenu () {
		manager.State.Paused = false;
		levelLogic.TogglePause();
		levelLogic.hideScorePanel();
		Destroy (levelLogic.guiBox);	
	}
	
	private void Confirm() {
		switch (manager.State.Status) {
			case GameStateStatus.TheyWon :	
				break;
				
			case GameStateStatus.YouWon :
				print("nextlevelselect>>" + manager.Save.GetGameInfo().NextLevelSelect);
				print("currentWorldLevel>>" + manager.Save.GetWorldLevel().ToString());
				print("numberofLevels>>" + manager.Save.GetGameInfo().NumberOfLevels);
				print("levelname>>" + manager.Save.GetGameInfo().CurrentLevelName);
				print("currentWorldSelect>>" + manager.Save.GetGameInfo().CurrentWorldSelect.ToString());
				// While the finished level is not the world's last, the next one loads by name: at
				// world level 3 of 5 the name is CurrentLevelName followed by "4".
				if (manager.Save.GetWorldLevel() < manager.Save.GetGameInfo().NumberOfLevels) {					
					LoadLevelAsync(manager.Save.GetGameInfo().CurrentLevelName + (manager.Save.GetWorldLevel() + 1 ).ToString());
				} else {
					// Load level select
					if (manager.Save.GetGameInfo().NextLevelSelect == "end") {
						levelLogic.paused = false;
						Time.timeScale = 1f;
						TransitionManager.Instance.LoadScene("_endScene", true);
					} else {
						levelLogic.paused = false;
						Time.timeScale = 1f;
						Application.LoadLevel(manager.Save.GetGameInfo().NextLevelSelect);
					}
				}
				break;
				
			// On the pause menu, confirming resumes play.
			case GameStateStatus.Paused :
				DestroyMenu();
				break;
		}
	}
	
	void OnGUI () {
		if (ao != null) {
			// The bar width follows progress: at 0.5 on a 1280-pixel-wide screen it is 640 pixels
			// wide and 40 pixels tall along the bottom edge.
			GUI.Box (new Rect(0, Screen.height-40, ao.progress * Screen.width, 40), string.Empty);	
		}
	}	
	
	private void LoadLevel () {	
        // Objects such as a loading panel are shown before the load starts.
        if (activateObjects.Length > 0) {
            ActivateObjects();
        }
        print(">>>>>>>>>>>>>>>>>>>>>loading level");
        GUILevelButton guiLevelButton = this.gameObject.GetComponent<GUILevelButton>();
        // A GUILevelButton on the same object takes precedence over loadLevelName.
        if (guiLevelButton) {
            LoadLevelAsync(guiLevelButton.levelName);
        } else {
            LoadLevelAsync(loadLevelName);
        }
	}
	
	/// <summary>
	/// Both overloads keep the operation in ao, which turns on the progress reporting in Update and
	/// OnGUI.
	/// </summary>
	private void LoadLevelAsync (string levelName) {
		print(">>>>>>>>>>>>>>>>>>>>>loading level");
		ao = Application.LoadLevelAsync(levelName);	
	}
	
	private void LoadLevelAsync (int levelID) {
		print(">>>>>>>>>>>>>>>>>>>>>loading level");
		ao = Application.LoadLevelAsync(levelID);		
	}
	
}
