/*
 * Each frame, writes one value chosen by scoreType into the UILabel on the same object. The
 * LoadPercent case also drives a loading slider, and the CannonPower case reads its number from a
 * power slider.
 */
using UnityEngine;

//GUIText dynamic score text.
// Use with the HUD label to display the required info.
public enum ScoreType{
  CurrentScore, HighScore, HighStars, CurrentStars, LoadPercent, CannonAngle, CurrentLevel, CannonPower, TotalPoints
}

public class GUInLabelText : MonoBehaviour {
	
  public ScoreType scoreType; 
  public Transform cannonBarrel;
  public GameObject powerBar;
  public GameObject loadingBar;
  private Manager manager;
   private Rect guiPosition;
  private UILabel _uiLabel;
  // Use this for initialization
	void Start () {
		
		_uiLabel = gameObject.GetComponent<UILabel>();
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		
		// Only the CannonAngle mode looks up the barrel by name, which replaces any barrel
		// assigned in the Inspector.
		if(scoreType == ScoreType.CannonAngle)
		{
			cannonBarrel = GameObject.Find("Cannon-Barrel").transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
 
    switch(scoreType){
    case ScoreType.CurrentScore:
      _uiLabel.text =  manager.State.PlayerLevelScoreFinal.ToString();
      break;
    case ScoreType.HighScore:
      _uiLabel.text = "HighScore:" + manager.State.LevelHighScore.ToString();
      break;
      
    case ScoreType.HighStars:
      _uiLabel.text = "HighStars:" + manager.State.LevelHighStars.ToString();
      break;
      
    case ScoreType.CurrentStars:
      _uiLabel.text = "Stars:" + manager.State.PlayerLevelStars.ToString();
      break;
      
    // Angle of cannon, used for debug purposes	
	case ScoreType.CannonAngle:
		// Reverses the 360-minus-angle pitch that GUIScript writes. For example, an x euler angle
		// of 330 shows 30, while an angle of 0 shows 360.
		_uiLabel.text = Mathf.Round(360 - cannonBarrel.eulerAngles.x).ToString() ;
		break;
		
    case ScoreType.LoadPercent:
		// LoadPercent is a 0–1 fraction; for example, 0.4567 shows as "45.67%" and sets the slider
		// to 0.4567.
		_uiLabel.text = (manager.State.LoadPercent * 100).ToString("F2") + "%";
		loadingBar.GetComponent<UISlider>().sliderValue = manager.State.LoadPercent;
		break;
      
    case ScoreType.CurrentLevel:
	
			// Shows the world number, a dash, and the world level, such as "2-5".
			_uiLabel.text = manager.Save.GetGameInfo().CurrentWorldSelect.ToString() + "-" +manager.Save.GetWorldLevel();
			
		break;

	case ScoreType.CannonPower:
		// The slider's 0–1 value is shown as a rounded whole percent, such as 0.734 shown as 73.
		_uiLabel.text = Mathf.Round(powerBar.GetComponent<UISlider>().sliderValue * 100).ToString();
		break;
    
    case ScoreType.TotalPoints:
    		_uiLabel.text = manager.State.totalPoints.ToString();
    		break;
    }
    
	 
 }
 
 void OnGUI(){
 }
 
 
 

}
