// Stand-in for the RageSpline vector-shape plug-in (IRageSpline, RageSpline).
using UnityEngine;

public interface IRageSpline {
	void SetFillColor1(Color color);
	void RefreshMesh();
}

/// <summary>A vector shape: remembers its fill colour and counts mesh refreshes.</summary>
public class RageSpline : MonoBehaviour, IRageSpline {
	public Color fillColor1;
	public int refreshCount;

	public void SetFillColor1(Color color) { fillColor1 = color; }
	public void RefreshMesh() { refreshCount++; }
}
