// Stand-in for the ads plug-in's manager: ads on until NoMorePubs.
using UnityEngine;

public class AdManager : MonoBehaviour {
	public static AdManager manager;
	public bool adsOn = true;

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

	void NoMorePubs() {
		adsOn = false;
		Debug.Log("AdManager: ads off");
	}
}
