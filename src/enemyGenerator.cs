/*
 * Hides its own renderer so that only its position and rotation matter. Main, when called, spawns
 * enemyprefab there after 7 seconds and then at a fixed interval.
 */
using UnityEngine;
[System.Serializable]
public class enemyGenerator : MonoBehaviour {
	public GameObject enemyprefab;

	public void Start () {
		renderer.enabled = false;
	}

	public void generateNewEnemy () {
		var enemyInstance = (GameObject)Instantiate (enemyprefab, transform.position, transform.rotation);
		// Shifts each spawn by up to 0.1 on x, so enemies do not stack exactly.
		enemyInstance.transform.position = new Vector3 (enemyInstance.transform.position.x + Random.Range (-0.1f, 0.1f), enemyInstance.transform.position.y, enemyInstance.transform.position.z);
	}

	public void Main () {
		// The interval is 3 or 4 seconds, after a 7 s delay.
		InvokeRepeating("generateNewEnemy", 7, Random.Range(3,5));
	}
}
