/*
 * Moves the bullet along +z and destroys it after lifetime seconds, once z passes -4, or when it
 * hits anything not tagged Player. In that last case it spawns smoke if that is set.
 */
using UnityEngine;
[System.Serializable]
public class bulletScript : MonoBehaviour {
	public float speed;
	public int lifetime;
	public GameObject smoke;

	public bulletScript () {
		speed = 0.05f;
		lifetime = 2;
	}

	public void Start () {
		Destroy (gameObject, lifetime);
	}

	public void Update () {
		// The step is per frame and not scaled by deltaTime, so 0.05 at 60 fps is 3 units per
		// second.
		transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + speed);
		if (!(transform.position.z <= -4)) {
			Destroy (gameObject);
		}
	}

	public void OnCollisionEnter (Collision collision) {
		// Hits on Player-tagged objects are ignored and the bullet flies on.
		if (collision.gameObject.tag != "Player") {
			if (smoke != null) {
				Instantiate (smoke, transform.position, transform.rotation);
			}
			Destroy (gameObject);
		}
	}
}
