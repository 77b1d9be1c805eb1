/*
 * Sends OnDeath to whatever enters this trigger and its children; receivers are optional.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		other.gameObject.BroadcastMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "Skull And Crossbones Icon.tif");
	}
}
