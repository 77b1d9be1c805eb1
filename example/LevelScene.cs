// The host's part for one level: builds the level scene in code, as a scene file would hold it.
// Textures, sounds and clips are blank placeholders with a size or a length.
using UnityEngine;

public static class LevelScene
{
	public const string Name = "AF3D1_1";

	/// <summary>
	/// The position is set after the parent, through the world-position setter, so x and y are
	/// world coordinates whatever parent is given. With no parent the object stays at the root.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static AudioClip Sound(float length) { return new AudioClip { name = "sound", length = length }; }

	/// <summary>
	/// Both clips are half a second long and are stored under the two names given.
	/// </summary>
	static Animation Clips(GameObject go, string first, string second)
	{
		Animation animation = go.AddComponent<Animation>();
		animation.AddClip(new AnimationClip { length = 0.5f }, first);
		animation.AddClip(new AnimationClip { length = 0.5f }, second);
		return animation;
	}

	static Texture2D Blank() { return new Texture2D(100, 40); }

	// A body that deals damage by the other's tag and takes it through its destructible.
	static DestructibleComponent Body(GameObject go, string tag, float health, int points)
	{
		go.tag = tag;
		go.AddComponent<Rigidbody>();
		// The box is a unit cube around the position the object has at this call, so Body must
		// come after the object is placed. Fish bodies sit at the origin.
		go.AddComponent<BoxCollider>().bounds = new Bounds(go.transform.position, Vector3.one);
		CollisionScript collision = go.AddComponent<CollisionScript>();
		// The two arrays line up by index: a Cat goes with 100, a Block with 40 and a Fish with
		// 100.
		collision.tagType = new[] { "Cat", "Block", "Fish" };
		collision.damageDealt = new[] { 100f, 40f, 100f };
		DestructibleComponent destructible = go.AddComponent<DestructibleComponent>();
		destructible.health = health;
		destructible.scorePoints = points;
		destructible.displayPoints = true;
		destructible.deathSound = Sound(1);
		return destructible;
	}

	static GameObject Fish(string name, int points)
	{
		// Marked as a prefab, the fish and anything added under it stay out of the scene. Find,
		// Update and the other messages don't reach it, and it serves only as a template to copy.
		GameObject fish = Host.Prefab(Make(name));
		// A fish has health 100 and scorePoints of 0. Its fishPoints of 1000 are set apart, below.
		Body(fish, "Fish", 100, 0).isFish = true;
		fish.rigidbody.mass = 20;
		fish.AddComponent<Animation>();
		fish.AddComponent<FishComponent>().fishPoints = points;
		return fish;
	}

	static GameObject Label(string name, ScoreType type)
	{
		GameObject label = Make(name);
		label.AddComponent<UILabel>();
		label.AddComponent<GUInLabelText>().scoreType = type;
		return label;
	}

