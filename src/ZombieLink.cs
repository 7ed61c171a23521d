/*
 * Draws a textured button on the immediate-mode GUI that opens an external games website when
 * clicked.
 */
using UnityEngine;
using System;

[Serializable]
public class ZombieLink : MonoBehaviour
{
    public Texture btnTexture;

    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(50, 370, 300, 100), btnTexture, "Visit WEBPAGE"))
        {

            Application.OpenURL("http://games.example/");
        }
    }
}
