using UnityEngine;

/// <summary>
/// A GUI element with one local position for landscape and one for portrait.
/// </summary>
public class XPositionGUIElement : MonoBehaviour {
	public Vector3 landscapePosition;
	public Vector3 portraitPosition;

	private ScreenOrientation screenOrientation;

	public void SetScreenOrientation(ScreenOrientation orientation) {
		screenOrientation = orientation;
	}

	public void Reposition() {
		if(screenOrientation == ScreenOrientation.LandscapeLeft ||
			screenOrientation == ScreenOrientation.LandscapeRight)
			transform.localPosition = landscapePosition;
		else
			transform.localPosition = portraitPosition;
	}
}
