using UnityEngine;
using System;

[Serializable]
public class score : MonoBehaviour {
    [NonSerialized]
    public static int g;
	// Use this for initialization
	public virtual void Start () {
        g = 0;
	}

    public virtual void update() {
        guiText.text = "|Destroyed| :: " + g;
    }

    public virtual void Main() {
        InvokeRepeating("update", 0f, 0.1f);
    }
}
