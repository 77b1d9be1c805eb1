/*
 * Tracks health for a destructible object, swapping damage and normal-map textures as health falls
 * through equal bands. On the first drop to zero it plays a death sound, shows points and runs
 * OnDeath. Start looks up the shared Manager, LevelLogic and main-camera scrolling components by
 * object name, so it must run before ReduceHealth or OnDeath. OnDeath adds the score, then either
 * runs fish death handlers and snaps the camera to the level view, or spawns and explodes a bomb.
 * Both paths destroy the object, its parent and the listed extra objects.
 */
using UnityEngine; 

public class DestructibleComponent : MonoBehaviour {
	
	//Logic for any object that can be destroyed, also pays way for points, death sounds etc.
	
	public float health;
	public int scorePoints;
	
	public bool displayPoints;
	
	public AudioClip deathSound;
	
	public bool isFish;
	public bool isExplosive;
	public GameObject bomb;
	
	// Damage textures
	
	public int levelsOfDamage;
	public Texture[] damageTexture;
	
	public Texture[] normalTexture;

	public GameObject[] destroyTheseToo;
	
	// Determines when to apply textures
	
	private int _currentDamageLevel;
	private float _healthIncrements;
	private bool _dead;
	private Detonator _detonator;
	private Manager manager;
	private LevelLogic levelLogic;
	private CameraScrolling cameraScrolling;
	
	private GameObject _fishTrail;
	
	//Initialization
	private void Start () {
		// Health is split into levelsOfDamage + 1 equal bands: with health 100 and levelsOfDamage
		// 3 the increment is 25, so textures change at 75, 50 and 25 and death comes at 0.
		_healthIncrements = health / (levelsOfDamage + 1);
		// Counts down from levelsOfDamage, so the first texture swap uses the last entry of
		// damageTexture.
		_currentDamageLevel = levelsOfDamage; 
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		cameraScrolling = Camera.main.GetComponent<CameraScrolling>();
		levelLogic = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		
		// Each destructible adds its points to the level's total possible score when it starts.
		manager.State.totalPoints += scorePoints;
	}
	
	public void ReduceHealth(float value, GameObject damageSource){
		health -= value;
		
		// The _dead flag keeps further hits below zero from repeating the death sound, points and
		// OnDeath.
		if (health <= 0 & !_dead){
			_dead = true; 
			if (deathSound){
				manager.Audio.Play(transform.position, deathSound);
			} // if
			if (displayPoints){
				manager.DisplayPoints(transform.position, scorePoints);
			} // if
			OnDeath();
			return; 
		} else if (health <= _healthIncrements * _currentDamageLevel){
			
			//Change texture
			
			if (damageTexture.Length >= _currentDamageLevel & _currentDamageLevel > 0){
				// Any exception from the swap, such as normalTexture being shorter than
				// damageTexture, is swallowed and the damage level still drops.
				try {    
		        	renderer.material.mainTexture = damageTexture[_currentDamageLevel -1 ];
		        	renderer.material.SetTexture("_BumpMap", normalTexture[_currentDamageLevel -1 ]);
		    	} catch { 
					// do nothing
				}

			}
			
			// Only one level drops per hit: from health 100 with 3 levels, a hit down to 40
			// applies texture 3 and sets the level to 2. A later hit down to 35 is still under 50,
			// so it applies texture 2.
			_currentDamageLevel--;
		} // elseif
	} // ReduceHealth
	
	private void Update () {
		
	} // Update()
	
	public void OnDeath(){	
		//Update UI
		manager.State.PlayerLevelScoreFinal += scorePoints;

		// Fish Death
		if (isFish){
			OnDeathComponent deathComp = gameObject.GetComponentInChildren<OnDeathComponent>();
			if (deathComp){
				deathComp.OnDeath();
			} // if
			
			FishComponent fish = gameObject.GetComponent<FishComponent>();
			if (fish){
				fish.OnDeath();
			} // if
			
			levelLogic.CancelInvoke("SetCameraTarget");
			levelLogic._snapLocation = manager.State.CameraLevel;
			cameraScrolling.SetTarget(levelLogic._snapLocation.transform);
			print ("Camera moved to CameraLevel:" + manager.State.CameraLevel.name);
			
			
			// Detaching first keeps the children alive when this object is destroyed. Destroy is
			// deferred to the end of the frame, so the parent can still be read below.
			gameObject.transform.DetachChildren();
			Destroy(this.gameObject);
			if (gameObject.transform.parent){
				Destroy(gameObject.transform.parent.gameObject);
			} // if
			
			foreach (GameObject o in this.destroyTheseToo){
				Destroy(o);
			} // foreach
		} else {
			
			if (isExplosive && bomb){
				print ("bomb exploded");
				// The bomb prefab is spawned with this object's position and rotation and exploded
				// at once.
				GameObject _bomb = GameObject.Instantiate(bomb, gameObject.transform.position, Quaternion.Euler(gameObject.transform.rotation.eulerAngles)) as GameObject;
				_detonator = _bomb.GetComponent<Detonator>();
				_detonator.Explode();
			} // if

		
			Destroy(this.gameObject);
			if (gameObject.transform.parent){
				Destroy(gameObject.transform.parent.gameObject);
			} // if
			foreach (GameObject o in this.destroyTheseToo){
				Destroy(o);
			}
		} // else
	} // OnDeath
} // end of class
