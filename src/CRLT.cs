/*
 * Moves its object along a named iTweenPath while turning it toward lookTarget every frame. Start
 * first places the object on node 0 of its own iTweenPath component, sets the time scale to 1, and
 * then starts the path move with the set time, loop and ease. Restart starts the same move again,
 * without either of those steps.
 */
using UnityEngine;
public class CRLT : MonoBehaviour {
	
	public Transform lookTarget;
	public string pathName;
	public LoopType loopType;
	public EaseType easeType;
	public float time;
	
	void OnDrawGizmos() {
	}
	void Start () {
		transform.LookAt(lookTarget);
		Vector3 origin = gameObject.GetComponent<iTweenPath>().nodes[0];
		transform.position=origin;
		
		Time.timeScale=1;
		iTween.MoveTo(gameObject, 
		              iTween.Hash(
						"path", 
						iTweenPath.GetPath(pathName),
						"time",
					    time,
						"LoopType",
					   loopType.ToString(),
					  "EaseType",easeType.ToString()
						));
		
	}
	
	public void Restart(){
		iTween.MoveTo(gameObject, 
		              iTween.Hash(
						"path", 
						iTweenPath.GetPath(pathName),
						"time",
					    time,
						  "LoopType",
					   loopType.ToString(),
					  "EaseType",easeType.ToString()
						));
	}

	public void MoveTo(Vector3 destination, float speed){
		iTween.MoveTo(gameObject, 	destination,speed);
	}
	// Update is called once per frame
	 void Update () {
		transform.LookAt(lookTarget);
	}
}
