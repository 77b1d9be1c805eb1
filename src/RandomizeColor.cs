using UnityEngine;



public class RandomizeColor : MonoBehaviour {
	GUITexture me;
	float count; // seconds since the last colour change

	// Use this for initialization
	void Start () {
		me=gameObject.GetComponent<GUITexture>();
	}

	// Update is called once per frame
	void Update () {
		if(me!=null){
			count+=Time.deltaTime;
			if(count>.1f){
				count=0;
				// Changes about ten times a second; each channel stays between 0.1 and 0.9, alpha
				// stays 1.
				me.color=new Color(Random.Range(.1f,.9f),Random.Range(.1f,.9f),Random.Range(.1f,.9f));
			}
		}
	}
}
