// Plays the engine for the game's scripts: the scene, the frames and the commands (README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Every frame advances the clock by this many seconds, and Time.deltaTime is set to it as
	/// well, so "run 1" plays 50 frames.
	/// </summary>
	const float step = 0.02f;
	/// <summary>
	/// Holds the objects already sent Start; HashSet.Add returns false for one seen before, which
	/// lets StartNew pick out only new objects.
	/// </summary>
	static HashSet<GameObject> started = new ();
	// Prefabs are made before any level is loaded, so they are not in the scene.
	static GameObject[] boats = new GameObject[6];
	static GameObject shark = Sprite ("shark", 0, 0, "Shark"), particle = Sprite ("particle");

	static Program ()
	{
		int[] sizes = { 5, 15, 25, 35, 50, 65 };
		for (int i = 0; i < 6; i++)
			(boats [i] = Sprite ("boat_" + (i + 1), 0, 0, "Ship")).AddComponent<NPC_Ship> ().size = sizes [i];
		// Because the shark has a Collider2D, "touch" on a shark clone sends OnTriggerEnter2D; the
		// boats have none and get OnCollisionEnter2D.
		shark.AddComponent<Collider2D> ();
		Time.deltaTime = step;
		// Begin's LoadLevel builds each level by calling MakeLevel through this.
		Application.levelMaker = MakeLevel;
	}

	static void Main ()
	{
		Begin ();
		for (string line; (line = Console.ReadLine ()) != null;)
			Console.WriteLine (Do (line));
	}

	public static void Begin ()
	{
		// Resetting the clock and the held axes before loading gives every run, and every test,
		// the same starting state.
		Time.time = 0;
		Input.axes.Clear ();
		Application.LoadLevel (0);
	}

	static GameObject Place (string name, float x = 0, float y = 0, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.position = new Vector3 (x, y, 0);
		return g;
	}

	static GameObject Sprite (string name, float x = 0, float y = 0, string tag = "Untagged", bool shown = true)
	{
		var g = Place (name, x, y, tag);
		g.AddComponent<SpriteRenderer> ().enabled = shown;
		return g;
	}

	static void MakeLevel (int level)
	{
		var camera = Place ("Main Camera");
		Camera.main = camera.AddComponent<Camera> ();
		camera.AddComponent<instantiate> ().SpawnedParticle = particle;
		var player = Sprite ("player");
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<Animator> ();
		var controller = player.AddComponent<PlayerController> ();
		(controller.size, controller.hitpoints, controller.speedModifier, controller.acceleration) = (10, 80, 1, 100);
		var hud = Place ("HUD").AddComponent<HUDManager> ();
		(hud.sizeBar = Place ("size_bar").AddComponent<Slider> ()).value = 10f / 70;
		(hud.hpBar = Place ("hp_bar").AddComponent<Slider> ()).value = 0.8f;
		Place ("sfx").AddComponent<AudioSource> ();
		Sprite ("gate_piece_top", 0, 10, "Gate");
		Sprite ("gate_piece_bottom_3", 0, 9, shown: false);
		Sprite ("gate_piece_3_bottom_crack", 0, 9, shown: false);
		Sprite ("exit", 0, 12, "Exit");
		Place ("open_ocean_spawn", 0, 20);
		Place ("sizeNotify").AddComponent<CanvasGroup> ().alpha = 0;
		var end = Place ("GameEnd");
		end.AddComponent<CanvasGroup> ().alpha = 0;
		end.AddComponent<EndGameManager> ();
		Place ("slider_difficulty").AddComponent<Slider> ().value = 5;
		foreach (var (x, y) in new[] { (1, 1), (6, 0), (-6, 0), (0, -6) })
			Place ("grid_ocean", x, y, "grid_ocean");
		var spawner = Place ("ShipSpawner").AddComponent<ShipManager> ();
		for (int i = 1; i <= 6; i++) {
			// Reflection fills fields named boat_1 to boat_6 and rate_boat_1 to rate_boat_6; for i
			// = 3, boat_3 gets the size 25 prefab and a rate of 7.
			typeof (ShipManager).GetField ("boat_" + i).SetValue (spawner, boats [i - 1]);
			typeof (ShipManager).GetField ("rate_boat_" + i).SetValue (spawner, 2f * i + 1);
		}
		spawner.spawnLocations = new () { Place ("spawn_west", -8, 5), Place ("spawn_east", 8, 5), Place ("spawn_south", 0, -8) };
		(spawner.player, spawner.shark, spawner.shark_lifetime, spawner.difficulty, spawner.spawnStuff) = (player, shark, 4, 5, true);
	}

	// Start, once for each new object before its first frame or touch.
	static void StartNew () => GameObject.live.Where (started.Add).ToList ().ForEach (g => g.SendMessage ("Start"));

	static void Frame ()
	{
		StartNew ();
		// A snapshot, so objects made or destroyed by this frame's calls don't change the list
		// being walked; new objects first update on the next frame.
		var objects = GameObject.live.ToList ();
		objects.ForEach (g => g.SendMessage ("FixedUpdate"));
		// Only non-kinematic bodies move, by velocity times step: a velocity of (5, 0) moves 0.1
		// per frame.
		foreach (var rb in objects.Select (g => g.GetComponent<Rigidbody2D> ()).Where (rb => rb?.isKinematic == false))
			rb.position += rb.velocity * step;
		objects.ForEach (g => g.SendMessage ("Update"));
		Time.time += step;
	}

	public static string Do (string line)
	{
		var words = line.Split (' ');
		// A missing word or a word that is not a number throws, so a malformed command fails
		// instead of being ignored.
		float Number (int i) => float.Parse (words [i]);
		switch (words [0]) {
		case "run":
			// Rounding keeps float error from costing a frame: "run 3.1" gives 3.1 / 0.02 = 155
			// frames.
			for (int frames = (int)Math.Round (Number (1) / step); frames > 0; frames--)
				Frame ();
			break;
		case "hold":
			Input.axes [words [1]] = Number (2);
			break;
		case "click":
			Input.mousePosition = new Vector3 (Number (1), Number (2), 0);
			// The button reads as pressed only during the one frame played here.
			Input.buttonDown = "Fire1";
			Frame ();
			Input.buttonDown = null;
			break;
		case "touch":
			var other = GameObject.Find (words [1]);
			StartNew ();
			var trigger = other.GetComponent<Collider2D> ();
			// A touched object with a collider is treated as a trigger and passed itself;
			// otherwise the player gets a Collision2D naming it. An unknown name throws at
			// GetComponent.
			GameObject.Find ("player").SendMessage (trigger != null ? "OnTriggerEnter2D" : "OnCollisionEnter2D", (object)trigger ?? new Collision2D { gameObject = other });
			break;
		case "slide":
			GameObject.Find ("slider_difficulty").GetComponent<Slider> ().value = Number (1);
			GameObject.Find ("ShipSpawner").SendMessage ("updateDifficulty");
			break;
		}
		var hud = GameObject.Find ("HUD").GetComponent<HUDManager> ();
		// Only objects with an enabled sprite or a visible canvas group are listed, which keeps
		// the hidden gate pieces and a faded GameEnd out.
		var shown = GameObject.live.Where (g => g.GetComponent<SpriteRenderer> ()?.enabled == true || g.GetComponent<CanvasGroup> ()?.alpha > 0);
		return $"time {Time.time:0.00}  size bar {hud.sizeBar.value:0.00}  hp bar {hud.hpBar.value:0.00}"
			+ string.Concat (shown.Select (g => $"\n  {g.name} ({g.transform.position.x:0.00}, {g.transform.position.y:0.00})"));
	}
}
