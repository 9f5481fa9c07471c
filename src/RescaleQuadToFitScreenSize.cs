using UnityEngine;

/// <summary>
/// Scales a quad so it covers the main camera's view for a screen held that way round.
/// </summary>
public class RescaleQuadToFitScreenSize : MonoBehaviour {

	public void SetScreenOrientation(ScreenOrientation orientation) {
		float longSide = Mathf.Max(Screen.width, Screen.height);
		float shortSide = Mathf.Min(Screen.width, Screen.height);
		bool landscape = orientation == ScreenOrientation.LandscapeLeft ||
						orientation == ScreenOrientation.LandscapeRight;
		float aspect = landscape ? longSide / shortSide : shortSide / longSide;

		float height = 2 * Camera.main.orthographicSize;
		transform.localScale = new Vector3(height * aspect, height, transform.localScale.z);
	}
}
