// The tests' one scene helper: a fresh engine and an empty save folder for each test, the level
// scene of example/LevelScene.cs, other scenes built in code, and the host's input.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	public static void Fresh()
	{
		Host.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "fish-tests", Guid.NewGuid().ToString("N"));
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.width = 1024;
		Screen.height = 768;
	}

	// Empty scenes that a job may load.
	static void Others(string[] names)
	{
		foreach (string name in names) Host.RegisterScene(name, () => { });
	}

	// The level scene first (index 0), then empty scenes by name; setup runs after Awake, before
	// the first frame.
	public static void Start(Action setup = null, params string[] others)
	{
		Fresh();
		Host.RegisterScene(LevelScene.Name, LevelScene.Build);
		Others(others);
		Host.LoadScene(LevelScene.Name);
		if (setup != null) setup();
		Host.Frame();
	}

	// A scene of its own, with a Manager, built by build.
	public static void Open(Action build, params string[] others)
	{
		Fresh();
		Host.RegisterScene("Test", () => { Make("Manager", typeof(Manager), typeof(AudioManager), typeof(SaveData)); build(); });
		Others(others);
		Host.LoadScene("Test");
		Host.Frame();
	}

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static Manager Manager { get { return Get<Manager>("Manager"); } }
	public static GameState State { get { return Manager.State; } }
	public static LevelLogic Logic { get { return Get<LevelLogic>("Cannon-Controller"); } }
	public static TBDragOrbitAF Orbit { get { return Camera.main.GetComponent<TBDragOrbitAF>(); } }

	public static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A left click at a GUI point (y down from the top), held for one frame, then a frame released.
	public static void Click(float x, float guiY)
	{
		Input.mousePosition = new Vector3(x, Screen.height - guiY, 0);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	public static void ClickFire() { Click(50, Screen.height - 75); }

	public static void Hit(string name, string other)
	{
		GameObject.Find(name).SendMessage("OnCollisionEnter", new Collision(GameObject.Find(other)));
	}

	public static void RestAll()
	{
		foreach (Rigidbody body in UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody))) body.Sleep();
	}

	public static void Until(Func<bool> condition, int frames = 400)
	{
		for (int i = 0; i < frames && !condition(); i++) Host.Frame();
		Assert.True(condition());
	}

	// Fires the first fish at the cat and lets everything rest until the end panel pauses the game.
	public static void Win()
	{
		ClickFire();
		Hit("Fish0", "Cat");
		Host.Frame();
		RestAll();
		Until(() => Logic.IsPaused());
		Host.Frame();
	}
}
