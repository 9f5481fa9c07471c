using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Android credit packs (store product id and chips), listed in the scene.
/// </summary>
public class StoreKitANDROIDCustomManager : MonoBehaviour {

	public static StoreKitANDROIDCustomManager manager;

	[Serializable]
	public class Pack {
		public string productId;
		public int chips;
	}

	public List<Pack> listPacks = new List<Pack>();

	public bool canBuy = true;

	void Awake() {
		if (!manager) {
			manager = this;
		}
	}

	public string GetProdName(int index) {
		return listPacks[index].productId;
	}

	/// <summary>
	/// 0 for an unknown product.
	/// </summary>
	public int GetChipsNumber(string productId) {
		foreach (Pack pack in listPacks) {
			if (pack.productId == productId) {
				return pack.chips;
			}
		}
		return 0;
	}
}
