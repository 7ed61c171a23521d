/*
 * Shows whole seconds since level load as the distance, but only while the player's health is
 * above zero. The lowercase update runs every 0.1 seconds through Main's InvokeRepeating.
 */
using UnityEngine;
[System.Serializable]
public class distanceTravelled : MonoBehaviour {
	public GameObject playerPlaneObject;
	public healthScript health;

	public void Start () {
		if (playerPlaneObject == null) {
			playerPlaneObject = GameObject.FindGameObjectWithTag ("Player");
		}
		// Needs a Player-tagged object that carries a healthScript.
		health = playerPlaneObject.GetComponent<healthScript> ();
	}

	public void update () {
		if (health.health > 0) {
			// 12.6 seconds shows as 13.
			guiText.text = "|DISTANCE| :: " + Mathf.RoundToInt (Time.timeSinceLevelLoad);
		}
	}

	public void Main () {
		InvokeRepeating("update", 0.0F, 0.1F);
	}
}
