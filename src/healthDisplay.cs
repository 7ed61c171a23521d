/*
 * Shows the player's health every 0.1 seconds through Main and the lowercase update. At zero
 * health it slows time to 0.1 and, 0.3 game seconds later, shows full-screen Replay and Main Menu
 * buttons.
 */
using UnityEngine;
[System.Serializable]
public class healthDisplay : MonoBehaviour {
	public GameObject playerPlaneObject;
	public healthScript health;
	public bool displayRestart;
	public GUISkin s1;
	public void Start () {
		displayRestart = false;
		// Time scale is global and survives scene loads, so a reload after game over must set it
		// back.
		Time.timeScale = 1;
		if (playerPlaneObject == null) {
			playerPlaneObject = GameObject.FindGameObjectWithTag ("Player");
		}
		health = playerPlaneObject.GetComponent<healthScript> ();
	}
	public void update () {
		if (health.health <= 0) {
			guiText.text = "|Health| :: 0 ";
			// Invoke uses scaled time, so at a time scale of 0.1 this is about 3 real seconds; it
			// is scheduled again on each update while health stays at or below zero.
			Invoke("startAfter1second", 0.3F);
			Time.timeScale = 0.1f;
		} else {
			guiText.text = "|Health| :: " + health.health;
		}
	}
	public void startAfter1second () {
		displayRestart = true;
	}
	public void OnGUI () {
		GUI.skin = s1;
		if (displayRestart) {
			// Moves the parent object to a fixed point on each OnGUI pass while the buttons show.
			transform.parent.transform.position = new Vector3 (44, 44, 44);
			// The two buttons split the screen into a top half and a bottom half.
			if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height / 2), "Replay Game")) {
				Application.LoadLevel (Application.loadedLevelName);
			}
			if (GUI.Button (new Rect (0, Screen.height / 2, Screen.width, Screen.height / 2), "GO TO MainMenu")) {
				displayRestart = false;
				Application.LoadLevel (0);
			}
		}
	}
	public void Main () {
		InvokeRepeating("update", 0.0F, 0.1F);
	}
}
