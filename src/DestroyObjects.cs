/*
 * Destroys any object that collides with the object this script is on.
 */
using UnityEngine;
[System.Serializable]
public class DestroyObjects : MonoBehaviour {
	public void OnCollisionEnter (Collision collision) {
		Destroy(collision.gameObject);
	}
}
