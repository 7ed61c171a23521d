/*
 * Dollies the camera forward to its rest z and shakes it and the GUI container by the static
 * shakeAmount. Other scripts and the S key set that value, and it drops by one each frame. Once
 * shaking ends and the camera is at rest, both snap back. Escape loads scene 0.
 */
using UnityEngine;
[System.Serializable]
public class cameraScript : MonoBehaviour {
	[System.NonSerialized]
	public static int shakeAmount;
	private Vector3 originalPosition;
	public float speed;
	public GameObject guiContainer;

	public cameraScript () {
		speed = 0.01f;
	}

	public void Start () {
		originalPosition = new Vector3 (0, 1.668984f, -12.3f);
		shakeAmount = 0;
		// Falls back to the object tagged GUI when none is assigned.
		if (guiContainer == null) {
			guiContainer = GameObject.FindGameObjectWithTag ("GUI");
		}
	}

	public void animateCamera () {
		// Dollies forward until z passes -12.3, the z of originalPosition.
		if (!(transform.position.z > -12.3f)) {
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + speed);
		}
	}

	public void Update () {
		animateCamera ();
		if (shakeAmount > 0) {
			// The offset scales with the remaining count: at 25, each axis moves up to ±0.025, and
			// this shrinks linearly to zero.
			var delta = new Vector3 (Random.Range (-0.5f, 0.5f), Random.Range (-0.5f, 0.5f), Random.Range (-0.5f, 0.5f)) * 0.002f * shakeAmount;
			transform.position = transform.position - delta;
			guiContainer.transform.position = guiContainer.transform.position - delta;
			shakeAmount--;
		} else if (!(transform.position.z < -12.3f)) {
			transform.position = originalPosition;
			guiContainer.transform.position = Vector3.zero;
		}
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel (0);
			// Restores normal speed, since healthDisplay slows time to 0.1 on game over.
			Time.timeScale = 1;
		}
		if (Input.GetKeyDown (KeyCode.S)) {
			shakeAmount = 25;
		}
	}
}
