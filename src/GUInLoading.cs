using UnityEngine;

/// <summary>
/// Shows the state's LoadPercent on its own slider each frame.
/// </summary>
public class GUInLoading : MonoBehaviour {

	private Manager manager;
	private UISlider _slider;
	// Use this for initialization
	void Start () {
	
		manager = GameObject.Find("Manager").GetComponent<Manager>();
		_slider = gameObject.GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () {
		_slider.sliderValue = manager.State.LoadPercent;
	}
}
