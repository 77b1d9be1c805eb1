/*
 * Loads the level scene through the host to check engine order: nothing that Start creates exists
 * before the first frame, and a destroyed cat still tests true, with no kill counted, until that
 * frame ends.
 */
using UnityEngine;
using Xunit;

public class LoopTests
{
	[Fact]
	public void EveryAwakeRunsBeforeAnyStartAndDestroyWaitsForTheFrameEnd()
	{
		Scene.Fresh();
		Host.RegisterScene(LevelScene.Name, LevelScene.Build);
		Host.LoadScene(LevelScene.Name);
		Assert.Null(GameObject.Find("Fish0"));
		Host.Frame();
		// LevelLogic.Start needs what Manager.Awake and its own Awake found.
		Assert.NotNull(GameObject.Find("Fish0"));
		Assert.Equal(1, Scene.Manager.Save.GetGameInfo().CurrentLevel);
		Assert.Empty(Host.Errors);

		GameObject cat = GameObject.Find("Cat");
		Object.Destroy(cat);
		Assert.True(cat);
		Assert.Equal(0, Scene.Logic._catsKilled);
		Host.Frame();
		Assert.False(cat);
		Assert.Equal(1, Scene.Logic._catsKilled);
	}
}
