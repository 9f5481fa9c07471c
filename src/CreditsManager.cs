using UnityEngine;

/// <summary>
/// Persistent chip count, kept in PlayerPrefs so it persists between launches.
/// </summary>
public class CreditsManager : MonoBehaviour {

	public static CreditsManager manager;

	void Awake()
	{
		if(!manager)
		{
			manager = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public int credits
	{
		set { PlayerPrefs.SetInt("CREDITS", value); }
		get { return PlayerPrefs.GetInt("CREDITS"); }
	}
}
