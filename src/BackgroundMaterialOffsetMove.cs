/*
 * Scrolls the material's texture horizontally by the absolute x distance this object moved each
 * frame, times speedCoef, so it scrolls the same way whichever direction it moves; y is forced to
 * 0.
 */
using UnityEngine;

public class BackgroundMaterialOffsetMove : MonoBehaviour {
	public float speedCoef;
	
	public Material material;
	
	Vector3 previousPos;
	
	void Start () {
		previousPos = transform.position;	
	}
	
	void Update () {
		material.mainTextureOffset = new Vector2(material.mainTextureOffset.x + Mathf.Abs(transform.position.x - previousPos.x)*speedCoef, 0);
		previousPos = transform.position;
	}
}
