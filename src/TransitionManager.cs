using UnityEngine;

/// <summary>
/// Loads a scene for the menus; the fade flag asks for a screen fade, which is the renderer's to draw.
/// </summary>
public class TransitionManager {
	private static TransitionManager instance = new TransitionManager();

	public static TransitionManager Instance {
		get { return instance; }
	}

	public void LoadScene(string sceneName, bool fade) {
		Application.LoadLevel(sceneName);
	}
}
