/*
 * Controls one fish projectile from idle, through launch, trail and super move, to removal. Start
 * keeps the fish frozen until FireScript enables its physics and sets fishState to Fired. Update
 * then records the launch time and starts the trail after trailDelay. Once fishState is set to
 * Dead, Update destroys the object after deathDelay. SuperMove runs its effects once per fish,
 * picked by the Nemo, gutterFish, bombFish and flyingFish flags, several of which repoint the
 * camera through LevelLogic. OnDeath lets a bomb fish explode when it is destroyed.
 */
using UnityEngine; 

public class FishComponent : MonoBehaviour {
	
	public int fishPoints = 0;
	public Texture superTexture;
	public GameObject renderObject;
	public AudioClip superSound;
	
	
	//Special
	public bool fancyFish, Nemo, gutterFish;
	public float nemoSpeed = -25;
	public float nemoMass = 20;
	
	public float gutterSpeed = 4;
	
	
	public bool bombFish;
	public GameObject bomb;
	
	public bool flyingFish;
	public float flyingYspeedMult = 4;
	public float flyingXspeedMult = 2;
	
	public GameObject missile;
	public float missileSpeed = -25;

	public FishState fishState;
	public float trailDelay = 0.01f;
	public float deathDelay = 0.01f;
	private float _timeFired;
	private float _timeOfDeath;
	private bool _fired;
	private bool _dead;
	private bool _superMoved;
	private Manager manager;
	private Detonator _detonator;
	private LevelLogic levelLogic;
	private TBDragOrbitAF cameraScrolling;
	
	private void Start () {
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		levelLogic = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		cameraScrolling = Camera.main.GetComponent<TBDragOrbitAF>();
		
		collider.enabled = false;
		rigidbody.useGravity = false;
		rigidbody.AddForce(Vector3.zero);
		rigidbody.Sleep();
		
		// Adds this fish's points to the level's total possible score.
		manager.State.totalPoints += fishPoints;
	}
	
	private void Update () {
		// The launch time is latched only on the first frame that sees the Fired state.
		if (!_fired & fishState == FishState.Fired){
			_timeFired = Time.time;
			_fired = true;
		} // if
		
		// AddTrail sets the state to Trail, so this check starts the trail only once per launch and
		// never overwrites Dead.
		if (_fired & Time.time >= _timeFired + trailDelay & fishState == FishState.Fired){
			AddTrail();
		} // if
		
		if (!_dead & fishState == FishState.Dead){
			_timeOfDeath = Time.time;
			_dead = true;
		} // if
		
		// Removal waits deathDelay seconds after the Dead state is first seen.
		if (_dead & Time.time >= _timeOfDeath + deathDelay){
			Destroy(this.gameObject);
		}
	} // Update()
	
	public void AddTrail(){
		
		// Both WeaponTrail and AnimationController must exist among the children, or the calls
		// below throw.
		WeaponTrail trail = gameObject.GetComponentInChildren<WeaponTrail>();
		AnimationController animCtrl = gameObject.GetComponentInChildren<AnimationController>();
		animCtrl.AddTrail(trail);
		trail.StartTrail(25, 0.4f);
		this.fishState = FishState.Trail;

	} // AddTrail()
	
	public bool SuperMove(){
		
		// Prevents repetitive calling, eg, FishSuperMove() continously calling
		if (!_superMoved){
			// Set before any effect because the bomb branch calls DestructibleComponent.OnDeath,
			// which calls this fish's OnDeath and so SuperMove again. The flag stops that second
			// pass.
			_superMoved = true;
				
			if (superSound){
				manager.Audio.Play(this.transform.position, superSound);
			} // if	
			
			if (superTexture & renderObject){
				renderObject.renderer.material.mainTexture = superTexture;
			} // if
			
			
			if (Nemo){
				rigidbody.mass = nemoMass;
				// Replaces the current velocity with a straight downward drop and changes the
				// mass.
				rigidbody.velocity = new Vector3(0, nemoSpeed, 0);
			} // if
			
			if (gutterFish){
				print ("Gutter Super!");
				// Scales velocity in the plane and zeroes z: (10, 5, 0) with gutterSpeed 4 becomes
				// (40, 20, 0).
				rigidbody.velocity = new Vector3(rigidbody.velocity.x * gutterSpeed, rigidbody.velocity.y * gutterSpeed, 0);
				levelLogic.CancelInvoke("SetCameraTarget");
				levelLogic._snapLocation = manager.State.CameraLevel;
				cameraScrolling.SetTarget(levelLogic._snapLocation.transform);
			} // if
		
			if (bombFish){
				print ("BOMB!");
				if (bomb){
					GameObject _bomb = GameObject.Instantiate(bomb, gameObject.transform.position, Quaternion.Euler(gameObject.transform.rotation.eulerAngles)) as GameObject;
					_detonator = _bomb.GetComponent<Detonator>();
					_detonator.Explode();
					// Runs the destructible death path, which scores and destroys this fish and
					// its parent.
					gameObject.GetComponent<DestructibleComponent>().OnDeath();
					
					levelLogic.CancelInvoke("SetCameraTarget");
					levelLogic._snapLocation = manager.State.CameraLevel;
					cameraScrolling.SetTarget(levelLogic._snapLocation.transform);
					manager.State.CameraSnapped = true;
					manager.State.cameraPanning = false;
				} // if
			} // if
			
			if (flyingFish){
				rigidbody.velocity = new Vector3(rigidbody.velocity.x * flyingXspeedMult, rigidbody.velocity.y * flyingYspeedMult,0);
				
				
				if (missile){
					
					// Spawns the missile below the fish, clear of both colliders: with a missile 1
					// unit tall and a fish 2 units tall, it appears 3.1 units lower.
					GameObject _missile = GameObject.Instantiate(missile, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - missile.collider.bounds.size.y * 1.1f - gameObject.collider.bounds.size.y, gameObject.transform.position.z), Quaternion.Euler(gameObject.transform.rotation.eulerAngles)) as GameObject;
					
					// Fire Missile
					_missile.rigidbody.velocity = new Vector3(0, missileSpeed, 0);
					
					levelLogic.CancelInvoke("SetCameraTarget");
					levelLogic._snapLocation = _missile.gameObject;
					cameraScrolling.SetTarget(levelLogic._snapLocation.transform, true);
					manager.State.CameraSnapped = true;
					manager.State.cameraPanning = false;
				} // if
			} // if
		} // if 
		
		// The return value ignores the once-only guard, so repeated calls still report false for
		// fancyFish and true otherwise.
		if (fancyFish){
			return false;
		} else {
			return true;
		} // else
	} // SuperMove()
	
	public void OnDeath(){
		// A bomb fish that dies before its super move explodes now. If the super move already ran,
		// this call does nothing.
		if (bombFish){
			SuperMove();	
		} // if
	} // OnDeath();
}
