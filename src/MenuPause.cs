using UnityEngine;

/// <summary>
/// Pause popup: shows the player's credits.
/// </summary>
public class MenuPause : MonoBehaviour {

	public static MenuPause manager;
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
