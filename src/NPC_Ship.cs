/*
 * A ship moves straight toward the destination given by initShip at speed units per second and is
 * destroyed when within 0.1 of it. Once SuccessfulAttack names a player, the ship stops moving.
 * After sinkTime seconds it calls that player's PlayerController.attackComplete and is destroyed.
 */
using UnityEngine;

public class NPC_Ship : MonoBehaviour
{
	public int size;
	public float speed = 1f, sinkTime = 1f;

	Transform destination;
	GameObject attacker;
	float attackTime;

	public void initShip (Transform dest)
	{
		destination = dest;
	}

	void Update ()
	{
		if (attacker != null) {
			if (Time.time > attackTime + sinkTime) {
				attacker.GetComponent<PlayerController> ().attackComplete (transform);
				Destroy (gameObject);
			}
			return;
		}
		// initShip must have run before the first Update, since destination is used here without a
		// null check.
		Vector2 course = destination.position - transform.position;
		if (course.magnitude < 0.1f)
			Destroy (gameObject);
		transform.position = (Vector2)transform.position + course.normalized * speed * Time.deltaTime;
	}

	public void SuccessfulAttack (GameObject player)
	{
		attacker = player;
		attackTime = Time.time;
	}
}
