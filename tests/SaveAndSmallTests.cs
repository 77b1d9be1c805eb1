/*
 * Covers SaveData, the audio helper and small behaviours in bare Test scenes. The save test copies
 * the prefs file into a new folder and points persistentDataPath at it, so reads come from what
 * was written to disk. The other tests step frames and check positions, angles, visibility and
 * destruction.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveAndSmallTests
{
	[Fact]
	public void ProgressIsWrittenToPlayerPrefsAndReadBackInANewRun()
	{
		Scene.Open(() => { });
		SaveData save = Scene.Manager.Save;
		// The true flag writes level 5 to the file at once; level 7, saved without it, is not yet
		// in the file.
		save.SaveLevel(new LevelInformation(5) { HighScore = 777, Completed = true, Stars = 2, StarsAwarded = 1 }, true);
		save.SaveLevel(new LevelInformation(7) { HighScore = 70 });
		Assert.DoesNotContain("levelInfo7", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		// After Quit, the copied file is expected to hold level 7's score of 70.
		Application.Quit();

		// A new run reads the file its folder holds.
		string next = Application.persistentDataPath + "-next";
		Directory.CreateDirectory(next);
		File.Copy(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), Path.Combine(next, "PlayerPrefs.txt"));
		Application.persistentDataPath = next;
		LevelInformation level = save.GetLevel(5);
		Assert.Equal("777 True 2 1", level.HighScore + " " + level.Completed + " " + level.Stars + " " + level.StarsAwarded);
		Assert.Equal(70, save.GetLevel(7).HighScore);
		Assert.True(save.LevelExists(5));
		Assert.False(save.LevelExists(6));
	}

	[Fact]
	public void WorldLevelCountsFromTheWorldsFirstLevel()
	{
		Scene.Open(() => { });
		SaveData save = Scene.Manager.Save;
		// Rows are world, current level and expected world level. World 1 keeps 5, 25 in world 2
		// gives 4, and 43 in world 3 gives 1, so those worlds start at 22 and 43; world 4 keeps
		// 70.
		int[,] cases = { { 1, 5, 5 }, { 2, 25, 4 }, { 3, 43, 1 }, { 4, 70, 70 } };
		for (int i = 0; i < cases.GetLength(0); i++) {
			save.SaveGameInfo(new GameInformation { CurrentWorldSelect = cases[i, 0], CurrentLevel = cases[i, 1] });
			Assert.Equal(cases[i, 2], save.GetWorldLevel());
		}
	}

	[Fact]
	public void SoundPlaysAtItsPlaceAndIsRemovedAfterItsLength()
	{
		Scene.Open(() => { });
		Scene.Manager.Audio.Play(new Vector3(1, 2, 3), new AudioClip { length = 1 });
		GameObject sound = GameObject.Find("AudioObject");
		Assert.Equal(new Vector3(1, 2, 3), sound.transform.position);
		Assert.True(sound.audio.isPlaying);
		// The one-second clip's object still exists after 45 frames and is gone after 55.
		Host.Frames(45);
		Assert.True(sound);
		Host.Frames(10);
		Assert.False(sound);
	}

	[Fact]
	public void TargetShowsCountsDownFlashesAndGoes()
	{
		GameObject target = null;
		Scene.Open(() => {
			target = Scene.Make("Target", typeof(MeshRenderer));
			Scene.Make("Face", typeof(MeshRenderer)).transform.parent = target.transform;
			Scene.Make("Text", typeof(TextMesh)).transform.parent = target.transform;
			TargetSpawnScript spawn = target.AddComponent<TargetSpawnScript>();
			// Setting both bounds to 4 fixes the life time at 4.
			spawn.minimumTargetLifeTime = spawn.maximumTargetLifeTime = 4;
		});
		TargetSpawnScript script = target.GetComponent<TargetSpawnScript>();
		GameObject changed = null;
		script.StateChange += o => changed = o;
		Renderer face = GameObject.Find("Face").renderer;
		Assert.False(target.renderer.enabled || face.enabled);
		// The target is hidden at first, then shown and hot within five 0.1 steps, with the count
		// at 3.
		Host.Frames(5, 0.1f);
		Assert.True(target.renderer.enabled && face.enabled && script.IsHot());
		Assert.Equal("3", GameObject.Find("Text").GetComponent<TextMesh>().text);
		// After 26 more steps it is no longer hot and shows 0. The face and the target's renderer
		// then blink together each step until, 10 steps later, StateChange reports the target and
		// it is destroyed.
		Host.Frames(26, 0.1f);
		Assert.False(script.IsHot());
		Assert.Equal("0", GameObject.Find("Text").GetComponent<TextMesh>().text);
		bool shown = face.enabled;
		Host.Frame(0.1f);
		Assert.Equal(!shown, face.enabled);
		Assert.Equal(face.enabled, target.renderer.enabled);
		Host.Frames(10, 0.1f);
		Assert.Equal(target, changed);
		Assert.False(target);
	}

	[Fact]
	public void SmallBehavioursDoWhatTheirCodeSays()
	{
		Scene.Open(() => {
			Scene.Make("Tint", typeof(GUITexture), typeof(RandomizeColor));
			ChangePosition place = Scene.Make("Place", typeof(ChangePosition)).GetComponent<ChangePosition>();
			place.x = 1; place.y = 2; place.z = 3;
			Scene.Make("Spin", typeof(RotateUpdate));
			GameObject moving = Scene.Make("Moving");
			moving.transform.position = new Vector3(5, 0, 0);
			moving.AddComponent<LocalAnimation>().animation.AddClip(new AnimationClip { length = 1 }, "bob");
			Scene.Make("Doomed", typeof(OnDeathComponent));
		});
		Host.Frames(10);
		Color tint = Scene.Get<GUITexture>("Tint").color;
		// RandomizeColor is expected to leave a tint that is not white, with green between 0.1 and
		// 0.9.
		Assert.NotEqual(Color.white, tint);
		Assert.InRange(tint.g, 0.1f, 0.9f);
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Place").transform.position);

		// Spin is expected at about 180 degrees about x at frame 249, and about 90 at frame 374.
		Host.Frames(239);
		Assert.InRange(GameObject.Find("Spin").transform.eulerAngles.x, 178f, 180f);
		Host.Frames(125);
		Assert.InRange(GameObject.Find("Spin").transform.eulerAngles.x, 89f, 91f);

		Transform moving = GameObject.Find("Moving").transform;
		// While bob plays, a frame puts the local position back to (5, 0, 0); 60 frames later, a
		// position set by hand stays.
		moving.animation.Play("bob");
		moving.localPosition = Vector3.zero;
		Host.Frame();
		Assert.Equal(new Vector3(5, 0, 0), moving.localPosition);
		Host.Frames(60);
		moving.localPosition = Vector3.one;
		Host.Frame();
		Assert.Equal(Vector3.one, moving.localPosition);

		// OnDeath removes the object by the next frame.
		GameObject.Find("Doomed").SendMessage("OnDeath");
		Host.Frame();
		Assert.False(GameObject.Find("Doomed"));
	}
}
