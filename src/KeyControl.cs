using UnityEngine; 

/// <summary>
/// Caches sibling components on Start. GetForceScale always returns 1, since nothing here changes
/// forceScale.
/// </summary>
public class KeyControl : MonoBehaviour
{
	FireScript fireScript;
	GUIScript guiScript;
	LevelLogic levelLogic;
	
	float forceScale = 1f;
	public float powerIncreaseMultiplier = 8e-3f;

	// Use this for initialization
	void Start (){
		fireScript = GetComponent<FireScript>();
		guiScript = GetComponent<GUIScript>();
		levelLogic = GetComponent<LevelLogic>();
	}	

	// Update is called once per frame
	void Update (){
			
	}
	
	public float GetForceScale(){
		return forceScale;	
	}
}
