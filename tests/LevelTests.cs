/*
 * Plays levels through the Scene and Host helpers, checking set-up, firing and recharge, damage
 * and scoring, fish super moves, winning and losing, saved stars and scores, and the pause,
 * confirm, restart and play-again menus. Each test starts a fresh level with Scene.Start. It then
 * drives the level by setting state, sending messages, clicking and running frames, and asserts on
 * objects found by name. A destroyed object tests false, which is how removal is checked.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Counts live objects with exactly this name, so a second copy of a clone shows up as 2.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }

	[Fact]
	public void LevelSetUpBuildsWallsAndFishAndReadsTheSave()
	{
		Scene.Start();
		Transform walls = GameObject.Find("Created Boundaries").transform;
		// Set-up makes six boundary colliders; the bottom one is a trigger carrying a
		// DeathTrigger, centred at -15.
		Assert.Equal(6, walls.childCount);
		BoxCollider bottom = walls.Find("Bottom Boundary (Including Fallout Buffer)").GetComponent<BoxCollider>();
		Assert.True(bottom.isTrigger && bottom.GetComponent<DeathTrigger>());
		Assert.Equal(-15f, bottom.center.y);
		Assert.Equal(new Vector3(-6, 0, 0), GameObject.Find("Fish0").transform.position);
		// Unfired fish wait in a row 1.3 apart, starting at x = -6.
		Assert.Equal(new Vector3(-4.7f, 0, 0), GameObject.Find("Fish1").transform.position);
		Assert.Equal(GameObject.Find("Fish0").transform, GameObject.Find("FishTrail0").transform.parent);
		Assert.Equal(1, Scene.Manager.Save.GetGameInfo().CurrentLevel);

		Scene.Manager.Save.SaveLevel(new LevelInformation(1) { HighScore = 4200, Stars = 2 });
		// Reloading the scene reads the saved high score and stars back into the game state.
		Host.LoadScene(LevelScene.Name);
		Host.Frame();
		Assert.Equal(4200, Scene.State.LevelHighScore);
		Assert.Equal(2, Scene.State.LevelHighStars);
	}

	[Fact]
	public void FireLaunchesTheNextFishOnlyWhenRechargedAndUnpaused()
	{
		// Doubles the fish array to four so there are enough shots for the rest of the test.
		Scene.Start(() => Scene.Logic.fish = Scene.Logic.fish.Concat(Scene.Logic.fish).ToArray());
		FireScript fire = Scene.Get<FireScript>("Cannon-Controller");
		Scene.Get<UISlider>("PowerSlider").sliderValue = 0.5f;
		Scene.ClickFire();
		GameObject fish = GameObject.Find("Fish0");
		Assert.Equal(GameObject.Find("Muzzle").transform.position, fish.transform.position);
		Assert.True(fish.collider.enabled && fish.rigidbody.useGravity);
		// 6000 + 15000 * 0.5 over a mass of 20 for one 0.02 s step.
		Assert.Equal(13.5f, fish.rigidbody.velocity.magnitude, 3);
		Host.Frame();
		Assert.Equal(FishState.Trail, fish.GetComponent<FishComponent>().fishState);
		Assert.True(GameObject.Find("FishTrail0").GetComponent<WeaponTrail>().trailing);
		Assert.Equal(fish.transform, Scene.Orbit.target);
		Assert.Equal(1, Scene.Get<Detonator>("Detonator").explosions);
		Assert.False(Scene.State.disableCollisionDamage);
		// Recharge starts near zero just after a shot, and Fire refuses until it reaches 1, which
		// 100 frames of 0.02 s reach.
		Assert.InRange(fire.GetRechargeState(), 0f, 0.1f);

		Assert.False(fire.Fire());
		Host.Frames(100);
		Assert.Equal(1f, fire.GetRechargeState());
		Scene.Logic.paused = true;
		Assert.False(fire.Fire());
		Scene.Logic.paused = false;
		// Releasing Space on the starting platform does not fire, so the current fish stays 1; on
		// WindowsPlayer it fires the next fish, and the later Fire call brings the count to 3.
		Input.ReleaseKey(KeyCode.Space);
		Host.Frame();
		Assert.Equal(1, Scene.Logic._currentFish);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Input.ReleaseKey(KeyCode.Space);
		Host.Frames(110);
		Assert.True(fire.Fire());
		Assert.Equal(3, Scene.Logic._currentFish);
		Host.Frame();
		Assert.False(GameObject.Find("FishTrail1"));
		Assert.True(GameObject.Find("FishTrail0"));

		// A fired fish marked Dead after its trail started is destroyed.
		Scene.Get<FishComponent>("Fish2").fishState = FishState.Dead;
		Host.Frames(3);
		Assert.False(GameObject.Find("Fish2"));
	}

	[Fact]
	public void HitsDamageByTagAndHealthBandAndDeathPaysOut()
	{
		Scene.Start();
		Scene.State.disableCollisionDamage = false;
		DestructibleComponent block = Scene.Get<DestructibleComponent>("Block");
		Texture[] damage = block.damageTexture;
		GameObject stranger = Scene.Make("Stranger", typeof(CollisionScript));
		stranger.GetComponent<CollisionScript>().defaultDamage = 10;
		Host.Frame();
		stranger.SendMessage("OnCollisionEnter", new Collision(block.gameObject));
		// A default damage of 10 takes the block from 100 to 90; with no renderer, no damage
		// texture is set.
		Assert.Equal(90f, block.health);
		Assert.Null(block.renderer);

		block.gameObject.AddComponent<MeshRenderer>();
		Scene.Hit("Fish0", "Block");
		// A fish hit takes 40, and at 50 health the block shows the third damage texture and
		// normal map.
		Assert.Equal(50f, block.health);
		Assert.Equal(damage[2], block.renderer.material.mainTexture);
		Assert.Equal(block.normalTexture[2], block.renderer.material.GetTexture("_BumpMap"));
		Scene.Hit("Fish0", "Block");
		Assert.Equal(damage[1], block.renderer.material.mainTexture);
		Scene.Hit("Fish0", "Block");
		// The third fish hit destroys the block: its 500 points go to the score and a points
		// object, a bomb explodes, a sound plays, and the block is gone after the next frame.
		Assert.Equal(500, Scene.State.PlayerLevelScoreFinal);
		Assert.Equal(1, Scene.Get<Detonator>("Bomb(Clone)").explosions);
		Assert.Equal(500, Scene.Get<PointScript>("PointsObject").point);
		Assert.True(GameObject.Find("AudioObject").audio.isPlaying);
		Host.Frame();
		Assert.False(block);
		// The floating points object clears itself within 80 frames.
		Host.Frames(80);
		Assert.False(GameObject.Find("PointsObject"));

		GameObject house = Scene.Make("House");
		GameObject.Find("Cat").transform.parent = house.transform;
		GameObject debris = Scene.Make("Debris");
		Scene.Get<DestructibleComponent>("Cat").destroyTheseToo = new[] { debris };
		// Killing the cat also removes its parent and every object in destroyTheseToo, counts one
		// cat kill and adds 5000, making 5500.
		Scene.Hit("Fish0", "Cat");
		Host.Frame();
		Assert.False(house || debris);
		Assert.Equal(1, Scene.Logic._catsKilled);
		Assert.Equal(5500, Scene.State.PlayerLevelScoreFinal);

		// A fish entering the bottom boundary hands the camera back to the level view and is
		// removed a frame later.
		GameObject.Find("Bottom Boundary (Including Fallout Buffer)").SendMessage("OnTriggerEnter", GameObject.Find("Fish1").collider);
		Assert.Equal(Scene.State.CameraLevel.transform, Camera.main.GetComponent<CameraScrolling>().target);
		Host.Frame();
		Assert.False(GameObject.Find("Fish1"));
	}

	[Fact]
	public void SuperMoveWalksFiredFishOncePerFish()
	{
		GameObject missile = null;
		// Builds six fish prefabs: fancy, gutter, flying, one of no special kind, bomb and Nemo.
		// Each is fired with 101 frames between shots so the cannon has recharged.
		Scene.Start(() => {
			GameObject[] fish = Scene.Logic.fish;
			fish[0].GetComponent<FishComponent>().fancyFish = true;
			fish[1].GetComponent<FishComponent>().gutterFish = true;
			missile = Host.Prefab(Scene.Make("Missile", typeof(Rigidbody), typeof(BoxCollider)));
			GameObject flying = (GameObject)Object.Instantiate(fish[0]);
			FishComponent flyer = flying.GetComponent<FishComponent>();
			flyer.fancyFish = false;
			flyer.flyingFish = true;
			flyer.missile = missile;
			GameObject bomber = (GameObject)Object.Instantiate(fish[0]);
			bomber.GetComponent<FishComponent>().fancyFish = false;
			bomber.GetComponent<FishComponent>().bombFish = true;
			bomber.GetComponent<FishComponent>().bomb = Host.Prefab(Scene.Make("FishBomb", typeof(Detonator)));
			GameObject nemo = (GameObject)Object.Instantiate(fish[0]);
			nemo.GetComponent<FishComponent>().fancyFish = false;
			nemo.GetComponent<FishComponent>().Nemo = true;
			GameObject lost = (GameObject)Object.Instantiate(fish[0]);
			lost.GetComponent<FishComponent>().fancyFish = false;
			Scene.Logic.fish = new[] { fish[0], fish[1], Host.Prefab(flying), Host.Prefab(lost), Host.Prefab(bomber), Host.Prefab(nemo) };
		});
		FireScript fire = Scene.Get<FireScript>("Cannon-Controller");
		for (int i = 0; i < 6; i++) {
			Assert.True(fire.Fire());
			Host.Frames(101);
		}
		Rigidbody gutter = GameObject.Find("Fish1").rigidbody;
		Vector3 before = gutter.velocity;
		// This click quadruples the gutter fish's velocity and hands the camera back to the level
		// view.
		Scene.Click(150, Screen.height - 75);
		Assert.Equal(before * 4, gutter.velocity);
		Assert.Equal(Scene.State.CameraLevel.transform, Scene.Orbit.target);
		Assert.Equal(3, Scene.Logic._superFishCount);

		Scene.Logic.FishSuperMove();
		// The flying fish's move drops a missile moving down at 25, and the camera follows the
		// missile.
		Assert.Equal(-25f, GameObject.Find("Missile(Clone)").rigidbody.velocity.y);
		Assert.Equal(GameObject.Find("Missile(Clone)").transform, Scene.Orbit.target);

		// Fish3 falls out before its move, so the next press moves on to the bomb, Fish4.
		Scene.Make("Pit", typeof(DeathTrigger)).SendMessage("OnTriggerEnter", GameObject.Find("Fish3").collider);
		Host.Frame();
		Assert.False(GameObject.Find("Fish3"));

		// On WindowsEditor a LeftAlt release also triggers the next move, which sets off the bomb
		// fish and removes it.
		Application.platform = RuntimePlatform.WindowsEditor;
		Input.ReleaseKey(KeyCode.LeftAlt);
		Host.Frame();
		Assert.Equal(1, Scene.Get<Detonator>("FishBomb(Clone)").explosions);
		Assert.False(GameObject.Find("Fish4"));

		Scene.Logic.FishSuperMove();
		// Nemo's move sends it straight down at 25, with its mass still 20.
		Assert.Equal(new Vector3(0, -25, 0), GameObject.Find("Fish5").rigidbody.velocity);
		Assert.Equal(20f, GameObject.Find("Fish5").rigidbody.mass);
		// Another call leaves the gutter fish's quadrupled velocity as it was.
		Scene.Logic.FishSuperMove();
		Assert.Equal(before * 4, gutter.velocity);
	}

	[Fact]
	public void LevelEndsOnceWithAWinOrALoss()
	{
		Scene.Start();
		Scene.Win();
		// A win sets the score, three stars and the high-score flag at once, saves the score,
		// shows the win panel and confetti, and stops time.
		Assert.Equal(GameStateStatus.YouWon, Scene.State.Status);
		// The cat's 5000 and the unfired fish's 1000.
		Assert.Equal(6000, Scene.State.PlayerLevelScoreFinal);
		Assert.Equal(3, Scene.State.PlayerLevelStars);
		Assert.True(Scene.State.HighScore);
		// PlayerPrefs are saved as one tab-separated line per key: name, type and value.
		Assert.Contains("levelInfo1_HighScore\tint\t6000", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		Assert.True(GameObject.Find("LSIcon(Clone)") && GameObject.Find("Confetti(Clone)"));
		Assert.Equal("YouWin", Scene.Get<UISlicedSprite>("ScoreLabel").spriteName);
		Assert.Equal(0f, Time.timeScale);
		// Ten more frames neither change the score nor open a second panel.
		Host.Frames(10);
		Assert.Equal(6000, Scene.State.PlayerLevelScoreFinal);
		Assert.Equal(1, Count("LSIcon(Clone)"));

		Scene.Start();
		Scene.ClickFire();
		Host.Frames(101);
		Scene.ClickFire();
		Scene.RestAll();
		// Firing both fish and letting everything rest ends the level as a loss, and level 1 stays
		// not completed.
		Scene.Until(() => Scene.Logic.IsPaused());
		Assert.Equal(GameStateStatus.TheyWon, Scene.State.Status);
		Assert.Equal("TheyWin", Scene.Get<UISlicedSprite>("ScoreLabel").spriteName);
		Assert.False(Scene.Manager.Save.GetLevel(1).Completed);
		Host.Frame();
		Assert.False(GameObject.Find("ConfirmButton"));
	}

	[Fact]
	public void StarsNeedScoresStrictlyAboveThresholdsAndOnlyAHigherScoreIsKept()
	{
		Scene.Start();
		Scene.State.PlayerLevelScoreFinal = 5500;
		// 5500 earns two stars and 5501 three; a later 3000 gives one star for this play but keeps
		// the saved 5501 and three stars, and clears HighScore.
		Scene.Logic.LevelComplete();
		Assert.Equal(2, Scene.Manager.Save.GetLevel(1).Stars);
		Scene.State.PlayerLevelScoreFinal = 5501;
		Scene.Logic.LevelComplete();
		Assert.Equal(3, Scene.Manager.Save.GetLevel(1).Stars);
		Assert.True(Scene.State.HighScore);
		Scene.State.PlayerLevelScoreFinal = 3000;
		Scene.Logic.LevelComplete();
		Assert.False(Scene.State.HighScore);
		Assert.Equal(1, Scene.State.PlayerLevelStars);
		Assert.Equal(5501, Scene.Manager.Save.GetLevel(1).HighScore);
		Assert.Equal(3, Scene.Manager.Save.GetLevel(1).Stars);
	}

	[Fact]
	public void PauseMenuShowsOnePanelAndConfirmResumes()
	{
		Scene.Start(null, "_LS1");
		GameObject pause = GameObject.Find("PauseButton");
		// A second click before the pause takes effect still leaves a single panel.
		pause.SendMessage("OnClick");
		pause.SendMessage("OnClick");
		Scene.Until(() => Scene.Logic.IsPaused());
		Host.Frames(5);
		Assert.True(Scene.Logic.IsPaused());
		Assert.Equal(1, Count("LSIcon(Clone)"));
		Assert.Equal("Paused", Scene.Get<UISlicedSprite>("ScoreLabel").spriteName);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Scene.Get<AudioSource>("Cannon-Controller").isPlaying);

		// Confirm resumes time, and the panel and its icon are gone a frame later.
		GameObject.Find("ConfirmButton").SendMessage("OnClick");
		Host.Frame();
		Assert.False(Scene.Logic.IsPaused() || Scene.State.Paused);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameObject.Find("LSIcon(Clone)") || GameObject.Find("ScorePanel"));

		pause.SendMessage("OnClick");
		Scene.Until(() => Scene.Logic.IsPaused());
		GameInformation info = Scene.Manager.Save.GetGameInfo();
		info.CurrentWorldSelect = 1;
		Scene.Manager.Save.SaveGameInfo(info);
		// With CloseMenu set and world 1 saved, Confirm loads _LS1.
		GameObject.Find("ConfirmButton").GetComponent<GUIButtonAction>().buttonAction = ButtonAction.CloseMenu;
		GameObject.Find("ConfirmButton").SendMessage("OnClick");
		Host.Frame();
		Assert.Equal("_LS1", Application.loadedLevelName);

		Scene.Start();
		// Pause is ignored once the level is won.
		Scene.State.Status = GameStateStatus.YouWon;
		GameObject.Find("PauseButton").SendMessage("OnClick");
		Assert.False(Scene.State.Paused);
	}

	[Fact]
	public void ConfirmAfterAWinLoadsTheNextLevelOrWhatFollowsTheWorld()
	{
		Scene.Start(null, "AF3D1_2", "_LS2", "_endScene");
		Scene.Manager.Save.SaveGameInfo(new GameInformation { CurrentLevel = 1, CurrentLevelName = "AF3D1_", NumberOfLevels = 21, NextLevelSelect = "_LS2" });
		Scene.Win();
		GameObject.Find("ConfirmButton").SendMessage("OnClick");
		Host.Frames(2);
		// Two frames after Confirm the loading progress reads 0.25, and the test then waits for
		// AF3D1_2 to load.
		Assert.Equal(0.25f, Scene.State.LoadPercent);
		Scene.Until(() => Application.loadedLevelName == "AF3D1_2", 10);

		foreach (string next in new[] { "_LS2", "end" }) {
			Scene.Start(null, "AF3D1_2", "_LS2", "_endScene");
			// On the last level, 21 of 21, Confirm restores time at once, and the next frame loads
			// NextLevelSelect, or _endScene when that is "end".
			Scene.Manager.Save.SaveGameInfo(new GameInformation { CurrentLevel = 21, NumberOfLevels = 21, NextLevelSelect = next });
			Scene.Logic.levelID = 21;
			Scene.Win();
			GameObject.Find("ConfirmButton").SendMessage("OnClick");
			Assert.Equal(1f, Time.timeScale);
			Host.Frame();
			Assert.Equal(next == "end" ? "_endScene" : next, Application.loadedLevelName);
		}
	}

	[Fact]
	public void RestartLoadsTheLevelAgainFromScratch()
	{
		Scene.Start();
		Scene.ClickFire();
		GameObject fish = GameObject.Find("Fish0");
		// The click at (50, Screen.height - 25) removes the fired fish and sets the current fish
		// back to 0.
		Scene.Click(50, Screen.height - 25);
		Assert.False(fish);
		Assert.Equal(0, Scene.Logic._currentFish);

		GameObject button = Scene.Make("Restart", typeof(GUIButtonAction));
		button.GetComponent<GUIButtonAction>().buttonAction = ButtonAction.RestartLevel;
		Host.Frame();
		fish = GameObject.Find("Fish0");
		button.GetComponent<GUIButtonAction>().ButtonClick();
		// The RestartLevel button removes the level's fish within six frames.
		Scene.Until(() => !fish, 6);

		fish = GameObject.Find("Fish0");
		// Manager.RestartLevel replaces Fish0 with a new object within two frames.
		Scene.Manager.RestartLevel();
		Host.Frames(2);
		Assert.False(fish);
		Assert.True(GameObject.Find("Fish0"));
	}

	[Fact]
	public void LevelMenusResumeRestartAndPlayAgain()
	{
		Scene.Start(null, "AF3D1_2");
		GameObject pause = GameObject.Find("PauseButton");
		pause.SendMessage("OnClick");
		Scene.Until(() => Scene.Logic.IsPaused());
		// On the pause menu, the click at (512, 360) resumes and the click at (512, 450) reloads
		// the level, destroying the old level logic.
		Scene.Click(512, 360);
		Assert.False(Scene.Logic.IsPaused() || Scene.State.Paused);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameObject.Find("LSIcon(Clone)") || GameObject.Find("ScorePanel"));
		pause.SendMessage("OnClick");
		Scene.Until(() => Scene.Logic.IsPaused());

		LevelLogic paused = Scene.Logic;
		Scene.Click(512, 450);
		Assert.False(paused);
		Assert.Equal(LevelScene.Name, Application.loadedLevelName);
		Assert.False(Scene.Logic.IsPaused() || Scene.State.Paused);

		Scene.Win();
		LevelLogic won = Scene.Logic;
		// PLAY_AGAIN resumes time before the next scene starts.
		Input.mousePosition = new Vector3(512, Screen.height - 384, 0);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Input.SetMouseButton(0, false);
		Host.Frame();
		// The next frame leaves the won level and loads scene 0.
		Assert.False(won);
		Assert.Equal(0, Application.loadedLevel);
	}
}
