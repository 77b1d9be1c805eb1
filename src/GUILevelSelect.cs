/*
 * At Start, builds a grid of 3D level buttons from a prefab, beginning at a viewport point and
 * filling rows left to right. Each button is parented to guiPanel, named "ls_" plus its index and
 * given a GUILevelButton whose levelName is levelName plus the level number, along with a centred
 * TextMesh label. Spacing comes from the button mesh bounds. When selected in the editor, gizmo
 * spheres mark two screen corners and the screen centre at depth 3.
 */
using UnityEngine;

public class GUILevelSelect : MonoBehaviour {
	public GameObject guiPanel;
	public int numberOfLevels;
	public GameObject LevelSelect3DButton;
	public string buttonStartingText;
	public string levelName;
	public float buttonCameraDistance = 4.0f;
	public float textZOffset = 0.05f;
	public float fontSize = 0.07f;
	public Font font;
	public Material fontMaterial;
	public float padBetweenButtons = 0.1f;
	public float viewPortLeftPad = 0.1f;
	public float viewPortTopPad = 0.7f;
	public int numberOfButtonsPerRow;
	private GameObject[] levelSelectButtons;
	private Manager manager;
	private float _buttonSpace;
	private Vector3 _startingPosition;
	private Vector3 _nextPosition;
	private Mesh _buttonMesh;
	private float _currentY;
	private float _currentX;
	private float _buttonWidth;
	private float _buttonHeight;
	private float _buttonDepth;
	private Vector3 _screenButtonSize;
	// Use this for initialization
	void Awake () {
		
	}
	
	void Start() {
		levelSelectButtons = new GameObject[numberOfLevels];
		// Viewport coordinates run from 0 to 1 starting at the bottom left, so the default pads
		// place the first button 10% across and 70% up, buttonCameraDistance units from the
		// camera.
		_startingPosition = camera.ViewportToWorldPoint(new Vector3(viewPortLeftPad,viewPortTopPad, buttonCameraDistance));
		_nextPosition = _startingPosition;
		_currentX = _nextPosition.x;
		_currentY = _nextPosition.y;
		int i = 0;
		for (int n = 0; n < numberOfLevels; n++) {
			levelSelectButtons[n] = Instantiate(LevelSelect3DButton, _nextPosition, this.transform.rotation) as GameObject;
			levelSelectButtons[n].transform.parent = guiPanel.transform;
			levelSelectButtons[n].name = "ls_" + n.ToString();
			_buttonMesh = levelSelectButtons[n].GetComponent<MeshFilter>().mesh;
			_buttonHeight = _buttonMesh.bounds.size.y;
			_buttonWidth = _buttonMesh.bounds.size.x;
			_buttonDepth = _buttonMesh.bounds.size.z;
			_screenButtonSize = camera.WorldToScreenPoint(new Vector3(_buttonWidth, _buttonHeight, _buttonDepth));
			GUILevelButton levelButton = levelSelectButtons[n].AddComponent<GUILevelButton>();
			UIButtonMessage uiButtonMessage = levelSelectButtons[n].GetComponent<UIButtonMessage>();
			// The prefab must carry a UIButtonMessage; its target is set to the new button itself.
			uiButtonMessage.target = levelSelectButtons[n];
			
			levelButton.levelName = levelName + (n +1).ToString();
			GameObject textHolder = new GameObject("textMesh" + n.ToString());
			textHolder.transform.parent = levelSelectButtons[n].transform;
			// The label sits textZOffset lower on world z than its button.
			textHolder.transform.position = new Vector3(levelSelectButtons[n].transform.position.x, levelSelectButtons[n].transform.position.y, levelSelectButtons[n].transform.position.z - textZOffset);
			TextMesh textToDisplay = textHolder.AddComponent<TextMesh>();
			textToDisplay.text = buttonStartingText + (n + 1).ToString();
			textToDisplay.font = font;
			textToDisplay.characterSize = fontSize;
			textToDisplay.anchor = TextAnchor.MiddleCenter;
			MeshRenderer textRenderer = textHolder.AddComponent<MeshRenderer>();
			textRenderer.material = fontMaterial;
			// Each step adds the mesh width plus padBetweenButtons: with a width of 0.5 and a pad
			// of 0.1, x moves 0.6 to the right.
			_currentX = _nextPosition.x + _buttonMesh.bounds.size.x + padBetweenButtons;
			_nextPosition = new Vector3(_currentX, _currentY, _nextPosition.z);
			i++;
			// With 4 per row, buttons 0-3 fill the first row and button 4 starts the next, which
			// is one mesh height plus 0.1 lower; a value of 0 never matches, so all buttons stay
			// in one row.
			if (i == numberOfButtonsPerRow) {										
				_currentY = _nextPosition.y - _buttonMesh.bounds.size.y - 0.1f;
				_currentX = _startingPosition.x;// start to the left
				_nextPosition = new Vector3(_currentX, _currentY, _nextPosition.z);
				i = 0;
			}
		}
	}
	
	void OnDrawGizmosSelected() {
		// The green sphere marks the top-right screen corner, the yellow one the bottom-left
		// corner and the blue one the centre.
		Vector3 v = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 3f));
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(v, 0.1f);
		Vector3 v2 = camera.ScreenToWorldPoint(new Vector3(0, 0, 3f));
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(v2, 0.1f);
		
		Vector3 v3 = camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 3f));
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(v3, 0.1f);
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI () {
	}
}
