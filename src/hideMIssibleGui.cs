/*
 * From 5 seconds on, every 0.1 seconds, puts the object at x firstPos when
 * playerPlaneControl.seekerTime is zero or less, and otherwise at x 22.05. Its y and z stay the
 * same.
 */
using UnityEngine;
[System.Serializable]
public class hideMIssibleGui : MonoBehaviour {
	public float firstPos;

	public void missileUpdate () {
		if (playerPlaneControl.seekerTime <= 0) {
			transform.position = new Vector3 (firstPos, transform.position.y, transform.position.z);
		} else {
			transform.position = new Vector3 (22.05f, transform.position.y, transform.position.z);
		}
	}

	public void Main () {
		InvokeRepeating("missileUpdate", 5.0F, 0.1F);
	}
}
