/*
 * Draws a textured button at a fixed screen position each GUI pass that opens the game's store
 * page in the browser when clicked.
 */
using UnityEngine;
using System;

[Serializable]
public class WorldGooglePlay : MonoBehaviour {

    public Texture btnTexture;

    public virtual void OnGUI() {
        if (GUI.Button(new Rect(50, 230, 300, 200), btnTexture, "Visit WEBPAGE")) {

           Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.craftgame");
        }
    }
}
