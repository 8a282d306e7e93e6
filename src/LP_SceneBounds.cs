/*
 * Holds the four wall objects and gives a wall's edges from its centre and scale, treating the
 * scale as the size of an unrotated box.
 */
using UnityEngine;

/// <summary>
/// The four walls and their edges.
/// </summary>
public class LP_SceneBounds : MonoBehaviour {
	public GameObject leftWall;
	public GameObject rightWall;
	public GameObject bottomWall;
	public GameObject upperWall;

	/// <summary>
	/// For example, the left wall at x -5.5 with x scale 1 gives -5.5 + 0.5 = -5.0, its inner edge.
	/// </summary>
	public float ReturnRightXBound(GameObject wall){
		return wall.transform.position.x + wall.transform.localScale.x/2;
	}

	public float ReturnLeftXBound(GameObject wall){
		return wall.transform.position.x - wall.transform.localScale.x/2;
	}

	public float ReturnTopYBound(GameObject wall){
		return wall.transform.position.y + wall.transform.localScale.y/2;
	}

	public float ReturnBottomYBound(GameObject wall){
		return wall.transform.position.y - wall.transform.localScale.y/2;
	}
}
