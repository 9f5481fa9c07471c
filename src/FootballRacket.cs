/*
 * Drives a kinematic racket that follows the average position of named foot objects and counts a
 * juggle each time a ball strikes it from above. Init must run first: it looks the feet up by
 * name, makes the collider solid and sizes the capsule from the shared variables, and until then
 * FixedUpdate does nothing because the feet list is empty. Each physics step moves, tilts and
 * stretches the racket, while Update turns the collider into a trigger whenever no finger touches
 * the screen, so the ball then passes through. Accepted hits update the score texts, the best
 * score and a one-time bonus message.
 */
using UnityEngine;
using System.Collections.Generic;

public class FootballRacket : MonoBehaviour
{
	public static FootballRacket manager;
	
	public string[] feetNames;	
	public CapsuleCollider capsuleCollider;
	
	[HideInInspector] public int score;
	[HideInInspector] public int maxScore;
	
	public SpriteText sprTxtMaxScore;
	public SpriteText sprTxtScore;
	
	private List<Transform> feet = new List<Transform>();
	
	private float lastTimeRacketHitBall = 0;
	
	private bool bonusTimeHasBeenDisplayed = false;
	
	void Awake()
	{
		// Only the first instance becomes the shared reference; later instances still run but are
		// not stored.
		if(!FootballRacket.manager)
			FootballRacket.manager = this;
	}
	
	private float racketLength
	{
		get { return FootballVariables.manager.racketLength; }
	}
	
	private float racketRadius
	{
		get { return FootballVariables.manager.racketRadius; }
	}
	
	private float maxRacketAngle
	{
		get { return FootballVariables.manager.maxRacketAngle; }
	}
	
	private float distMaxRacketAngleReached
	{
		get { return FootballVariables.manager.distMaxRacketAngleReached; }
	}
	
	private float bounciness
	{
		get { return FootballVariables.manager.racketBounciness; }
	}
	
	private float minTimeBetweenTwoJuggles
	{
		get { return FootballVariables.manager.minTimeBetweenTwoJuggles; }
	}
	
	private void Start()
	{
		// Kinematic so physics never pushes it and it moves only through MovePosition and
		// MoveRotation; it stays a trigger until Init makes it solid.
		rigidbody.isKinematic = true;
		collider.isTrigger = true;
	}
	
	public void ResetScore()
	{
		score = 0;
		this.SetScore();
	}
	
	private void SetScore()
	{
		sprTxtScore.Text = score.ToString();
		sprTxtScore.GetComponent<SpriteRescaleLoop>().enabled = true;
		// maxScore only ever grows here; ResetScore clears score but keeps the best, while Init
		// clears both.
		if(score > maxScore)
		{
			maxScore = score;
		   	sprTxtMaxScore.Text = maxScore.ToString();
			sprTxtMaxScore.GetComponent<SpriteRescaleLoop>().enabled = true;
		}
	}
	
	public void Init()
	{
		foreach(string fN in feetNames)
		{
			// Every name must match an active scene object, otherwise Find yields null and reading
			// its transform throws.
			feet.Add(GameObject.Find(fN).transform);
		}
		
		collider.isTrigger = false;
		
		capsuleCollider.height = racketLength;
		capsuleCollider.radius = racketRadius;
		
		collider.material.bounciness = bounciness;
		
		score = 0;
		
		maxScore = 0;
		sprTxtScore.Text = "0";
		sprTxtMaxScore.Text = "0";
		SetScore();
	}
	
	private void FixedUpdate()
	{
		if(feet.Count == 0)
			return;
		
		Vector3 pos = Vector3.zero;
		
		foreach(Transform f in feet)
		{
			pos += f.position;
		}
		
		// Averages the feet, then pins the racket to a fixed depth and lowers it slightly.
		pos/= feet.Count;
		pos.z = -0.5f;
		pos.y -= 0.125f;
		
		
		rigidbody.MovePosition(pos);
		
		// Mathf.Lerp clamps its factor to 0..1, so tilt and length stop growing past
		// distMaxRacketAngleReached. Example: distance 2 and x = -1 give coef 0.5, an angle of
		// -maxRacketAngle/2 and a capsule 1.5 times racketLength.
		float coef = Mathf.Abs(pos.x)/distMaxRacketAngleReached;
		float angle = Mathf.Lerp(0, maxRacketAngle, coef)*Mathf.Sign(pos.x);	
		
		rigidbody.MoveRotation(Quaternion.Euler(new Vector3(0, 0, angle)));

		capsuleCollider.height = Mathf.Lerp(racketLength, racketLength*2, coef);
	}
	
	private void OnCollisionEnter(Collision col)
	{
		// The timestamp at the end is refreshed on every contact, accepted or not, so contacts
		// that keep arriving faster than minTimeBetweenTwoJuggles are all ignored.
		if(TimeManager.manager.elapsedTime - lastTimeRacketHitBall > minTimeBetweenTwoJuggles)
		{
			// Counts only when the ball's centre is above the racket's centre.
			if(col.transform.position.y > transform.position.y)
			{
				GameObject prfb = GameManager.manager.InstantiateHit1(transform.position, -Vector3.forward, Vector3.one*0.5f, 1, 0);
				prfb.GetComponent<PackedSprite>().SetColor(Color.white);
	
				if(AthleticEvent.manager.isBoostActive)
				{
					// The integer Random.Range excludes its maximum, so this picks sound 1 or 2.
					AthleticEvent.manager.PlaySound("BOOSTER_IMPACT"+Random.Range(1, 3).ToString());
				}
				else
				{
					AthleticEvent.manager.PlaySound("IMPACT2");
				}				
				
				col.gameObject.rigidbody.AddRelativeTorque(Random.onUnitSphere*3);
				
				score++;
				this.SetScore();
				
				// Tested against the best score, not the current one; the flag is never cleared in
				// this class, so the message shows at most once per racket instance.
				if(!bonusTimeHasBeenDisplayed && maxScore >= AthleticEvent.manager.objective)
				{
					GameManager.manager.DisplayBigRescalingMessage(LANG.manager.TEXT("BONUS_TIME"), 2, 0.5f);
					bonusTimeHasBeenDisplayed = true;
				}
			}		
		}
		lastTimeRacketHitBall = TimeManager.manager.elapsedTime;
	}
	
	private void Update()
	{
		// Runs every frame, so the racket only blocks the ball while at least one touch is active.
		collider.isTrigger = Input.touchCount <= 0;
	}
}
