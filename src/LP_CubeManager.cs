/*
 * Keeps the listed cubes drifting. Start gives each cube a random direction at baseSpeed.
 * UpdateCubesVelocity keeps each cube's direction but rescales its speed by the number of near
 * cubes, and UpdateCubesAudio sets the pitch.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drifting cubes, faster and higher pitched as the player gets near.
/// </summary>
public class LP_CubeManager : MonoBehaviour {
	public List<GameObject> cubeObjects = new List<GameObject>();
	public float baseSpeed;
	public float speedIncrements;
	public float pitchIncrements;

	void Start () {
		foreach (GameObject cube in cubeObjects){
			cube.rigidbody2D.velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized * baseSpeed;
		}
	}

	public void UpdateCubesVelocity(int nearCubes){
		foreach (GameObject cube in cubeObjects){
			// With baseSpeed 1, speedIncrements 0.5 and two near cubes, each cube moves at 1 + 0.5
			// × 2 = 2.
			cube.rigidbody2D.velocity = cube.rigidbody2D.velocity.normalized * (baseSpeed + speedIncrements * nearCubes);
		}
	}

	public void UpdateCubesAudio(int speedStep, float fraction){
		// For example, step 1 and fraction 0.8 with increment 0.1 give a pitch of 1 + 1.8 × 0.1 =
		// 1.18.
		audio.pitch = 1 + (speedStep + fraction) * pitchIncrements;
	}
}
