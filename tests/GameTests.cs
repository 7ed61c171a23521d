// A test for each thing the game offers, playing the example's scenes from typed commands, then the rules they rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Host, Time, Input and the scripts' static counters outlive a test, so tests run one at a time,
/// and each starts with Play, which resets the host's own state.
/// </summary>
public class GameTests {
	static StringWriter output;

	// Starts the level as the example does and plays the commands (';' for a new line); returns what was printed.
	static string Play (string level, string commands) {
		Scenes.Register ();
		Console.SetOut (output = new StringWriter ());
		Host.Play (level, new StringReader (commands.Replace (';', '\n')));
		return output.ToString ();
	}

	/// <summary>
	/// This plays on in the same scene with no reset. Its result is the whole output since the last
	/// Play, not just these commands.
	/// </summary>
	static string More (string commands) {
		Host.Run (new StringReader (commands.Replace (';', '\n')));
		return output.ToString ();
	}

	/// <summary>
	/// Find takes a path such as GuiObjects/missileGUi and skips prefabs. A name not in the scene
	/// throws here, as Find gives null.
	/// </summary>
	static T Get<T> (string name) where T : Component => GameObject.Find (name).GetComponent<T> ();
	static Transform At (string name) => GameObject.Find (name).transform;
	static int Count (string tag) => GameObject.FindGameObjectsWithTag (tag).Length;

	[Fact]
	public void StartGameShowsLoadingThenLoadsGame () {
		// Host prints the key as given: Play passes a name and prints LoadLevel MainMenu, so
		// LoadLevel 1 can only come from a load by index.
		var shown = Play ("MainMenu", "click 400 300; frames 2; show");
		Assert.Contains ("LoadLevel 1", shown);
		Assert.Contains ("button \"Loading Game...\"", shown);
		Assert.Equal ("Game", Application.loadedLevelName);
	}

	[Fact]
	public void MoreGamesOpensTheUrlAndExitQuits () {
		var shown = Play ("MainMenu", "click 400 370; frames 1; click 400 430; frames 1; frames 5; show");
		Assert.Contains ("OpenURL http://moregames.example/accounts/developer", shown);
		Assert.EndsWith ("Quit" + Environment.NewLine, shown);
	}

	[Fact]
	public void WorldButtonsAskForTheirLevels () {
		var shown = Play ("Links", "click 400 250; frames 1; click 400 500; frames 1");
		// WorldCraft2 and WorldCraft3 are not in the build, so Host prints an error for each and
		// Links stays loaded.
		Assert.Contains ("LoadLevel WorldCraft2", shown);
		Assert.Contains ("LoadLevel WorldCraft3", shown);
		Assert.Equal ("Links", Application.loadedLevelName);
	}

	[Fact]
	public void WebLinksOpenTheirUrls () {
		var shown = Play ("Links", "click 100 300; frames 1; click 100 450; frames 1");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.craftgame", shown);
		Assert.Contains ("OpenURL http://games.example/", shown);
	}

	[Fact]
	public void KeysPadTiltAndMouseSteerWithinTheClamps () {
		// 120 frames are two seconds, as each frame adds 1/60 s at timeScale 1.
		Play ("Game", "frames 120; hold RightArrow; frames 60");
		var player = At ("Player");
		Assert.Equal (-0.4f, player.position.x);
		Assert.True (player.rotation.z < -0.1f);
		Assert.True (Camera.main.transform.rotation.z > 0.02f);
		More ("release RightArrow; hold UpArrow; frames 30; release UpArrow; frames 10");
		Assert.Equal (new Vector3 (-0.4f, 1.61f, -11), player.position);
		// The joystick's centre is (192, 180) and its half-size 100, so this touch reads (0.9, 0)
		// on Joystick.position.
		More ("touch 282 180; frames 10");
		float x = player.position.x;
		Assert.True (x > -0.35f);
		// (192, 100) reads (0, -0.8); at (192, 180) below, the offset is zero.
		More ("touch 192 100; frames 60");
		Assert.Equal (1.61f, player.position.y);
		More ("touch 192 180; frames 10; touch off; tilt 0 0 -1; frames 10");
		Assert.Equal (x, player.position.x);
		More ("tilt 0 0.5 -1; frames 10");
		Assert.True (player.position.x > x);
		// This is set directly, as no command switches to mouse steering.
		Get<playerPlaneControl> ("Player").isMouse = true;
		More ("mouse 960 0; frames 1");
		Assert.Equal (0.25f, player.position.x);
	}

