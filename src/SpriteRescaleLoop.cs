using UnityEngine;

/// <summary>
/// Swing effect: after durationPause, nSwings swings of durationAnimLoop each, where the scale goes
/// up to targetScaleCoef times its start and back along a sine (and the SpriteText colour toward
/// targetColor and back when swingColor). Then it disables itself when disableAfterAnimation, or
/// pauses and swings again. Enabling it again replays it; disabling or removing it restores the
/// start scale and colour.
/// </summary>
public class SpriteRescaleLoop : MonoBehaviour {

	public bool swingColor = false;
	public float durationPause = 1f;
	public float durationAnimLoop = 0.5f;
	public Color targetColor = Color.white;
	public float targetScaleCoef = 1.2f;
	public bool disableAfterAnimation = false;
	public int nSwings = 1;

	private float elapsedTime;
	// True while the scale (and colour) differ from startScale (and startColor).
	private bool swinging;
	private Vector3 startScale;
	private Color startColor;
	private SpriteText sprTxt;

	void OnEnable() {
		Animate();
	}

	public void Animate() {
		Restore();
		elapsedTime = 0;
		if (!enabled) {
			enabled = true;
		}
	}

	void Update() {
		elapsedTime += Time.deltaTime;
		float t = elapsedTime - durationPause;
		if (t < 0) {
			return;
		}
		if (!swinging) {
			// Taken when the swings begin, after an earlier swing on this object is gone.
			startScale = transform.localScale;
			sprTxt = GetComponent<SpriteText>();
			if (sprTxt) {
				startColor = sprTxt.Color;
			}
			swinging = true;
		}
		if (t >= durationAnimLoop * nSwings) {
			Restore();
			elapsedTime = 0;
			if (disableAfterAnimation) {
				enabled = false;
			}
			return;
		}
		float k = Mathf.Sin(Mathf.PI * ((t / durationAnimLoop) % 1f));
		transform.localScale = startScale * Mathf.Lerp(1f, targetScaleCoef, k);
		if (swingColor && sprTxt) {
			sprTxt.SetColor(new Color(Mathf.Lerp(startColor.r, targetColor.r, k), Mathf.Lerp(startColor.g, targetColor.g, k), Mathf.Lerp(startColor.b, targetColor.b, k), Mathf.Lerp(startColor.a, targetColor.a, k)));
		}
	}

	private void Restore() {
		if (swinging) {
			swinging = false;
			transform.localScale = startScale;
			if (sprTxt) {
				sprTxt.SetColor(startColor);
			}
		}
	}

	void OnDisable() {
		Restore();
	}

	void OnDestroy() {
		Restore();
	}
}
