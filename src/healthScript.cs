/*
 * Handles health for both enemies and the player, chosen by this object's own tag. Collisions
 * lower health or kill outright. Update turns any death into an explosion and a shockwave, counts
 * it in score.destroyed and sets the shared camera shake.
 */
using UnityEngine;
[System.Serializable]
public class healthScript : MonoBehaviour {
	public int health;
	public GameObject explosionPrefab;
	public GameObject shockwave;
	public GameObject smoke;
	public healthScript () {
		health = 100;
	}
	public void OnCollisionEnter (Collision collision) {
		if (gameObject.tag == "enemy") {
			if (collision.gameObject.tag == "seeker") {
				// Setting -1 rather than 0 still meets Update's check of 0 or below.
				health = -1;
				cameraScript.shakeAmount = 8;
			} else if (collision.gameObject.tag == "PlayerBullet") {
				// From the starting 100, ten bullet hits bring health to 0.
				health -= 10;
				Createsmoke ();
			} else if (collision.gameObject.tag == "Player") {
				// An enemy that rams the player is removed directly, so it makes no explosion and
				// scores nothing.
				Destroy (gameObject);
			}
		}
		if (gameObject.tag == "Player") {
			if (collision.gameObject.tag == "enemy") {
				health = -1;
			} else if (collision.gameObject.tag == "EnemyBullet") {
				health -= 10;
				Createsmoke ();
			}
		}
	}
	public void Createsmoke () {
		if (smoke != null) {
			Instantiate (smoke, transform.position, transform.rotation);
		}
	}
	public void Update () {
		if (health <= 0) {
			// The destroy takes effect after this frame, so the effects below still use this
			// transform.
			DestroyObject (gameObject);
			if (explosionPrefab != null) {
				Instantiate (explosionPrefab, transform.position, transform.rotation);
			}
			if (shockwave != null) {
				Instantiate (shockwave, transform.position, transform.rotation);
			}
			// Player deaths are counted here too, since no tag is checked.
			score.destroyed++;
			// Physics callbacks run before Update, so on a seeker kill this 20 replaces the 8 set
			// in the same frame.
			cameraScript.shakeAmount = 20;
		}
	}
}
