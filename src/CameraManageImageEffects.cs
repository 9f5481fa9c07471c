using UnityEngine;

// REMOVE ANTIALIASING (BECAUSE MOTION BLUR ALREADY HAS IT)
public class CameraManageImageEffects : MonoBehaviour {
	/// <summary>
	/// Runs once at wake: removes the anti-aliasing effect, then removes itself.
	/// </summary>
	void Awake () {
		AntialiasingAsPostEffect aliasing = GetComponent<AntialiasingAsPostEffect>();
		Destroy(aliasing);
		
		Destroy(this);
	}
}
