/*
 * Each frame, takes a star count from one of three sources chosen by starType, unchecks every
 * UICheckbox in stars, and then checks the first that many.
 */
using UnityEngine;

public enum StarType{
	CurrentStars, HighStars, LSStars
}

public class GUIStars : MonoBehaviour {
	
	public StarType starType;
	public GameObject[] stars;
	public int Level;

	private Manager manager;
	private LevelLogic levelLogic;
	private int _stars;
	// Use this for initialization
	void Start () {
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		try{
		// If the Cannon-Controller object is not found, the exception is swallowed and levelLogic
		// stays null; only the CurrentStars case reads it.
		levelLogic = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		}
		catch{}
	
	}
	
	// Update is called once per frame
	void Update () {

		switch(starType)
		{
		case StarType.CurrentStars:
			// The thresholds are strict, so a score exactly equal to threeStars earns 2 stars, and
			// anything not above twoStars earns 1.
			if(manager.State.PlayerLevelScoreFinal > levelLogic.threeStars){
				_stars = 3;
			}else if(manager.State.PlayerLevelScoreFinal > levelLogic.twoStars){
				_stars = 2;
			}else{
				_stars = 1;
			}


			break;
			
		case StarType.HighStars:
			_stars = manager.State.LevelHighStars;
			break;	
			
		case StarType.LSStars:
			_stars = manager.Save.GetLevel(Level).Stars;
			break;					
		}
		
		
		for (var i = 0 ; i < stars.Length; i++){
			stars[i].GetComponent<UICheckbox>().isChecked = false;

		}
		
		for (var i = 0 ; i < _stars; i ++){
			stars[i].GetComponent<UICheckbox>().isChecked = true;
		}
	
	}
	
	

}
