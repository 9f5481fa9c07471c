using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The countries a player can support, listed in the scene, and the display of one country's name
/// and flag.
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

	/// <summary>
	/// Shows the country's name and its flag cell (64x64 pixel cells in the flag atlas, a fallback
	/// cell for a country without a flag). Nothing changes for an unknown code.
	/// </summary>
	public void ShowCountry(string code, SpriteText sprTxtName, Action<Rect> setFlagUVs) {
		Country country = GetCountry(code);
		if (country != null) {
			sprTxtName.Text = country.name;
			if (country.hasFlag) {
				setFlagUVs(new Rect(country.posOnMap.x * 64f, country.posOnMap.y * 64f, 64f, 64f));
			}
			else {
				setFlagUVs(new Rect(961f, 961f, 63f, 63f));
			}
		}
	}
}
