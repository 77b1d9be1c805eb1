/*
 * Builds HUD objects on a started level, sets game state values directly and runs frames to check
 * the labels, stars, high-score badge, frame-rate display and tutorial that those values drive.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
	/// <summary>
	/// Names the object after its score type, which is how Text finds it again.
	/// </summary>
	static GameObject Label(ScoreType type)
	{
		GameObject label = Scene.Make(type.ToString(), typeof(UILabel), typeof(GUInLabelText));
		label.GetComponent<GUInLabelText>().scoreType = type;
		return label;
	}

	static string Text(ScoreType type) { return Scene.Get<UILabel>(type.ToString()).text; }

	static GUIStars Stars(string name, StarType type)
	{
		GUIStars stars = Scene.Make(name, typeof(GUIStars)).GetComponent<GUIStars>();
		stars.starType = type;
		stars.stars = new[] { Scene.Make("s1", typeof(UICheckbox)), Scene.Make("s2", typeof(UICheckbox)), Scene.Make("s3", typeof(UICheckbox)) };
		return stars;
	}

	/// <summary>
	/// Counts the ticked checkboxes among the three star objects.
	/// </summary>
	static int Checked(GUIStars stars) { return System.Array.FindAll(stars.stars, s => s.GetComponent<UICheckbox>().isChecked).Length; }

	[Fact]
	public void LabelsShowTheStatesValues()
	{
		Scene.Start();
		Scene.Manager.Save.SaveGameInfo(new GameInformation { CurrentLevel = 23, CurrentWorldSelect = 2 });
		foreach (ScoreType type in new[] { ScoreType.HighStars, ScoreType.CurrentStars, ScoreType.CurrentLevel, ScoreType.TotalPoints }) Label(type);
		Label(ScoreType.LoadPercent).GetComponent<GUInLabelText>().loadingBar = Scene.Make("Bar", typeof(UISlider));
		GameState state = Scene.State;
		state.PlayerLevelScoreFinal = 1234;
		state.LevelHighScore = 99;
		state.LevelHighStars = 2;
		state.PlayerLevelStars = 3;
		state.LoadPercent = 0.5f;
		GameObject gui = Scene.Make("LevelScore", typeof(GUIText), typeof(GUILevelScore), typeof(GUIScore));
		gui.GetComponent<GUIScore>().scoreBackdrop = new Texture2D(301, 100);
		gui.GetComponent<GUIScore>().levelText = gui.guiText;
		Host.Frames(2);
		Assert.Equal("1234", Scene.Get<UILabel>("ScoreText").text);
		Assert.Equal("HighScore:99", Scene.Get<UILabel>("HighScoreText").text);
		Assert.Equal("HighStars:2", Text(ScoreType.HighStars));
		Assert.Equal("Stars:3", Text(ScoreType.CurrentStars));
		Assert.Equal("2-2", Text(ScoreType.CurrentLevel));
		// A LoadPercent of 0.5 shows with two decimals and is also pushed onto the loading bar's
		// slider.
		Assert.Equal("50.00%", Text(ScoreType.LoadPercent));
		Assert.Equal(0.5f, Scene.Get<UISlider>("Bar").sliderValue);
		// Cat 5000, block 500 and two unfired fish of 1000.
		Assert.Equal("7500", Text(ScoreType.TotalPoints));
		Assert.Equal("Score:1234", gui.guiText.text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StarsAreCheckedByTheirType()
	{
		Scene.Start();
		Scene.Manager.Save.SaveLevel(new LevelInformation(4) { Stars = 1 });
		GUIStars current = Stars("Current", StarType.CurrentStars);
		GUIStars high = Stars("High", StarType.HighStars);
		// The level-select stars read level 4's saved record, which holds one star.
		GUIStars select = Stars("Select", StarType.LSStars);
		select.Level = 4;
		Scene.State.LevelHighStars = 3;
		Scene.State.PlayerLevelScoreFinal = 5500;
		Host.Frames(2);
		// Current stars follow the score: 5500 gives 2 and 5501 gives 3, so a star needs a score
		// strictly above its threshold, and 3000 falls back to 1.
		Assert.Equal(2, Checked(current));
		Assert.Equal(3, Checked(high));
		Assert.Equal(1, Checked(select));
		Scene.State.PlayerLevelScoreFinal = 5501;
		Host.Frame();
		Assert.Equal(3, Checked(current));
		Scene.State.PlayerLevelScoreFinal = 3000;
		Host.Frame();
		Assert.Equal(1, Checked(current));
	}

	[Fact]
	public void BadgesFpsAndTutorialFollowTheState()
	{
		Scene.Start();
		Scene.State.HighScore = true;
		GameObject badge = Scene.Make("Badge", typeof(GUIHighScore));
		GameObject fps = Scene.Make("Fps", typeof(UILabel), typeof(HUDFPS));
		GameObject legacyFps = Scene.Make("LegacyFps", typeof(GUIText), typeof(HUDFPS));
		GameObject tutorial = Scene.Make("Tutorial", typeof(GUITutorial));
		GameObject sprite = Scene.Make("TutorialSprite", typeof(UISprite));
		GUITutorialButtonAction next = Scene.Make("Next", typeof(GUITutorialButtonAction)).GetComponent<GUITutorialButtonAction>();
		next.tutorialSprite = sprite;
		next.spriteName = "step2";
		// Thirty frames at the default 0.02 s step read as 1 / 0.02 = 50 frames per second.
		Host.Frames(30);
		// A destroyed object tests false, so this checks that the badge and tutorial are still
		// alive while HighScore is set.
		Assert.True(badge && tutorial);
		Assert.Equal("50.00 FPS", fps.GetComponent<UILabel>().text);
		Assert.Equal(Color.green, fps.GetComponent<UILabel>().color);
		Assert.Equal("50.00 FPS", legacyFps.guiText.text);
		// Frames of 0.2 s drop the rate to 5 per second, which turns the legacy text red.
		Host.Frames(6, 0.2f);
		Assert.Equal(Color.red, legacyFps.guiText.material.color);
		next.ButtonClick();
		Assert.Equal("step2", sprite.GetComponent<UISprite>().spriteName);

		// Once level 1 is completed and HighScore is off, new badge and tutorial objects remove
		// themselves within two frames.
		Scene.Manager.Save.SaveLevel(new LevelInformation(1) { Completed = true });
		Scene.State.HighScore = false;
		badge = Scene.Make("Badge", typeof(GUIHighScore));
		tutorial = Scene.Make("Tutorial", typeof(GUITutorial));
		Host.Frames(2);
		Assert.False(badge || tutorial);
	}
}
