// Stand-ins for effects that draw, which a renderer would show: Detonator (explosions),
// WeaponTrail and AnimationController (fish trails), BlurEffect (an image effect). Nothing is
// drawn; each keeps only what it was told, for the host to read. See README.md.
using UnityEngine;

public class Detonator : MonoBehaviour
{
	public int explosions;
	public void Explode() { explosions++; }
}

public class WeaponTrail : MonoBehaviour
{
	public bool trailing;
	public void StartTrail(float length, float fadeTime) { trailing = true; }
}

public class AnimationController : MonoBehaviour
{
	public WeaponTrail trail;
	public void AddTrail(WeaponTrail trail) { this.trail = trail; }
}

public class BlurEffect : MonoBehaviour { }
