using UnityEngine;

/// <summary>
/// Caches the manager and its slider but updates nothing each frame.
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
	
		
	}
}
