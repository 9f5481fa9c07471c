using UnityEngine;

/// <summary>
/// HUD: what has been achieved against the objective.
/// </summary>
public class AchievedVSObjective : MonoBehaviour {
	public static AchievedVSObjective manager;

	public SpriteText sprTxtAchieved;
	public SpriteText sprTxtObjective;

	void Awake() {
		if(!manager)
			manager = this;
	}

	public void SetObjective(int objective) {
		sprTxtObjective.Text = objective.ToString();
	}

	public void SetAchieved(int achieved) {
		sprTxtAchieved.Text = achieved.ToString();
	}
}
