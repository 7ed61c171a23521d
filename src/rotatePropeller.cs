/*
 * Spins the object every frame by rotateSpeed degrees per axis, with no frame-time scaling.
 */
using UnityEngine;
using System;

[Serializable]
public class rotatePropeller : MonoBehaviour {
    public Vector3 rotateSpeed;
	// Use this for initialization
	public virtual void Start () {
	
	}
	public virtual void Update () {
        transform.Rotate(rotateSpeed);

    }
}
