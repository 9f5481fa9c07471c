// Stand-in for Unity's GUIStyle and GUISkin (empty: the game only declares settings of these types).
namespace UnityEngine {
	public class GUIStyle { }

	public class GUISkin { }
}
