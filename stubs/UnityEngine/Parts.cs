// Stand-in for Unity's engine (UnityEngine), not Unity itself: the parts objects carry (camera,
// bodies, colliders, animations, audio, renderers, text, assets). No physics, no renderer and no
// sound output: the host tells bodies that they collided or came to rest. See README.md.
using System.Collections.Generic;

namespace UnityEngine
{
	// A perspective camera looking down +z from its position.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		public static Camera main
		{
			get {
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera))) {
					if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		float HalfHeight(float depth) { return depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		float Aspect { get { return Screen.width / (float)Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			// Only the offset from the camera's position is projected, so the camera's rotation
			// and its rect are ignored; Unity projects through the camera's full transform.
			Vector3 d = p - transform.position;
			float h = HalfHeight(d.z);
			return new Vector3(0.5f + d.x / (2f * h * Aspect), 0.5f + d.y / (2f * h), d.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z);
			return transform.position + new Vector3((v.x - 0.5f) * 2f * h * Aspect, (v.y - 0.5f) * 2f * h, v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		public RigidbodyInterpolation interpolation;
		bool sleeping;

		// A force over one physics step of 0.02 s.
		public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; sleeping = false; }
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	// Made by the host when it tells a body that it hit another.
	public class Collision
	{
		public GameObject gameObject { get; private set; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	// Plays one clip at a time for its length in game time.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		float endTime;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name) { return name != null && clips.TryGetValue(name, out AnimationClip clip) ? clip : null; }
		public bool Play(string name)
		{
			AnimationClip clip = GetClip(name);
			if (clip == null) return false;
			playing = name;
			endTime = Time.time + clip.length;
			return true;
		}
		public void Stop() { playing = null; }
		/// <summary>
		/// Play here always ends once the clip's length has passed, since clips have no wrap mode;
		/// in Unity a looping clip keeps playing until it is stopped.
		/// </summary>
		public bool isPlaying { get { return playing != null && Time.time < endTime; } }
		public bool IsPlaying(string name) { return isPlaying && playing == name; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Plays a clip for its length in real time; nothing is heard.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float endTime = -1f;

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip) endTime = Mathf.Max(endTime, Time.realtimeSinceStartup + clip.length);
		}
		public void Play() { PlayOneShot(clip); }
		public void Pause() { endTime = -1f; }
		public bool isPlaying { get { return Time.realtimeSinceStartup < endTime; } }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1f;
		public TextAnchor anchor;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
	}

	// Placed at its position in viewport units, offset by pixelInset in pixels.
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = Color.white;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return r.Contains(screenPosition);
		}
	}
}
