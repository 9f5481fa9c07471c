// Stand-in for Unity's Resources (assets the host registered, or text files shipped in Resources/).
using System;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		/// The asset registered under that name, else the file of that name (any extension) in the
		/// Resources folder beside the program as a TextAsset, else null.
		public static Object Load(string path) {
			Object asset;
			if (Host.assets.TryGetValue(path, out asset)) return asset;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(folder)) return null;
			string[] files = Directory.GetFiles(folder);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
				if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			return null;
		}
	}
}
