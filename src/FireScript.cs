/*
 * Drives the cannon: it reads the power slider, limits the rate of fire with a recharge timer, and
 * launches the next pre-placed fish from the muzzle. Fire checks the recharge and the pause flag.
 * SpawnNewShell then finds the object named "Fish" plus the shared LevelLogic counter, enables its
 * physics and pushes it with a force scaled by slider power. It also advances the counter, removes
 * an older trail, points the camera at the fish and marks it Fired for FishComponent to pick up.
 * On Windows, releasing keys fires or triggers the current fish's super move.
 */
using UnityEngine; 

public class FireScript: MonoBehaviour { 

	public Transform shell; 
	public GameObject fishTrail; 
	public AudioClip fireSound;
	public float rechargeTime = 2f;
	public float minimumForce = 6000;
	public float maximumForce = 21000;
	
	private float cannonPower = 1f;
	public GameObject powerSlider;
	
	private UISlider _slider; 
	private Transform muzzleTransform; 
	private GameObject cannon;
	
	private LevelLogic levelLogic;
	private GameObject _fishTrail;
	private TBDragOrbitAF cameraScrolling;
	/// <summary>
	/// Starting far in the past makes the cannon ready at the first frame.
	/// </summary>
	private float lastFireTime = -100; 
	private float _lastPower; 
	private Manager manager;
	private Detonator _detonator;
	
	private GUIScript guiScript;	
	
	private void Start () {
		muzzleTransform = GameObject.Find("Muzzle").transform;
		this.cannon = GameObject.Find("Cannon");
		levelLogic = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		cameraScrolling = Camera.main.GetComponent<TBDragOrbitAF>();
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		guiScript = gameObject.GetComponent<GUIScript>();
		_detonator = gameObject.GetComponentInChildren<Detonator>();
		
		_slider = this.powerSlider.GetComponent<UISlider>();
		
	} // start
	
	private void Update () {
		
		// _lastPower holds last frame's slider value, so once the slider stops moving it equals
		// cannonPower and camera panning is turned back on.
		if (_lastPower == cannonPower)
		{
			cameraScrolling.allowPanning = true;
		} // if
		
		_lastPower = _slider.sliderValue;
		
	
		
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer){
			if (Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.Space)){
				Fire();
			} // if
			
			if (Input.GetKeyUp(KeyCode.LeftAlt)){
				levelLogic.FishSuperMove();
			} // if

		} // if
	} // Update()
	
	public float GetRechargeState(){
		float pTime = Time.time - lastFireTime;
		// Returns the recharge progress from 0 to 1: with rechargeTime 2, half a second after
		// firing it gives 0.25.
		return pTime > rechargeTime ? 1 : pTime / rechargeTime; 
	} // GetRechargeState()
	
	public bool IsReady(){
		return Time.time >= lastFireTime + rechargeTime; 
	} // IsReady()
	
	public bool Fire(){
		if (IsReady() & !levelLogic.paused){
			// With no fish left, nothing launches and the timer is not reset, but Fire still
			// reports true.
			if (levelLogic._currentFish <= levelLogic.fish.Length - 1){
			
			audio.PlayOneShot(fireSound, 4);
			SpawnNewShell(cannonPower);
			
			lastFireTime = Time.time; 
			} // if
			
			
			return true;

		} else {
			return false; 
		} // else
	} // Fire()	
	
	/// <summary>
	/// Slider change callback; panning stays off while the slider is dragged, until Update sees the
	/// value settle.
	/// </summary>
	void OnSliderChange( float value ){
		cameraScrolling.allowPanning = false;
		cannonPower = value;
	}
	
	private void SpawnNewShell(float forceScale) {
		Vector3 pos = muzzleTransform.position; 
		Vector3 euler = muzzleTransform.rotation.eulerAngles;
		euler.x = 0; 
		Transform shell = GameObject.Find("Fish" + levelLogic._currentFish.ToString()).transform;
		
		shell.collider.enabled = true;
		shell.rigidbody.useGravity = true;
		
		shell.position = pos; 
		// Power maps linearly between the force limits: at 0.5 it gives 6000 + 15000 × 0.5 =
		// 13500.
		float force = minimumForce + ( maximumForce - minimumForce ) * forceScale;
		
		// Pushes along the line from the cannon's origin to the muzzle, that is, along the barrel.
		Vector3 dir = (pos - cannon.transform.position).normalized; 
		Vector3 f = dir * force; 
		
		// The counter now names the next fish to fire and counts the fish already launched.
		levelLogic._currentFish++;
		
		shell.rigidbody.AddForce(f);
		
		shell.GetComponent<FishComponent>().fishState = FishState.Fired;
		
		//Fish Trails
		if (levelLogic._currentFish > 2){
			// After the third launch the counter is 3, so FishTrail1 is removed.
			_fishTrail = GameObject.Find("FishTrail" + (levelLogic._currentFish-2).ToString());
			if (_fishTrail){
				Destroy(_fishTrail);
			} // if
		} // if

		//Camera Panning
		levelLogic.CancelInvoke("SetCameraTarget");
		// The pending SetCameraTarget invoke was cancelled just above so that it cannot replace
		// this new camera target.
		levelLogic._snapLocation = shell.gameObject;
		
		cameraScrolling.SetTarget(levelLogic._snapLocation.transform);
		manager.State.CameraSnapped = true;
		
		
		// Fires the cannon's own child Detonator as the muzzle effect.
		_detonator.Explode();	
		
		if (shell.animation.GetClip("Travel")){
			shell.animation.Play("Travel");	
		} // if
		
		
		// Each shot turns collision damage back on.
		if (manager.State.disableCollisionDamage){
			manager.State.disableCollisionDamage = false;	
		} // if
		
	} // SpawnNewShell()
	
}