	[Fact]
	public void MachineGunFiresPairsWithSound () {
		Play ("Game", "hold Space; frames 11");
		var bullets = GameObject.FindGameObjectsWithTag ("PlayerBullet");
		// The pair's x values match the gun children, 0.1 either side of the player's x of 0;
		// rounding absorbs float error.
		Assert.Equal (new[] { -0.1f, 0.1f }, bullets.Select (b => MathF.Round (b.transform.position.x, 3)).OrderBy (x => x));
		Assert.True (Get<AudioSource> ("Player").isPlaying);
		More ("frames 11");
		Assert.Equal (4, Count ("PlayerBullet"));
		Assert.True (bullets[0].transform.position.z > -10.9f);
		More ("release Space; frames 1");
		Assert.False (Get<AudioSource> ("Player").isPlaying);
		More ("frames 130");
		Assert.Equal (0, Count ("PlayerBullet"));
		More ("touch 1184 136; frames 11");
		Assert.Equal (2, Count ("PlayerBullet"));
	}

	[Fact]
	public void MissileSeeksTheEnemyThenCoolsDown () {
		Play ("Game", "frames 425; hold W; frames 1; release W; frames 6");
		// Single throws unless exactly one missile exists.
		var missile = GameObject.FindGameObjectsWithTag ("seeker").Single ().GetComponent<seeker> ();
		Assert.Equal (GameObject.FindGameObjectWithTag ("enemy"), missile.targetPlane);
		Assert.Equal (22.05f, At ("GuiObjects/missileGUi").position.x);
		More ("frames 50");
		Assert.Equal (1, At ("GuiObjects/missileGUi").position.x);
		Assert.Equal (0, Count ("seeker"));
		More ("touch 1024 136; frames 1");
		Assert.Equal (1, Count ("seeker"));
	}

	[Fact]
	public void EnemiesComeFollowTheHeightBankAndLeave () {
		Play ("Game", "frames 415");
		Assert.Equal (0, Count ("enemy"));
		Get<healthScript> ("Player").health = 1000;
		More ("frames 10");
		var enemy = GameObject.FindGameObjectWithTag ("enemy");
		var textures = Get<enemyGenerator> ("enemyGenerator").enemyprefab.GetComponent<enemyPlaneTextureChange> ().texture;
		Assert.Contains (enemy.GetComponent<Renderer> ().material.mainTexture, textures);
		More ("hold UpArrow RightArrow; frames 60");
		Assert.True (enemy.transform.position.y > 1.55f);
		// eulerAngles wraps into 0 to 360, so 352 stands for -8 degrees; precision 0 compares
		// whole degrees.
		Assert.Equal (352, enemy.transform.rotation.eulerAngles.z, 0);
		More ("frames 413");
		Assert.NotNull (enemy.transform);
		More ("frames 7");
		// UnityEngine.Object's == makes a destroyed object equal null; the reference itself is
		// kept.
		Assert.True (enemy == null);
	}

