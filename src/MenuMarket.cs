using UnityEngine;

/// <summary>
/// Market popup: shows the player's credits.
/// </summary>
public class MenuMarket : MonoBehaviour {

	public static MenuMarket manager;
	public SpriteText sprTxtCredits;

	void Awake() {
		if (!manager) {
			manager = this;
		}
	}

	void Start() {
		SetCredits();
	}

	public void SetCredits() {
		sprTxtCredits.Text = CreditsManager.manager.credits.ToString();
	}
}
