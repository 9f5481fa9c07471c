using UnityEngine;

/// <summary>
/// Pause popup: shows the player's credits as the market does.
/// </summary>
public class MenuPause : MenuMarket {

	public static new MenuPause manager;

	void Awake() {
		if (!manager) {
			manager = this;
		}
	}
}
