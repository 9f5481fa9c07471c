using UnityEngine;

public class CameraFollowsTarget : MonoBehaviour {
	public Transform target;
	
	public bool lookAtTarget;
	
	public float laneSide = 1;
	
	Vector3 cameraPos;
	Vector3 targetPos;
	float startZ;
	
	/// <summary>
	/// Flipping laneSide moves the camera's z toward the other side of the track: minus its start z.
	/// </summary>
	void SwitchLane() {
		laneSide *= -1;
	}
	
	void Start () {
		cameraPos = transform.position;
		targetPos = target.position;
		startZ = cameraPos.z;
	}
	
	void Update () {
	}
	
	void FixedUpdate () {
		// Only x follows the target; y is kept as it is.
		cameraPos = Vector3.Lerp(cameraPos, new Vector3(target.position.x, cameraPos.y, startZ*laneSide), Time.deltaTime*6);
		targetPos = Vector3.Lerp(targetPos, target.position, Time.deltaTime*6);
		
		transform.position = cameraPos;
		if(lookAtTarget) {
			transform.LookAt(targetPos);	
		}
	}
}
