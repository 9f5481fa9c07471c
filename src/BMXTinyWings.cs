/*
 * Drives a physics bike over a mesh terrain. Update reads a single held touch to raise or lower
 * the target speed, or to bend the fall while airborne; it also decides from a downward raycast
 * whether the bike has left the ground and tilts the body toward the terrain slope, using the
 * predicted landing point when falling. FixedUpdate pushes along the ground tangent while below
 * currSpeed, applies its own gravity force and drives the pedal animation rate. onGround is shared
 * by the collision callbacks, Update and FixedUpdate. A contact with a collider named "_Rock"
 * tints the spline and reloads scene 0 two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BMXTinyWings : MonoBehaviour {

    public float maxMoveForce = 15;
    float relMoveForce;
    public float coefIncRelMoveForce;
    public float coefDecRelMoveForce;
    
    public float jumpForce = 10;
    public float gravity = 200;

    bool onGround;
    float lastOnGround;
    float lastJump;
    
    public GameObject landscape;
    
    bool isGameOver;
    
    public PackedSprite spritePedal;
    public PackedSprite spriteJump;

    public float minSpeedPedalAnim;
    public float maxSpeedPedalAnim;

    float speedRelPedalAnim;
    public float speedPedalAnimDecRate;

    Vector3 previousMousePos;
    
    MeshCollider landscapeCollider;
        
    float timeLastJumpAnim;
    public float speedMin;
    public float speedMax;

    [HideInInspector]
    public float currSpeed;

    float indexFrame;
    
    bool changedAnimSpeed;
    
    public float airControlTorque = 15;
            
    float targetForce;
    
    Vector3 terrainTrajectoryIntersection;
        
    public float coefGravity;

    List<GameObject> listSpheresDebug = new List<GameObject>();
    
    void Start() {
        landscapeCollider = landscape.GetComponent<MeshCollider>();
        relMoveForce = 0;
        speedRelPedalAnim = 0;
        
        onGround = false;
        currSpeed = speedMin;
    }
    
    // GENERAL FOR MOBILE APP ----------------------------------------------------------------
        
    // Main function for controlling the bike

    void Update() {
        // Euler z comes back in 0..360; shifting values above 180 into -180..180 (for example 350
        // becomes -10) keeps the Lerp below from turning the long way round.
        float targetAngle = transform.rotation.eulerAngles.z;
        
        if(targetAngle > 180) {
            targetAngle -= 360;
        }
        
        float newAngle = targetAngle;

        RaycastHit hitInfo;        
        bool hit = landscapeCollider.Raycast(new Ray(transform.position + Vector3.up*2, -Vector3.up), out hitInfo, Mathf.Infinity);

        // Only one stationary touch counts. On the ground, moving downhill eases currSpeed toward
        // speedMax at rate 4; otherwise it eases toward speedMin at rate 2.
        if(Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Stationary) {   
            if(onGround) {
                if(rigidbody.velocity.y < 0) {
                    currSpeed = Mathf.Lerp(currSpeed, speedMax, Time.smoothDeltaTime*4); 
                }
                else {
                    currSpeed = Mathf.Lerp(currSpeed, speedMin, Time.smoothDeltaTime*2); 
                }
            }
            // In the air, if the player keeps pushing the screen, the bike will go down (not in Elites 2 by the way, but why not?)
            else {
                Debug.Log("PUSSHING BUTTON" + Time.time);
                // Adds a downward component of 2, then rescales to the old magnitude, so the path
                // bends down without changing speed: (10,0,0) becomes about (9.81,-1.96,0).
                rigidbody.velocity = (rigidbody.velocity + Vector3.down*2).normalized*rigidbody.velocity.magnitude;
            }
        }
        
        // We want to get currspeed back to min speed
        currSpeed = Mathf.Lerp(currSpeed, speedMin, Time.smoothDeltaTime*0.25f);  
        
        // Being more than one unit from the hit point clears onGround even without a collision
        // exit; OnCollisionEnter sets it again.
        if((transform.position - hitInfo.point).magnitude > 1) {
            onGround = false;
        }
        
        if(!onGround) {
            if((transform.position - hitInfo.point).magnitude > 10) {
                // The jump clip starts only when the bike is more than 10 units above the terrain,
                // the clip is not already showing, and at least 3 seconds have passed since it
                // last started.
                if(!spriteJump.gameObject.active && Time.time - timeLastJumpAnim > 3) {
                    timeLastJumpAnim = Time.time;
                    StartJumpAnim();
                }
            }
        }
        
        // If falling
        if(!onGround && rigidbody.velocity.y < 0) {
		    // Fills terrainTrajectoryIntersection, which is Vector3.zero when no hit is found
		    // within 10 simulated seconds.
		    ComputeTerrainTrajectoryIntersection();
            Vector3 normVect;
            // If there is no intersection with terrain or close to terrain, we compute the angle from the current position 
            if(terrainTrajectoryIntersection == Vector3.zero || ( hit && (transform.position - hitInfo.point).magnitude < 3)) {
                normVect = ComputeTangentVectToTerrain(transform.position).normalized;
            }
            else {
                normVect = ComputeTangentVectToTerrain(terrainTrajectoryIntersection).normalized;
            }
            
            // The tangent angle is acos(x), signed by y: for (0.8, 0.6) this is about 36.9 degrees
            // nose up. Otherwise targetAngle keeps the current angle and the tilt does not change.
            if(normVect.x > 0) {
                targetAngle = Mathf.Acos(normVect.x)*Mathf.Sign(normVect.y)*180/Mathf.PI;
            }
        }
        else {
            // Get back to 0 rotation velocity
            rigidbody.angularVelocity /= 1.5f;
        }

        float coefLerp = 2;
        if(hit) {
            if(rigidbody.velocity.y < 0) {
                // When falling over terrain, the tilt speed grows from 2 at 10 or more units up to
                // 4 at contact; at 5 units the clamp gives 0.5, so the speed is 3.
                coefLerp = Mathf.Lerp(2, 4, 1-Mathf.Clamp01((transform.position - hitInfo.point).magnitude/10));
            }
        }
        
        newAngle = Mathf.Lerp(newAngle, targetAngle, Time.smoothDeltaTime*coefLerp);

        // Rebuilds the rotation from z alone, dropping any x or y rotation physics may have added.
        transform.rotation = Quaternion.Euler(0, 0, newAngle);
    }
        
    // Compute the tangent to the terrain at position 'pos' (2 dimensions of course, z is not taken into account)
    Vector3 ComputeTangentVectToTerrain(Vector3 pos) {
        RaycastHit hit;
        // Two downward rays 0.2 units apart in x; the difference of their hit points is the
        // surface chord, left unnormalized for callers.
        landscapeCollider.Raycast(new Ray(pos + Vector3.up*2, -Vector3.up), out hit, Mathf.Infinity);
        RaycastHit hit2;
        landscapeCollider.Raycast(new Ray(pos + Vector3.right*0.2f + Vector3.up*2, -Vector3.up), out hit2, Mathf.Infinity);

        return (hit2.point - hit.point);
    }
    
    void FixedUpdate() {
        if(onGround) {
        	Vector3 vect2DProjectedOnGround = ComputeTangentVectToTerrain(transform.position);
        	// Drive is the clamped alignment of the slope with the bike's right axis, so facing
        	// against or across the slope gives zero.
        	targetForce = Mathf.Clamp01(Vector3.Dot(vect2DProjectedOnGround.normalized, transform.right))*1.0f;   	        	
            relMoveForce = Mathf.Lerp(relMoveForce, targetForce, Time.smoothDeltaTime*2);  

            // The force scales with how far the speed is below currSpeed and vanishes at or above
            // it. For example, currSpeed 10, speed 6, relMoveForce 0.5 and maxMoveForce 15 give
            // 0.5*15*4 = 30 along the slope.
            rigidbody.AddForce(vect2DProjectedOnGround.normalized*relMoveForce*maxMoveForce*(currSpeed - Mathf.Clamp(rigidbody.velocity.magnitude, 0, currSpeed)), ForceMode.Force);
        }        
        
        // This custom gravity is a force scaled by fixedDeltaTime, added every step whether
        // grounded or not.
        rigidbody.AddForce(gravity*Vector3.down*Time.fixedDeltaTime, ForceMode.Force);    
                
        if(onGround) {
            speedRelPedalAnim = Mathf.Lerp(speedRelPedalAnim, 1, Time.smoothDeltaTime*4);
        }
        else {
            speedRelPedalAnim = Mathf.Clamp01(speedRelPedalAnim - speedPedalAnimDecRate*Time.smoothDeltaTime);
        }

        UVAnimation anim = spritePedal.GetAnim("Pedale");
        // The frame rate is the pedal factor times a rate interpolated by speed over speedMax.
        // indexFrame accumulates fractional frames, and the modulo wraps it into the clip.
        anim.framerate = speedRelPedalAnim*Mathf.Lerp(minSpeedPedalAnim, maxSpeedPedalAnim, Mathf.Clamp01(rigidbody.velocity.magnitude/speedMax));
        indexFrame += anim.framerate*Time.fixedDeltaTime;
        if(spritePedal.gameObject.active) {
            spritePedal.PlayAnim(anim, (int)(indexFrame) % anim.GetFrameCount());        	
        }
    }

    // USEFUL FUNCTIONS ------------------------------------------------------------
        
    // Checks if the bike is on the ground
    void OnCollisionEnter(Collision collision) {
        
        // Check that we have a collision with the ground
        foreach (ContactPoint contact in collision.contacts) {
                if (contact.otherCollider.name.Contains("Landscape")) {
                    onGround = true;
                }

                // isGameOver makes a rock hit tint the spline and schedule the reload only once.
                if( contact.otherCollider.name == "_Rock" && !isGameOver){
                    isGameOver = true;

                    IRageSpline splineImpl = GetComponent(typeof(RageSpline)) as IRageSpline;
                    splineImpl.SetFillColor1(new Color(1, 0.2f, 0.2f)); 

                    splineImpl.RefreshMesh();
               
                    // Invoke uses the method name as a string, so renaming GameOverFinal breaks
                    // this silently.
                    Invoke("GameOverFinal", 2);
                }
        }

        onGround = true;
        // Resetting relMoveForce makes the drive ramp up from zero again after each landing.
        relMoveForce = 0;
    }

    // restart level
    public void GameOverFinal(){
        Application.LoadLevel(0);
    }

    void StartJumpAnim() {
        spriteJump.gameObject.active = true;
        spritePedal.gameObject.active = false;
        spriteJump.PlayAnim("Saut");
        // Swaps back to the pedal sprite after the jump clip's length; this is also a string-named
        // Invoke.
        Invoke("StartPedaleAnim", spriteJump.GetAnim("Saut").GetLength());
    }
    
    void StartPedaleAnim() {
        spriteJump.gameObject.active = false;
        spritePedal.gameObject.active = true;
    }
        
    // Not used now
    IEnumerator ModifyGravity(float tSummit) {
        // Lowers gravity along a sine arch that reaches 25% at elapsedTime = tSummit (sin π/2 = 1)
        // and is restored exactly at the end.
        float elapsedTime = 0, duration = tSummit*2;
        float startGravity = gravity;
        
        while (elapsedTime < duration) {
            gravity = startGravity*(1-0.75f*Mathf.Sin(elapsedTime*Mathf.PI/duration));
            elapsedTime += Time.deltaTime;

            yield return null;
        }
        gravity = startGravity;
    }
            
    // Compute the intersection between the trajectory of the bike and terrain (if any)
    void ComputeTerrainTrajectoryIntersection() {
		Vector3 position = transform.position; 
		Vector3 velocity;
		float timeElapsed;
		float dt = 0.5f;
		float directionZ = -1;
		
		float localGravity = gravity;
				
		// Zeroing z keeps the prediction in the 2D play plane.
		velocity = rigidbody.velocity; velocity.z = 0; 
		timeElapsed = 0; 

		while( timeElapsed < 10 ) {
			// Each step spans four physics steps; with fixedDeltaTime 0.02 that is 0.08 s, so at
			// most 125 iterations to reach 10 s.
			float deltaT = (Time.fixedDeltaTime*4);
			
			Vector3 potentialNextPosition = position + velocity*deltaT;  
			
			RaycastHit hitInfo;
            // Casts only along the segment to the next predicted point; the zero check avoids
            // normalizing a zero vector.
            if((potentialNextPosition - position) != Vector3.zero && landscapeCollider.Raycast(new Ray(position, (potentialNextPosition - position).normalized), out hitInfo, (potentialNextPosition - position).magnitude)) {
                // Success!!
				terrainTrajectoryIntersection = hitInfo.point;
				return;
            }

			localGravity = gravity;
			
			// Applies the downward acceleration coefGravity*gravity/mass per simulated second.
			velocity += coefGravity*localGravity*Vector3.down*deltaT/rigidbody.mass; 
			position = potentialNextPosition;
			timeElapsed += deltaT;
		}
		
		terrainTrajectoryIntersection = Vector3.zero;
    }
        
    void OnCollisionExit(Collision collision) {
        // Any collision exit clears onGround, including contacts with colliders that are not
        // ground.
        onGround = false;
    }
}
