/*
 * Shows a story image as a GUITexture that scrolls sideways and then loads a level in the
 * background. Start sizes the image to the screen and records its left edge. OnGUI moves it one
 * pixel left every updateSpeed seconds of real time and starts the load when the scroll ends. A
 * click or touch on the image starts the load early, and while it runs a bar is drawn and Manager
 * gets the progress.
 */
using UnityEngine;

public class StoryScrollComponent : MonoBehaviour {
	public string loadLevel;
	public bool scrolling=true;
	public bool scaleHorizontal;
	public bool screenStretch;
	public float updateSpeed=.25f;
	private float _lastUpdate;
	private float _startingPosition;
	private AsyncOperation ao;
	public bool guiLoadBar=true;
	private bool loadingLevel=false;
	private Manager manager;

	// Use this for initialization
	void Start () {

		// Manager is optional: if it is missing, the exception is swallowed, manager stays null
		// and no progress is reported.
		try{
		manager=GameObject.Find("Manager").GetComponent<Manager>();
		}catch{}
		
		_lastUpdate=Time.realtimeSinceStartup;

		// Integer maths keeps the aspect ratio: a 2048x1024 texture on a screen 1024 wide gets
		// height 1024*1024/2048 = 512.
		if(scaleHorizontal){
			//rescale to the width of the screen
			guiTexture.pixelInset=new Rect(-Screen.width/2,-Screen.height/2,Screen.width,guiTexture.texture.height * Screen.width /guiTexture.texture.width);
		}
		else if(screenStretch){
			guiTexture.pixelInset=new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		}
		else {
			//rescale to the height of the screen
			guiTexture.pixelInset=new Rect(-Screen.width/2,-Screen.height/2,guiTexture.texture.width * Screen.height/guiTexture.texture.height,Screen.height);
		}
		_startingPosition=guiTexture.pixelInset.x;
	}

	void Update() {
		//exit by clicking the title
		if(guiTexture.HitTest(Input.mousePosition) && !loadingLevel){
			if(Input.GetMouseButtonDown(0)){
				LoadLevelAsync(loadLevel);
			}
		}
		//for iphone
		foreach (Touch touch in Input.touches) {
			
			if(guiTexture.HitTest(touch.position) && !loadingLevel){
				LoadLevelAsync(loadLevel);
			}

		}

		//for loading bar
		if(ao!=null && manager){
			manager.State.LoadPercent=ao.progress;
			print("progress%:"+ao.progress.ToString());
		}
	}
	void OnGUI(){

		// Real time is used, so the scroll keeps moving even while Time.timeScale is zero.
		if(scrolling && !loadingLevel && (Time.realtimeSinceStartup-_lastUpdate)>updateSpeed){
			// Scrolling stops once the image has shifted by its width beyond the screen: a
			// 1536-wide image on a 1024 screen stops after 512 steps.
			if(guiTexture.pixelInset.x>_startingPosition - (guiTexture.pixelInset.width-Screen.width)){
				guiTexture.pixelInset=new Rect(guiTexture.pixelInset.x-1f, guiTexture.pixelInset.y,guiTexture.pixelInset.width, guiTexture.pixelInset.height);
			}else{
				
				updateSpeed=100f;
				LoadLevelAsync(loadLevel);
			}
			_lastUpdate=Time.realtimeSinceStartup;
		}
		
		if(guiLoadBar && ao!=null){
			GUI.Box(new Rect(0, Screen.height-40, ao.progress*Screen.width, 40), string.Empty);
			
		}
	}
	
	void LoadLevelAsync(string levelName){
		loadingLevel=true;
		print(">>>>>>>>>>>>>>>>>>>>>loading level");
		ao=Application.LoadLevelAsync(levelName);
	}
}
