/*
 * Football racket tuning values; Awake runs base setup, claims the static manager slot, then loads
 * setups and applies set 0.
 */
using UnityEngine;

// To make the distinction in the inspector
public class FootballVariables : EventVariables {
	public static FootballVariables manager;

	public float racketLength;
	public float racketRadius;
	public float maxRacketAngle;
	public float distMaxRacketAngleReached;
	public float racketBounciness;
	public float minTimeBetweenTwoJuggles;

	void Awake() {
		awake();

		// A later instance still runs its setup but leaves manager on the first.
		if(!manager) {
			manager = this;
		}

		InitSetups();
		AffectVariables(0);
	}
}
