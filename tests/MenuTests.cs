/*
 * Builds menu scenes in code through Scene.Open, presses buttons through ButtonClick or mouse
 * messages, and checks scene loads, camera moves and layouts. Scene names passed to Open become
 * empty scenes, so a load can finish and set loadedLevelName. Because GameObject.Find returns only
 * active objects, Active doubles as an is-shown check.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Makes a bare object holding one GUIButtonAction with the given action; callers fill in its
	/// other fields.
	/// </summary>
	static GUIButtonAction Button(string name, ButtonAction action)
	{
		GUIButtonAction button = Scene.Make(name, typeof(GUIButtonAction)).GetComponent<GUIButtonAction>();
		button.buttonAction = action;
		return button;
	}

	/// <summary>
	/// World select setup: three WorldSelect anchors at x 10, 20 and 30 with one marker each, a
	/// camera rig with a child camera, and the other title buttons.
	/// </summary>
	static void BuildWorldSelect()
	{
		GameState state = GameObject.Find("Manager").GetComponent<GameState>();
		state.WorldSelectButtons = new GameObject[3];
		for (int i = 1; i <= 3; i++) {
			Scene.Make("WorldSelect" + i).transform.position = new Vector3(10 * i, 0, 0);
			state.WorldSelectButtons[i - 1] = Scene.Make("Marker" + i);
		}
		GameObject rig = Scene.Make("Rig", typeof(iTweenPath), typeof(CRLT));
		rig.GetComponent<iTweenPath>().nodes.Add(new Vector3(0, 0, -10));
		rig.GetComponent<CRLT>().lookTarget = Scene.Make("Focus").transform;
		GameObject eye = Scene.Make("Eye", typeof(Camera));
		eye.transform.parent = rig.transform;
		GameObject title = Scene.Make("Title", typeof(MainMenu));
		GameObject arrows = Scene.Make("Arrows");
		// Play, MoveLeft and MoveRight share one setup: they follow the rig, size the camera to 7,
		// hide the title and show the arrows.
		foreach (ButtonAction action in new[] { ButtonAction.Play, ButtonAction.MoveLeft, ButtonAction.MoveRight }) {
			GUIButtonAction button = Button(action.ToString(), action);
			button.cameraFollow = rig;
			button.cameraFocus = GameObject.Find("Focus");
			button.cameraSize = 7;
			button.deactivateObjects = new[] { title };
			button.activateObjects = new[] { arrows };
		}
		GUIButtonAction load = Button("Load", ButtonAction.LoadLevel);
		load.loadLevelName = "AF3D1_2";
		load.activateObjects = new[] { Scene.Make("LoadingPanel") };
		// The panel is switched off here, so finding it after the Load click shows that the click
		// turned it on.
		load.activateObjects[0].SetActiveRecursively(false);
		Button("Credits", ButtonAction.Credits);
		Button("MainMenu", ButtonAction.MainMenu);
		Button("LevelSelect", ButtonAction.LevelSelect);
		Button("Hide", ButtonAction.DeactivateObjects).deactivateObjects = new[] { arrows };
	}

	static void Click(string name) { Scene.Get<GUIButtonAction>(name).ButtonClick(); }
	static bool Active(string name) { return GameObject.Find(name); }

	[Fact]
	public void WorldSelectShowsOneMarkerAndWrapsAround()
	{
		Scene.Open(BuildWorldSelect);
		// Play selects world 1. Only its marker shows, and after 101 frames the rig sits at
		// WorldSelect1's x of 10.
		Click("Play");
		Assert.True(Active("Marker1") && !Active("Marker2") && !Active("Marker3"));
		Assert.False(Active("Title"));
		Assert.True(Active("Arrows"));
		Assert.Equal(7f, Scene.Get<Camera>("Eye").orthographicSize);
		Host.Frames(101);
		Assert.Equal(new Vector3(10, 0, 0), GameObject.Find("Rig").transform.position);

		// Selection wraps: MoveLeft from world 1 goes to 3, moving the rig to x 30, and MoveRight
		// from 3 goes back to 1, then on to 2.
		Click("MoveLeft");
		Assert.Equal(3, Scene.State.CurrentWorldSelect);
		Assert.True(Active("Marker3") && !Active("Marker1"));
		Host.Frames(101);
		Assert.Equal(new Vector3(30, 0, 0), GameObject.Find("Rig").transform.position);
		Click("MoveRight");
		Assert.Equal(1, Scene.State.CurrentWorldSelect);
		Click("MoveRight");
		Assert.Equal(2, Scene.State.CurrentWorldSelect);
		Click("Hide");
		Assert.False(Active("Arrows"));
	}

	[Fact]
	public void TitleButtonsLoadTheirScenes()
	{
		string[] scenes = { "AF3D1_2", "AF3D1_3", "AF3DCredits", "AF3DTitleScene", "_LevelSelect" };
		Scene.Open(BuildWorldSelect, scenes);
		// Hovering over the title turns it about x within 10 frames, and a press on it loads
		// AF3D1_3 on the next frame.
		GameObject.Find("Title").SendMessage("OnMouseOver");
		Host.Frames(10);
		Assert.InRange(GameObject.Find("Title").transform.eulerAngles.x, 1f, 179f);
		GameObject.Find("Title").SendMessage("OnMouseDown");
		Host.Frame();
		Assert.Equal("AF3D1_3", Application.loadedLevelName);

		// Ads are switched on first, so the loop can show that Credits, MainMenu and LevelSelect
		// each leave them off.
		AdMobUnityPlugin.ShowAds();
		foreach (string name in new[] { "Credits", "MainMenu", "LevelSelect" }) {
			// Each click replaced the scene, so Test is loaded again to bring the buttons back.
			Host.LoadScene("Test");
			Host.Frame();
			Click(name);
			Host.Frame();
			Assert.Equal(name == "Credits" ? "AF3DCredits" : name == "MainMenu" ? "AF3DTitleScene" : "_LevelSelect", Application.loadedLevelName);
		}
		Assert.False(AdMobUnityPlugin.adsShown);

		Host.LoadScene("Test");
		Host.Frame();
		// Load shows ads and the loading panel at once, reports 0.5 progress after three frames,
		// and reaches AF3D1_2 within five more.
		Click("Load");
		Assert.True(AdMobUnityPlugin.adsShown);
		Assert.True(Active("LoadingPanel"));
		Host.Frames(3);
		Assert.Equal(0.5f, Scene.State.LoadPercent);
		Scene.Until(() => Application.loadedLevelName == "AF3D1_2", 5);

		Host.LoadScene("Test");
		Host.Frame();
		// With a GUILevelButton on the same object, the test expects that button's levelName,
		// AF3D1_3, to load instead of the button's own AF3D1_2.
		GUILevelButton levelButton = GameObject.Find("Load").AddComponent<GUILevelButton>();
		levelButton.levelName = "AF3D1_3";
		Click("Load");
		Scene.Until(() => Application.loadedLevelName == "AF3D1_3", 6);
	}

	static GameObject Stars(Transform parent)
	{
		GameObject holder = Scene.Make("Stars", typeof(GUIStars));
		holder.transform.parent = parent;
		GUIStars stars = holder.GetComponent<GUIStars>();
		stars.starType = StarType.LSStars;
		stars.stars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			stars.stars[i] = Scene.Make("Star" + i, typeof(UICheckbox));
			stars.stars[i].transform.parent = holder.transform;
		}
		return holder;
	}

	/// <summary>
	/// Level select setup for one world: an open-button template with a label and stars, a locked
	/// template with stars, three levels in rows of two, and names built from the world number.
	/// </summary>
	static GUILevelSelectnGui LevelSelect(int world, int firstLevel, bool locked)
	{
		GameObject open = Scene.Make("Open", typeof(GUIButtonAction));
		open.GetComponent<GUIButtonAction>().buttonAction = ButtonAction.LoadLevel;
		open.GetComponent<GUIButtonAction>().activateObjects = new GameObject[1];
		Scene.Make("Label", typeof(UILabel)).transform.parent = open.transform;
		Stars(open.transform);
		GameObject closed = Host.Prefab(Scene.Make("Locked"));
		Stars(closed.transform);
		Scene.Make("LoadingPanel");
		GUILevelSelectnGui select = Scene.Make("Select", typeof(GUILevelSelectnGui)).GetComponent<GUILevelSelectnGui>();
		select.guiPanel = Scene.Make("Panel");
		select.numberOfLevels = 3;
		select.LevelSelectButton = open;
		select.LevelLockedButton = closed;
		select.LockLevels = locked;
		select.StartingButton = Scene.Make("First", typeof(BoxCollider));
		select.levelName = "AF3D" + world + "_";
		select.nextLevelSelectName = "_LS" + (world + 1);
		select.CurrentWorldSelect = world;
		select.startingLevelID = firstLevel;
		select.numberOfButtonsPerRow = 2;
		return select;
	}

	static string Target(string button)
	{
		GUIButtonAction action = Scene.Get<GUIButtonAction>(button);
		return action ? action.loadLevelName : "locked";
	}

	[Fact]
	public void LevelSelectLaysOutButtonsLockedByTheRules()
	{
		Scene.Open(() => LevelSelect(1, 1, true));
		// Level 1 is saved as completed with two stars, then the scene is loaded again so the
		// layout runs against that save.
		Scene.Manager.Save.SaveLevel(new LevelInformation(1) { Completed = true, Stars = 2 });
		Host.LoadScene("Test");
		Host.Frames(2);
		// For world 1, the first button opens _storyScene, level 2 opens because level 1 is done,
		// and level 3 stays locked.
		Assert.Equal(new[] { "_storyScene", "AF3D1_2", "locked" }, new[] { Target("ls_1"), Target("ls_2"), Target("ls_3") });
		Assert.Equal("1-2", GameObject.Find("ls_2").GetComponentInChildren<UILabel>().text);
		Assert.Null(GameObject.Find("LoadingPanel"));
		// With two buttons per row, ls_2 ends the first row at x 0.3 and ls_3 starts the second
		// row at y −0.5.
		Assert.Equal(0.3f, GameObject.Find("ls_2").transform.position.x, 3);
		Assert.Equal(-0.5f, GameObject.Find("ls_3").transform.position.y, 3);
		// Two saved stars check stars 0 and 1 on level 1's button and leave star 2 clear.
		Assert.True(GameObject.Find("ls_1").GetComponentInChildren<GUIStars>().stars[1].GetComponent<UICheckbox>().isChecked);
		Assert.False(GameObject.Find("ls_1").GetComponentInChildren<GUIStars>().stars[2].GetComponent<UICheckbox>().isChecked);
		Assert.Equal(3, GameObject.Find("ls_3").GetComponentInChildren<GUIStars>().Level);
		Assert.False(GameObject.Find("Open"));
		GameInformation info = Scene.Manager.Save.GetGameInfo();
		// The layout writes the world's settings into GameInformation: the level name prefix, the
		// level count, the next level select scene and the world.
		Assert.Equal("AF3D1_|3|_LS2|1", info.CurrentLevelName + "|" + info.NumberOfLevels + "|" + info.NextLevelSelect + "|" + info.CurrentWorldSelect);

		// In world 2, which starts at level 22, ls_1 is locked while LockLevels is on; with it
		// off, ls_1 and ls_3 open their own scenes.
		Scene.Open(() => LevelSelect(2, 22, true));
		Assert.Equal("locked", Target("ls_1"));
		Scene.Open(() => LevelSelect(2, 22, false));
		Assert.Equal(new[] { "AF3D2_1", "AF3D2_3" }, new[] { Target("ls_1"), Target("ls_3") });
	}

	[Fact]
	public void GridLevelSelectLabelsButtonsThatTurnOnHover()
	{
		Scene.Open(() => {
			GameObject button = Host.Prefab(Scene.Make("Button", typeof(MeshFilter), typeof(UIButtonMessage)));
			button.GetComponent<MeshFilter>().mesh.bounds = new Bounds(Vector3.zero, new Vector3(1, 0.5f, 0.2f));
			GUILevelSelect grid = Scene.Make("Grid", typeof(Camera), typeof(GUILevelSelect)).GetComponent<GUILevelSelect>();
			grid.guiPanel = Scene.Make("Panel");
			grid.numberOfLevels = 3;
			grid.LevelSelect3DButton = button;
			grid.buttonStartingText = "L";
			grid.levelName = "AF3D1_";
			grid.numberOfButtonsPerRow = 2;
		});
		GameObject second = GameObject.Find("ls_1");
		Assert.Equal("AF3D1_2", second.GetComponent<GUILevelButton>().levelName);
		Assert.Equal("L2", second.GetComponentInChildren<TextMesh>().text);
		Assert.Equal(second, second.GetComponent<UIButtonMessage>().target);
		// The expected gaps, 1.1 across and 0.6 down, equal the button mesh's bounds of 1 by 0.5,
		// plus 0.1 each.
		Assert.Equal(GameObject.Find("ls_0").transform.position.x + 1.1f, second.transform.position.x, 3);
		Assert.Equal(GameObject.Find("ls_0").transform.position.y - 0.6f, GameObject.Find("ls_2").transform.position.y, 3);
		// Hovering turns the button to 30 degrees about y within 15 frames, and leaving turns it
		// back to 0.
		second.SendMessage("OnMouseEnter");
		Host.Frames(15);
		Assert.Equal(30f, second.transform.eulerAngles.y, 3);
		second.SendMessage("OnMouseExit");
		Host.Frames(15);
		Assert.Equal(0f, second.transform.eulerAngles.y, 3);
	}

	/// <summary>
	/// Story setup: a 1034 by 768 picture placed at the screen's middle that leads to AF3D1_1, a
	/// loading bar, and a percent label that also drives its own slider.
	/// </summary>
	static void BuildStory()
	{
		GameObject picture = Scene.Make("Story", typeof(GUITexture), typeof(StoryScrollComponent));
		picture.transform.position = new Vector3(0.5f, 0.5f, 0);
		picture.guiTexture.texture = new Texture2D(1034, 768);
		picture.GetComponent<StoryScrollComponent>().loadLevel = "AF3D1_1";
		Scene.Make("LoadingBar", typeof(UISlider), typeof(GUInLoading));
		GameObject label = Scene.Make("Percent", typeof(UILabel), typeof(GUInLabelText), typeof(UISlider));
		label.GetComponent<GUInLabelText>().scoreType = ScoreType.LoadPercent;
		label.GetComponent<GUInLabelText>().loadingBar = label;
	}

	[Fact]
	public void StoryScrollsToItsEndThenLoadsTheNextScene()
	{
		Scene.Open(BuildStory, "AF3D1_1");
		GUITexture picture = Scene.Get<GUITexture>("Story");
		// The inset starts at (−512, −384), and the scroll stops at −522, 10 pixels further along:
		// the texture's width of 1034 less the screen's 1024.
		Assert.Equal(new Rect(-512, -384, 1034, 768), picture.pixelInset);
		Host.Frames(5, 0.3f);
		Assert.Equal(-517f, picture.pixelInset.x);
		Host.Frames(7, 0.3f);
		Assert.Equal(-522f, picture.pixelInset.x);
		// By this point progress is 0.25, shown as 25.00% and on both sliders.
		Assert.Equal(0.25f, Scene.State.LoadPercent);
		Assert.Equal("25.00%", Scene.Get<UILabel>("Percent").text);
		Assert.Equal(0.25f, Scene.Get<UISlider>("Percent").sliderValue);
		Assert.Equal(0.25f, Scene.Get<UISlider>("LoadingBar").sliderValue);
		Scene.Until(() => Application.loadedLevelName == "AF3D1_1", 5);

		Scene.Open(BuildStory, "AF3D1_1");
		Scene.Click(512, 384);
		Scene.Click(512, 384);
		// The second click started no new load: progress kept rising.
		Assert.Equal(0.75f, Scene.State.LoadPercent);
		Scene.Until(() => Application.loadedLevelName == "AF3D1_1", 4);
	}

	[Fact]
	public void CreditsTypeOneCharacterPerStepAndMoveUpAtLineBreaks()
	{
		Scene.Open(() => {
			GUICredits credits = Scene.Make("Credits", typeof(UILabel), typeof(GUICredits)).GetComponent<GUICredits>();
			credits.credits = "ab\ncd";
			// Two lines of two characters each, with a typing sound 0.1 seconds long.
			credits.typingClick = new AudioClip { length = 0.1f };
		});
		UILabel label = Scene.Get<UILabel>("Credits");
		// Traced text: "a" after three 0.1 steps, still "a" after 0.2 more, "ab" after 0.1 more.
		// The line break comes next and lifts the label from y 0 to 1, and the second line then
		// types without moving it.
		Host.Frames(3, 0.1f);
		Assert.Equal("a", label.text);
		Assert.True(GameObject.Find("AudioObject"));
		Host.Frame(0.2f);
		Assert.Equal("a", label.text);
		Host.Frame(0.1f);
		Assert.Equal("ab", label.text);
		Assert.Equal(0f, label.transform.position.y);
		Host.Frame(0.3f);
		Assert.Equal("ab\n", label.text);
		Assert.Equal(1f, label.transform.position.y);
		Host.Frames(6, 0.3f);
		Assert.Equal("ab\ncd", label.text);
		Assert.Equal(1f, label.transform.position.y);
	}
}
