using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The countries a player can support, listed in the scene.
/// </summary>
public class CountryManager : MonoBehaviour {

	public static CountryManager manager;

	[Serializable]
	public class Country {
		public string code;
		public string name;
		public bool hasFlag;
		public Vector2 posOnMap;
	}

	public List<Country> listCountries = new List<Country>();

	void Awake() {
		if (!manager) {
			manager = this;
		}
	}

	/// <summary>
	/// Null for an unknown or empty code.
	/// </summary>
	public Country GetCountry(string code) {
		if (String.IsNullOrEmpty(code)) {
			return null;
		}
		foreach (Country country in listCountries) {
			if (country.code == code) {
				return country;
			}
		}
		return null;
	}

}
