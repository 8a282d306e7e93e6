// Stand-in for the EasyTouch plug-in: touches the host reports, raised from its own Update as the plug-in does.
using UnityEngine;
using System.Collections.Generic;

public class Gesture {
	public int fingerIndex;
	public Vector2 position;
	// No camera: screen units are world units.
	public Vector3 GetTouchToWordlPoint (float z, bool worldZ) { return new Vector3(position.x, position.y, z); }
}

public class EasyTouch : MonoBehaviour {
	public static event System.Action<Gesture> On_TouchStart, On_TouchDown, On_TouchUp;
	static Dictionary<int, Gesture> held = new Dictionary<int, Gesture>();
	Dictionary<int, Gesture> down = new Dictionary<int, Gesture>();

	// The host's part.
	public static void Hold (int fingerIndex, float x, float y) { held[fingerIndex] = new Gesture { fingerIndex = fingerIndex, position = new Vector2(x, y) }; }
	public static void Lift (int fingerIndex) { held.Remove(fingerIndex); }

	void Update () {
		foreach (Gesture finger in held.Values) {
			if (!down.ContainsKey(finger.fingerIndex)) On_TouchStart?.Invoke(finger);
			On_TouchDown?.Invoke(finger);
		}
		foreach (Gesture finger in down.Values) if (!held.ContainsKey(finger.fingerIndex)) On_TouchUp?.Invoke(finger);
		down = new Dictionary<int, Gesture>(held);
	}

	void OnDestroy () { held.Clear(); }
}
