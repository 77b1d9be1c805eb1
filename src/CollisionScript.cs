/*
 * Deals damage to a destructible object this object hits, unless the manager's state disables
 * collision damage. The amount comes from the first tagType entry matching the other object's tag,
 * read from damageDealt at the same index, so damageDealt must be at least as long as tagType.
 * Otherwise defaultDamage applies. An impact animation can play once.
 */
using UnityEngine;

public class CollisionScript : MonoBehaviour {
	
	public float defaultDamage = 0;
	public string[] tagType;
	public float[] damageDealt;
	public bool playImpactAnimation = false;
	public bool sleepOnAwake = false;
	private Manager manager;
	private bool _damageFired = false;
	private string _tempTag = "";
	private bool _impactAnimationFired = false;
	
	void Awake() {
		if (sleepOnAwake) {
			// Keeps the body at rest until something disturbs it.
			rigidbody.Sleep();
		}
	}

	// Use this for initialization
	void Start () {
		manager = GameObject.Find("Manager").GetComponent<Manager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter(Collision collision) {
		if (!manager.State.disableCollisionDamage) {
			// Reset per collision so a previous match does not suppress default damage.
			_damageFired = false;
	
			DestructibleComponent destroyComponent = collision.gameObject.GetComponent<DestructibleComponent>();
			if (destroyComponent) {
				for (int i = 0; i < tagType.Length; i++) {
					if (collision.gameObject.CompareTag(tagType[i])) {
						destroyComponent.ReduceHealth(damageDealt[i], this.gameObject);
						_damageFired = true;
						break;
					}
				}
				if (!_damageFired) {
					destroyComponent.ReduceHealth(defaultDamage, this.gameObject);
				}
			}
			
			// Hits on an object named Muzzle never start the animation, and it plays at most once
			// per instance.
			if (!_impactAnimationFired && playImpactAnimation && collision.gameObject.name != "Muzzle" && 
					transform.animation && transform.animation.GetClip("impactAnimation")) {
				transform.animation.Play("impactAnimation");
				_impactAnimationFired = true;
			}
		}
	}
}
