/*
 * Tilts the cannon up and down from mouse or keyboard input, and also lets a UI slider set its
 * elevation directly. For each axis, the stronger of the two inputs wins. Elevation is kept
 * between minimumY and maximumY degrees. It is stored as a negative x angle, while the base plays
 * gear animations during a change.
 */
using UnityEngine;

public class CannonRotate : MonoBehaviour {
	
	public Transform cannonController;
	
	public float mouseSensitivityX = 75;
	public float mouseSensitivityY = 25;
	public float keyboardSensitivityX = 90;
	public float keyboardSensitivityY = 20;
	public float minimumY = 10.0f;
	public float maximumY = 50.0f;
	
	public GameObject cannonBase;
	public GameObject slider;
	private float rotationValue = 0;
	private float cannonAngle;
	private float _lastAngle;
	private TBDragOrbitAF cameraScrolling;
	private UISlider _slider;
	
	private float cannonPower = 1.0f;
	private float _lastPower = 1.0f;
	
	void Awake() {
		cameraScrolling = Camera.main.GetComponent<TBDragOrbitAF>();
	}
	
    void Start(){
		// Replaces any inspector-assigned base with the scene object found by name.
		cannonBase = GameObject.Find("CanonBase1");
		cameraScrolling = Camera.main.GetComponent<TBDragOrbitAF>();
		_slider = slider.GetComponent<UISlider>();
		// Applies the slider's current value at startup so the cannon starts matching it.
		OnSliderChange(_slider.sliderValue);
    }
     
	void Update (){
		float amountToRotateX = 0f;
		float amountToRotateY = 0f;
		
		amountToRotateY = Input.GetAxis("Mouse Y") * mouseSensitivityY * Time.deltaTime;
		amountToRotateX = Input.GetAxis("Mouse X") * mouseSensitivityX * Time.deltaTime;
		
		float amountToRotateYKey = Input.GetAxis("Vertical") * keyboardSensitivityY * Time.deltaTime;
		float amountToRotateXKey = Input.GetAxis("Horizontal") * keyboardSensitivityX * Time.deltaTime;
	
		// Keyboard input overrides mouse input only when its magnitude is larger.
		if (Mathf.Abs(amountToRotateYKey) > Mathf.Abs(amountToRotateY)) {
			amountToRotateY = amountToRotateYKey;
		}
		
		if (Mathf.Abs(amountToRotateXKey) > Mathf.Abs(amountToRotateX)) {
			amountToRotateX = amountToRotateXKey;
		}
		
		if(amountToRotateY != 0)
		{
			if (amountToRotateY < 0) {
				cannonBase.animation.Play("gear_down");
			} else if (amountToRotateY > 0) {
				cannonBase.animation.Play("gear_up");
			}
            // Converts the stored negative pitch back to elevation, e.g. x 330 gives 30 and x 0
            // gives 0, then adds input and clamps.
            rotationValue = (360 - transform.localEulerAngles.x) % 360 + amountToRotateY;
 	        rotationValue = Mathf.Clamp(rotationValue, minimumY, maximumY);
 	        applyRotation(rotationValue);
        } else {
        	// The gear animation stops on any frame without vertical input.
        	cannonBase.animation.Stop();
        }
	}
     
	void applyRotation(float rotationValue){
		transform.localEulerAngles = new Vector3(-rotationValue, transform.localEulerAngles.y, 0);      
	}
	
	void OnSliderChange(float value)
	{
		_lastAngle = value;
		
		cameraScrolling.allowPanning = false;
		// Maps slider 0..1 onto the range, e.g. 0.5 gives 0.5*40+10 = 30 degrees, applied as x
		// 330.
		value = (value * (maximumY - minimumY)) + minimumY;
		value = Mathf.Clamp(value, minimumY, maximumY);
		
		transform.eulerAngles = new Vector3(-value + 360, transform.eulerAngles.y, 0);
	}
}
