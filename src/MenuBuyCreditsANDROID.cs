/*
 * Shows the Android credit-purchase popup and runs one in-app purchase at a time. A Credits button
 * starts a purchase by product index and shows a message, hides the back button and sets step to
 * wait. The IAB events then return the result: the handler resets step, updates the credit text
 * and other open menus, and removes the message after three seconds. The handlers are subscribed
 * in Start and removed in OnDestroy.
 */
using System;
using UnityEngine;

public class MenuBuyCreditsANDROID : MonoBehaviour {
	
	public static MenuBuyCreditsANDROID manager;
	public SpriteText sprTxtCredits;
    public GameObject messagePrefab;
    private GameObject message;
	public GameObject backButton;
	
	/// <summary>
	/// ok means a new purchase may start; wait means a purchase request is still open.
	/// </summary>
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

	void Start() {
		step = STEP.ok;
		IABAndroidManager.purchaseSucceededEvent += PurchaseSuccessful;
		IABAndroidManager.purchaseCancelledEvent += PurchaseCanceled;
		IABAndroidManager.purchaseFailedEvent += PurchaseFailed;
		SetCreditsText();
	}
	
	/// <summary>
	/// Unsubscribing keeps later store events from reaching this destroyed popup, and CancelInvoke
	/// drops any pending DestroyMessage.
	/// </summary>
	void OnDestroy() {
		IABAndroidManager.purchaseCancelledEvent -= PurchaseCanceled;
		IABAndroidManager.purchaseFailedEvent -= PurchaseFailed;
		IABAndroidManager.purchaseSucceededEvent -= PurchaseSuccessful;
        CancelInvoke();
	}
	
	/// <summary>
	/// The message also blocks buying, so a new purchase cannot start until the result text has
	/// been removed three seconds after the result.
	/// </summary>
	private Boolean canBuy {
		get {
			return (step == STEP.ok && StoreKitANDROIDCustomManager.manager.canBuy && message == null);
		}
	}
	
	void DestroyMessage() {
		Destroy(message);
	}
	
	/// <summary>
	/// The product id decides how many chips are added; the pause and market menus refresh their
	/// credit display only if they exist.
	/// </summary>
	void PurchaseSuccessful(String productIdentifier) {
		int chipsNumber = StoreKitANDROIDCustomManager.manager.GetChipsNumber(productIdentifier);
		CreditsManager.manager.credits += chipsNumber;
		step = STEP.ok;
		SetCreditsText();
		if ((Boolean)MenuPause.manager) {
			MenuPause.manager.SetCredits();
		}
        if ((Boolean)MenuMarket.manager) {
            MenuMarket.manager.SetCredits();
        }
		if ((Boolean)message) {
			// Without a LANG manager, the key itself is used as the format string.
			message.GetComponent<SpriteText>().Text = String.Format((Boolean)LANG.manager?LANG.manager.TEXT ("CHIPS_ADDED_SUCCESS"):"CHIPS_ADDED_SUCCESS", chipsNumber);
			Invoke("DestroyMessage", 3f);
		}
		backButton.SetActiveRecursively(true);
		// A successful purchase also tells the ad manager, through NoMorePubs, to stop ads.
		AdManager.manager.SendMessage("NoMorePubs");
        Debug.Log("PurchaseSuccessful: " + productIdentifier);
    }
	

	void PurchaseFailed(String productIdentifier) {
		step = STEP.ok;
		if ((Boolean)message) {
			message.GetComponent<SpriteText>().Text = (Boolean)LANG.manager?LANG.manager.TEXT ("ERROR_TRY_LATER"):"ERROR_TRY_LATER";
			Invoke("DestroyMessage", 3f);
		}
		backButton.SetActiveRecursively(true);
        Debug.Log("PurchaseFailed: " + productIdentifier);
    }
	
	void PurchaseCanceled(string productIdentifier) {
		step = STEP.ok;
		if ((Boolean)message) {
			message.GetComponent<SpriteText>().Text = (Boolean)LANG.manager?LANG.manager.TEXT ("ERROR_TRY_LATER"):"ERROR_TRY_LATER";
			Invoke("DestroyMessage", 3f);
		}
		backButton.SetActiveRecursively(true);
        Debug.Log("PurchaseCanceled: " + productIdentifier);
    }
	
	void StartPurchasing(int indexProd) {
		IABAndroid.purchaseProduct(StoreKitANDROIDCustomManager.manager.GetProdName(indexProd));
        message = Instantiate(messagePrefab) as GameObject;
		message.transform.parent = transform;
        message.transform.localPosition = new Vector3(0f, 0f, -1f);
        message.GetComponent<SpriteText>().Text = LANG.manager.TEXT("WE_ADD_CHIPS_TO_YOUR_STACK");
        if (Screen.orientation == ScreenOrientation.PortraitUpsideDown || Screen.orientation == ScreenOrientation.Portrait)
        {
            // In portrait the message is scaled by the short/long screen ratio over 0.666666, e.g.
            // 720x1280 gives 0.5625/0.666666 ≈ 0.84.
            message.transform.localScale *= Mathf.Min(Screen.width, Screen.height) / (float)Mathf.Max(Screen.width, Screen.height) / 0.666666f;
        }
		backButton.SetActiveRecursively(false);
		step = STEP.wait;
	}
	
	void BackButtonHasBeenHit() {
		Destroy(gameObject);
	}

	/// <summary>
	/// Buttons 1 to 6 map to product indices 0 to 5.
	/// </summary>
	void Credits1HasBeenHit() {
		if (canBuy) {
			StartPurchasing(0);
		}
	}

	void Credits2HasBeenHit() {
		if (canBuy) {
			StartPurchasing(1);
		}
	}

	void Credits3HasBeenHit() {
		if (canBuy) {
			StartPurchasing(2);
		}
	}

	void Credits4HasBeenHit() {
		if (canBuy) {
			StartPurchasing(3);
		}
	}

	void Credits5HasBeenHit() {
		if (canBuy) {
			StartPurchasing(4);
		}
	}

	void Credits6HasBeenHit() {
		if (canBuy) {
			StartPurchasing(5);
		}
	}
}
