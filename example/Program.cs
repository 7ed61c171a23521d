// The host's part: registers the build's levels, builds each scene in code with the objects, names, tags and
// prefabs that the scripts look up (art is blank placeholders), and plays the level named on the command line
// (MainMenu when none) from commands typed on standard input.
using System;
using UnityEngine;

/// <summary>
/// Each scene exists only as one of these builders. Host.LoadLevel finds a level by index or by
/// name; then, at the end of that frame or at once from Host.Play, Host destroys every object,
/// drops pending invokes and destroys, and calls the builder. Anything a builder leaves out is
/// absent from the scene.
/// </summary>
public static class Scenes {
	public static void Main (string[] args) {
		Register ();
		Host.Play (args.Length > 0 ? args[0] : "MainMenu", Console.In);
	}

	/// <summary>
	/// The indices count: Application.LoadLevel with a number looks the level up by index, so
	/// LoadLevel 1 builds Game. AddLevel overwrites the entry for an index, so calling this again,
	/// as each test does, leaves the same three levels.
	/// </summary>
	public static void Register () {
		Host.AddLevel (0, "MainMenu", BuildMenu);
		Host.AddLevel (1, "Game", BuildGame);
		Host.AddLevel (2, "Links", BuildLinks);
	}

	static void BuildMenu () {
		// Camera.main finds a camera only through the MainCamera tag.
		Place (new GameObject ("Main Camera") { tag = "MainCamera" }, 0, 1, -10).AddComponent<Camera> ();
		new GameObject ("Menu").AddComponent<MainMenu> ().menuTex = new Texture ();
	}

	static void BuildLinks () {
		var links = new GameObject ("Links");
		links.AddComponent<World2button> ().btnTexture = new Texture ();
		links.AddComponent<World3button> ().btnTexture = new Texture ();
		links.AddComponent<WorldGooglePlay> ().btnTexture = new Texture ();
		links.AddComponent<ZombieLink> ().btnTexture = new Texture ();
	}

