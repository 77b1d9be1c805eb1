// Stand-in for NGUI's widgets (UILabel, UISlider, UICheckbox, UISprite, UISlicedSprite,
// UIButtonMessage): only the members the game calls. Nothing is drawn; the host clicks a button by
// sending it OnClick. See README.md.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

// A change of value is sent as OnSliderChange(value) to the event receiver.
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == rawValue) return;
			rawValue = v;
			if (eventReceiver) eventReceiver.SendMessage("OnSliderChange", v);
		}
	}
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public void UpdateUVs(bool force) { }
}

public class UISlicedSprite : UISprite { }

// A click sends functionName to target, or to its own object when no target is set.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName = "";

	void OnClick()
	{
		(target ? target : gameObject).SendMessage(functionName);
	}
}