	/// <summary>
	/// No Awake runs while the host builds a scene, so every field set here, even after
	/// AddComponent, is in place before any component wakes. Start follows on the first frame.
	/// </summary>
	public static void Build()
	{
		GameObject managerObject = Make("Manager");
		managerObject.AddComponent<Manager>();
		managerObject.AddComponent<AudioManager>();
		managerObject.AddComponent<SaveData>();
		// No GameState is added in this scene. GetComponent finds one only if Manager,
		// AudioManager or SaveData brought it in through a RequireComponent attribute, since no
		// Awake has run yet to add it.
		GameState state = managerObject.GetComponent<GameState>();

		GameObject mainCamera = Make("Main Camera", null, 0, 5);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<TBDragOrbitAF>().distance = 20;

		Clips(Make("CanonBase1"), "gear_up", "gear_down");
		GameObject cannon = Make("Cannon", null, 0, 1);
		// The barrel is placed at world (0, 1), beneath a cannon also at (0, 1), so its local
		// position is zero.
		GameObject barrel = Make("Cannon-Barrel", cannon.transform, 0, 1);
		// The barrel faces +x and Muzzle sits on its forward (z) axis, so its pitch is the launch angle.
		barrel.transform.eulerAngles = new Vector3(0, 90, 0);
		// With the barrel's yaw of 90, the local offset (0, 0, 2.5) turns to (2.5, 0, 0), which
		// puts Muzzle at world (2.5, 1, 0).
		Make("Muzzle", barrel.transform).transform.localPosition = new Vector3(0, 0, 2.5f);
		state.Cannon = barrel;

		GameObject controller = Make("Cannon-Controller");
		GameObject angleSlider = Make("AngleSlider");
		// The angle slider reports its changes to the barrel, and the power slider to the
		// controller, as OnSliderChange messages.
		angleSlider.AddComponent<UISlider>().eventReceiver = barrel;
		barrel.AddComponent<CannonRotate>().slider = angleSlider;
		GameObject powerSlider = Make("PowerSlider");
		powerSlider.AddComponent<UISlider>().eventReceiver = controller;

		LevelLogic level = controller.AddComponent<LevelLogic>();
		controller.AddComponent<AudioSource>().clip = Sound(120);
		FireScript fire = controller.AddComponent<FireScript>();
		fire.powerSlider = powerSlider;
		fire.fireSound = Sound(1);
		GUIScript gui = controller.AddComponent<GUIScript>();
		gui.sidebar = new Texture2D(200, 768);
		// Chained assignment gives these fields one shared Texture2D rather than one each; the
		// same holds in the next two lines.
		gui.rechargebarBottom = gui.rechargebarScale = gui.notYetRechargedTexture = Blank();
		gui.resumeTexture = gui.resumeOverTexture = gui.restartTexture = gui.restartOverTexture = Blank();
		gui.playAgainTexture = gui.playAgainOverTexture = Blank();
		controller.AddComponent<KeyControl>();
		Make("Detonator", controller.transform).AddComponent<Detonator>();

		level.levelID = 1;
		// The Rect spans x from -20 to 60 and y from -5 to 35, so the cat at x 30 and the block at
		// x 25 lie inside it.
		level.bounds = new Rect(-20, -5, 80, 40);
		level.twoStars = 3000;
		level.threeStars = 5500;
		level.numOfCats = 1;
		level.winSound = Sound(2);
		level.loseSound = Sound(2);
		level.fishSpawnLocation = Make("FishSpawn", null, -6, 0).transform;
		// These are two separate fish prefabs, both named "Fish" and worth 1000 each.
		level.fish = new[] { Fish("Fish", 1000), Fish("Fish", 1000) };
		level.fishTrail = Host.Prefab(Make("FishTrail"));
		level.fishTrail.AddComponent<WeaponTrail>();
		level.fishTrail.AddComponent<AnimationController>();
		level.camera_start = Make("CameraStart", null, 0, 5);
		level.camera_level = Make("CameraLevel", null, 20, 10);

		// The panel that spins in for a win, a loss or the pause menu.
		level.LSIcon = Host.Prefab(Make("LSIcon"));
		GUILS panel = level.LSIcon.AddComponent<GUILS>();
		panel.levelSelectAction = LSAction.Menu;
		panel.spinAnimationName = "spin";
		panel.expandAnimationName = "expand";
		panel.endLocation = new Vector3(0, 5, 5);
		panel.expandTime = 0.5f;
		// The clip names match the spinAnimationName and expandAnimationName set above.
		Clips(level.LSIcon, "spin", "expand");
		level.LSIconStartLocation = Make("LSIconStart", null, 0, 20);
		level.confetti = Host.Prefab(Make("Confetti"));
		level.confettieLocation = Make("ConfettiLocation", null, 0, 10);
		level.guiScorePanel = Make("ScorePanel");
		level.guiPanelLabel = Make("ScoreLabel", level.guiScorePanel.transform);
		level.guiPanelLabel.AddComponent<UISlicedSprite>();
		GameObject confirm = Make("ConfirmButton", level.guiScorePanel.transform);
		confirm.AddComponent<GUIButtonAction>().buttonAction = ButtonAction.Confirm;
		confirm.AddComponent<UIButtonMessage>().functionName = "ButtonClick";
		// The panel, its label and its confirm button are switched off. Find skips them and they
		// get no messages until the panel is activated again.
		level.guiScorePanel.SetActiveRecursively(false);
		GameObject pause = Make("PauseButton");
		pause.AddComponent<GUIButtonAction>().buttonAction = ButtonAction.PauseGame;
		// GetComponent returns the GUIButtonAction added just above, so both settings reach one
		// component.
		pause.GetComponent<GUIButtonAction>().animationPrefab = level.LSIcon;
		pause.AddComponent<UIButtonMessage>().functionName = "ButtonClick";

		GameObject cat = Make("Cat", null, 30, 0);
		Body(cat, "Cat", 50, 5000);
		cat.AddComponent<CatComponent>();
		// Make places the block at (25, 0) before Body runs, so its box is centred there. The
		// block has health 100 and is worth 500 points.
		DestructibleComponent block = Body(Make("Block", null, 25, 0), "Block", 100, 500);
		block.levelsOfDamage = 3;
		// Each array holds three textures, one for each of the three levels of damage.
		block.damageTexture = new Texture[] { Blank(), Blank(), Blank() };
		block.normalTexture = new Texture[] { Blank(), Blank(), Blank() };
		block.isExplosive = true;
		block.bomb = Host.Prefab(Make("Bomb"));
		block.bomb.AddComponent<Detonator>();

		Label("ScoreText", ScoreType.CurrentScore);
		Label("HighScoreText", ScoreType.HighScore);
		Label("AngleText", ScoreType.CannonAngle);
		// The power label also keeps the power slider, as powerBar.
		Label("PowerText", ScoreType.CannonPower).GetComponent<GUInLabelText>().powerBar = powerSlider;
	}
}
