using UnityEngine;
[System.Serializable]
public class enemyPlaneTextureChange : MonoBehaviour {
	public Texture[] texture;

	public void Start () {
		// The int overload excludes the max, giving any index; an empty array throws.
		renderer.material.mainTexture = texture[Mathf.RoundToInt (Random.Range (0, texture.Length))];
		Destroy (this);
	}
}
