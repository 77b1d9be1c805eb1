using UnityEngine;

/// <summary>
/// Shared per-scene state read through Manager.State.
/// </summary>
public class GameState : MonoBehaviour 
{
	//Public
	public GameObject CurrentBird;
	public GameObject Cannon;
	
	//Camera
	public GameObject CameraStart;
	public GameObject CameraLevel;
	public bool cameraPanning;
	public float CameraSnapDelay = 2;
	public bool CameraSnapped = true;

	public bool LevelComplete;	

	//Game State variables 
	public int Level = 1;
	public int PlayerLevelScoreFinal;
	public int PlayerLevelStars;
	public bool HighScore;
	public int LevelHighScore;
	public int LevelHighStars;
	
	
	/// <summary>
	/// Load progress from 0 to 1, shown as a percentage by GUInLabelText.
	/// </summary>
	public float LoadPercent;
	public bool Paused;

	public bool disableCollisionDamage = true;
	public GameStateStatus Status;
	
	//World Objects
	public GameObject[] WorldSelectButtons;
	/// <summary>
	/// World numbering starts at 1.
	/// </summary>
	public int CurrentWorldSelect = 1;
	public int Worlds = 3;
	public int totalPoints = 0;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
