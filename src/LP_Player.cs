/*
 * Each frame of play, measures every cube against the player to build score, a speed bonus and a
 * list of nearby cubes, and ends the run when a cube's centre gets too close. The touch handler
 * moves the player to the touch point of the finger the game manager assigns. Game state comes
 * from the GameManager object found by name in Start. The summed speed bonus sets the spin rate,
 * the aura sprite index and the cube velocity and audio. addedSpeed builds up within one Update
 * and is zeroed at its end.
 */
using UnityEngine;
using System.Collections.Generic;

public class LP_Player : MonoBehaviour {
	public LP_CubeManager cubeManager;
	private List<GameObject> cubes = new List <GameObject>();
	public GameObject child;
	public GameObject playerGraphics;
	private SpriteRenderer childSpriteRenderer;
	public float mainSpeed;
	private float currentCubeSpeed;
	public float speedIncrements;
	private Vector3 position;
	public float playerCircle;
	/// <summary>
	/// Starts outside the 0–1 alpha range, so the first ChangePlayerAlpha call, from Start, always
	/// applies.
	/// </summary>
	private float lastAlpha = 2;
	private Collider2D[] colliders;
	private LP_GameManager gameManager; 
	public LP_SceneBounds sceneBounds;
	private float distance;
	private float calculatedDistance;
	private float normalizedDistance;
	public float baseScore;
	private float score;
	private float calculatedScore;
	public Sprite[] cubeAuraSprites;
	public float lastCalculatedSpeed;
	public LP_Scoreboard scoreBoard;
	private float addedSpeed;
	private int lastSpriteSpeed;
	private int speedSteps;
	private float speedRemainder;

	void OnEnable(){
		EasyTouch.On_TouchDown += On_TouchDown;
	}

	void OnDisable(){ UnsubscribeEvent();}
	void OnDestroy(){ UnsubscribeEvent();}

	void UnsubscribeEvent(){
		EasyTouch.On_TouchDown -= On_TouchDown;
	}

	void Start () { 
		gameManager = GameObject.Find ("GameManager").GetComponent<LP_GameManager>();
		childSpriteRenderer = child.GetComponent <SpriteRenderer>();
		ChangePlayerAlpha(0);
	}

