using UnityEngine;

/// <summary>
/// Score label: the running score, then the final and best score.
/// </summary>
public class LP_Scoreboard : MonoBehaviour {
	public TextMesh scoreLabel;
	public LP_GameManager gameManager;
	private int bestScore;

	public void UpdateScoreLabel(int score){
		scoreLabel.text = score.ToString();
	}

	public void ProcessScore(int score){
		gameManager.gameState = LP_GameManager.GameState.ended;
		if (score > bestScore){
			bestScore = score;
		}
		scoreLabel.text = score + " best " + bestScore;
	}
}
