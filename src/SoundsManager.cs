using UnityEngine;

/// <summary>
/// Persistent sound setting, kept in PlayerPrefs; the music is on at first.
/// </summary>
public class SoundsManager : MonoBehaviour {

	public static SoundsManager manager;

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

	public bool isMusicON
	{
		set { PlayerPrefs.SetInt("MUSIC", value ? 1 : 0); }
		get { return PlayerPrefs.GetInt("MUSIC", 1) == 1; }
	}
}
