using UnityEngine;

public class OnDeathComponent : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Destroys this whole GameObject at the end of the frame.
    /// </summary>
    public void OnDeath()
    {
        print("called");
        Destroy(gameObject);
    }
}
