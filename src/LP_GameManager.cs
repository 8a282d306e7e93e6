/*
 * Runs the game's state from EasyTouch events. Any touch while not in game records that finger and
 * starts play, but it resets the player and walls only after an ended run. Lifting the recorded
 * finger pauses the game. The state starts as ended, so the first touch does a full reset.
 */
using UnityEngine;

/// <summary>
/// Run state: a touch starts or resumes a run, lifting the player's finger pauses it.
/// </summary>
public class LP_GameManager : MonoBehaviour {
	public enum GameState{
		inGame,
		paused,
		ended,
	}
	public GameState gameState = GameState.ended;
	public int currentPlayerFinger;
	public LP_Player player;
	public LP_SceneryMovement sceneryMovement;

	void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	/// <summary>
	/// Removing a handler that is not attached does nothing, so running both OnDisable and
	/// OnDestroy is harmless.
	/// </summary>
	void OnDisable(){ UnsubscribeEvent();}
	void OnDestroy(){ UnsubscribeEvent();}

	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	public void On_TouchStart(Gesture gesture){
		if (gameState != GameState.inGame){
			currentPlayerFinger = gesture.fingerIndex;
			// A paused run resumes without a reset, keeping its score and the walls where they
			// are.
			if (gameState == GameState.ended){
				player.ResetPlayer();
				player.ChangePlayerAlpha(1);
				sceneryMovement.ResetWalls();
			}
			gameState = GameState.inGame;
		}
	}

	public void On_TouchUp(Gesture gesture){
		// Lifting any other finger leaves the run going.
		if (gameState == GameState.inGame && gesture.fingerIndex == currentPlayerFinger){
			gameState = GameState.paused;
		}
	}
}
