/*
 * Makes a target that stays hidden for timeToShow seconds, counts down a random lifetime on its
 * TextMesh, blinks at the end and then destroys itself. StateChange listeners get the object just
 * before it is destroyed.
 */
using UnityEngine;

public class TargetSpawnScript : MonoBehaviour {


	public float timeToShow=0.4f;
	public float hotLimit=3f;			// in seconds
	public float minimumTargetLifeTime=10f;
	public float maximumTargetLifeTime=25f;

	public AudioClip spawnSound;

	private float timeAfterSpawn;
	private float lifeTime;
	private Renderer faceRenderer;
	private TextMesh remainingText;
	private bool targetShown=false;
	private int secondsRemaining;

	public delegate void StateChangeHandler(GameObject target);
    public event StateChangeHandler StateChange;
	// Use this for initialization
	void Start () {
		timeAfterSpawn=0f;

		faceRenderer=transform.Find("Face").gameObject.renderer;

		// make this un-visible until timetoshow == true
		renderer.enabled=faceRenderer.enabled=false;
		
		remainingText=GetComponentInChildren<TextMesh>();
		
		// The defaults give 10 to 25 seconds.
		lifeTime=Random.Range(minimumTargetLifeTime,maximumTargetLifeTime);

		if(spawnSound!=null){
			audio.PlayOneShot(spawnSound);
		}
	}

	public bool IsHot(){
		return timeAfterSpawn<hotLimit;
	}
	
	// Update is called once per frame
	void Update () {
		timeAfterSpawn+=Time.deltaTime;

		if(!targetShown && timeAfterSpawn > timeToShow){
			renderer.enabled=faceRenderer.enabled=targetShown=true;
		}


		// The cast truncates, so a lifeTime of 12.7 shows 12 at first and shows 0 for the last 0.7
		// seconds.
		int timeRemaining=(int)(lifeTime-timeAfterSpawn);
		if(secondsRemaining != timeRemaining){
			secondsRemaining=timeRemaining;
			remainingText.text=secondsRemaining.ToString();
		}
		
		// While the count shows 0, visibility flips on every frame where time moves, which makes
		// the blink; the check on deltaTime stops the flips while paused.
		if(secondsRemaining==0 && Time.deltaTime>0){
			renderer.enabled=faceRenderer.enabled=!renderer.enabled;
		}
		
		if(timeAfterSpawn>lifeTime){
			
			 if (StateChange != null)
           		 StateChange(gameObject);
			Destroy(gameObject);
		}
	}
}
