/*
 * Draws the in-level GUI and turns its input into cannon, fire and menu actions. Each OnGUI call
 * asks LevelLogic which branch to take. During play it draws the recharge bar and the angle and
 * power sliders; while paused it draws the pause overlay and menu; after the level ends it draws
 * the game-over menu. The Fire!, Super Move and Restart Level buttons are drawn in every case.
 * Menu drawing reads texture and rect arrays that Start fills by GameMenuItems index, and a left
 * click on a hovered item runs ExecuteAction.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each value's integer is an index into the four-slot textures, texturesOver and rects arrays, so
/// the order here must match the slots that Start fills.
/// </summary>
public enum GameMenuItems {
    RESUME,
    RESTART,
    EXIT,
	PLAY_AGAIN
};

public class GUIScript : MonoBehaviour 
{
	//Public Variables
	public float cannonAngle;
	/// <summary>
	/// Read and written by the power slider in DrawSliders, which runs from 1 at the top to 0 at
	/// the bottom.
	/// </summary>
	public float cannonPower = 1;

	// GUI Elements
	//---SideBar---
	public bool displaySidebar = true;
	public Texture	sidebar;
	//---Time---
	public bool displayRemainingTime = true;
	public Texture	timeContainer;
	public float timeContainerX = 82;
	public float timeContainerY = 16;
	public GUIStyle timeStyle;
	public Color timeRunningLowColor;
	public int timeRunningLowThreshold = 20; // seconds
	private Color timeNormalColor;
	private float timeDefaultFontSize;
	//---FireBar---
	public bool displayFirebar = true;
	public bool displayRechargebar = true;
	public bool displayScore = true;
	public Texture	firebarBottom;
	public Texture	firebarTop;
	public Texture	firebarScale;
	public Texture	rechargebarBottom;
	public Texture	rechargebarScale;
	public Texture scoreContainer;
	public Texture pauseTexture; // optional texture to draw when game paused?	
	public float firebarX = 310;
	public float firebarY = 368;
	public float rechargebarOffsetY = 25;
	private float scoreDefaultFontSize;
	private float scoreStatisticsDefaultFontSize;
	private float accuracyStatisticsDefaultFontSize;
	//---Radar---
	public bool displayRadar = true;
	public float radarAngleCorrection;
	public Texture	radarTop;
	public Texture	radarBottom;
	public Texture	radarTarget;
	public Texture	radarTargetHot;
	//---Other---
	public bool displayNotYetRecharged = true;
	public Texture notYetRechargedTexture;
	/// <summary>
	/// Update hides the message once this many seconds pass with no new call. For example, a call
	/// at 10.0 s keeps the message visible until 10.3 s.
	/// </summary>
	public float displayNotYetRechargedDelay = 0.3f; // delay between two calls for this message to be visible 
	/// <summary>
	/// A value of 0 means no call is pending; SetNotYetRechargedVisible(false) writes it.
	/// </summary>
	private float displayNotYetRechargedLastCallTime;
	private bool notYetRechargedVisible;
	public Camera ballCamera;
	public float cameraViewportX = 59;
	public float cameraViewportY = 128;
	public float cameraViewportWidth = 306;
	public float cameraViewportHeight = 168;
	public bool usePauseTexture = true;
	public float pauseTextureOpacity = 0.5f;
	public float gameOverTextureTop = 50; // from where to display game over image
	public float statisticsLeft = 380; // from where to display statistics
	public float statisticsWidth = 325;
	public float statisticsHeight = 150;
	public float scoreStatisticsTop = 95; // score statistics y position
	public float accuracyStatisticsTop = 285;
	public bool usePauseBlurEffect = false; // blur effect according to http://wiki.unity3d.com/index.php?title=BlurEffect
	public float maxRadarDistance = 110;
		
	//Private Variables
    private LevelLogic levelLogic;
	private KeyControl keyControl;
	private FireScript fireScript;
	private Manager manager;
	private CannonRotate cannonRotate;
	
    //Menu textures
    public Texture resumeTexture;
    public Texture resumeOverTexture;
    public Texture playAgainTexture;
    public Texture playAgainOverTexture;
    public Texture exitTexture;
    public Texture exitOverTexture;
    public Texture restartTexture;
    public Texture restartOverTexture;

    public Texture gameOverTexture;
	/// <summary>
	/// Index of the menu item under the pointer, or -1 when none is hovered.
	/// </summary>
	private int overIndex = -1;
	/// <summary>
	/// Array order sets the top-to-bottom order in which DisplayMenuItems stacks the buttons.
	/// </summary>
	private GameMenuItems[] pauseItems = new GameMenuItems[] { GameMenuItems.RESUME, GameMenuItems.RESTART };
	private GameMenuItems[] gameOverItems = new GameMenuItems[] { GameMenuItems.PLAY_AGAIN };

	//Sounds
	public AudioClip overSound;
    public AudioClip clickSound;
    public AudioClip timeRunningLowBeep;
	public GUIStyle scoreStyle;
	public GUIStyle scoreStatisticsStyle;
	public GUIStyle accuracyStatisticsStyle;

	public GUISkin sliderSkin;
	
	/// <summary>
	/// Needs LevelLogic, KeyControl and FireScript on this object, a scene object named Manager,
	/// and TBDragOrbitAF on the main camera. The Manager lookup must come first because
	/// cannonRotate is read through manager.State.Cannon.
	/// </summary>
	private void Start() 
	{
		// Default colour and font sizes are saved before any scaled drawing changes the shared
		// styles.
		timeNormalColor = timeStyle.normal.textColor;
		timeDefaultFontSize = timeStyle.fontSize;
		scoreDefaultFontSize = scoreStyle.fontSize;
		scoreStatisticsDefaultFontSize = scoreStatisticsStyle.fontSize;
		accuracyStatisticsDefaultFontSize = accuracyStatisticsStyle.fontSize;
		levelLogic = GetComponent<LevelLogic>();
		keyControl = GetComponent<KeyControl>();
		fireScript = GetComponent<FireScript>();
		
        //Dynamic System Start
        textures = new Texture[4];
        texturesOver = new Texture[4];
        rects = new Rect[]
        {
            new Rect(),
            new Rect(),
            new Rect(),
            new Rect()
        };

        // Each texture slot is filled through the enum cast, so textures[i] and texturesOver[i]
        // pair up with rects[i] for the same item.
        textures[(int)GameMenuItems.RESUME] = resumeTexture;
        textures[(int)GameMenuItems.RESTART] = restartTexture;
        textures[(int)GameMenuItems.EXIT] = exitTexture;
        textures[(int)GameMenuItems.PLAY_AGAIN] = playAgainTexture;
        texturesOver[(int)GameMenuItems.RESUME] = resumeOverTexture;
        texturesOver[(int)GameMenuItems.RESTART] = restartOverTexture;
        texturesOver[(int)GameMenuItems.EXIT] = exitOverTexture;
        texturesOver[(int)GameMenuItems.PLAY_AGAIN] = playAgainOverTexture;

		// This can be null; DrawPauseEffect tests it before touching it.
		blurEffect = Camera.main.GetComponent<BlurEffect>();

		manager = GameObject.Find("Manager").GetComponent<Manager>();
		cannonRotate = manager.State.Cannon.GetComponent<CannonRotate>();
		cameraScrolling = Camera.main.GetComponent<TBDragOrbitAF>();
	}

	private void Update() 
	{
		// Hides the warning once the delay has passed since the last
		// SetNotYetRechargedVisible(true). The check against 0 skips the case where the timer was
		// already cleared.
		if (notYetRechargedVisible && displayNotYetRechargedLastCallTime != 0.0f &&
			Time.time >= displayNotYetRechargedLastCallTime + displayNotYetRechargedDelay) {
			SetNotYetRechargedVisible(false);
		}

        oddeven = !oddeven;
	}

	private void OnGUI()
	{
		// Factor to adjust distances accordingly to current resolution
		float factor = Screen.height / (float)sidebar.height;
		
		if (!levelLogic.IsOver()) {
			if (!levelLogic.IsPaused()) {
				if (displaySidebar) {
				}
				if (displayRadar) {
				}
				if (displayRechargebar) {
					DrawRechargebar(factor);
				}
				if (displayScore) {
				}
				DrawSliders(factor);
				// Called with false during play so that the blur switched on by the pause menu is
				// switched off again after a resume.
				DrawPauseEffect(false);
			} else {
				DisplayPauseMenu(factor);
			}
		} else {
			DisplayGameOverMenu (factor);
		}
		
		// Fixed-size buttons in the bottom-left corner, 100 by 50 pixels each, outside the factor
		// scaling.
		if(GUI.Button(new Rect(0, Screen.height - 100, 100, 50), "Fire!"))
        {
            FireScript fs = transform.GetComponentInChildren<FireScript>();
            print("Fire!");
            fs.Fire();
        }

		if (GUI.Button (new Rect (100, Screen.height - 100, 100, 50), "Super Move")) {
			levelLogic.FishSuperMove ();
		}
		
		if(GUI.Button(new Rect(0, Screen.height - 50, 100, 50), "Restart Level"))
        {
            print("You clicked the button!");
            Application.LoadLevel(Application.loadedLevel);
        }
	}

	void DrawSliders(float factor)
	{
		GUI.skin = sliderSkin;
		
		// When neither slider changed since the last drawn value, camera panning is allowed again.
		// A slider change below turns panning off, so dragging a slider does not also pan the
		// view.
		if(_lastPower == cannonPower & _lastAngle == cannonAngle)
			cameraScrolling.allowPanning = true;

		// The high end is passed first, so cannonRotate.maximumY sits at the top of the slider and
		// minimumY at the bottom.
		cannonAngle = GUI.VerticalSlider(new Rect(25, Screen.height - 350, 50, 250), cannonAngle , cannonRotate.maximumY, cannonRotate.minimumY);
        
		if(_lastAngle != cannonAngle)
		{
			cameraScrolling.allowPanning = false;

			_lastAngle = cannonAngle;
			// Pitch is stored as 360 minus the slider angle, keeping the current yaw and zeroing
			// roll. For example, an angle of 30 gives an x euler angle of 330.
			manager.State.Cannon.transform.eulerAngles = new Vector3 (-cannonAngle +360, manager.State.Cannon.transform.eulerAngles.y, 0);
		}
		
		cannonPower = GUI.VerticalSlider(new Rect(125, Screen.height - 350, 50, 250), cannonPower , 1, 0);
		if(_lastPower != cannonPower)
		{
			cameraScrolling.allowPanning = false;
			_lastPower = cannonPower;
			// SendMessage reaches every component on the FireScript's GameObject that has an
			// OnSliderChange method.
			fireScript.SendMessage("OnSliderChange", cannonPower);
		}
	}

	private void DisplayScore(float factor) {
		//first, resize the score frame texture according to current factor
		Rect position = new Rect(0, 0, factor * scoreContainer.width, factor * scoreContainer.height);
		GUI.DrawTexture(position, scoreContainer);
		//then change font size according to current factor and display score
		scoreStyle.fontSize = (int)(scoreDefaultFontSize * factor);
		position.width -= factor * 20; // shrink just a little
		position.height -= factor * 20;
		GUI.Label(position, manager.State.Level.ToString(), scoreStyle);
	}
	
	private void DisplayPauseMenu(float factor) {
		DrawPauseEffect(true);
		DisplayMenuItems(pauseItems, Screen.height * 0.5f, factor);
	}
	
	/// <summary>
	/// Works in two passes. The first sizes each item and sums the heights; the second centres each
	/// item horizontally and stacks them downward from verticalCenter minus half that sum. For
	/// example, two 100-pixel items at factor 1 around a centre of 300 start at y 200, and the
	/// second sits at 200 + 50 + 100 = 350.
	/// </summary>
	private void DisplayMenuItems(GameMenuItems[] items, float verticalCenter, float factor) {
		int items_amount = items.Length;
		int marginBetweenButtons = (int)(factor * 50); // 50 pixels
		// Input measures y from the bottom of the screen and GUI measures it from the top, so y is
		// flipped before the hit test.
		Vector2 touchPosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		float fullHeight = 0;
		for (int n = 0; n < items_amount; n++) {
			int i = (int)items[n];
			rects[i].width = factor * textures[i].width;
			rects[i].height = factor * textures[i].height;
			fullHeight += rects[i].height;
		}
		int posy = (int)(verticalCenter - fullHeight / 2);
		int overR = -1;
		for (int n = 0; n < items_amount; n++) {
			int i = (int)items[n];
			// Shifting right by 1 halves the leftover width. For example, a screen 1024 pixels
			// wide with a 200-pixel button puts x at 412.
			rects[i].x = (int)(Screen.width - rects[i].width) >> 1;
			rects[i].y = posy;
			posy += marginBetweenButtons + (int)rects[i].height;
			Texture texture = textures[i];
			// The hovered item is drawn with its over texture. If rects overlap, the last item
			// containing the pointer wins.
			if (rects[i].Contains(touchPosition)) {
				texture = texturesOver[i];
				overR = i;
			}
			GUI.DrawTexture(rects[i], texture);
		}
		if (overR >= 0) {
			if (overIndex != overR) {
				overIndex = overR;
			}
		}
		else
			overIndex = -1;
		// Acts only on a left-button MouseDown. Requiring Time.time to exceed the last click time
		// lets OnGUI, which can run several times in one frame, fire the action at most once per
		// time value.
		if(overIndex >= 0 && Event.current.type == EventType.MouseDown && Event.current.button == 0 && Time.time > lastMouseTime)
		{
			lastMouseTime = Time.time;
			ExecuteAction(overIndex);
		}
	}
	
	/// <summary>
	/// With paused true, it draws the overlay at pauseTextureOpacity and turns the blur on. With
	/// false, it only turns the blur off. Each toggle happens only when the blur's state differs.
	/// </summary>
	private void DrawPauseEffect(bool paused) {
		if (paused) {
			if (usePauseTexture && pauseTexture) {
				Color oldColor = GUI.color;
				oldColor.a = pauseTextureOpacity;
				GUI.color = oldColor;
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), pauseTexture, ScaleMode.StretchToFill);
				// GUI.color alpha is put back to 1, not to its earlier value, so later GUI drawing
				// is fully opaque.
				oldColor.a = 1;
				GUI.color = oldColor;
			}
			if (usePauseBlurEffect && blurEffect && !blurEffect.enabled) {
				blurEffect.enabled = true;
			}
		} else {
			if (usePauseBlurEffect && blurEffect && blurEffect.enabled) {
				blurEffect.enabled = false;
			}
		}
	}
	
	private void DisplayGameOverMenu (float factor)
	{
		DisplayMenuItems(gameOverItems, Screen.height * 0.5f, factor);
	}
	
	private void ExecuteAction(int action) 
	{
		// The hovered rect index is cast back to the enum; this works because rect indexes equal
		// enum values.
		switch ((GameMenuItems)action) {
		case GameMenuItems.RESUME:
			// Resumes as the pause panel's Confirm does: the panel and score panel go too.
			manager.State.Paused = false;
			levelLogic.TogglePause();
			levelLogic.hideScorePanel();
			Destroy(levelLogic.guiBox);
			break;
		case GameMenuItems.RESTART:
        {
            // Reloads the scene that is currently loaded.
            Application.LoadLevel(Application.loadedLevel);
            break;
        }
        case GameMenuItems.PLAY_AGAIN:
        {
            // Loads the first scene in the build list and then calls ResumeGame on this
            // LevelLogic.
            Application.LoadLevel(0);
            levelLogic.ResumeGame();
            break;
        }
		case GameMenuItems.EXIT:
            Application.Quit();
            break;
		}
	}

	private void DrawSidebar(float factor) {
		float sidebarWidth = factor * sidebar.width;
		float sidebarLeft = Screen.width - sidebarWidth;
		Rect position = new Rect(sidebarLeft, 0, factor * sidebar.width, factor * sidebar.height);
        GUI.DrawTexture(position, sidebar);
		//Calculate factors for comparison with original picture
		float factorOX = factor / Screen.width;
		float factorOY = factor / Screen.height;
        ballCamera.rect = new Rect((sidebarLeft + cameraViewportX * factor) / Screen.width, 1 - (cameraViewportY + cameraViewportHeight) * factorOY,
			cameraViewportWidth * factorOX, cameraViewportHeight * factorOY);
	    if (displayRemainingTime) {
			position = new Rect(sidebarLeft + factor * timeContainerX, factor * timeContainerY, factor * timeContainer.width, factor * timeContainer.height);
            GUI.DrawTexture(position, timeContainer);
			timeStyle.fontSize = (int)(timeDefaultFontSize * factor);
			timeStyle.normal.textColor =  timeNormalColor;
			GUI.Label(position, "test");
        }
        if (displayFirebar) {
			float forceScale = keyControl.GetForceScale();
			position = new Rect(sidebarLeft + factor * firebarX, factor * firebarY, factor * firebarBottom.width, factor * firebarBottom.height);
			// Draw a part of the firebar scale, according to player's current power from keyboard
			int zeroY = (int)(position.height * (1 - forceScale));
			Rect scalePosition = new Rect(position.x, position.y + zeroY, position.width, position.height - zeroY);
			Rect scaleTexturePosition = new Rect(0, -zeroY, position.width, position.height);
			GUI.DrawTexture(position, firebarBottom);
			GUI.BeginGroup(scalePosition);
			GUI.DrawTexture(scaleTexturePosition, firebarScale);
			GUI.EndGroup();
			GUI.DrawTexture(position, firebarTop);
        }
	}
	
	/// <summary>
	/// The bar is drawn only while the recharge state is below 1. It is centred horizontally,
	/// rechargebarOffsetY pixels above the bottom edge.
	/// </summary>
	private void DrawRechargebar(float factor) {
		float rechargeState = fireScript.GetRechargeState();
		if (rechargeState < 1) {
			// The recharge bar
			float w = factor * rechargebarBottom.width;
			float h = factor * rechargebarBottom.height;
			float y = Screen.height - h - rechargebarOffsetY;
			Rect rechargePosition = new Rect((Screen.width - w) * 0.5f, y, w, h);
			// The group clips the full-size scale texture to the recharged fraction, so the
			// texture is revealed rather than stretched. For example, with w = 200 and a state of
			// 0.25, 50 pixels show.
			Rect scalePosition = new Rect(rechargePosition.x, rechargePosition.y, rechargePosition.width * rechargeState, rechargePosition.height);
			Rect textureCoords = new Rect(0, 0, w, h);
        	GUI.DrawTexture(rechargePosition, rechargebarBottom);
        	GUI.BeginGroup(scalePosition);
        	GUI.DrawTexture(textureCoords, rechargebarScale);
			GUI.EndGroup();
			
			if (displayNotYetRecharged && notYetRechargedVisible) {
				// The not yet recharged text
				w = notYetRechargedTexture.width * factor;
				h = notYetRechargedTexture.height * factor;
				// The warning image is centred above the bar with a 10-pixel gap.
				rechargePosition = new Rect((Screen.width - w) * 0.5f, y - h - 10, w, h);
				GUI.DrawTexture(rechargePosition, notYetRechargedTexture);
			}
		}
	}
	
	private string GetTimeString(int timeRemaining) 
	{
		string time1 = (timeRemaining / 60).ToString();
		string time2 = (timeRemaining % 60).ToString();
		if (time2.Length == 1) {
			time2 = "0" + time2;
		}
		return (time1 + ":" + time2);
	}
	
	private void RotateVector(ref float x, ref float y, float angle) 
	{
		float a0 = Mathf.Cos(angle);
    	float a1 = Mathf.Sin(angle);
    	float x2 = x * a0 + y * a1;
    	float y2 = x * a1 - y * a0;
		x = x2;
		y = y2;
	}
	
	/// <summary>
	/// Each true call restarts the delay, so the warning stays up as long as calls keep arriving
	/// within displayNotYetRechargedDelay.
	/// </summary>
	public void SetNotYetRechargedVisible(bool value) {
		notYetRechargedVisible = value;
		if (value) {
			displayNotYetRechargedLastCallTime = Time.time;
		} else {
			displayNotYetRechargedLastCallTime = 0;
		}
	}
	
	private TBDragOrbitAF cameraScrolling;

	/// <summary>
	/// Slider values from the last change. DrawSliders compares against them to detect a drag and
	/// to decide when panning may resume.
	/// </summary>
	private float _lastPower = 0;
	private float _lastAngle = 0;
	private Texture[] textures;
	private Texture[] texturesOver;
	private Rect[] rects;
	/// <summary>
	/// Time of the last handled menu click, used to ignore repeat events with the same Time.time.
	/// </summary>
	private float lastMouseTime = 0;
	private bool oddeven = false;
	private BlurEffect blurEffect;
	
};
