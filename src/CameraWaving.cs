/*
 * Oscillates the orthographic size between minSize and maxSize along a sine with period 2π/speed
 * seconds.
 */
using UnityEngine;

public class CameraWaving : MonoBehaviour {
	public float minSize;
	public float maxSize;
	public float speed;
	
	void Update () {
		camera.orthographicSize = Mathf.Lerp(minSize, maxSize, (Mathf.Sin(Time.time*speed) + 1) * 0.5f);
	}
}
