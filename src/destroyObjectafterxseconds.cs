/*
 * Destroys the object after 6 seconds. Main, when called, jolts it every 0.1 seconds from 3
 * seconds on, by up to ±0.025 per axis. The jolts add up and are never undone.
 */
using UnityEngine;
[System.Serializable]
public class destroyObjectafterxseconds : MonoBehaviour {
	public void Start () {
		Destroy (gameObject, 6);
	}

	public void shake () {
		var delta = new Vector3 (Random.Range (-0.5f, 0.5f), Random.Range (-0.5f, 0.5f), Random.Range (-0.5f, 0.5f)) * 0.002f * 25;
		transform.position = transform.position - delta;
	}

	public void Main () {
		InvokeRepeating("shake", 3.0F, 0.1F);
	}
}
