/*
 * At Start, stores this world's level-name prefix, level count, next level-select scene and world
 * number in the saved game info, which GUIButtonAction.Confirm and CloseMenu read later. It then
 * copies a button grid from StartingButton's position, using a playable button or a locked one for
 * each level according to LockLevels and whether the previous level ID is completed. Every
 * button's GUIStars receives its global level ID. Finally "LoadingPanel" is hidden and the
 * template button is destroyed.
 */
using UnityEngine;

public class GUILevelSelectnGui : MonoBehaviour {
	public GameObject guiPanel;
	public int numberOfLevels;
	public GameObject LevelSelectButton;
	public bool LockLevels = false;
	public GameObject LevelLockedButton;
	public GameObject StartingButton;
	public string buttonStartingText;
	public string levelName;
	public string nextLevelSelectName;
	public int CurrentWorldSelect;
	public int startingLevelID;
	public float padBetweenButtons = 0.30f;
	public float padBetweenRows = 0.50f;
	public int numberOfButtonsPerRow;
	private GameObject[] levelSelectButtons;
	private Manager manager;
	private Vector3 _startingPosition;
	private Vector3 _nextPosition;
	private float _currentY;
	private float _currentX;
	// Use this for initialization
	void Awake () {
		
	}
	
	void Start() {
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		GameInformation gameInfo = manager.Save.GetGameInfo();
		gameInfo.CurrentLevelName = levelName;
		gameInfo.NumberOfLevels = numberOfLevels;
		gameInfo.NextLevelSelect = nextLevelSelectName;
		gameInfo.CurrentWorldSelect = CurrentWorldSelect;
		manager.Save.SaveGameInfo(gameInfo);
		levelSelectButtons = new GameObject[numberOfLevels];
		_nextPosition = StartingButton.transform.position;
		_startingPosition = _nextPosition;
		_currentX = _nextPosition.x;
		_currentY = _nextPosition.y;
		int i = 0;
		int startingLevelIDnum = startingLevelID;
		for (int n = 0; n < numberOfLevels; n++) {
			// A level is open when locking is off, when it is the first level of world 1, or when
			// the previous level ID is completed; the non-short-circuit & and | evaluate every
			// operand, so GetLevel(startingLevelIDnum - 1) is called on each pass, including the
			// first.
			if ((n > 0 & manager.Save.GetLevel(startingLevelIDnum - 1).Completed ) | !LockLevels | (n == 0 & CurrentWorldSelect == 1) | (CurrentWorldSelect > 1 & manager.Save.GetLevel(startingLevelIDnum - 1).Completed ) ) {
				levelSelectButtons[n] = Instantiate(LevelSelectButton,_nextPosition, StartingButton.transform.rotation) as GameObject;
				// The first level of world 1 leads to "_storyScene"; any other button loads
				// levelName plus its number, for example levelName + "3" when n is 2.
				if (n == 0 && CurrentWorldSelect == 1) {
					levelSelectButtons[n].GetComponent<GUIButtonAction>().loadLevelName = "_storyScene";
				} else {
					levelSelectButtons[n].GetComponent<GUIButtonAction>().loadLevelName = levelName + (n +1).ToString();
				}
               
				levelSelectButtons[n].SetActiveRecursively(true);
				levelSelectButtons[n].GetComponentInChildren<UILabel>().text = CurrentWorldSelect.ToString() + "-" + (n+1);
				// The loading panel is found here while it is still active, since Find skips
				// inactive objects, and is hidden only after the loop; the button's
				// activateObjects needs at least one slot.
				levelSelectButtons[n].GetComponentInChildren<GUIButtonAction>().activateObjects[0] = GameObject.Find("LoadingPanel");
			} else {
				levelSelectButtons[n] = Instantiate(LevelLockedButton,_nextPosition, StartingButton.transform.rotation) as GameObject;
				levelSelectButtons[n].SetActiveRecursively(true);
			}
			levelSelectButtons[n].transform.parent = guiPanel.transform;
			levelSelectButtons[n].name = "ls_" + (n+1).ToString();
			levelSelectButtons[n].transform.localScale = LevelSelectButton.transform.localScale;		
			// Level IDs continue across the grid, so with startingLevelID 11 the buttons get 11,
			// 12, 13 and so on.
			levelSelectButtons[n].GetComponentInChildren<GUIStars>().Level = startingLevelIDnum;
			_currentX = _nextPosition.x + padBetweenButtons;
			_nextPosition = new Vector3(_currentX, _currentY, _nextPosition.z);
			startingLevelIDnum++;
			i++;
			// After numberOfButtonsPerRow buttons, x returns to the first column and y drops by
			// padBetweenRows.
			if (i == numberOfButtonsPerRow) {										
				print("size>>" + StartingButton.GetComponent<BoxCollider>().size.y.ToString() + " >>" + _currentY);
				_currentY = _currentY - padBetweenRows;
				_currentX = _startingPosition.x;// start to the left
				_nextPosition = new Vector3(_currentX, _currentY, _nextPosition.z);
				i = 0;
			}
		}
		GameObject.Find("LoadingPanel").SetActiveRecursively(false);
		Destroy (LevelSelectButton);
	}	
	// Update is called once per frame
	void Update () {
		
	}
	

}
