/*
 * Blanks the main camera and its child cameras by zeroing their culling masks at Start and saving
 * the old ones. After StartAnimation, LateUpdate eases this object from its start pose to the main
 * camera's pose over duration, then restores the masks and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraStartAnimation : MonoBehaviour {
	
	public enum TWEENTYPE {
		linear,
		sqrt,
		sqrt2,
		square
	}
	
	public TWEENTYPE tweenType;
	
	public float duration = 2;

	Camera[] camerasMainAndUnder;
    Transform cameraMainTransf;

    Vector3 initPos;
	Quaternion initRot;
	
	float timeStarted;
	
	bool animStarted;
			
	void Start () {
		camerasMainAndUnder = Camera.main.GetComponentsInChildren<Camera>();
        cameraMainTransf = Camera.main.transform;
        
		for(int ii = 0; ii < camerasMainAndUnder.Length; ii++) {
			// Masks are saved in array order, so the restore loop matches them by index.
			oldCullingMasks.Add(camerasMainAndUnder[ii].cullingMask);
			camerasMainAndUnder[ii].cullingMask = 0;
		}
		
		initPos = transform.position;
		initRot = transform.rotation;
	}
	
	/// <summary>
	/// For k = 0.25, sqrt gives 0.5, sqrt2 gives about 0.707 and square gives 0.0625, so the root
	/// curves start fast and square starts slow.
	/// </summary>
	float GetTweenK(float k) {
		switch(tweenType) {
			case TWEENTYPE.linear : 
				return k;
			case TWEENTYPE.sqrt : 
				return Mathf.Sqrt(k);
			case TWEENTYPE.sqrt2 : 
				return Mathf.Pow(k, 1/4f);
			case TWEENTYPE.square : 
				return k*k;
		}
		
		return k;
	}
	
	public void StartAnimation() {
		timeStarted = Time.time;
		
		animStarted = true;
	}
	
	List<int> oldCullingMasks = new List<int>();
	
	/// <summary>
	/// Running in LateUpdate reads the main camera after it has moved this frame.
	/// </summary>
	void LateUpdate () {
		if(!animStarted) {
            return;
        }

		if(Time.time > timeStarted + duration) {
			for(int ii = 0; ii < camerasMainAndUnder.Length; ii++) {
				camerasMainAndUnder[ii].cullingMask = oldCullingMasks[ii];
			}
			Destroy(gameObject);
		}
		else {
			float k = GetTweenK(Mathf.Clamp01((Time.time - timeStarted)/duration));
			// The goal is the main camera's current pose each frame, so the tween follows it if it
			// moves.
			transform.position = Vector3.Lerp(initPos, cameraMainTransf.position, k);
			transform.rotation = Quaternion.Lerp(initRot, cameraMainTransf.rotation, k);
		}
	}
}
