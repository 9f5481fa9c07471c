using UnityEngine;

/// <summary>
/// The BMX rider: starts the chrono when the ride starts and ends the event once the distance is ridden.
/// </summary>
public class BMXRider : MonoBehaviour {

	private Vector3 startPosition;
	private Quaternion startRotation;

	private bool rideStarted;
	private bool rideOver;

	public float distanceAchieved {
		get { return transform.position.x - startPosition.x; }
	}

	void Awake() {
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	public void Init() {
		transform.position = startPosition;
		transform.rotation = startRotation;
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rideStarted = false;
		rideOver = false;
	}

	public void InstantiateGFX() {
		InstantiateChild("RIDER");
	}

	// The event looks for the bubbles' parent by name inside the rider right after this.
	public void InstantiateBooster() {
		InstantiateChild("RIDER_BOOSTER");
	}

	private void InstantiateChild(string mediaName) {
		GameObject child = Instantiate(MediaManager.manager.GetMedia(mediaName)) as GameObject;
		child.transform.parent = transform;
		child.transform.localPosition = Vector3.zero;
	}

	void Update() {
		if(rideOver)
			return;

		// The ride starts with the first move forward.
		if(!rideStarted && (rigidbody.velocity.x > 0 || distanceAchieved > 0)) {
			rideStarted = true;
			TimeManager.manager.StartChrono();
		}

		if(rideStarted && distanceAchieved >= BMXVariables.manager.distanceToRide) {
			rideOver = true;
			AthleticEvent.manager.ActionIsOver();
		}
	}
}
