using UnityEngine;

/// <summary>
/// Over duration the text scales by targetScaleCoef and fades out; then the object is destroyed.
/// </summary>
public class TextScaleFadeOut : MonoBehaviour {
	public float duration = 1;
	public float targetScaleCoef = 2;

	private float elapsed;
	private Vector3 startScale;
	private SpriteText text;
	private float startAlpha;

	// Read here, since the values are set right after AddComponent or Instantiate.
	void Start() {
		startScale = transform.localScale;
		text = GetComponent<SpriteText>();
		if(text)
			startAlpha = text.Color.a;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float k = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;

		transform.localScale = startScale * Mathf.Lerp(1, targetScaleCoef, k);
		if(text)
			text.SetColor(new Color(text.Color.r, text.Color.g, text.Color.b, Mathf.Lerp(startAlpha, 0, k)));

		if(k >= 1)
			Destroy(gameObject);
	}
}
