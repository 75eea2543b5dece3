/*
 * Drives the player ship from keyboard axes and resolves its contacts with sharks, ships, gates
 * and the exit. Each contact changes hitpoints and size through hpChange and sizeChange, which
 * clamp the values, rescale the sprite and push them to the HUD found in Start, so Start must run
 * before any contact. Once size reaches HUDManager.maxSize, hitpoints stop changing and the player
 * can break the gate. Hitpoints reaching zero reload the current level.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

	public float acceleration = 2f;
	public float turnSpeed = 2f;
	public int hitpoints;
	public int size;
	public float speedModifier;
	public bool canMove = true;
	public AudioClip sound_small_ouch;
	public AudioClip sound_big_ouch;
	public AudioClip sound_gate_crash;

	/// <summary>
	/// Accumulated heading in degrees. Horizontal input adds to it each physics step, and it is
	/// applied negated, so positive input turns clockwise.
	/// </summary>
	float rotation;

	Rigidbody2D rb;
	Animator anim;
	HUDManager hud;

	//counter for how much this can be attacked over time
	float lastSharkAttack;

	// Use this for initialization
	void Start ()
	{
		rb = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();
		hud = GameObject.Find ("HUD").GetComponent<HUDManager> ();
	}

	void FixedUpdate ()
	{
		if (!canMove)
			return;
	
		float turnInput = Input.GetAxisRaw ("Horizontal") * turnSpeed;
		float moveInput = Input.GetAxisRaw ("Vertical") * speedModifier;
	
		rotation += turnInput;
		rb.MoveRotation (-rotation);
		// Inside FixedUpdate, Time.deltaTime returns the fixed step. The thrust is pushed along
		// the ship's local up axis.
		rb.AddRelativeForce (new Vector2 (0, moveInput * acceleration * Time.deltaTime));

		anim.SetBool ("moving", moveInput > 0);
	
	}

	void OnTriggerEnter2D (Collider2D col2d)
	{
		if (col2d.gameObject.tag == "Shark") {
			// Sharks only hurt ships below size 65, and lastSharkAttack limits this to at most
			// once every 2 seconds.
			if (size < 65 && Time.time > lastSharkAttack + 2f) {
				lastSharkAttack = Time.time;
				AudioSource aud = GameObject.Find ("sfx").GetComponent<AudioSource> ();
				aud.PlayOneShot (sound_big_ouch);
				hpChange (-20);
				sizeChange (-10);
				knockBack ();
			}
		}
	}

	void OnCollisionEnter2D (Collision2D col2d)
	{
		if (col2d.gameObject.tag == "Ship") {
			NPC_Ship otherShip = col2d.gameObject.GetComponent<NPC_Ship> ();
			if (otherShip.size <= size) {
				otherShip.SuccessfulAttack (this.gameObject);
				attackStarted ();
				// Rewards scale with the eaten ship. Size 35 gives 35/7 = 5 hitpoints and 5 size,
				// while size 14 gives 2 hitpoints and the minimum of 3 size.
				hpChange (otherShip.size / 7 > 2 ? otherShip.size / 7 : 2);
				sizeChange (otherShip.size / 7 > 3 ? otherShip.size / 7 : 3);
			} else {
				AudioSource aud = GameObject.Find ("sfx").GetComponent<AudioSource> ();
				aud.PlayOneShot (sound_small_ouch);
				hpChange (-(otherShip.size / 3));
				sizeChange (-2);
				knockBack ();
			}
		} else if (col2d.gameObject.tag == "Gate") {
			if (size < HUDManager.maxSize) {
				AudioSource aud = GameObject.Find ("sfx").GetComponent<AudioSource> ();
				aud.PlayOneShot (sound_small_ouch);
				hpChange (-2);
				knockBack ();
			} else {
				AudioSource aud = GameObject.Find ("sfx").GetComponent<AudioSource> ();
				aud.PlayOneShot (sound_gate_crash);
				Destroy (GameObject.Find ("gate_piece_top"));
				GameObject.Find ("gate_piece_bottom_3").GetComponent<SpriteRenderer> ().enabled = true;
				GameObject.Find ("gate_piece_3_bottom_crack").GetComponent<SpriteRenderer> ().enabled = true;
			}
		} else if (col2d.gameObject.tag == "Exit") {
			GameObject.Find ("ShipSpawner").GetComponent<ShipManager> ().enabled = false;
			GameObject.Find ("GameEnd").GetComponent<EndGameManager> ().EndGame ();
			transform.position = GameObject.Find ("open_ocean_spawn").transform.position;
			rb.isKinematic = true;
		}
	}

	public void attackStarted ()
	{
		rb.isKinematic = true;
		GetComponent<SpriteRenderer> ().enabled = false;
	}

	public void attackComplete (Transform shipTransform)
	{
		rb.position = transform.position;
		rb.isKinematic = false;
		GetComponent<SpriteRenderer> ().enabled = true;
	}

	void knockBack ()
	{
		// This is an impulse of 0.35 opposite the current velocity. A body at rest gets none,
		// because the normalized zero vector is zero.
		Vector2 force = -rb.velocity.normalized * 0.35f;
		rb.AddForce (force, ForceMode2D.Impulse);
	}

	void sizeChange (int sizeChange)
	{
		size += sizeChange;

		//gate trigger
		if (size >= HUDManager.maxSize) {
			size = HUDManager.maxSize;
			GameObject.Find ("sizeNotify").GetComponent<CanvasGroup> ().alpha = 1f;
		} else {
			// Below the cap, size never drops under 10.
			size = size > 10 ? size : 10;
			size = size > HUDManager.maxSize ? HUDManager.maxSize : size;
		}

		// Scale grows 0.028 per size point, e.g. size 50 gives 1 + 1.4 = 2.4.
		transform.localScale = new Vector2 (1, 1) * (1 + size * 0.028f);
		hud.updateSizeBar (size);
	}

	void hpChange (int hpChange)
	{
		// At full size, hitpoints no longer change.
		if (size >= HUDManager.maxSize)
			return;

		hitpoints += hpChange;
		if (hitpoints <= 0) {
			playerDie ();
		}
		if (hitpoints > 100) {
			hitpoints = 100;
		}
		hud.updateHPBar (hitpoints);
	}

	void playerDie ()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
}
