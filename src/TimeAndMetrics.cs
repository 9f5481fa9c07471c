using UnityEngine;

/// <summary>
/// HUD: shows the performance time on every perfTime text.
/// </summary>
public class TimeAndMetrics : MonoBehaviour {
	public static TimeAndMetrics manager;

	public SpriteText[] perfTime;

	void Awake() {
		if(!manager)
			manager = this;
	}

	// Two decimals with a dot, e.g. "12.34".
	public void SetPerformance(float seconds) {
		string text = seconds.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
		foreach(SpriteText txt in perfTime)
			txt.Text = text;
	}
}
