/*
 * Holds the BMX tuning values as inspector fields on an EventVariables subclass. In Awake it runs
 * the base awake, registers the first instance as the static manager, then calls the base
 * InitSetups and AffectVariables(0).
 */
using UnityEngine;

// To make the distinction in the inspector
public class BMXVariables : EventVariables {
	public static BMXVariables manager;
	
	public float booster1Coef1;
	public float booster1Coef2;
	public float booster2Coef1;
	public float booster2Coef2;
	
	public float distanceToRide;
	public float distanceAboveGroundToPlayTrick;
	
	public float speedFrontierSlowFast;
	public float bikerRelStartSpeed;
	public float bikerMinSpeed;
	public float bikerMaxSpeed;

	public float maxSteeringForce;
	
	public float coefAccTorque;
	public float maxRotSpeed;
	public float coefAnuglarVelocityDamp;
	public float coefDynamicGravity;
	public float coefMaxBrakeWhenLanding;
	public float maxLandingAngle;

	public float bmxTimeReset1;
	public float bmxTimeReset2;
	public float bmxHeightReset;
	
	public float minTimeBetweenFX;

    public float timeBonus;
	
	public string VARIABLES = "-----------------------------------------------------------------";
	
	void Awake() {
		awake();
		
		// The first instance to wake keeps the static slot; later instances still initialise
		// themselves but do not replace it.
		if(!manager) {
			manager = this;
		}

		InitSetups();
		AffectVariables(0);
	}
	
	public void Init() {
	}

}
