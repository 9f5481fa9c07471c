using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The event scene's named prefabs (BACKGROUND, RIDER...). Once ready it tells the event.
/// </summary>
public class MediaManager : MonoBehaviour {

	public static MediaManager manager;

	[System.Serializable]
	public class Media
	{
		public string name;
		public GameObject prefab;
	}

	public List<Media> listMedias = new List<Media>();

	void Awake()
	{
		if(!manager)
		{
			manager = this;
		}
	}

	void Start()
	{
		AthleticEvent.manager.MediaManagerIsReady();
	}

	public GameObject GetMedia(string name)
	{
		return FindMedia(listMedias, name);
	}

	/// <summary>
	/// Null when no media has that name.
	/// </summary>
	public static GameObject FindMedia(List<Media> medias, string name)
	{
		foreach(Media media in medias)
		{
			if(media.name == name)
				return media.prefab;
		}
		return null;
	}
}
