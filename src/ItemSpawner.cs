/*
 * Draws an editor icon at this item spawn point's position.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour {
	
	void OnDrawGizmos()
	{
		Gizmos.DrawIcon (transform.position, "ItemSpawn.psd");
	}
}
