// The start: plays one level with the stand-in engine doing the engine's part. Optional arguments:
// the angle and power slider values, each 0..1.
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads the argument at the given index as a float with the invariant culture, so "0.5" parses
	/// on any locale. A missing argument gives the fallback, and a malformed one throws
	/// FormatException.
	/// </summary>
	static float Arg(string[] args, int index, float fallback)
	{
		return args.Length > index ? float.Parse(args[index], CultureInfo.InvariantCulture) : fallback;
	}

	static void Say(string line) { System.Console.WriteLine("== " + line); }

	public static int Main(string[] args)
	{
		// LoadScene builds the level at once and wakes it. The Frame that follows runs every
		// Start.
		Host.RegisterScene(LevelScene.Name, LevelScene.Build);
		Host.LoadScene(LevelScene.Name);
		Host.Frame();
		Manager manager = GameObject.Find("Manager").GetComponent<Manager>();
		LevelLogic level = GameObject.Find("Cannon-Controller").GetComponent<LevelLogic>();
		Say("level " + LevelScene.Name + " started; saved high score " + manager.State.LevelHighScore + ", stars " + manager.State.LevelHighStars);

		// The slider sends OnSliderChange only when the clamped value differs from its current
		// one, which starts at 1. An argument of 1 or more therefore sends nothing.
		GameObject.Find("AngleSlider").GetComponent<UISlider>().sliderValue = Arg(args, 0, 0.5f);
		GameObject.Find("PowerSlider").GetComponent<UISlider>().sliderValue = Arg(args, 1, 0.8f);
		Host.Frame();
		Say("cannon angle " + GameObject.Find("AngleText").GetComponent<UILabel>().text + ", power " + GameObject.Find("PowerText").GetComponent<UILabel>().text + "%");

		// A click on the "Fire!" button at the bottom-left corner.
		Input.mousePosition = new Vector3(50, 75, 0);
		Input.SetMouseButton(0, true);
		Host.Frame();
		// The button is released in a later frame, so the press and the release are seen in
		// separate frames.
		Input.SetMouseButton(0, false);
		Host.Frame();
		GameObject fish = GameObject.Find("Fish0");
		Vector3 velocity = fish.rigidbody.velocity;
		// The angle is Atan2 of the vertical speed over the horizontal, in degrees: a velocity of
		// (10, 10, 0) gives 45.00.
		Say("fired " + fish.name + " from " + fish.transform.position + " with velocity " + velocity
			+ " at " + (Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg).ToString("F2", CultureInfo.InvariantCulture) + " degrees");

		// The hit is delivered as a message, because the host runs no physics step that would
		// report it.
		fish.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Cat")));
		Host.Frame();
		Say("the fish hit the cat: cats killed " + level._catsKilled + ", score " + manager.State.PlayerLevelScoreFinal);

		// Every body is put to sleep. Then up to 500 frames (10 seconds at 0.02 each) run,
		// stopping once the level is both over and paused.
		foreach (Rigidbody body in UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody))) body.Sleep();
		for (int i = 0; i < 500 && !(level.IsOver() && level.IsPaused()); i++) Host.Frame();

		LevelInformation saved = manager.Save.GetLevel(level.levelID);
		Say("status " + manager.State.Status + ", score " + manager.State.PlayerLevelScoreFinal + ", stars " + manager.State.PlayerLevelStars
			+ ", panel " + GameObject.Find("ScoreLabel").GetComponent<UISlicedSprite>().spriteName);
		Say("high score " + saved.HighScore + " (" + (manager.State.HighScore ? "new" : "kept") + "), stars " + saved.Stars + ", completed " + saved.Completed);
		Say("progress saved in " + System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
		foreach (System.Exception e in Host.Errors) Say("error: " + e.Message);
		// The exit code is 0 only when the level is over and Host.Errors is empty, and 1
		// otherwise.
		return level.IsOver() && Host.Errors.Count == 0 ? 0 : 1;
	}
}
