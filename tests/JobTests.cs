/*
 * Each fact reloads level 0 in the constructor, drives the game with Program.Do commands and
 * checks the printed status or the player controller's fields. Some facts set the player's size,
 * hitpoints or canMove directly to set up a case.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	public JobTests () => Program.Begin ();

	static PlayerController Player => GameObject.Find ("player").GetComponent<PlayerController> ();
	static (int, int) HitpointsAndSize => (Player.hitpoints, Player.size);
	/// <summary>
	/// Counts over scene rather than live, so destroyed copies still count: this gives how many
	/// were ever made in the level.
	/// </summary>
	static int Made (string name) => GameObject.scene.Count (g => g.name == name);
	/// <summary>
	/// Returns only the last command's status, since Aggregate drops each earlier result.
	/// </summary>
	static string Run (params string[] commands) => commands.Aggregate ("", (_, command) => Program.Do (command));

	[Fact]
	public void Click () => Assert.Contains ("particle(Clone) (7.21, 0.00)", Run ("click 700 300"));

	[Fact]
	public void Steering ()
	{
		Player.canMove = false;
		Assert.Contains ("player (0.00, 0.00)", Run ("hold Vertical 1", "hold Horizontal 1", "run 1"));
		Player.canMove = true;
		Assert.Contains ("player (0.53, 0.77)", Run ("run 1"));
	}

	[Fact]
	public void BoatTraffic ()
	{
		Run ("run 3.1");
		var boat = GameObject.Find ("boat_1(Clone)");
		Assert.NotNull (boat);
		Run ("run 16");
		Assert.DoesNotContain (boat, GameObject.live);
		Player.size = 30;
		Run ("run 3.1");
		Assert.Equal (6, Made ("boat_1(Clone)"));
	}

	[Fact]
	public void Sharks ()
	{
		Run ("slide 1");
		for (int i = 0; i < 30; i++)
			Assert.DoesNotContain ("shark(Clone) (1.00", Run ("run 1"));
		Assert.True (Made ("shark(Clone)") > 10);
		// 4.1 seconds outlasts the shark_lifetime of 4 that MakeLevel sets.
		Assert.DoesNotContain ("shark", Run ("slide 100", "run 4.1"));
	}

	[Fact]
	public void DifficultySlider ()
	{
		Run ("slide 2.7");
		// Asserts that 2.7 becomes 2: the value is truncated, not rounded.
		Assert.Equal (2, GameObject.Find ("ShipSpawner").GetComponent<ShipManager> ().difficulty);
	}

	[Fact]
	public void SharkBite ()
	{
		Run ("slide 1", "run 3");
		while (GameObject.Find ("shark(Clone)") == null)
			Run ("run 0.5");
		Player.size = 65;
		Run ("touch shark(Clone)");
		Assert.Equal ((80, 65), HitpointsAndSize);
		Player.size = 15;
		Run ("touch shark(Clone)", "touch shark(Clone)");
		Assert.Equal ((60, 10), HitpointsAndSize);
	}

	[Fact]
	public void RammingAShip ()
	{
		Run ("run 9.1");
		// Right after ramming, the player is missing from the status; 1.1 seconds later it is
		// listed again.
		Assert.DoesNotContain ("player", Run ("touch boat_1(Clone)"));
		Assert.Equal ((82, 13), HitpointsAndSize);
		Assert.Contains ("player", Run ("run 1.1"));
		Run ("touch boat_3(Clone)");
		Assert.Equal ((74, 11), HitpointsAndSize);
		Player.size = 40;
		Run ("touch boat_4(Clone)");
		Assert.Equal ((79, 45), HitpointsAndSize);
	}

	[Fact]
	public void TheGate ()
	{
		Run ("touch gate_piece_top");
		Assert.Equal (78, Player.hitpoints);
		Player.size = 70;
		var shown = Run ("touch gate_piece_top");
		Assert.True (!shown.Contains ("gate_piece_top") && shown.Contains ("gate_piece_bottom_3") && shown.Contains ("gate_piece_3_bottom_crack"));
	}

	[Fact]
	public void TheExit ()
	{
		var shown = Run ("touch exit", "run 4");
		Assert.True (shown.Contains ("GameEnd") && shown.Contains ("player (0.00, 20.00)"));
		Assert.Equal ((true, 0), (Player.GetComponent<Rigidbody2D> ().isKinematic, Made ("boat_1(Clone)")));
	}

	[Fact]
	public void Hud ()
	{
		Run ("run 3.1");
		(Player.size, Player.hitpoints) = (68, 99);
		var shown = Run ("touch boat_1(Clone)");
		// Adding the 3 size and 2 hitpoints that boat_1 gives in RammingAShip would make 71 and
		// 101, with bars of 1.01, so readings of 1.00 show both are capped.
		Assert.True (shown.Contains ("size bar 1.00  hp bar 1.00") && shown.Contains ("sizeNotify"));
		Player.hitpoints = 50;
		Run ("run 3", "touch boat_2(Clone)");
		Assert.Equal ((50, 70), HitpointsAndSize);
	}

	[Fact]
	public void Death ()
	{
		Player.hitpoints = 2;
		// TheGate shows that touching the gate costs 2 hitpoints, yet starting from 2 the bar
		// still reads 0.80 afterwards.
		Assert.Contains ("hp bar 0.80", Run ("touch gate_piece_top"));
	}
}
