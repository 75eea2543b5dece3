/*
 * Spawns NPC boats and sharks on timers while spawnStuff is set. Each of the six boat prefabs has
 * its own interval. Each boat starts at one spawn location and is handed a different one as its
 * target through NPC_Ship.initShip. Sharks appear every difficulty seconds on a random ocean grid
 * tile and are destroyed after shark_lifetime.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShipManager : MonoBehaviour
{
	public GameObject player;
	public GameObject boat_1, boat_2, boat_3, boat_4, boat_5, boat_6;
	public float rate_boat_1, rate_boat_2, rate_boat_3, rate_boat_4, rate_boat_5, rate_boat_6;
	float last_boat_1, last_boat_2, last_boat_3, last_boat_4, last_boat_5, last_boat_6;
	public List<GameObject> spawnLocations;
	public GameObject shark;
	public float shark_lifetime;
	float last_shark;
	public int difficulty;
	public bool spawnStuff;

	// Update is called once per frame
	void Update ()
	{
		if (!spawnStuff)
			return;

		// The timer resets even when no boat is made, so once the player reaches size 30, boat_1
		// is skipped and retried only after another full interval.
		if (Time.time > last_boat_1 + rate_boat_1) {
			last_boat_1 = Time.time;
			if (player.GetComponent<PlayerController> ().size < 30) {
				makeBoat (boat_1);
			}
		}
		if (Time.time > last_boat_2 + rate_boat_2) {
			last_boat_2 = Time.time;
			makeBoat (boat_2);
		}
		if (Time.time > last_boat_3 + rate_boat_3) {
			last_boat_3 = Time.time;
			makeBoat (boat_3);
		}
		if (Time.time > last_boat_4 + rate_boat_4) {
			last_boat_4 = Time.time;
			makeBoat (boat_4);
		}
		if (Time.time > last_boat_5 + rate_boat_5) {
			last_boat_5 = Time.time;
			makeBoat (boat_5);
		}
		if (Time.time > last_boat_6 + rate_boat_6) {
			last_boat_6 = Time.time;
			makeBoat (boat_6);
		}
		if (Time.time > last_shark + difficulty) {
			last_shark = Time.time;
			GameObject[] gridPieces = GameObject.FindGameObjectsWithTag ("grid_ocean");
			GameObject randomPiece = gridPieces [Random.Range (0, gridPieces.Length)];
			float dist = Vector3.Distance (randomPiece.transform.position, player.transform.position);
			// Tiles within 3 units of the player are skipped, and the shark then waits for the
			// next interval.
			if (dist > 3) {
				var tempShark = (GameObject)Instantiate (shark, randomPiece.transform.position, Quaternion.identity);
				Destroy (tempShark, shark_lifetime);
			}
		}
	}

	public void updateDifficulty ()
	{
		// Casting truncates the slider value to whole seconds.
		difficulty = (int)(GameObject.Find ("slider_difficulty").GetComponent<Slider> ().value);
	}

	void makeBoat (GameObject ship)
	{
		// 555 is passed only as the excluded value, so the start may be any spawn location. The
		// target then excludes the start.
		int spawnIndex1 = getRandomIndex (555);
		int spawnIndex2 = getRandomIndex (spawnIndex1);

		var tempBoat = (GameObject)Instantiate (ship, spawnLocations [spawnIndex1].transform.position, Quaternion.identity);
		tempBoat.GetComponent<NPC_Ship> ().initShip (spawnLocations [spawnIndex2].transform);
	}

	int getRandomIndex (int excludedIndex)
	{
		int x = excludedIndex;
		while (x == excludedIndex) {
			x = Random.Range (0, spawnLocations.Count);
		}
		return x;
	}
}
