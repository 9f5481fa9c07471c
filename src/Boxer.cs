/*
 * Moves the player's two gloves between three heights in response to vertical swipes on each half
 * of the screen. When the opponent's punch lands away from both gloves, it pulses an "ouch"
 * marker. Update finds the first touch on each half and steps that glove's level on a swipe, at
 * most once per 0.2 s. ComputeGlovesTargetPos then turns the levels into world targets around the
 * start positions, and both gloves ease toward them. The opponent reaches HitByOpponent by
 * message.
 */
using UnityEngine;
using System.Collections;

public class Boxer : MonoBehaviour {
	public enum GLOVEPOS {
		bottom,
		middle,
		top
	}
	
	GLOVEPOS gloveLeftLogPos;
	GLOVEPOS gloveRightLogPos;

	public Transform gloveLeft;	
	public Transform gloveRight;	
	public float glovePosAmpY;
		
	Vector3 gloveLeftInitPos;
	Vector3 gloveRightInitPos;
	Vector3 gloveLeftTargetPos;
	Vector3 gloveRightTargetPos;
	
	public Transform ouch;
	float timeLatestLeftGloveMove;
	float timeLatestRightGloveMove;
	
	IEnumerator Hit() {
		int nHits = 1;
		float elapsedTime = 0, duration = 0.5f;
		
		ouch.gameObject.active = true;
		Vector3 ouchInitScale = ouch.localScale;
		while (elapsedTime < duration) {
			// With nHits 1 this is a single half-sine: the scale grows by up to 4 at 0.25 s and is
			// back to normal by 0.5 s.
			ouch.localScale = ouchInitScale + 4*Vector3.one*Mathf.Abs(Mathf.Sin(elapsedTime*nHits*Mathf.PI/duration));
			elapsedTime += Time.deltaTime;

			yield return null;
		}
		ouch.localScale = ouchInitScale;
		ouch.gameObject.active = false;
	}
	
	void HitByOpponent(Vector3 posOpponent) {
		// The Vector2 cast drops z, so only the distance in the screen plane counts; either glove
		// within 2.5 units blocks the punch.
		if(((Vector2)(posOpponent - gloveLeft.position)).magnitude > 2.5f) {
			if(((Vector2)(posOpponent - gloveRight.position)).magnitude > 2.5f) {
				StartCoroutine(Hit());
			}			
		}
	}
	
	void Start () {
		PackedSprite gloveSprite = gloveLeft.GetComponent<PackedSprite>();
		// Sets alpha to 0.85 and keeps the sprite's RGB.
		gloveSprite.SetColor(new Color(gloveSprite.Color.r, gloveSprite.Color.g, gloveSprite.Color.b, 0.85f));
		gloveSprite = gloveRight.GetComponent<PackedSprite>();
		gloveSprite.SetColor(new Color(gloveSprite.Color.r, gloveSprite.Color.g, gloveSprite.Color.b, 0.85f));

		gloveLeftLogPos = GLOVEPOS.middle;
		gloveRightLogPos = GLOVEPOS.middle;
		// The start positions are the middle-level anchors that the three heights are offset from.
		gloveLeftInitPos = gloveLeft.position;
		gloveRightInitPos = gloveRight.position;
		timeLatestLeftGloveMove = 0;
		timeLatestRightGloveMove = 0;
	}
	
	void ComputeGlovesTargetPos() {
		switch (gloveLeftLogPos) {
			case GLOVEPOS.bottom :
				gloveLeftTargetPos = new Vector3(gloveLeftInitPos.x, gloveLeftInitPos.y - glovePosAmpY, gloveLeftInitPos.z);
				break;
			case GLOVEPOS.middle :
				gloveLeftTargetPos = new Vector3(gloveLeftInitPos.x, gloveLeftInitPos.y, gloveLeftInitPos.z);
				break;
			case GLOVEPOS.top :
				gloveLeftTargetPos = new Vector3(gloveLeftInitPos.x, gloveLeftInitPos.y + glovePosAmpY, gloveLeftInitPos.z);
				break;
		}
		
		switch (gloveRightLogPos) {
			case GLOVEPOS.bottom :
				gloveRightTargetPos = new Vector3(gloveRightInitPos.x, gloveRightInitPos.y - glovePosAmpY, gloveRightInitPos.z);
				break;
			case GLOVEPOS.middle :
				gloveRightTargetPos = new Vector3(gloveRightInitPos.x, gloveRightInitPos.y, gloveRightInitPos.z);
				break;
			case GLOVEPOS.top :
				gloveRightTargetPos = new Vector3(gloveRightInitPos.x, gloveRightInitPos.y + glovePosAmpY, gloveRightInitPos.z);
				break;
		}
	}
		
	void Update () {
		if(Input.touchCount > 0) {
			int foundIndex = -1;
			for(foundIndex = 0; foundIndex < Input.touchCount; foundIndex++) {
				// Stops at the first touch left of centre; if there is none, foundIndex ends at
				// touchCount and the check below skips. A touch exactly at the integer midpoint
				// belongs to neither half.
				if(Input.touches[foundIndex].position.x < Screen.width/2) {
					break;
				}
			}
			
			if(foundIndex < Input.touchCount && Time.time - timeLatestLeftGloveMove > 0.2f) {
				// A frame-to-frame vertical move over 10 pixels counts as a swipe.
				if(Mathf.Abs(Input.touches[foundIndex].deltaPosition.y) > 10) {
					if(Input.touches[foundIndex].deltaPosition.y > 0) {
						// The clamp keeps the level in 0..2, so swiping up at top stays at top.
						gloveLeftLogPos = (GLOVEPOS)Mathf.Clamp((int)gloveLeftLogPos + 1, 0, 2);
					}
					else {
						gloveLeftLogPos = (GLOVEPOS)Mathf.Clamp((int)gloveLeftLogPos - 1, 0, 2);
					}
					timeLatestLeftGloveMove = Time.time;
				}
			}
			
			foundIndex = -1;
			for(foundIndex = 0; foundIndex < Input.touchCount; foundIndex++) {
				if(Input.touches[foundIndex].position.x > Screen.width/2) {
					break;
				}
			}
			
			if(foundIndex < Input.touchCount && Time.time - timeLatestRightGloveMove > 0.2f) {
				if(Mathf.Abs(Input.touches[foundIndex].deltaPosition.y) > 10) {
					if(Input.touches[foundIndex].deltaPosition.y > 0) {
						gloveRightLogPos = (GLOVEPOS)Mathf.Clamp((int)gloveRightLogPos + 1, 0, 2);
					}
					else {
						gloveRightLogPos = (GLOVEPOS)Mathf.Clamp((int)gloveRightLogPos - 1, 0, 2);
					}
					timeLatestRightGloveMove = Time.time;
				}
			}
		}
		
		ComputeGlovesTargetPos();
		// Eases at rate 8 toward targets recomputed every frame.
		gloveLeft.position = Vector3.Lerp(gloveLeft.position, gloveLeftTargetPos, Time.deltaTime*8);
		gloveRight.position = Vector3.Lerp(gloveRight.position, gloveRightTargetPos, Time.deltaTime*8);
	}
}
