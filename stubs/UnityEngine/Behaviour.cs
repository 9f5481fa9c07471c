// Stand-in for Unity's Behaviour (a component that can be enabled and disabled).
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool enabledField = true;

		/// Turning it off or on sends OnDisable / OnEnable to a MonoBehaviour of an active object.
		public bool enabled {
			get { return enabledField; }
			set { if (enabledField == value) return; enabledField = value; Host.Touch(this); }
		}
	}
}
