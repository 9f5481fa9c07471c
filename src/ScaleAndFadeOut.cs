using UnityEngine;

/// <summary>
/// Over duration the object grows to twice its scale and its sprite fades to remainingAlpha; then
/// this component goes and the object stays.
/// </summary>
public class ScaleAndFadeOut : MonoBehaviour {
	public float duration = 1;
	public float remainingAlpha = 0.1f;

	private float elapsed;
	private Vector3 startScale;
	private PackedSprite sprite;
	private float startAlpha;

	// Read here, since the values are set right after Instantiate.
	void Start() {
		startScale = transform.localScale;
		sprite = GetComponent<PackedSprite>();
		if(sprite)
			startAlpha = sprite.Color.a;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float k = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;

		transform.localScale = startScale * Mathf.Lerp(1, 2, k);
		if(sprite)
			sprite.SetColor(new Color(sprite.Color.r, sprite.Color.g, sprite.Color.b, Mathf.Lerp(startAlpha, remainingAlpha, k)));

		if(k >= 1)
			Destroy(this);
	}
}