	static void BuildGame () {
		// Prefabs
		var smoke = Prefab ("smoke", "Untagged", 0);
		smoke.AddComponent<destroyObjectafterxseconds> ();
		var explosion = Prefab ("explosion", "Untagged", 0);
		explosion.AddComponent<destroyObjectafterxseconds> ();
		var shockwave = Prefab ("shockwave", "Untagged", 0);
		shockwave.AddComponent<destroyObjectafterxseconds> ();
		// Radii matter only in sums: two spheres meet when their centres are closer than both
		// radii together. A bullet (0.02) meets an enemy (0.3) within 0.32.
		var bullet = Prefab ("bullet", "PlayerBullet", 0.02f);
		var bulletScript = bullet.AddComponent<bulletScript> ();
		bulletScript.speed = 0.2f;
		bulletScript.smoke = smoke;
		var seekerMissile = Prefab ("seeker", "seeker", 0.1f);
		var seeker = seekerMissile.AddComponent<seeker> ();
		seeker.speed = 0.15f;
		seeker.smoke = smoke.transform;
		var enemyBulletObject = Prefab ("enemyBullet", "EnemyBullet", 0.02f);
		enemyBulletObject.AddComponent<enemyBullet> ();
		var enemy = Prefab ("enemy", "enemy", 0.3f);
		var ai = enemy.AddComponent<EnemyPlaneAI> ();
		ai.bullet = enemyBulletObject;
		// The enemy prefab sits at the origin unrotated, so these world positions become the guns'
		// offsets, (-0.25, 0, 0.2) and (0.25, 0, 0.2), which every clone keeps.
		ai.leftGunPosition = Place (Child ("leftGun", enemy), -0.25f, 0, 0.2f).transform;
		ai.rightGunPosition = Place (Child ("rightGun", enemy), 0.25f, 0, 0.2f).transform;
		Health (enemy, smoke, explosion, shockwave);
		enemy.AddComponent<Renderer> ();
		enemy.AddComponent<enemyPlaneTextureChange> ().texture = new[] { new Texture (), new Texture () };
		Propeller (enemy);

		// Scene
		var camera = Place (new GameObject ("Main Camera") { tag = "MainCamera" }, 0, 1.668984f, -13.3f);
		camera.AddComponent<Camera> ();
		camera.AddComponent<cameraScript> ();
		var gui = new GameObject ("GuiObjects") { tag = "GUI" };
		gui.AddComponent<scrollGuiContainer> ();
		var missile = Pad ("missileGUi", gui, 1, 0.1f);
		missile.AddComponent<hideMIssibleGui> ().firstPos = 1;
		Pad ("MACHINEgUN", gui, 1, 0.1f);
		var joystick = Pad ("joystick", gui, 0.15f, 0.25f);
		// The pad's centre is (0.15 × 1280, 0.25 × 720) = (192, 180) on screen. The inset makes it
		// 200 pixels square, from 92 to 292 across and 80 to 280 up.
		joystick.guiTexture.pixelInset = new Rect (-100, -100, 200, 200);
		joystick.AddComponent<Joystick> ();
		Text ("score", gui).AddComponent<score> ();
		Text ("distance", gui).AddComponent<distanceTravelled> ();
		Text ("health", gui).AddComponent<healthDisplay> ();

		var player = Place (new GameObject ("Player") { tag = "Player" }, 0, 1.5f, -11);
		var control = player.AddComponent<playerPlaneControl> ();
		control.movementUp = 1.5f;
		control.movementSpeed = 0.5f;
		control.bullet = bullet;
		control.seeker = seekerMissile;
		control.shootaudio = player.AddComponent<AudioSource> ();
		// Place runs after Child has set the parent, so the world point becomes an offset from the
		// player at (0, 1.5, -11): (-0.1, 0, 0.1). Setting the parent afterwards would keep the
		// stored value as the offset and shift the gun by the player's position.
		control.leftGunPos = Place (Child ("leftGun", player), -0.1f, 1.5f, -10.9f).transform;
		control.rightGunPos = Place (Child ("rightGun", player), 0.1f, 1.5f, -10.9f).transform;
		Health (player, smoke, explosion, shockwave);
		player.AddComponent<SphereCollider> ().radius = 0.35f;
		Propeller (player);

		var generator = Place (new GameObject ("enemyGenerator"), 0, 1.5f, -9);
		generator.AddComponent<Renderer> ();
		generator.AddComponent<enemyGenerator> ().enemyprefab = enemy;
		new GameObject ("terrain").AddComponent<terrianMovement> ();
		// Catches enemy fire that misses the player.
		var strays = Place (new GameObject ("strays"), 0, 1.5f, -12.9f);
		strays.AddComponent<DestroyObjects> ();
		strays.AddComponent<SphereCollider> ().radius = 0.5f;
	}

	/// <summary>
	/// A radius of zero or less adds no collider, so smoke, explosion and shockwave never collide.
	/// </summary>
	static GameObject Prefab (string name, string tag, float radius) {
		var prefab = Host.Prefab (name, tag);
		if (radius > 0)
			prefab.AddComponent<SphereCollider> ().radius = radius;
		return prefab;
	}

	static GameObject Child (string name, GameObject parent) {
		var child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Place (GameObject g, float x, float y, float z) {
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	static GameObject Pad (string name, GameObject parent, float x, float y) {
		var pad = Child (name, parent);
		Place (pad, x, y, 0);
		pad.AddComponent<GUITexture> ();
		return pad;
	}

	static GameObject Text (string name, GameObject parent) {
		var text = Child (name, parent);
		text.AddComponent<GUIText> ();
		return text;
	}

	static void Health (GameObject plane, GameObject smoke, GameObject explosion, GameObject shockwave) {
		var health = plane.AddComponent<healthScript> ();
		health.smoke = smoke;
		health.explosionPrefab = explosion;
		health.shockwave = shockwave;
	}

	static void Propeller (GameObject plane) {
		var propeller = Child ("propeller", plane);
		// This copies the plane's world position and adds 0.3 on z. The propeller is already a
		// child, so it ends up 0.3 ahead of the plane's centre.
		Place (propeller, plane.transform.position.x, plane.transform.position.y, plane.transform.position.z + 0.3f);
		propeller.AddComponent<rotatePropeller> ().rotateSpeed = new Vector3 (0, 0, 30);
	}
}
