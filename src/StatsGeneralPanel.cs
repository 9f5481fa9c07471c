/*
 * Shows the current country's name and points the flag sprite at that country's pixel square, at
 * Start and on each ResetCtryFlag.
 */
using UnityEngine;

/// <summary>
/// General stats panel: the supported country's name and flag.
/// </summary>
public class StatsGeneralPanel : MonoBehaviour {

	public static StatsGeneralPanel manager;
	public SpriteText sprTxtCountryName;
	public PackedSprite sprCountryFlag;

	void Awake() {
		if (!manager) {
			manager = this;
		}
	}

	void Start() {
		ResetCtryFlag();
	}

	public void ResetCtryFlag() {
		CountryManager.Country country = CountryManager.manager.GetCountry(PlayerManager.manager.currentCountry);
		if (country != null) {
			sprTxtCountryName.Text = country.name;
			if (country.hasFlag) {
				// Flags sit in a grid of 64-pixel cells: posOnMap (2, 3) gives the square at x
				// 128, y 192.
				sprCountryFlag.SetUVsFromPixelCoords(new Rect(country.posOnMap.x * 64f, country.posOnMap.y * 64f, 64f, 64f));
			}
			else {
				sprCountryFlag.SetUVsFromPixelCoords(new Rect(961f, 961f, 63f, 63f));
			}
		}
	}
}
