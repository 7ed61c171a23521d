using UnityEngine;
[System.Serializable]
public class Joystick : MonoBehaviour {
	[System.NonSerialized]
	public static Vector2 position;

	public void Update () {
		// Offset of a touch on this pad from its centre, -1 to 1 on each axis; zero while no touch is on it.
		position = new Vector2 (0, 0);
		GUITexture pad = gameObject.guiTexture;
		foreach (Touch touch in Input.touches) {
			if (pad.HitTest (touch.position)) {
				float halfWidth = pad.pixelInset.width / 2, halfHeight = pad.pixelInset.height / 2;
				float centreX = transform.position.x * Screen.width + pad.pixelInset.x + halfWidth;
				float centreY = transform.position.y * Screen.height + pad.pixelInset.y + halfHeight;
				position = new Vector2 ((touch.position.x - centreX) / halfWidth, (touch.position.y - centreY) / halfHeight);
			}
		}
	}
}