	[Fact]
	public void EnemyFiresOnePairAtThePlayer () {
		Play ("Game", "frames 425");
		var pair = GameObject.FindGameObjectsWithTag ("EnemyBullet");
		Assert.Equal (2, pair.Length);
		Assert.All (pair, b => Assert.InRange (b.transform.rotation.eulerAngles.y, 170, 190));
		float z = pair[0].transform.position.z;
		More ("frames 6");
		// Six frames are 0.1 s of game time, in which the bullet is expected to move 0.5 toward
		// negative z, to two decimals.
		Assert.Equal (z - 0.5f, pair[0].transform.position.z, 2);
		More ("frames 36");
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("EnemyBullet").Except (pair).Count ());
		More ("frames 18");
		Assert.True (pair[0] == null && pair[1] == null);
	}

	[Fact]
	public void ShotEnemyExplodesAndScores () {
		Play ("Game", "frames 415; hold Space; frames 10");
		Get<healthScript> ("Player").health = 1000;
		var enemy = GameObject.FindGameObjectWithTag ("enemy").GetComponent<healthScript> ();
		// This steps one frame at a time, so the first change in health is read before more
		// bullets land.
		while (enemy.health == 100)
			More ("frames 1");
		// -10 a bullet: one or both of a pair hit in that frame.
		Assert.Contains (enemy.health, new[] { 80, 90 });
		More ("frames 60");
		// enemy is the healthScript; killing its object marks every component destroyed, so the
		// component equals null too.
		Assert.True (enemy == null);
		Assert.Equal (1, score.destroyed);
		Assert.InRange (cameraScript.shakeAmount, 1, 20);
		var explosion = GameObject.Find ("explosion");
		Assert.NotNull (GameObject.Find ("shockwave"));
		var start = explosion.transform.position;
		More ("release Space; frames 200");
		Assert.True (explosion.transform.position != start);
		More ("frames 160");
		Assert.True (explosion == null);
	}

	[Fact]
	public void HudShowsScoreDistanceAndHealth () {
		Play ("Game", "frames 70");
		Assert.Equal ("|Destroyed| :: 0", Get<GUIText> ("score").text);
		Assert.Equal ("|DISTANCE| :: 1", Get<GUIText> ("distance").text);
		Assert.Equal ("|Health| :: 100", Get<GUIText> ("health").text);
		More ("frames 390");
		Assert.Equal ("|Health| :: 80", Get<GUIText> ("health").text);
	}

	[Fact]
	public void GameOverOffersReplayAndMenu () {
		var shown = Play ("Game", "frames 1500; show");
		Assert.Equal ("|Health| :: 0 ", Get<GUIText> ("health").text);
		Assert.Equal (0.1f, Time.timeScale);
		// Rects print as (x, y, width, height) from the top left. Replay covers the top half of
		// the 1280 × 720 screen and the menu button the bottom half, so a click at (10, 10) hits
		// Replay and one at (10, 500) the menu.
		Assert.Contains ("button \"Replay Game\" (0, 0, 1280, 360)", shown);
		Assert.Contains ("button \"GO TO MainMenu\" (0, 360, 1280, 360)", shown);
		More ("click 10 10; frames 2");
		Assert.Equal ("Game", Application.loadedLevelName);
		// Loading a level does not reset timeScale in Host, so this 1 comes from the scripts.
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("|Health| :: 100", Get<GUIText> ("health").text);
		// More returns all output since Play, so this searches every load printed in the test.
		Assert.Contains ("LoadLevel 0", More ("frames 1500; click 10 500; frames 1"));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CameraDolliesShakesAndEscapesToMenu () {
		Play ("Game", "frames 50");
		var camera = Camera.main.transform;
		Assert.InRange (camera.position.z, -13, -12.5f);
		More ("frames 60");
		Assert.Equal (new Vector3 (0, 1.668984f, -12.3f), camera.position);
		More ("hold S; frames 2");
		Assert.True (camera.position != new Vector3 (0, 1.668984f, -12.3f));
		// This sets slow motion directly; the return to 1 after Escape has to come from the
		// scripts.
		Time.timeScale = 0.1f;
		More ("hold Escape; frames 1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void SceneryScrollsSpinsAndSlides () {
		// A container that starts after 2 s in the menu still slides from its start.
		Play ("MainMenu", "frames 180; click 400 300; frames 3");
		Assert.True (At ("GuiObjects").position != Vector3.zero);
		Play ("Game", "frames 1");
		var gui = At ("GuiObjects");
		Assert.True (gui.position != Vector3.zero);
		var propeller = At ("Player/propeller");
		var spin = propeller.rotation.eulerAngles.z;
		More ("frames 125");
		// Once the scroller is destroyed, Host removes it from its object's list, so GetComponent
		// gives null.
		Assert.True (gui.position == Vector3.zero && gui.gameObject.GetComponent<scrollGuiContainer> () == null);
		Assert.NotEqual (spin, propeller.rotation.eulerAngles.z);
		var terrain = At ("terrain");
		Assert.Equal (-12.6f, terrain.position.z, 1);
		More ("frames 330");
		Assert.InRange (terrain.position.z, 30, 35);
		More ("frames 1500");
		float z = terrain.position.z;
		More ("frames 10");
		Assert.Equal (z, terrain.position.z);
	}

	// healthScript's damage rules, each as two planes meet in the scene.
	[Fact]
	public void DamageRules () {
		Play ("Game", "frames 1");
		var player = Get<healthScript> ("Player");
		var control = Get<playerPlaneControl> ("Player");
		var enemyPrefab = Get<enemyGenerator> ("enemyGenerator").enemyprefab;
		// These are clones of prefabs taken from the scene's own components, placed at the
		// player's height, y 1.5, and unrotated.
		GameObject Spawn (GameObject prefab, float x, float z) => (GameObject)UnityEngine.Object.Instantiate (prefab, new Vector3 (x, 1.5f, z), Quaternion.Euler (0, 0, 0));
		var shot = Spawn (enemyPrefab, 3, -5).GetComponent<healthScript> ();
		// 0.2 behind the enemy is within 0.32 (0.02 + 0.3), so they meet in the next collision
		// check; the seeker meets its enemy within 0.4 (0.1 + 0.3).
		Spawn (control.bullet, 3, -5.2f);
		var hit = Spawn (enemyPrefab, -3, -5);
		Spawn (control.seeker, -3, -5.2f);
		// This is 0.3 from the player at (0, 1.5, -11), inside 0.02 + 0.35 = 0.37.
		Spawn (enemyPrefab.GetComponent<EnemyPlaneAI> ().bullet, 0.3f, -11);
		More ("frames 2");
		Assert.Equal (90, shot.health);
		Assert.True (hit == null);
		Assert.Equal (1, score.destroyed);
		Assert.Equal (90, player.health);
		// This is 0.4 in front of the player, within 0.3 + 0.35 = 0.65.
		var rammer = Spawn (enemyPrefab, 0, -10.6f);
		More ("frames 2");
		Assert.True (rammer == null && player == null);
		Assert.Equal (2, score.destroyed);
		// Show writes each live object on a line of two spaces, its name and its tag in brackets,
		// so this counts live explosions. No earlier show in this test adds to the count.
		Assert.Equal (2, More ("show").Split ("  explosion [").Length - 1);
	}

	// Each slip mended in the chance: the enemy interval is 3 or 4 s, any texture can be picked, and the GUI
	// container starts on the left, in the middle or on the right.
	[Fact]
	public void ChancesTakeEveryChoice () {
		var counts = new System.Collections.Generic.HashSet<int> ();
		var picked = new System.Collections.Generic.HashSet<int> ();
		for (int run = 0; run < 30; run++) {
			// 603 frames are just over 10 s at timeScale 1.
			Play ("Game", "frames 603");
			var enemies = GameObject.FindGameObjectsWithTag ("enemy");
			counts.Add (enemies.Length);
			var textures = Get<enemyGenerator> ("enemyGenerator").enemyprefab.GetComponent<enemyPlaneTextureChange> ().texture;
			foreach (var enemy in enemies)
				picked.Add (Array.IndexOf (textures, enemy.GetComponent<Renderer> ().material.mainTexture));
		}
		Assert.Equal (new[] { 1, 2 }, counts.OrderBy (c => c));
		Assert.Equal (new[] { 0, 1 }, picked.OrderBy (i => i));
		var sides = new System.Collections.Generic.HashSet<int> ();
		for (int run = 0; run < 50; run++) {
			Play ("Game", "frames 1");
			// Math.Sign folds the starting x into -1, 0 or 1 for left, middle and right.
			sides.Add (Math.Sign (At ("GuiObjects").position.x));
		}
		Assert.Equal (new[] { -1, 0, 1 }, sides.OrderBy (s => s));
	}
}
