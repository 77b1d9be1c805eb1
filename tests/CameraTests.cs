/*
 * Checks the level camera's orbit script and the follow and path cameras: snapping and clamping to
 * the level bounds, easing toward a target, handing the view back after a shot, manual panning and
 * dragging, and a tweened camera rig.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	[Fact]
	public void LevelCameraFollowsInsideTheBoundsAndSnapsBack()
	{
		Scene.Start();
		Camera view = Camera.main;
		GameObject far = Scene.Make("Far");
		far.transform.position = new Vector3(1000, 1000, 0);
		// Passing true snaps at once, so the corner is checked with no frame run.
		Scene.Orbit.SetTarget(far.transform, true);
		// The view's top-right corner is pulled back onto the bounds' (-20, -5, 80, 40).
		Vector3 corner = view.ViewportToWorldPoint(new Vector3(1, 1, 20));
		Assert.Equal(60f, corner.x, 3);
		Assert.Equal(35f, corner.y, 3);

		GameObject near = Scene.Make("Near");
		near.transform.position = new Vector3(10, 12, 0);
		Vector3 start = view.transform.position;
		Scene.Orbit.SetTarget(near.transform);
		Host.Frame();
		// After one frame the camera has covered 0.08 of the way from its start to a point 20
		// units in front of the target.
		Vector3 expected = start + (new Vector3(10, 12, -20) - start) * (0.02f * 4f);
		Assert.Equal(expected.x, view.transform.position.x, 3);
		Assert.Equal(expected.y, view.transform.position.y, 3);

		Scene.ClickFire();
		Host.Frame();
		Scene.RestAll();
		// The camera stays on the rested fish for 50 frames and has gone back to the level's start
		// point by 110.
		Host.Frames(50);
		Assert.Equal(GameObject.Find("Fish0").transform, Scene.Orbit.target);
		Host.Frames(60);
		Assert.Equal(Scene.Logic.camera_start.transform, Scene.Orbit.target);

		GameObject pan = Scene.Make("Pan", typeof(ManualCameraScript));
		Host.Frame();
		// Holding the right mouse button makes the ManualCameraScript object the orbit target.
		Input.SetMouseButton(1, true);
		Host.Frame();
		Assert.Equal(pan.transform, Scene.Orbit.target);
		Input.SetMouseButton(1, false);
		Scene.Orbit.SetTarget(near.transform);
		// Grabbed at its own screen point, the object follows the mouse across the screen.
		Input.mousePosition = Camera.main.WorldToScreenPoint(pan.transform.position);
		pan.SendMessage("OnMouseDown");
		Input.mousePosition += new Vector3(300, 200, 0);
		pan.SendMessage("OnMouseDrag");
		Assert.Equal(pan.transform, Scene.Orbit.target);
		Vector3 dragged = Camera.main.WorldToScreenPoint(pan.transform.position);
		Assert.Equal(Input.mousePosition.x, dragged.x, 2);
		Assert.Equal(Input.mousePosition.y, dragged.y, 2);
	}

	[Fact]
	public void AutoMoveOffKeepsTheCameraOnTheShot()
	{
		Scene.Start();
		// With auto move off, the camera stays on the fish after the shot has rested.
		Scene.Manager.Save._cameraAutoMove = false;
		Scene.ClickFire();
		Host.Frame();
		Scene.RestAll();
		Host.Frames(200);
		Assert.Equal(GameObject.Find("Fish0").transform, Scene.Orbit.target);
	}

	[Fact]
	public void FollowAndPathCamerasTrackTheirTargets()
	{
		Scene.Open(() => {
			GameObject focus = Scene.Make("Focus");
			focus.transform.position = new Vector3(10, 0, 10);
			GameObject rig = Scene.Make("Rig", typeof(iTweenPath));
			rig.GetComponent<iTweenPath>().pathName = "fly";
			rig.GetComponent<iTweenPath>().nodes.AddRange(new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 10, 0) });
			CRLT path = rig.AddComponent<CRLT>();
			path.pathName = "fly";
			path.lookTarget = focus.transform;
			path.time = 2;
			path.loopType = LoopType.none;
			CameraSmoothFollow follow = Scene.Make("Follower", typeof(CameraSmoothFollow)).GetComponent<CameraSmoothFollow>();
			follow.target = rig.transform;
			follow.transform.position = new Vector3(0, 0, -10);
		});
		Transform rigTransform = GameObject.Find("Rig").transform;
		// 110 frames of 0.02 s pass the path's 2 s, so the rig has stopped on its last node and
		// the follower keeps its offset of -10 in z.
		Host.Frames(110);
		Assert.Equal(new Vector3(10, 10, 0), rigTransform.position);
		Assert.Equal(new Vector3(10, 10, -10), GameObject.Find("Follower").transform.position);
		// Looking from (10, 10, 0) at (10, 0, 10): 45 degrees down, straight ahead.
		Assert.Equal(45f, rigTransform.eulerAngles.x, 3);
		Assert.Equal(0f, rigTransform.eulerAngles.y, 3);
	}
}
