/*
 * Kills any Player-tagged collider entering this trigger and logs its name.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{ 
		if(other.CompareTag("Player"))
		{
			other.GetComponent<Player>().Kill();
			Debug.Log("Killed " + other.gameObject.name + ".");
		}
	}
}
