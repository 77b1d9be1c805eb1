/*
 * Runs one level. Start builds trigger boxes with DeathTrigger components around the play
 * rectangle, places the fish prefabs in a row, and records the level in the manager's state and
 * save data. Every frame in which the camera isn't snapped and every rigidbody in the scene is
 * asleep, Update decides the round. If enough cats were killed, it is a win: untouched resting
 * fish add bonus points and LevelComplete saves stars and the high score. If every fish has been
 * used, it is a loss. In all cases the camera returns to its start target. Pausing sets both the
 * audio source and the global time scale.
 */
using UnityEngine;

public class LevelLogic : MonoBehaviour {

    /// <summary>
    /// Key for this level's record in the save data, read in Start and written in LevelComplete.
    /// </summary>
    public int levelID;
	/// <summary>
	/// Score thresholds for stars; a score must be strictly greater than a threshold to earn that
	/// star count.
	/// </summary>
	public int twoStars;
	public int threeStars;
	public AudioClip winSound;
	public AudioClip loseSound;
	public Transform fishSpawnLocation;
	/// <summary>
	/// Prefabs to place at start; null slots are skipped and don't take a fish number.
	/// </summary>
	public GameObject[]fish;
	public GameObject fishTrail;
	public int numOfCats;
	public GameObject camera_start;
	public GameObject camera_level;
	public GameObject _snapLocation;
	/// <summary>
	/// Update treats fish numbered from this index up to numberOfFish - 1 as not yet fired. It uses
	/// equality with numberOfFish to mean every fish is used.
	/// </summary>
	public int _currentFish;
	private Transform _superFish;
	public int _catsKilled;
	/// <summary>
	/// One past the number of the fish FishSuperMove tries next; starting at 1 means Fish0 is tried
	/// first.
	/// </summary>
	public int _superFishCount = 1;
	public bool paused;
	
	/// <summary>
	/// Once set, Update returns at once and PauseGame does nothing.
	/// </summary>
	private bool gameOver;
	
	private Manager manager;
	private LevelInformation levelSave;
	private TBDragOrbitAF cameraScrolling;
	private GUIScore guiScore;
	private bool cursorLocked = true;
	public float xPositionOffset = 1.3f;
	public GameObject guiScorePanel, guiPanelLabel, LSIcon, LSIconStartLocation, guiBox;
	public GameObject confetti, confettieLocation;
	public float confettiZOffset = 2f;
    /// <summary>
    /// Play area in world x/y at z = 0; Start builds the boundary boxes around it and OnDrawGizmos
    /// outlines it.
    /// </summary>
    public Rect bounds;
    public float falloutBuffer = 5;
    public float colliderThickness = 10;
    /// <summary>
    /// Alpha 0.5 makes the scene-view outline half transparent.
    /// </summary>
    private Color sceneViewDisplayColor = new Color(51f / 255f, 188f / 255f, 69f / 255f, 0.5f );
    /// <summary>
    /// Count of fish actually placed in Start, which can be fewer than fish.Length.
    /// </summary>
    private int numberOfFish;

