// Stand-ins for effects that draw, which a renderer would show: Detonator (explosions),
// WeaponTrail and AnimationController (fish trails), BlurEffect (an image effect). Nothing is
// drawn; Detonator and WeaponTrail keep what they were told, for the host to read. See README.md.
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
	public void AddTrail(WeaponTrail trail) { }
}

public class BlurEffect : MonoBehaviour { }
