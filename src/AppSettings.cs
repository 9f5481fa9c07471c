using UnityEngine;

/// <summary>
/// Web addresses of the menu buttons and the query string that carries the player's country and
/// language, e.g. "?country=FR&lang=french".
/// </summary>
public class AppSettings : MonoBehaviour {

	public static AppSettings manager;

	public string urlOtherGames;
	public string urlWorldChallenge;

	void Awake()
	{
		if(!manager)
		{
			manager = this;
		}
	}

	public string commonParametersString
	{
		get { return "?country=" + PlayerManager.manager.currentCountry + "&lang=" + LANG.manager.lang; }
	}

	public string moreGamesParametersString
	{
		get { return commonParametersString; }
	}
}
