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
		CountryManager.manager.ShowCountry(PlayerManager.manager.currentCountry, sprTxtCountryName, sprCountryFlag.SetUVsFromPixelCoords);
	}
}
