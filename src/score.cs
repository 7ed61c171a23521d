/*
 * Keeps a static count of destroyed objects, reset in Start, and writes it into the attached
 * GUIText.
 */
using UnityEngine;
using System;

[Serializable]
public class score : MonoBehaviour {
    [NonSerialized]
    public static int destroyed;
	// Use this for initialization
	public virtual void Start () {
        destroyed = 0;
	}

    public virtual void update() {
        guiText.text = "|Destroyed| :: " + destroyed;
    }

    public virtual void Main() {
        // Schedules update to refresh the label every 0.1 seconds, starting immediately.
        InvokeRepeating("update", 0f, 0.1f);
    }
}
