using UnityEngine;

/// <summary>
/// The event's chrono: elapsedTime grows by the frame time while it runs.
/// </summary>
public class TimeManager : MonoBehaviour {
	public static TimeManager manager;

	[HideInInspector] public float elapsedTime;

	private bool isRunning;

	void Awake() {
		if(!manager)
			manager = this;
	}

	public void StartChrono() {
		isRunning = true;
	}

	public void StopChrono() {
		isRunning = false;
	}

	// Back to zero, stopped.
	public void ResetChrono() {
		isRunning = false;
		elapsedTime = 0;
	}

	void Update() {
		if(isRunning)
			elapsedTime += Time.deltaTime;
	}
}
