// Stand-in for the Game Center plug-in's manager: keeps the best score sent per leaderboard.
using System.Collections.Generic;
using UnityEngine;

public class GameCenterCustomManager : MonoBehaviour {
	public static GameCenterCustomManager manager;
	public Dictionary<string, long> bestScores = new Dictionary<string, long>();

	void Awake()
	{
		if(!manager)
		{
			manager = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public void GameCenterSetBestScore(long score, string leaderboardId) {
		Debug.Log("GameCenter: score " + score + " sent to leaderboard " + leaderboardId);
		long best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best) bestScores[leaderboardId] = score;
	}
}
