// Stand-in for the Android in-app billing plug-in (IABAndroid, IABAndroidManager).
using System;
using UnityEngine;

/// <summary>The store's answers to a purchase.</summary>
public static class IABAndroidManager {
	public static event Action<string> purchaseSucceededEvent;
#pragma warning disable CS0067 // nothing here cancels; the shop still listens
	public static event Action<string> purchaseCancelledEvent;
#pragma warning restore CS0067
	public static event Action<string> purchaseFailedEvent;

	internal static void Answer(string sku, bool paid) {
		Action<string> e = paid ? purchaseSucceededEvent : purchaseFailedEvent;
		if (e != null) e(sku);
	}
}

/// <summary>Purchases; the store answers on a later frame, unpaid unless a test asked otherwise.</summary>
public static class IABAndroid {
	static bool answerNextPaid;

	/// <summary>Tests only: the next purchase is answered paid.</summary>
	public static void AnswerNextPurchasePaid() { answerNextPaid = true; }

	public static void purchaseProduct(string sku) {
		Debug.Log("IABAndroid.purchaseProduct: " + sku);
		GameObject go = new GameObject("IABAndroidAnswer");
		UnityEngine.Object.DontDestroyOnLoad(go);
		PendingAnswer answer = go.AddComponent<PendingAnswer>();
		answer.sku = sku;
		answer.paid = answerNextPaid;
		answerNextPaid = false;
	}

	class PendingAnswer : MonoBehaviour {
		public string sku;
		public bool paid;

		void Update() {
			Destroy(gameObject);
			IABAndroidManager.Answer(sku, paid);
		}
	}
}
