// Stand-in for Unity's Application (scene loading, URLs, the data folder).
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		/// Where PlayerPrefs and saved files go; Host.Reset sets it.
		public static string persistentDataPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		/// Loads at the end of this frame (or at the start of the next Host.Step).
		public static void LoadLevel(int index) {
			if (index < 0 || index >= Host.scenes.Count) {
				Debug.LogError("Level " + index + " couldn't be loaded: no such scene");
				return;
			}
			Host.pendingLoad = index;
		}

		public static void LoadLevel(string name) {
			int index = Host.scenes.FindIndex(s => s.Key == name);
			if (index < 0) Debug.LogError("Level '" + name + "' couldn't be loaded: no such scene");
			else Host.pendingLoad = index;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL: " + url);
			Host.openedURLs.Add(url);
		}
	}
}
