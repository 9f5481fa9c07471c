/*
 * Fills the name and score labels from the player's current country, at Start and whenever
 * ResetStats is called again.
 */
using UnityEngine;

/// <summary>
/// Stats panel of the supported country: its name and score.
/// </summary>
public class StatsCountriesPanel : MonoBehaviour {

	public static StatsCountriesPanel manager;
	public SpriteText sprTxtCountryName;
	public SpriteText sprTxtCountryScore;

	void Awake() {
		if (!manager) {
			manager = this;
		}
	}

	void Start() {
		ResetStats();
	}

	public void ResetStats() {
		CountryManager.Country country = CountryManager.manager.GetCountry(PlayerManager.manager.currentCountry);
		// An empty or unknown code gives null, so both labels keep their previous text.
		if (country != null) {
			sprTxtCountryName.Text = country.name;
			sprTxtCountryScore.Text = PlayerManager.manager.GetCountryScore(country.code).ToString();
		}
	}
}
