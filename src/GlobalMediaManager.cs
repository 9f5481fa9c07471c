using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent named prefabs (medals, hits, effects, messages...) and named sound clips shared by
/// every scene.
/// </summary>
public class GlobalMediaManager : MonoBehaviour {

	public static GlobalMediaManager manager;

	[System.Serializable]
	public class MediaAudio
	{
		public string name;
		public AudioClip clip;
	}

	public List<MediaManager.Media> listMedias = new List<MediaManager.Media>();

	public List<MediaAudio> listMediasAudio = new List<MediaAudio>();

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

	/// <summary>
	/// Null when no media has that name.
	/// </summary>
	public GameObject GetMedia(string name)
	{
		return MediaManager.FindMedia(listMedias, name);
	}

	/// <summary>
	/// Null when no clip has that name.
	/// </summary>
	public AudioClip GetMediaAudio(string name)
	{
		foreach(MediaAudio media in listMediasAudio)
		{
			if(media.name == name)
				return media.clip;
		}
		return null;
	}
}
