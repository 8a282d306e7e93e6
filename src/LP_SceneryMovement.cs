using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Parent of the walls: sends a free wall moving every so many seconds of a run.
/// </summary>
public class LP_SceneryMovement : MonoBehaviour {
	public List<GameObject> walls = new List<GameObject>();
	public List<LP_Wall> wallList = new List<LP_Wall>();
	public LP_GameManager gameManager;
	public float timeBetweenMoves;
	private float timer;

	void Update () {
		if (gameManager.gameState == LP_GameManager.GameState.inGame){
			timer += Time.deltaTime;
			if (timer >= timeBetweenMoves && walls.Count > 0){
				timer = 0;
				GameObject wall = walls[Random.Range(0, walls.Count)];
				walls.Remove(wall);
				wall.GetComponent<LP_Wall>().StartMovingWall();
			}
		}
	}

	public void ResetWalls(){
		walls.Clear();
		foreach (LP_Wall wall in wallList){
			wall.ResetPosition();
		}
	}
}
