/*
 * Tests that drive the game through Program.Play lines and check the printed summary. xUnit builds
 * a new class instance for each test, so every test gets a fresh scene from the field initializer.
 * Most tests first move both cubes far along x so they stay out of reach, then place one or both
 * where needed.
 */
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// The four wall centres as laid out, shown while no wall has moved.
	/// </summary>
	const string Places = "walls (-5.50,0.00) (5.50,0.00) (0.00,-5.50) (0.00,5.50)";
	LP_Player player = Program.LayOutScene();

	string Play (string line) { return Program.Play(player, line); }
	/// <summary>
	/// Place sets x only and puts the cube on y = 0.
	/// </summary>
	void Place (int cube, float x) { player.cubeManager.cubeObjects[cube].transform.position = new Vector3(x, 0, 0); }

	/// <summary>
	/// Touching at the origin for one frame starts a run with the cubes out of reach.
	/// </summary>
	string PlayCubesAway () {
		Place(0, 50);
		Place(1, -50);
		return Play("1 0 0");
	}

	[Fact]
	public void TouchStartsRun () {
		Place(0, 50);
		Place(1, -50);
		// Sixty-one untouched frames leave the game ended with an empty score label.
		string shown = Play("61");
		Assert.StartsWith("ended score  player (0.00,0.00) alpha 0.00", shown);
		Assert.EndsWith(Places, shown);
		// Finger 2 is held directly, so the bare "1" line, which lifts only finger 0, keeps it
		// down.
		EasyTouch.Hold(2, 0, 0);
		Assert.StartsWith("inGame score 0 player (0.00,0.00) alpha 1.00", Play("1"));
		Assert.Equal(2, player.scoreBoard.gameManager.currentPlayerFinger);
	}

	[Fact]
	public void PlayerFollowsItsFingerInsideTheWalls () {
		PlayCubesAway();
		EasyTouch.Hold(1, 50, -50);
		Assert.Contains("player (-4.50,4.50)", Play("1 -50 50"));
		Assert.Contains("player (4.50,-4.50)", Play("1 50 -50"));
	}

	[Fact]
	public void NearCubesScoreAndSpeedUp () {
		PlayCubesAway();
		Place(0, 1);
		Place(1, -1.6f);
		Assert.Contains("score 12 player (0.00,0.00) alpha 1.00 aura 1 spin 249.00 pitch 1.18", Play("1 0 0"));
		// The expected speed of 2 is baseSpeed 1 plus 0.5 for each of the two near cubes.
		Assert.Equal(2, Vector2.Distance(player.cubeManager.cubeObjects[0].rigidbody2D.velocity, new Vector2()), 3);
		Assert.Contains("aura off spin 90.00 pitch 1.00", PlayCubesAway());
	}

	[Fact]
	public void ContactEndsRunAndNextTouchStartsAnother () {
		PlayCubesAway();
		Place(0, 1.5f);
		Play("m");
		Place(0, 0.3f);
		Assert.StartsWith("ended score 12 best 12 player (0.00,0.00) alpha 0.00", Play("1 0 0"));
		Assert.Equal(100, player.playerGraphics.particleSystem.particleCount);
		Play("1");
		string shown = PlayCubesAway();
		Assert.StartsWith("inGame score 0 ", shown);
		Assert.EndsWith(Places, shown);
		Place(0, 0.3f);
		// A second run scores 10 while the best score stays at 12.
		Assert.Contains("score 10 best 12 ", Play("1 0 0"));
	}

	[Fact]
	public void LiftingPausesUntilNextTouch () {
		PlayCubesAway();
		Place(0, 1.6f);
		Play("1 0 0");
		Play("1");
		float turned = player.playerGraphics.transform.eulerAngles.z;
		Play("m");
		string shown = Play("10");
		Assert.StartsWith("paused score 2 ", shown);
		Assert.EndsWith(Places, shown);
		// The m frame plus ten frames make 11 frames of 1/30 s, and the graphics keep turning at
		// 162 degrees a second even while the game is paused.
		Assert.Equal(turned + 11 * 162 / 30f, player.playerGraphics.transform.eulerAngles.z, 2);
		EasyTouch.Hold(1, 0, 0);
		shown = Play("1");
		Assert.StartsWith("inGame", shown);
		Assert.DoesNotContain(Places, shown);
	}

	[Fact]
	public void SceneryMovesAFreeWallOutAndBack () {
		PlayCubesAway();
		Play("61 0 0");
		LP_SceneryMovement scenery = player.scoreBoard.gameManager.sceneryMovement;
		// The moving wall is the one missing from the free list.
		Transform wall = scenery.wallList.Find(moving => !scenery.walls.Contains(moving.gameObject)).transform;
		float nearest = 5.5f;
		// Runs up to 300 frames, stopping once the wall is back in the free list.
		for (int frame = 0; frame < 300 && !scenery.walls.Contains(wall.gameObject); frame++) {
			Play("1 0 0");
			nearest = System.Math.Min(nearest, Vector2.Distance(wall.position, new Vector2()));
		}
		Assert.InRange(nearest, 3, 5.4f);
		Assert.Contains(wall.gameObject, scenery.walls);
	}
}
