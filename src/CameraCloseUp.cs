/*
 * Gives the background renderer its own material tinted bckgColor. Each frame it then searches
 * below its parent for a child named parentName; once found, it reparents there, applies the local
 * pose and removes this component.
 */
using UnityEngine;

public class CameraCloseUp : MonoBehaviour {
	public MeshRenderer bckgRenderer;
    public Color bckgColor;

    public string parentName;
    public Vector3 localPos;
    public Vector3 localEuler;

	// Use this for initialization
	void Start () {
		// Copying first keeps other renderers that share the material at their own colour.
		Material mat = new Material(bckgRenderer.material);
        mat.color = bckgColor;
        bckgRenderer.material = mat;
	}
	
	// Update is called once per frame
	void Update () {
		Transform newParent = GameManager.FindChildRecursive(transform.parent, parentName);
        if(newParent) {
            transform.parent = newParent;
            transform.localEulerAngles = localEuler;
            transform.localPosition = localPos;
            Destroy(this);
        }
	}
}
