using UnityEngine;

/// <summary>
/// The BMX rider: the first touch starts the ride and the chrono; a finger held speeds it up, none
/// slows it down; it ends the event once the distance is ridden.
/// </summary>
public class BMXRider : MonoBehaviour {

	private Vector3 startPosition;
	private Quaternion startRotation;

	private bool rideStarted;
	private bool rideOver;
	private float currSpeed;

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

		BMXVariables vars = BMXVariables.manager;
		if(!rideStarted) {
			// The rider waits for the first touch.
			if(Input.touchCount == 0)
				return;
			rideStarted = true;
			currSpeed = Mathf.Lerp(vars.bikerMinSpeed, vars.bikerMaxSpeed, vars.bikerRelStartSpeed);
			TimeManager.manager.StartChrono();
		}
		else if(Input.touchCount > 0)
			currSpeed = Mathf.Lerp(currSpeed, vars.bikerMaxSpeed, Time.smoothDeltaTime*4);
		else
			currSpeed = Mathf.Lerp(currSpeed, vars.bikerMinSpeed, Time.smoothDeltaTime*2);
		rigidbody.velocity = Vector3.right*currSpeed;

		if(distanceAchieved >= BMXVariables.manager.distanceToRide) {
			rideOver = true;
			AthleticEvent.manager.ActionIsOver();
		}
	}
}
