/*
 * Holds the iPhone credit-purchase popup; its static manager, set by the first instance, is what
 * Menu checks before showing ads.
 */
using UnityEngine;

public class MenuBuyCreditsIPHONE : MonoBehaviour {
	
	public static MenuBuyCreditsIPHONE manager;
	public SpriteText sprTxtCredits;
    public GameObject messagePrefab;
    private GameObject message;
	public GameObject backButton;
	
	public enum STEP {
		ok,
		wait
	}

	private STEP step;
	
	void Awake() {
		if (!manager) {
			manager = this;
		}
	}
	
	void SetCreditsText() {
		sprTxtCredits.Text = CreditsManager.manager.credits.ToString();
	}
}
