/*
 * Plays a clip at a world position through a new object with an AudioSource, and destroys that
 * object after the clip's length once the source reports it is playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
	public AudioManager()
	{
		
	}
	
	public void Play(Vector3 position, AudioClip clip)
	{
	    GameObject audioObject = new GameObject("AudioObject");
		audioObject.transform.position = position;
		audioObject.AddComponent<AudioSource>();
		audioObject.audio.PlayOneShot(clip);
		
		if(audioObject.audio.isPlaying)
		{
			Destroy(audioObject, clip.length);
		}
	    
	}
	 
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
