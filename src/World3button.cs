/*
 * Draws a textured button, placed below the WorldCraft2 one, that loads the WorldCraft3 scene when
 * clicked.
 */
using UnityEngine;
using System;

[Serializable]
public class World3button : MonoBehaviour {


    public Texture btnTexture;

    public virtual void OnGUI() {
        if (GUI.Button(new Rect(350, 330, 300, 200), btnTexture, "Visit WEBPAGE")) {

            Application.LoadLevel("WorldCraft3");
        }
    }
}
