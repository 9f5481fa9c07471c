using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent text tables: TEXT(id) reads the shipped table of the current language
/// (Resources/LANG_[lang]: "ID=text" lines, "\n" for a line break). An unknown id reads as itself.
/// </summary>
public class LANG : MonoBehaviour {

	public static LANG manager;

	public enum LANGUAGE {
		english,
		french
	}

	public LANGUAGE lang = LANGUAGE.english;

	private Dictionary<LANGUAGE, Dictionary<string, string>> tables = new Dictionary<LANGUAGE, Dictionary<string, string>>();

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

	public string TEXT(string id)
	{
		Dictionary<string, string> table;
		if(!tables.TryGetValue(lang, out table))
		{
			// Each table is parsed once, the first time its language is asked for.
			table = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("LANG_" + lang) as TextAsset;
			if(asset != null)
			{
				foreach(string line in asset.text.Split('\n'))
				{
					int i = line.IndexOf('=');
					if(i > 0)
					{
						table[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim().Replace("\\n", "\n");
					}
				}
			}
			tables[lang] = table;
		}
		string text;
		return table.TryGetValue(id, out text) ? text : id;
	}
}
