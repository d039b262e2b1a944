using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps every tracked player in view: centres on them, keeping its own z, and sizes the view so
/// that the wider of their horizontal and vertical spans fits with the margin, never below minSize.
/// </summary>
[RequireComponent(typeof(Camera))]
public class SmashBrosCamera : MonoBehaviour {

	/// <summary>
	/// GameManager.SpawnPlayer adds each new player; Player.Kill removes it.
	/// </summary>
	public List<Transform> players = new List<Transform>();

	[SerializeField]
	private float margin = 2f;

	[SerializeField]
	private float minSize = 5f;

	void LateUpdate () {
		if (players.Count == 0)
			return;

		float left = players[0].position.x, right = left, bottom = players[0].position.y, top = bottom;
		foreach (var player in players) {
			left = System.Math.Min(left, player.position.x);
			right = System.Math.Max(right, player.position.x);
			bottom = System.Math.Min(bottom, player.position.y);
			top = System.Math.Max(top, player.position.y);
		}

		transform.position = new Vector3((left + right) / 2f, (bottom + top) / 2f, transform.position.z);
		GetComponent<Camera>().orthographicSize = System.Math.Max(minSize, System.Math.Max(right - left, top - bottom) / 2f + margin);
	}
}
