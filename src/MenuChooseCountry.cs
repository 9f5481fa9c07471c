/*
 * Runs the country picker popup. Start lays out one button per letter and fills the scroll list
 * with countries whose names start with A. It then shows the player's stored country. Letter
 * buttons rebuild the list, and country buttons update the preview and the pending code. The OK
 * button stores that code and refreshes the other open panels. With no stored country, Cancel is
 * removed and a black backdrop covers the screen, so the player has to pick one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuChooseCountry : MonoBehaviour {

	public UIScrollList scrollListCountries;
	public GameObject listCountriesItemPrefab;
    public Transform positionFirstGroupOfLetters;
    public Transform positionSecondGroupOfLetters;
    public Vector2 deltaPosLetters;
    public GameObject letterPrefab;
    public SpriteText sprTxtChooseYourCountry;
    public SpriteText sprTxtYourCountryLabel;
	public SpriteText sprTxtYourCountryName;
	public PackedSprite sprYourCountryFlag;
	private string currentCountryCode;
	public GameObject buttonOK;
	public GameObject buttonCANCEL;
	public GameObject msgGOPrefab;
	private GameObject msgGO;
	
	/// <summary>
	/// An empty code hides the preview. A code that is not found hides it too, and the pending code
	/// is left unchanged.
	/// </summary>
	public void ResetYourCountry(string countryCode) {
		if (System.String.IsNullOrEmpty(countryCode)) {
			sprTxtYourCountryLabel.gameObject.SetActiveRecursively(false);
			sprTxtYourCountryName.gameObject.SetActiveRecursively(false);
			sprYourCountryFlag.gameObject.SetActiveRecursively(false);
		}
		else {
			sprTxtChooseYourCountry.gameObject.SetActiveRecursively(false);
			CountryManager.Country country = CountryManager.manager.GetCountry(countryCode);
			sprTxtYourCountryLabel.gameObject.SetActiveRecursively(country != null);
			sprTxtYourCountryName.gameObject.SetActiveRecursively(country != null);
			sprYourCountryFlag.gameObject.SetActiveRecursively(country != null);
			if (country != null) {
				currentCountryCode = countryCode;
				sprTxtYourCountryName.Text = country.name;
				if (country.hasFlag) {
					// Flags sit on a 64-pixel grid, e.g. posOnMap (3,2) selects the 64x64 cell at
					// pixel (192,128); countries without a flag use one fixed cell.
					sprYourCountryFlag.SetUVsFromPixelCoords(new Rect(country.posOnMap.x * 64f, country.posOnMap.y * 64f, 64f, 64f));
				}
				else {
					sprYourCountryFlag.SetUVsFromPixelCoords(new Rect(961f, 961f, 63f, 63f));
				}
			}
		}			
	}
	
    /// <summary>
    /// Rebuilds the list with the countries whose name starts with the given character. Each item
    /// goes in at position 0, so walking the list backward keeps the order of listCountries.
    /// </summary>
    private void ResetScrollingList(char character)
    {
        scrollListCountries.ClearList(true);

        List<CountryManager.Country> listCountry = CountryManager.manager.listCountries;
        for (int i = listCountry.Count - 1; i >= 0; i--)
        {
            CountryManager.Country country = listCountry[i];
            if (country.name[0].Equals(character))
            {
                UIListItemContainer listItem = scrollListCountries.CreateItem(listCountriesItemPrefab, 0) as UIListItemContainer;

                UIButton button = listItem.transform.Find("button").GetComponent<UIButton>();
                button.Data = country;

                SpriteText label = listItem.transform.Find("label").GetComponent<SpriteText>();
                label.Text = country.name;

                PackedSprite flagSprite = listItem.transform.Find("flag").GetComponent<PackedSprite>();
                if (country.hasFlag)
                {
                    flagSprite.SetUVsFromPixelCoords(new Rect(country.posOnMap.x * 64f, country.posOnMap.y * 64f, 64f, 64f));
                }
                else
                {
                    flagSprite.SetUVsFromPixelCoords(new Rect(961f, 961f, 63f, 63f));
                }

                // The button calls ButtonHasBeenHit on the proxy. The proxy is set up to send
                // CountryButtonHasBeenHit to this popup, with the button, which carries the
                // country as Data.
                GameObject buttonProxy = new GameObject("buttonProxy");
                buttonProxy.transform.parent = button.transform;
                ProxyButton proxyButton = buttonProxy.AddComponent<ProxyButton>();
                proxyButton.messageToSend = "CountryButtonHasBeenHit";
                proxyButton.objectToSendMessageTo = transform;
                proxyButton.parameter = button;
                button.scriptWithMethodToInvoke = proxyButton;
                button.methodToInvoke = "ButtonHasBeenHit";
            }
        }
    }

	void Start ()
    {
        // Letters 22 to 24 are skipped, which leaves 23 letters. The first 12 go in the first
        // group and the other 11 in the second.
        int nFirstCol = 12;
        int index = 0;
		for (int i=0; i<26; i++)
        {
            if (i == 22 || i == 23 || i == 24) continue;
            char c = (char)('A' + i);

            GameObject letterObj = Instantiate(letterPrefab) as GameObject;
            letterObj.transform.parent = transform;
            // Two columns per group: column is index % 2 and row is the index within the group /
            // 2. For example, index 13 lands in the second group, column 1, row 0, and index 5 in
            // the first group, column 1, two rows down.
            letterObj.transform.position = (index < nFirstCol ? positionFirstGroupOfLetters.position : positionSecondGroupOfLetters.position) + new Vector3((index % 2) * deltaPosLetters.x, -((index < nFirstCol ? index : index - nFirstCol) / 2) * deltaPosLetters.y, 0f);
            SpriteText label = letterObj.GetComponentInChildren<SpriteText>();
            label.Text = c.ToString();
			UIButton button = letterObj.GetComponentInChildren<UIButton>();
			button.Data = c;
			GameObject buttonProxy = new GameObject("buttonProxy");
            buttonProxy.transform.parent = button.transform;
			ProxyButton proxyButton = buttonProxy.AddComponent<ProxyButton>();
			proxyButton.messageToSend = "LetterButtonHasBeenHit";
			proxyButton.objectToSendMessageTo = transform;
			proxyButton.parameter = button;
			button.scriptWithMethodToInvoke = proxyButton;
			button.methodToInvoke = "ButtonHasBeenHit";

            index++;
		}

		ResetScrollingList('A');
		
		currentCountryCode = PlayerManager.manager.currentCountry;
		ResetYourCountry(currentCountryCode);
		
		// With no stored country, OK is centred at x 0, and a black background scaled 1000 times
		// is set 0.2 units back.
		if (String.IsNullOrEmpty(PlayerManager.manager.currentCountry)) {
			Destroy(buttonCANCEL);
			buttonOK.transform.localPosition = new Vector3(0f, buttonOK.transform.localPosition.y, buttonOK.transform.localPosition.z);
			GameObject blackBck = Instantiate(GlobalMediaManager.manager.GetMedia("BLACK_BCKG")) as GameObject;
			blackBck.transform.parent = transform;
			blackBck.transform.localPosition = Vector3.forward * 0.2f;
			blackBck.transform.localScale = Vector3.one * 1000f;
		}
	}

    private void LetterButtonHasBeenHit(UIButton button)
    {
		ResetScrollingList((char)button.Data);
	}
	
	private void CountryButtonHasBeenHit(UIButton button) {
		ResetYourCountry((button.Data as CountryManager.Country).code);
	}
	
	private void OkButtonHasBeenHit() {
		// Nothing happens until a country has been chosen.
		if (!String.IsNullOrEmpty(currentCountryCode)) {
			// At 10 supported countries only a country already chosen can be stored; any other
			// shows a message for 4 seconds and keeps the popup open.
			if (PlayerManager.manager.nCountries == 10 && !PlayerManager.manager.CountryHasAlreadyBeenChosen(currentCountryCode)) {
				msgGO = Instantiate(msgGOPrefab) as GameObject;
				msgGO.transform.parent = transform;
				msgGO.transform.localPosition = new Vector3(0f, 0f, -1.5f);
				msgGO.GetComponent<SpriteText>().Text = LANG.manager.TEXT("YOU_CANT_SUPPORT_MORE_THAN_COUNTRIES");
				Destroy(msgGO, 4f);
			}
			else {
				// Panels that show the country are refreshed only if they exist, then the popup
				// closes.
				PlayerManager.manager.currentCountry = currentCountryCode;
				if (StatsCountriesPanel.manager) {
					StatsCountriesPanel.manager.ResetStats();
				}
				if (StatsGeneralPanel.manager) {
					StatsGeneralPanel.manager.ResetCtryFlag();
				}
				if (MenuGameModes.manager) {
					MenuGameModes.manager.ResetCtryFlag();
				}
				Destroy(gameObject);
			}
		}
	}
	
	private void CancelButtonHasBeenHit() {
		Destroy(gameObject);
	}
}