	public void On_TouchDown(Gesture gesture){
		if (gameManager.gameState == LP_GameManager.GameState.inGame){
			if (gesture.fingerIndex == gameManager.currentPlayerFinger){
				position = gesture.GetTouchToWordlPoint(0, true);
				// Keeps the player half a unit inside the inner faces of the walls on each axis,
				// so the touch point cannot put it into or past a wall.
				position.x = Mathf.Clamp(position.x , (sceneBounds.ReturnRightXBound(sceneBounds.leftWall) +0.5f) ,(sceneBounds.ReturnLeftXBound(sceneBounds.rightWall) -0.5f));
				position.y = Mathf.Clamp(position.y , (sceneBounds.ReturnTopYBound(sceneBounds.bottomWall) +0.5f) ,(sceneBounds.ReturnBottomYBound(sceneBounds.upperWall) -0.5f));

				this.transform.position= position;
			}
		}
	}


	
	void Update () {
		// Cleared on every frame, including ended frames, so the list only ever holds cubes found
		// during the current frame.
		cubes.Clear();
		if (gameManager.gameState == LP_GameManager.GameState.ended){
			return;
		}
		if (gameManager.gameState == LP_GameManager.GameState.paused){
			SpinPlayer();
		}
		if (gameManager.gameState == LP_GameManager.GameState.inGame){
		if (cubeManager.cubeObjects.Count > 0){
			foreach (GameObject cube in cubeManager.cubeObjects){
				distance = (Vector2.Distance(this.transform.position, cube.transform.position));
				// Turns the centre distance into an edge-to-edge gap. For example, scales of 1 and
				// 1 with centres 1.5 apart give a gap of 0.5.
				distance -= (this.transform.localScale.x /2) + (cube.transform.localScale.x/2);
				
				if (distance < 0.1f){
					// The floor of 0.1 caps the per-cube score at 10 times baseScore and avoids
					// dividing by zero when the edges touch or overlap.
					distance = 0.1f;
				}
				if(distance < playerCircle){
					cubes.Add(cube);
					// With playerCircle 2 and a gap of 0.5, normalizedDistance is 0.25, the score
					// is 2 times baseScore and the speed bonus is 0.75 times speedIncrements.
					// Closer cubes give more of both.
					normalizedDistance = distance/playerCircle;
					calculatedScore = 1/distance * baseScore;
					UpdateScore( Mathf.Clamp(calculatedScore,0,calculatedScore));
					addedSpeed += (1-normalizedDistance) * speedIncrements;
										
				}
				// Uses the centre distance against the player's half-scale plus 0.2. With a scale
				// of 1, a cube centre under 0.7 away ends the run and stops the scan.
				if (Vector2.Distance(this.transform.position, cube.transform.position) < ((this.transform.localScale.x /2) +0.2f)) {
					DestroyGameObject();
					cubes.Clear();
					break;
				}
			}
		}
			if (cubes.Count > 0){
				childSpriteRenderer.enabled = true;
			}
			else{
				childSpriteRenderer.enabled = false;
			}
			currentCubeSpeed = mainSpeed + addedSpeed;
			// With addedSpeed 2.5 and speedIncrements 1, there are 2 whole steps and a remainder
			// of 0.5. The steps are clamped to 0–5 as an index into cubeAuraSprites and the audio
			// level.
			speedSteps = Mathf.FloorToInt(addedSpeed / speedIncrements);
			speedRemainder = (addedSpeed % speedIncrements) / speedIncrements;
			lastCalculatedSpeed = currentCubeSpeed;
			ChangedSpriteBasedOnSpeed(Mathf.Clamp(speedSteps, 0, 5));
			SpinPlayer();
			cubeManager.UpdateCubesVelocity(cubes.Count);
			cubeManager.UpdateCubesAudio(Mathf.Clamp(speedSteps, 0, 5), speedRemainder);
		}
		addedSpeed = 0;
	}

	void DestroyGameObject(){
		playerGraphics.particleSystem.Emit(100);
		scoreBoard.ProcessScore(Mathf.RoundToInt(score));
		ChangePlayerAlpha(0);
	}


	public void SpinPlayer(){
		// The outer graphics and the aura child turn at the same rate in opposite directions.
		// While paused, this keeps using the last in-game speed.
		playerGraphics.transform.Rotate(Vector3.forward , Time.deltaTime * lastCalculatedSpeed);
		child.transform.Rotate(Vector3.forward, Time.deltaTime * lastCalculatedSpeed * -1);
	}

	void UpdateScore(float _scoreValue){
		score += _scoreValue;
		scoreBoard.UpdateScoreLabel(Mathf.RoundToInt(score));
	}

	void ResetScore(){
		score = 0;
		scoreBoard.UpdateScoreLabel(Mathf.RoundToInt(score));
	}


	public void ResetPlayer(){
		ResetScore();								
		if (score == 0){
			childSpriteRenderer.enabled = true;

		}
	}

	public void ChangePlayerAlpha(float alphaValue){
		if (lastAlpha != alphaValue){
			playerGraphics.renderer.material.color = new Color (playerGraphics.renderer.material.color.r, 
			                                                     playerGraphics.renderer.material.color.g, 
			                                                     playerGraphics.renderer.material.color.b, alphaValue);
			lastAlpha = alphaValue;
		}
	}

	public void ChangedSpriteBasedOnSpeed(int value){
		// The sprite is only reassigned when the step changes, so unchanged frames skip the
		// assignment.
		if (lastSpriteSpeed != value){
			childSpriteRenderer.sprite = cubeAuraSprites[value];
			lastSpriteSpeed = value;
		}
	}

	public int GetScore(){
		return Mathf.RoundToInt(score);
	}

}
