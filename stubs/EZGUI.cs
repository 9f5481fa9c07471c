// Stand-in for the EZ GUI controls (SpriteText, PackedSprite, UVAnimation, UIButton, UIScrollList, UIListItemContainer, UIManager).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A text label: its text and colour.</summary>
public class SpriteText : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;

	public string Text { get { return text; } set { text = value; } }
	public Color Color { get { return color; } }
	public void SetColor(Color c) { color = c; }
}

/// <summary>A sprite with named frame animations; remembers what plays and its pixel rectangle.</summary>
public class PackedSprite : MonoBehaviour {
	public Color color = Color.white;
	public List<UVAnimation> animations = new List<UVAnimation>();
	public UVAnimation playingAnim;
	public int playingFrame;
	public Rect uvRect;

	public Color Color { get { return color; } }
	public void SetColor(Color c) { color = c; }
	public UVAnimation GetAnim(string name) { return animations.Find(a => a.name == name); }
	public void PlayAnim(UVAnimation anim, int frame) { playingAnim = anim; playingFrame = frame; }
	public void PlayAnim(string name) { PlayAnim(GetAnim(name), 0); }
	public void SetUVsFromPixelCoords(Rect r) { uvRect = r; }
}

/// <summary>A frame animation of a PackedSprite.</summary>
[Serializable]
public class UVAnimation {
	public string name;
	public int frameCount;
	public float framerate = 15f;

	public int GetFrameCount() { return frameCount; }
	public float GetLength() { return frameCount / framerate; }
}

/// <summary>A button: a tap calls methodToInvoke on scriptWithMethodToInvoke.</summary>
public class UIButton : MonoBehaviour {
	public string methodToInvoke;
	public MonoBehaviour scriptWithMethodToInvoke;
	public object Data;
	public Rect uvRect;

	public void SetUVsFromPixelCoords(Rect r) { uvRect = r; }

	/// <summary>Host side: the player taps the button (nothing while the UIManager is disabled).</summary>
	public void Tap() {
		if (!UIManager.instance.enabled || scriptWithMethodToInvoke == null || String.IsNullOrEmpty(methodToInvoke)) return;
		for (Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null) { m.Invoke(scriptWithMethodToInvoke, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
		}
		Debug.Log("UIButton " + name + ": no method " + methodToInvoke + " on " + scriptWithMethodToInvoke.GetType().Name);
	}
}

/// <summary>A scrolling list of item copies, kept in order in items.</summary>
public class UIScrollList : MonoBehaviour {
	public List<UIListItemContainer> items = new List<UIListItemContainer>();

	public void ClearList(bool destroy) {
		if (destroy) foreach (UIListItemContainer item in items) if (item != null) Destroy(item.gameObject);
		items.Clear();
	}

	/// <summary>Copies the item prefab under the list at that index; returns its UIListItemContainer.</summary>
	public Component CreateItem(GameObject prefab, int index) {
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = transform;
		UIListItemContainer item = go.GetComponent<UIListItemContainer>();
		items.Insert(index, item);
		return item;
	}
}

/// <summary>The root of a list item.</summary>
public class UIListItemContainer : MonoBehaviour {
}

/// <summary>The input manager of the EZ GUI controls; disabled, buttons ignore taps.</summary>
public class UIManager : MonoBehaviour {
	public static UIManager instance;

	void Awake() { instance = this; }
}
