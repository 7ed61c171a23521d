/*
 * Flies the enemy plane along world z, eases its height toward the player plane's, banks it by the
 * player's x, and destroys it after 8 seconds or once it passes z -13. The player's transform
 * comes from the static playerPlaneControl.playerTransform, so tracking stops whenever that is
 * null. Main, when called, starts shoot at once and repeats it every 0.7 seconds; each shot spawns
 * bullets at both guns, aimed at the player.
 */
using UnityEngine;
[System.Serializable]
public class EnemyPlaneAI : MonoBehaviour {
	public GameObject bullet;
	public Transform playerTrans;
	public Transform leftGunPosition;
	public Transform rightGunPosition;
	public int numberOfBullectRounds;
	/// <summary>
	/// SmoothDamp reads and writes this velocity each frame, so it must persist between calls.
	/// </summary>
	private float yVelocity = 0.0F;

	public EnemyPlaneAI () {
		numberOfBullectRounds = 1;
	}

	public void Start () {
		Destroy (gameObject, 8);
	}

	public void Update () {
		transform.Translate (Vector3.forward * (Time.deltaTime * 2.5f), Space.World);
		if (playerPlaneControl.playerTransform != null) {
			playerTrans = playerPlaneControl.playerTransform;
			// With a smooth time of 1, the height closes most of the gap to the player's y in
			// about a second.
			transform.position = new Vector3 (transform.position.x, Mathf.SmoothDamp (transform.position.y, playerTrans.position.y, ref yVelocity, 1), transform.position.z);
			// The yaw shift adds up each frame: with the player at x = 2, yaw falls by 0.3 degrees
			// per frame and roll is set to 40 degrees.
			transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y - playerTrans.position.x * 0.15f, playerTrans.position.x * 20);
		}
		if (!(transform.position.z >= -13)) {
			Destroy (gameObject);
		}
	}

	public void shoot () {
		// Each pass spawns one left and one right bullet at the same gun points; zero rounds
		// spawns none.
		for (int x = 0; x < numberOfBullectRounds; x++) {
			var BulletObj = (GameObject)Instantiate (bullet);
			BulletObj.transform.position = leftGunPosition.position;
			BulletObj.transform.rotation = transform.rotation;
			var RightBulletObj = (GameObject)Instantiate (bullet);
			RightBulletObj.transform.position = rightGunPosition.position;
			RightBulletObj.transform.rotation = transform.rotation;
			// LookAt overrides the copied rotation, so both bullets point at the player's current
			// position.
			RightBulletObj.transform.LookAt (playerPlaneControl.playerTransform);
			BulletObj.transform.LookAt (playerPlaneControl.playerTransform);
		}
	}

	public void Main () {
		InvokeRepeating("shoot", 0.0F, 0.7F);
	}
}
