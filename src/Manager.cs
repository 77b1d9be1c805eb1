using UnityEngine;

/// <summary>
/// Ensures a GameState exists on this object, since Awake looks it up in children, which includes
/// itself.
/// </summary>
[RequireComponent(typeof(GameState))]

public class Manager: MonoBehaviour {

    /// <summary>
    /// Static so all Manager instances share the references set by the latest Awake.
    /// </summary>
    private static GameState currentState;
    private static AudioManager audioManager;
    private static SaveData saveData;
	
	public bool pointShadow;

	public GUISkin pointSkin;
	public GUISkin pointShadowSkin;

    public GameState State
    {
        get { return Manager.currentState; }
    }

    public AudioManager Audio
    {
        get { return Manager.audioManager; }
    }

    public SaveData Save
    {
        get { return Manager.saveData; }
    }

	
	//Creates a new points object that will relocate itself
	public void DisplayPoints(Vector3 position, int points)
	{
        // The created object places and shows itself; nothing here destroys it.
        GameObject pointsObject = new GameObject("PointsObject");
		pointsObject.transform.position = position;
		PointScript pointScript= pointsObject.AddComponent<PointScript>();
		if(pointShadow)
			pointScript.displayShadow = true;
		else
			pointScript.displayShadow = false;
		pointScript.PointSkin = pointSkin;
		pointScript.PointSkinShadow = pointShadowSkin;
		pointScript.point = points;
	}
	
	
	//restarts the currently active level
	public void RestartLevel()
	{
       Application.LoadLevel(Application.loadedLevel);
	}
	
	void Awake()
	{
		// Set in Awake so other scripts' Start methods can read State, Audio and Save.
		Manager.currentState = this.GetComponentInChildren<GameState>();
		Manager.audioManager = this.GetComponentInChildren<AudioManager>();
		Manager.saveData = GetComponentInChildren<SaveData>();
	}
	// Use this for initialization
	void Start () 
	{
	}	
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OnApplicationQuit()
	{
		//Sets the player preferences file to save even if the player quits the game by selecting X
		PreviewLabs.PlayerPrefs.Flush();
	}
}
