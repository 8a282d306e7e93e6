/*
 * Moves a wall out along one axis to a random point between its current coordinate and
 * maximumValue, then back again. A move starts from StartMovingWall or the M key. canStartSequence
 * blocks overlapping runs until FinishedMyStuff clears it, which also adds the wall back to the
 * parent's walls list. Start registers the wall with the parent LP_SceneryMovement and records its
 * starting position for ResetPosition.
 */
using UnityEngine;
using System.Collections;

public class LP_Wall : MonoBehaviour {

	public float maximumValue;
	public enum Direction{
		upAndDown,
		rightAndLeft,
	}
	public Direction direction;
	private Vector2 newPosition;
	public LP_GameManager gameManager;
	private Vector3 originalPosition;
	
	private bool canStartSequence = true;

	// Use this for initialization
	void Start () {
		transform.parent.GetComponent<LP_SceneryMovement>().walls.Add(this.gameObject);
		transform.parent.GetComponent<LP_SceneryMovement>().wallList.Add(this);
		originalPosition = this.transform.position;
	}
	void Update(){
		if (Input.GetKeyDown(KeyCode.M) && canStartSequence){
			canStartSequence = false;
			// The coroutine is started by name so that ResetPosition can stop it by the same name.
			StartCoroutine("StartSequence");
		}
	}
	
	public void StartMovingWall(){
		if (canStartSequence){
			canStartSequence = false;
			StartCoroutine("StartSequence");
		} 
	}
	
	public IEnumerator StartSequence(){
		Vector2 previousPosition = gameObject.transform.position;
		switch(direction){
		case Direction.upAndDown:
			// Only y changes here. The out-and-back legs run in turn, because each yield waits for
			// the MoveTowards coroutine to finish.
			newPosition = new Vector2(previousPosition.x, Random.Range(previousPosition.y , maximumValue));
			yield return StartCoroutine("MoveTowards", newPosition);
			yield return StartCoroutine("MoveTowards", previousPosition);
			FinishedMyStuff();
			break;
		case Direction.rightAndLeft:
			newPosition = new Vector2(Random.Range(previousPosition.x, maximumValue), previousPosition.y);
			yield return StartCoroutine("MoveTowards", newPosition);
			yield return StartCoroutine("MoveTowards", previousPosition);
			FinishedMyStuff();
			break;
		}
	}
	
	private IEnumerator MoveTowards(Vector2 _position){
		while (true){
			// While the game is paused the loop keeps waiting without moving, so the wall resumes
			// its leg afterward.
			if (gameManager.gameState != LP_GameManager.GameState.paused){
				if ((Vector2)this.transform.position != _position){
					// Moves at most Time.deltaTime per frame, which is one world unit per second.
					this.transform.position = Vector2.MoveTowards(this.transform.position, _position, Time.deltaTime);
				}
				else{
					yield break;
				}
			}
			yield return new WaitForEndOfFrame();
		}
	}

	public void FinishedMyStuff(){
		canStartSequence = true;
		transform.parent.GetComponent<LP_SceneryMovement>().walls.Add(this.gameObject);
	}

	public void ResetPosition(){
		// Clears the busy flag before the coroutines are stopped, so a later request can start a
		// new sequence from the restored position.
		FinishedMyStuff();
		StopCoroutine("StartSequence");
		StopCoroutine("MoveTowards");
		this.transform.position = originalPosition;
	}
}
