/*
 * Checks that the angle and power sliders, the on-screen GUI slider and the Vertical axis set the
 * cannon barrel's angle and the next shot, using the Scene and Host helpers to build the level and
 * run frames.
 */
using UnityEngine;
using Xunit;

public class AimTests
{
	[Fact]
	public void SlidersAndKeysTurnTheBarrelWithinItsRange()
	{
		Scene.Start();
		Transform barrel = GameObject.Find("Cannon-Barrel").transform;
		GUICannonAngle gauge = Scene.Make("AngleGauge", typeof(GUIText), typeof(GUICannonAngle)).GetComponent<GUICannonAngle>();
		gauge.cannon = barrel;
		Scene.Get<UISlider>("AngleSlider").sliderValue = 0.25f;
		// The slider moves the barrel before any frame runs, but the labels and camera panning
		// only catch up once frames have run.
		Assert.Equal(340f, barrel.eulerAngles.x, 3);
		Assert.False(Scene.Orbit.allowPanning);
		Host.Frames(2);
		Assert.Equal("20", Scene.Get<UILabel>("AngleText").text);
		Assert.Equal("20", gauge.guiText.text);
		Assert.True(Scene.Orbit.allowPanning);

		// GUIScript's angle slider runs from maximumY at its top to minimumY at its bottom.
		Scene.Click(50, Screen.height - 225);
		Assert.Equal(330f, barrel.eulerAngles.x, 3);

		Animation gears = GameObject.Find("CanonBase1").animation;
		Input.SetAxis("Vertical", 1);
		Host.Frame();
		// One frame of full Vertical input turns the barrel 0.4 degrees, from 330 to 329.6, and
		// 200 more frames stop it at 310.
		Assert.Equal(329.6f, barrel.eulerAngles.x, 3);
		Assert.True(gears.IsPlaying("gear_up"));
		Host.Frames(200);
		Assert.Equal(310f, barrel.eulerAngles.x, 3);
		Input.SetAxis("Vertical", -1);
		Host.Frame();
		Assert.True(gears.IsPlaying("gear_down"));
		Input.SetAxis("Vertical", 0);
		Host.Frame();
		Assert.False(gears.isPlaying);
	}

	static float LaunchAngle(string fish)
	{
		Vector3 v = GameObject.Find(fish).rigidbody.velocity;
		// Gives the angle of the velocity in the x-y plane in degrees; a velocity of (1, 1, 0)
		// gives 45.
		return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
	}

	[Fact]
	public void SlidersSetTheNextShotsAngleAndForce()
	{
		Scene.Start();
		Scene.Get<UISlider>("AngleSlider").sliderValue = 0.1f;
		Scene.Get<UISlider>("PowerSlider").sliderValue = 0.3f;
		Host.Frame();
		Assert.Equal("30", Scene.Get<UILabel>("PowerText").text);
		Scene.ClickFire();
		Assert.Equal(10.5f, GameObject.Find("Fish0").rigidbody.velocity.magnitude, 3);
		Assert.Equal(14f, LaunchAngle("Fish0"), 2);

		Host.Frames(110);
		Scene.Get<UISlider>("AngleSlider").sliderValue = 0.9f;
		Scene.Click(150, Screen.height - 225);
		Scene.ClickFire();
		Assert.Equal(13.5f, GameObject.Find("Fish1").rigidbody.velocity.magnitude, 3);
		Assert.Equal(46f, LaunchAngle("Fish1"), 2);
	}
}