    /// <summary>
    /// Draws the bounds rectangle in the Scene view only; it has no effect on play.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = sceneViewDisplayColor;
        Vector3 topLeft = new Vector3(bounds.xMin, bounds.yMax, 0);
        Vector3 bottomLeft = new Vector3(bounds.xMin, bounds.yMin, 0);
        Vector3 topRight = new Vector3(bounds.xMax, bounds.yMax, 0);
        Vector3 bottomRight = new Vector3(bounds.xMax, bounds.yMin, 0);
        Gizmos.DrawLine(topLeft, bottomLeft);
        Gizmos.DrawLine(bottomLeft, bottomRight);
        Gizmos.DrawLine(bottomRight, topRight);
        Gizmos.DrawLine(topRight, topLeft);
    }

	void Awake(){
		
		// Awake runs before Start, so manager is ready when Start reads the save; a scene without
		// an object named "Manager" fails here.
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		cameraScrolling = Camera.main.GetComponent<TBDragOrbitAF>();
		
		
	}
	
	void Start () {
		paused = false;
		
		levelSave = manager.Save.GetLevel(levelID);
        Debug.Log("Path:" + Application.persistentDataPath + "/PlayerPrefs.txt");
		guiScore = gameObject.GetComponent<GUIScore>();
		
		// Time.timeScale is global and TogglePause can leave it at 0, so it is reset so that the
		// level doesn't start frozen.
		Time.timeScale = 1f;


        #region Create Level Bounds

        // Container object to keep hierarchy tidy
        GameObject theColliders = new GameObject("Created Boundaries");
        theColliders.transform.parent = transform;

        // left boundary
        GameObject leftBoundary = new GameObject("Left Boundary");
        leftBoundary.transform.parent = theColliders.transform;
        BoxCollider boxCollider = leftBoundary.AddComponent<BoxCollider>();
        // With bounds (0,0,20,10), thickness 10 and buffer 5, this box is 10×35 centred at (-5,
        // 2.5), spanning y -15 to 20. That matches the bottom of the lower box (-15) and the top
        // of the upper box (20), so the corners are closed.
        boxCollider.size = new Vector3(colliderThickness, bounds.height + colliderThickness * 2 + falloutBuffer, colliderThickness);
        boxCollider.center = new Vector3(bounds.xMin - (colliderThickness * 0.5f), bounds.y + (bounds.height * 0.5f) - (falloutBuffer * 0.5f), 0);
        // As triggers, the boxes let bodies enter and raise trigger events instead of bouncing
        // them back.
        boxCollider.isTrigger = true;
        leftBoundary.AddComponent<DeathTrigger>();
        
        // right boundary
        GameObject rightBoundary = new GameObject("Right Boundary");
        rightBoundary.transform.parent = theColliders.transform;
        boxCollider = rightBoundary.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(colliderThickness, bounds.height + colliderThickness * 2 + falloutBuffer, colliderThickness);
        boxCollider.center = new Vector3(bounds.xMax + (colliderThickness * 0.5f), bounds.y + (bounds.height * 0.5f) - (falloutBuffer * 0.5f), 0);
        boxCollider.isTrigger = true;
        rightBoundary.AddComponent<DeathTrigger>();

        // upper boundary
        GameObject upperBoundary = new GameObject("Top Boundary");
        upperBoundary.transform.parent = theColliders.transform;
        boxCollider = upperBoundary.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(bounds.width + colliderThickness * 2, colliderThickness, colliderThickness);
        boxCollider.center = new Vector3(bounds.x + (bounds.width * 0.5f), bounds.yMax + (colliderThickness * 0.5f), 0);
        boxCollider.isTrigger = true;
        upperBoundary.AddComponent<DeathTrigger>();

        // lower boundary
        GameObject lowerBoundary = new GameObject("Bottom Boundary (Including Fallout Buffer)");
        lowerBoundary.transform.parent = theColliders.transform;
        boxCollider = lowerBoundary.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(bounds.width + colliderThickness * 2, colliderThickness, colliderThickness);
        // Pushed down by falloutBuffer, so a body can drop that far below yMin before it reaches
        // the bottom box.
        boxCollider.center = new Vector3(bounds.x + (bounds.width * 0.5f), bounds.yMin - (colliderThickness * 0.5f) - falloutBuffer, 0);
        boxCollider.isTrigger = true;
        lowerBoundary.AddComponent<DeathTrigger>();

        // front boundary
        GameObject frontBoundary = new GameObject("Front Boundary");
        frontBoundary.transform.parent = theColliders.transform;
        boxCollider = frontBoundary.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(bounds.width + colliderThickness * 2, bounds.height + colliderThickness * 2 + falloutBuffer, colliderThickness);
        // The front box spans z -15 to -5 and the back box spans 5 to 15 (thickness 10), which
        // leaves a 10-deep gap around the z = 0 plane.
        boxCollider.center = new Vector3(bounds.x + (bounds.width * 0.5f), bounds.y + (bounds.height * 0.5f) - (falloutBuffer * 0.5f), -colliderThickness);
        boxCollider.isTrigger = true;
        frontBoundary.AddComponent<DeathTrigger>();

        // back boundary
        GameObject backBoundary = new GameObject("Back Boundary");
        backBoundary.transform.parent = theColliders.transform;
        boxCollider = backBoundary.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(bounds.width + colliderThickness * 2, bounds.height + colliderThickness * 2 + falloutBuffer, colliderThickness);
        boxCollider.center = new Vector3(bounds.x + (bounds.width * 0.5f), bounds.y + (bounds.height * 0.5f) - (falloutBuffer * 0.5f), colliderThickness);
        boxCollider.isTrigger = true;
        backBoundary.AddComponent<DeathTrigger>();

        #endregion

		// Fish are placed along +x, xPositionOffset apart. Null slots are skipped, and names count
		// the placed fish, as Update and FishSuperMove look fish up as "Fish"+i counting from 0.
		Vector3 loc = fishSpawnLocation.position;
		for (int i =0; i<fish.Length; i++){
			if (fish[i]){
				print("fish:"+i);
				// Each fish and its trail take the prefab's own rotation.
				GameObject newFish =   Instantiate(fish[i],loc,Quaternion.Euler(fish[i].transform.rotation.eulerAngles)) as GameObject;
				GameObject newTrail =  Instantiate(fishTrail,loc,Quaternion.Euler(fish[i].transform.rotation.eulerAngles)) as GameObject;
				// Parented so the trail moves with its fish and is found under it.
				newTrail.transform.parent = newFish.transform;
				newTrail.name = "FishTrail"+numberOfFish;
				newFish.name = "Fish"+numberOfFish;
				// If there is no "FishCamera" child, the lookup throws; the empty catch keeps
				// placement going for that fish.
				try{
					newFish.transform.FindChild("FishCamera").camera.enabled = false;
				}catch{}
				// For slots [A, null, B] with spawn x 0 and offset 1.3, Fish0 sits at x 0 and
				// Fish1 at x 1.3.
				loc.x = loc.x + xPositionOffset;
                numberOfFish++;
			}
		}
		//snap cam settings and num killed.
		manager.State.CameraStart = camera_start;
		manager.State.CameraLevel = camera_level;
		_snapLocation = camera_start;
		manager.State.Level++;
		
		GameInformation game = manager.Save.GetGameInfo();
		game.CurrentLevel = levelID;
		// CurrentLevel is written and flushed here, so the level is recorded as current even if it
		// is never finished.
		manager.Save.SaveGameInfo(game);
		
		// Saved best score and stars are copied into state before play; LevelComplete may replace
		// the saved values.
		manager.State.LevelHighScore = levelSave.HighScore;
		manager.State.LevelHighStars = levelSave.Stars;
		
	}
	
	void OnGUI(){
	}
	
	//Used to set camera target back to start so that it follows.
	void SetCameraTarget(){
		if(manager.State.cameraPanning==false){
            if (manager.Save._cameraAutoMove)
            {
                print("set target");
                cameraScrolling.SetTarget(_snapLocation.transform);
            }
		}
	}
	
	
	void Update(){

		if(gameOver){
			return;	
		}
		
		// The result is judged once per resting moment; after a snap the else branch clears the
		// flag only once _snapLocation points somewhere other than camera_start.
		if(manager.State.CameraSnapped==false){			
			// Checks every rigidbody in the scene, not just fish, so any moving body delays the
			// result.
			if(CheckIfSleeping()==true){
				Debug.Log(">>>>>>>Sleeping");
				print("numoffish:" + numberOfFish);
                if (_catsKilled >= numOfCats)
                {
                    manager.State.Status = GameStateStatus.YouWon;
                    manager.State.cameraPanning = false;
                    // With numberOfFish 4 and _currentFish 2, Fish2 and Fish3 are checked, and
                    // each one in Rest adds its fishPoints to the final score with a popup.
                    if (_currentFish < numberOfFish)
                    {
                        for (int i = _currentFish; i <= numberOfFish - 1; i++)
                        {
                            if (GameObject.Find("Fish" + i.ToString()))
                            {
                                FishComponent fish = GameObject.Find("Fish" + i.ToString()).GetComponent<FishComponent>();
                                if (fish != null)
                                {
                                    if (fish.fishState == FishState.Rest)
                                    {
                                        manager.State.PlayerLevelScoreFinal += fish.fishPoints;
                                        print("display fish points:" + fish.fishPoints);
                                        manager.DisplayPoints(fish.transform.position, fish.fishPoints);
                                    }
                                }
                            }
                        }
                        _snapLocation = camera_start;
                        // After a win with unused fish, the camera is sent back with no delay
                        // instead of CameraSnapDelay.
                        Invoke("SetCameraTarget", 0);
                        Debug.Log("Camera Snapped");
                        manager.State.CameraSnapped = true;
                    }

                    // LevelComplete writes the save first, then the end icon and confetti appear,
                    // and gameOver stops later Updates.
                    LevelComplete();
                    LevelCompleteGUI();
                    gameOver = true;
                }
                else if (_currentFish == numberOfFish)
				{
					manager.Audio.Play(this.transform.position,loseSound);
                    manager.State.Status = GameStateStatus.TheyWon;
					LevelCompleteGUI();
					gameOver = true;
				}


                // This runs after any resting check, won, lost or neither, with the configured
                // delay.
                _snapLocation = camera_start;
                Invoke("SetCameraTarget", manager.State.CameraSnapDelay);
                Debug.Log("Camera Snapped");
                manager.State.CameraSnapped = true;
			}	
		}else{
			if(_snapLocation != camera_start){
				manager.State.CameraSnapped = false;
			}
		}		
	}
	
	/// <summary>
	/// Keeps the spawned icon in guiBox. Confetti uses the marker's x and y but a fixed z of
	/// confettiZOffset.
	/// </summary>
	public void LevelCompleteGUI(){
		//Instantiate gui icon 
		
		guiBox = Instantiate(LSIcon,LSIconStartLocation.transform.position,Quaternion.Euler(LSIcon.transform.rotation.eulerAngles)) as GameObject;
		Instantiate(confetti, new Vector3(confettieLocation.transform.position.x,confettieLocation.transform.position.y,confettiZOffset), Quaternion.Euler(confettieLocation.transform.rotation.eulerAngles));
		
	}
	
	public void showScorePanel(){
		
			UISlicedSprite label = guiPanelLabel.GetComponent<UISlicedSprite>();
			// Any other status leaves the label's current sprite unchanged.
			switch(manager.State.Status)
			{
			case GameStateStatus.TheyWon:
				label.spriteName ="TheyWin";
				break;
			case GameStateStatus.YouWon:
				label.spriteName ="YouWin";
				break;
			case GameStateStatus.Paused:
				label.spriteName ="Paused";
				break;
			}
			guiScorePanel.SetActiveRecursively(true);
	}
	
	public void hideScorePanel(){
		guiScorePanel.SetActiveRecursively(false);	
	}
	
	
	/// <summary>
	/// Returns true when the scene has no rigidbodies at all.
	/// </summary>
	private bool CheckIfSleeping()
	{
           Rigidbody[] l_rigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
           foreach (Rigidbody rb in l_rigidbodies) {
               if(rb.IsSleeping() == false){
                   return false;
               }
           }  
           return true;
	}
	
	/// <summary>
	/// Tries fish in launch order, skipping any that aren't found or whose SuperMove returns false.
	/// The counter rises on each try, so recursion stops once it passes _currentFish. With
	/// _currentFish 2, it tries Fish0, then Fish1 if Fish0 refused, then stops.
	/// </summary>
	public void FishSuperMove(){
		Debug.Log(">>>>>>>>>>>>SUPER<<<<<<<<<<<<");
		if(_superFishCount<=_currentFish){
			print("superFishCount:"+_superFishCount+" currentFish:"+_currentFish);
			_superFish = null;
			try{
                // GameObject.Find returns null for a missing fish, and reading .transform then
                // throws; the catch leaves _superFish null so the next fish is tried.
                _superFish = GameObject.Find("Fish" + (_superFishCount-1)).transform;
			}catch{}
            _superFishCount++;
			if (_superFish != null){
				FishComponent fish = _superFish.GetComponent<FishComponent>();
				// A found fish without FishComponent ends the search without trying further fish.
				if(fish != null){
					if(fish.SuperMove() == false){
						FishSuperMove();
					}	
				}
			}else{
				FishSuperMove();
			}
		}	
	}
	
	//Execute all end game logic here
	public void LevelComplete(){

		manager.State.totalPoints = 0;
		manager.Audio.Play(this.transform.position, winSound);

		// A level already in the save loads its record. A new level is written at once without a
		// flush, and the flushed write at the end then covers it.
		LevelInformation levelInfo = new LevelInformation(levelID);
		if(manager.Save.LevelExists(levelID)){
			print("Level Complete & Data was in save file");
			levelInfo = manager.Save.GetLevel(levelID);
			levelInfo.Completed = true;
					
		}else{
			levelInfo = new LevelInformation(levelID);
			levelInfo.Completed = true;	
		   	manager.Save.SaveLevel(levelInfo);
        }

		// With twoStars 500 and threeStars 1000, a score of 1000 earns 2 stars and 1001 earns 3.
		// If the score doesn't beat the saved high score, only the state's stars change and the
		// saved Stars stay as they were.
		if(manager.State.PlayerLevelScoreFinal > levelInfo.HighScore){
            
			manager.State.HighScore = true;
			levelInfo.HighScore = manager.State.PlayerLevelScoreFinal;

			if(levelInfo.HighScore > threeStars){
				levelInfo.Stars = 3;
				manager.State.PlayerLevelStars = 3;
			}else if(levelInfo.HighScore > twoStars){
				levelInfo.Stars = 2;
				manager.State.PlayerLevelStars = 2;
			}else{
				levelInfo.Stars = 1;
				manager.State.PlayerLevelStars = 1;
			}

        }else{
            
			manager.State.HighScore = false;
			
			if(manager.State.PlayerLevelScoreFinal > threeStars){
				manager.State.PlayerLevelStars = 3;
			}else if(manager.State.PlayerLevelScoreFinal > twoStars){
				manager.State.PlayerLevelStars = 2;
			}else{
				manager.State.PlayerLevelStars = 1;
			}
		}
		
		// Persists Completed and any new high score, and flushes them to storage.
		manager.Save.SaveLevel(levelInfo,true);
	}
	
	/// <summary>
	/// Forcing paused to true before the toggle means this always ends unpaused with time scale 1.
	/// </summary>
	public void ResumeGame(){
		paused = true;	
		TogglePause();
	}
	public void PauseGame(){
		// Ignored while already paused or after the round ends.
		if(paused == false && gameOver == false){TogglePause();}
	}
   
	public void TogglePause(){
		print("Game Paused");	
		
		paused = !paused;
		
		if(paused){
			// Needs an AudioSource on this same GameObject.
			gameObject.GetComponent<AudioSource>().Pause();
		}else{
			gameObject.GetComponent<AudioSource>().Play();
		}
		// Scale 0 freezes physics and scaled time, but Update keeps being called.
		Time.timeScale = (paused) ? 0 : 1;	
	}
	
	public bool IsPaused(){
		return paused;
	}
	
	public bool IsOver(){
		return gameOver;	
	}
    /// <summary>
    /// Needs a collider on this GameObject to receive the click.
    /// </summary>
    void OnMouseDown()
    {
        Screen.lockCursor = true;
    }
}
