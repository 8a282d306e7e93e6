/*
 * Builds a playable scene by hand instead of loading one, then reads console lines, each of which
 * runs the engine's frames with a touch held or lifted and prints a one-line summary of the game.
 * LayOutScene must run before Play, because it wires every reference the game scripts read.
 * LayOutScene also clears the engine's static component list first, so calling it again starts
 * from an empty world. Each line either presses M for one frame, or sets finger 0 and then runs a
 * number of frames.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Does the engine's part: lays out the scene, then runs typed lines.
public static class Program {
	public static LP_Player LayOutScene () {
		// Sets an invariant culture so that float.Parse and the F2 formatting in Play always use a
		// dot as the decimal point, whatever the machine's locale is.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Removes any earlier layout; without this, an old game manager would stay subscribed to
		// touch events and old behaviours would keep updating.
		Engine.Unload();
		// Added first so that its Update, which raises the touch events, runs before the other
		// behaviours' Update in each frame, since frames call Update in the order components were
		// added.
		Add<EasyTouch>("EasyTouch");
		LP_GameManager gameManager = Add<LP_GameManager>("GameManager");
		LP_Player player = gameManager.player = Add<LP_Player>("Player");
		player.child = new GameObject("Aura");
		player.playerGraphics = Add<Renderer>("Graphics").gameObject;
		// Six separate sprite objects, so that Play can report the aura as an index found with
		// Array.IndexOf; the aura starts on sprite 0.
		player.cubeAuraSprites = new Sprite[6].Select(sprite => new Sprite()).ToArray();
		player.child.AddComponent<SpriteRenderer>().sprite = player.cubeAuraSprites[0];
		player.playerGraphics.AddComponent<ParticleSystem>();
		player.mainSpeed = player.speedIncrements = 90;
		player.playerCircle = 3;
		player.baseScore = 1;

		LP_CubeManager cubeManager = player.cubeManager = Add<LP_CubeManager>("CubeManager");
		cubeManager.gameObject.AddComponent<AudioSource>();
		// Places the two cubes diagonally at (3,3) and (-3,-3).
		foreach (float place in new[] { 3f, -3f }) {
			Rigidbody2D cube = Add<Rigidbody2D>("Cube");
			cube.transform.position = new Vector3(place, place, 0);
			cubeManager.cubeObjects.Add(cube.gameObject);
		}
		cubeManager.baseSpeed = 1;
		cubeManager.speedIncrements = 0.5f;
		cubeManager.pitchIncrements = 0.1f;

		LP_Scoreboard scoreboard = player.scoreBoard = Add<LP_Scoreboard>("Scoreboard");
		scoreboard.scoreLabel = scoreboard.gameObject.AddComponent<TextMesh>();
		scoreboard.gameManager = gameManager;

		LP_SceneryMovement scenery = gameManager.sceneryMovement = Add<LP_SceneryMovement>("Scenery");
		scenery.gameManager = gameManager;
		scenery.timeBetweenMoves = 2;
		LP_SceneBounds bounds = player.sceneBounds = Add<LP_SceneBounds>("SceneBounds");
		bounds.leftWall = Wall(scenery, -5.5f, 0);
		bounds.rightWall = Wall(scenery, 5.5f, 0);
		bounds.bottomWall = Wall(scenery, 0, -5.5f);
		bounds.upperWall = Wall(scenery, 0, 5.5f);
		return player;
	}

	static T Add<T> (string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	static GameObject Wall (LP_SceneryMovement scenery, float x, float y) {
		LP_Wall wall = Add<LP_Wall>("Wall");
		wall.transform.parent = scenery.transform;
		wall.transform.position = new Vector3(x, y, 0);
		// Top and bottom walls (x is 0) become 12 wide and 1 tall, and side walls 1 wide and 12
		// tall, so each inner edge sits at 5.0 from the centre.
		wall.transform.localScale = x == 0 ? new Vector3(12, 1, 1) : new Vector3(1, 12, 1);
		wall.direction = x == 0 ? LP_Wall.Direction.upAndDown : LP_Wall.Direction.rightAndLeft;
		// The left and bottom walls have a negative x + y and get -3; the right and upper walls
		// get 3. For example, the left wall gives -5.5 + 0 < 0, so -3.
		wall.maximumValue = x + y < 0 ? -3 : 3;
		wall.gameManager = scenery.gameManager;
		return wall.gameObject;
	}

	public static void Main () {
		LP_Player player = LayOutScene();
		string line;
		while ((line = Console.ReadLine()) != null) Console.WriteLine(Play(player, line));
	}

	// Runs a typed line, then shows the game.
	public static string Play (LP_Player player, string line) {
		string[] words = line.Split(' ');
		// The m line runs a single frame with the M key down and leaves the held touches
		// unchanged.
		if (words[0] == "m") Engine.Frame(1 / 30f, KeyCode.M);
		else {
			// A line such as "61 0 0" holds finger 0 at (0,0) and then runs 61 frames. A bare
			// count lifts finger 0 only, so fingers held directly through EasyTouch with other
			// indices stay down.
			if (words.Length == 3) EasyTouch.Hold(0, float.Parse(words[1]), float.Parse(words[2]));
			else EasyTouch.Lift(0);
			for (int frame = int.Parse(words[0]); frame > 0; frame--) Engine.Frame(1 / 30f);
		}
		// The aura object's only renderer is the sprite renderer added in LayOutScene.
		SpriteRenderer aura = (SpriteRenderer)player.child.renderer;
		// The summary shows state, score label text (empty until first set), player position,
		// graphics alpha, aura sprite index or off, spin, cube pitch and the walls in wallList
		// order.
		return $"{player.scoreBoard.gameManager.gameState} score {player.scoreBoard.scoreLabel.text} player {Point(player.transform.position)} alpha {player.playerGraphics.renderer.material.color.a:F2}"
			+ $" aura {(aura.enabled ? Array.IndexOf(player.cubeAuraSprites, aura.sprite).ToString() : "off")} spin {player.lastCalculatedSpeed:F2} pitch {player.cubeManager.audio.pitch:F2}"
			+ $" walls {string.Join(" ", player.scoreBoard.gameManager.sceneryMovement.wallList.Select(wall => Point(wall.transform.position)))}";
	}

	/// <summary>
	/// The Vector3 position converts implicitly, dropping z.
	/// </summary>
	static string Point (Vector2 point) { return $"({point.x:F2},{point.y:F2})"; }
}
