// Stand-in for Unity's HideInInspector attribute (the field is still copied by Instantiate).
namespace UnityEngine {
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute { }
}
