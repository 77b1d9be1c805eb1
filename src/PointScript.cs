using UnityEngine;

/// <summary>
/// Shows the points at its object's place on the screen, rising a little, then removes itself.
/// </summary>
public class PointScript : MonoBehaviour {
	public int point;
	public bool displayShadow;
	public GUISkin PointSkin;
	public GUISkin PointSkinShadow;
	public float riseSpeed = 1f;
	public float lifeTime = 1.5f;

	void Start () {
		Destroy(gameObject, lifeTime);
	}

	void Update () {
		transform.position += new Vector3(0, riseSpeed * Time.deltaTime, 0);
	}

	void OnGUI () {
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
		// GUI rects run down from the top, screen points up from the bottom.
		Rect position = new Rect(screenPoint.x - 50, Screen.height - screenPoint.y - 25, 100, 50);
		if (displayShadow) {
			GUI.skin = PointSkinShadow;
			GUI.Label(new Rect(position.x + 2, position.y + 2, position.width, position.height), point.ToString());
		}
		GUI.skin = PointSkin;
		GUI.Label(position, point.ToString());
	}
}
