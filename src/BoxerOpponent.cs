/*
 * Runs the opponent's punch cycle. Two seconds after start, PrepareHit picks a height different
 * from the last one plus a random side, and Update eases the glove there. Within 0.2 units, Update
 * switches to hitting and starts Hitting. Hitting messages the player's boxer with the glove
 * position, pulses the glove scale twice over 0.5 s, and schedules the next PrepareHit.
 */
using UnityEngine;
using System.Collections;

public class BoxerOpponent : MonoBehaviour {
	enum STEP {
		still,
		movingForward,
		hitting,
		movingBack
	}
	
	STEP step;
	
	public Boxer boxerHuman;
	
	public Transform glove;
	public Vector2 moveAmp;
	
	Vector3 gloveTargetPos;
	Vector3 gloveInitPos;
	
	public float timeBetween2Hits;
	
	int indexPosY;
	
	void PrepareHit() {
		int newIndexPos;
		// Redraws until the height differs from the previous one, so no two punches in a row share
		// a height.
		do {
			newIndexPos = Random.Range(0, 3);
		}
		while(newIndexPos == indexPosY);
		indexPosY = newIndexPos;
		
		gloveTargetPos.x = Mathf.Sign(Random.value - 0.5f)*moveAmp.x;
		switch (indexPosY) {
			case 0 :
				gloveTargetPos.y = gloveInitPos.y - moveAmp.y;
				break;
			case 1 :
				gloveTargetPos.y = gloveInitPos.y;
				break;
			case 2 :
				gloveTargetPos.y = gloveInitPos.y + moveAmp.y;
				break;
		}
		
		step = STEP.movingForward;
	}
	
	void Start () {
		indexPosY = 0;
		// The anchor is taken from this object's transform, not from the glove's.
		gloveInitPos = transform.position;
		gloveTargetPos = gloveInitPos;
		
		step = STEP.still;
		
		Invoke("PrepareHit", 2);
	}
	
	/// <summary>
	/// step stays hitting after the pulse until the next PrepareHit, so this remains true during
	/// the wait.
	/// </summary>
	public bool isHitting { get { return step == STEP.hitting; } }

	IEnumerator Hitting() {
		float duration = 0.5f;
		int nHits = 2;
		
		float elapsedTime = 0;
		
		Vector3 gloveInitScale = glove.localScale;
		boxerHuman.SendMessage("HitByOpponent", glove.position);
		while (elapsedTime < duration) {
			glove.localScale = gloveInitScale + Vector3.one*Mathf.Abs(Mathf.Sin(elapsedTime*nHits*Mathf.PI/duration));
			elapsedTime += Time.deltaTime;
			yield return null;
		}
		glove.localScale = gloveInitScale;
		
		// Jitters the wait by plus or minus 20%; for timeBetween2Hits 2 it is 1.6 to 2.4 s.
		Invoke("PrepareHit", timeBetween2Hits*(1+0.2f*(Random.value-0.5f)*2));
	}
		
	void Update () {
		switch (step) {
			case STEP.still :
				break;
			case STEP.movingForward :
				glove.position = Vector3.Lerp(glove.position, gloveTargetPos, Time.deltaTime*4);
				if((glove.position - gloveTargetPos).magnitude < 0.2f) {
					step = STEP.hitting;
					StartCoroutine(Hitting());
				}
				break;
		}
	}
}
