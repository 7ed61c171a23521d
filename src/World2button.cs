/*
 * Draws a textured button at a fixed screen spot each GUI pass; clicking loads the WorldCraft2
 * scene.
 */
using UnityEngine;
using System;

[Serializable]
public class World2button : MonoBehaviour {

    public Texture btnTexture;

    public virtual void OnGUI() {
        if (GUI.Button(new Rect(350, 220, 300, 200), btnTexture, "Visit WEBPAGE")) {

            Application.LoadLevel("WorldCraft2");
        }
    }
}
