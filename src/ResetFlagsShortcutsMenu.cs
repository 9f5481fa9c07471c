using UnityEngine;

/// <summary>
/// Persistent flags that the menu reads when it starts again, to go straight to a popup.
/// </summary>
public class ResetFlagsShortcutsMenu : MonoBehaviour {

	public static ResetFlagsShortcutsMenu manager;

	/// <summary>
	/// Reopens the single event choice; MenuGameModes clears it.
	/// </summary>
	public bool isOPENCHOOSEEVENT = false;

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
}
