/*
 * Moves the bullet along -z at 5 units per second and destroys it after lifetime seconds or once z
 * drops below -13. Its collision handler is empty, so a hit does not remove it.
 */
using UnityEngine;
[System.Serializable]
public class enemyBullet : MonoBehaviour {
	public int lifetime;

	public enemyBullet () {
		lifetime = 1;
	}

	public void Start () {
		Destroy (gameObject, lifetime);
	}

	public void Update () {
		transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - Time.deltaTime * 5);
		if (!(transform.position.z >= -13)) {
			Destroy (gameObject);
		}
	}

	public void OnCollisionEnter (Collision collision) {
	}
}
