using UnityEngine;

/// <summary>
/// Objects of the track that Init puts back where they were at wake.
/// </summary>
public class ObjectRecyclerManagement : MonoBehaviour {
	public Transform[] objects;

	private Vector3[] startPositions;

	void Awake() {
		startPositions = new Vector3[objects.Length];
		for(int i = 0; i < objects.Length; ++i)
			startPositions[i] = objects[i].position;
	}

	public void Init() {
		for(int i = 0; i < objects.Length; ++i)
			objects[i].position = startPositions[i];
	}
}
