using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the menu popups: AnimateIn grows the popup from nothing to its scale, AnimateOut shrinks
/// it back to nothing and destroys it. Both are started by name.
/// </summary>
public class AnimatedPopup : MonoBehaviour {

	public float animationDuration = 0.25f;

	private Vector3 popupScale;

	public virtual void Awake() {
		popupScale = transform.localScale;
	}

	public IEnumerator AnimateIn() {
		for (float elapsedTime = 0; elapsedTime < animationDuration; elapsedTime += Time.deltaTime) {
			transform.localScale = popupScale * (elapsedTime / animationDuration);
			yield return null;
		}
		transform.localScale = popupScale;
	}

	public IEnumerator AnimateOut() {
		Vector3 startScale = transform.localScale;
		for (float elapsedTime = 0; elapsedTime < animationDuration; elapsedTime += Time.deltaTime) {
			transform.localScale = startScale * (1f - elapsedTime / animationDuration);
			yield return null;
		}
		transform.localScale = Vector3.zero;
		Destroy(gameObject);
	}

	public void AddScaleSwingEffectToTarget(Transform target, float pauseDuration, float swingDuration, float scaleCoef) {
		Menu.manager.AddScaleSwingEffectToTarget(target, pauseDuration, swingDuration, scaleCoef);
	}

	public void RemoveScaleSwingEffectFromTarget(Transform target) {
		Menu.manager.RemoveScaleSwingEffectFromTarget(target);
	}
}
