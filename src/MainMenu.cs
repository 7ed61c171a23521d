/*
 * Draws a full-screen menu texture with three stacked buttons. Start Game only sets
 * displayLoading; on the next OnGUI pass a full-screen button reads "Loading Game..." and scene
 * index 1 is loaded.
 */
using UnityEngine;
[System.Serializable]
public class MainMenu : MonoBehaviour {
	public GUISkin s1;
	public bool displayLoading;
	public Texture menuTex;

	public void Update () {
		
	}

	public void OnGUI () {
		GUI.skin = s1;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), menuTex, ScaleMode.StretchToFill, true);
		if (displayLoading) {
			GUI.Button (new Rect (0, 0, Screen.width, Screen.height), "Loading Game...");
			// This runs on every OnGUI pass while displayLoading stays true.
			Application.LoadLevel (1);
		} else {
			// On a 1280x720 screen the buttons start at x 365, y 288, and each sits 60 pixels
			// below the last, the same as its height.
			int iOffsetX = (int)(Screen.width / 3.5f), iOffsetY = (int)(Screen.height / 2.5f);
			if (GUI.Button (new Rect (iOffsetX, iOffsetY, 220, 60), "Start Game")) {
				displayLoading = true;
			}
			if (GUI.Button (new Rect (iOffsetX, iOffsetY + 60, 220, 60), "MoreGames")) {
				// Opens an external web page; the menu stays up.
				Application.OpenURL ("http://moregames.example/accounts/developer");
			}
			if (GUI.Button (new Rect (iOffsetX, iOffsetY + 120, 220, 60), "Exit")) {
				Application.Quit ();
			}
		}
	}
}
