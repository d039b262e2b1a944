using UnityEngine;
using System.Linq;
using XInputDotNetPure;
/**
 * if all objects are in the player's inventopry =>
 * 		winn!!!
 */


[RequireComponent(typeof(BoxCollider2D))]
public class Cauldron : MonoBehaviour {

	[SerializeField]
	private PlayerIndex index;

	[SerializeField]
	private GameObject GUI;


	private bool[] hasItems = new bool[6];

	private BoxCollider2D collider;

	void Start () {
		collider = GetComponent<BoxCollider2D> ();
		collider.isTrigger = true;
	}

	/// <summary>
	/// Copies the player's six item flags in Items enum order; a win requires every one.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Player") && other.GetComponent<Player>().Index == index) {
			for (int i=0; i< hasItems.Length; ++i) 
			{
				hasItems[i] = other.GetComponent<Player>().HasItem((Items)i);
			}

			if(hasItems.All (i => i))
			{
				GameManager.Instance.PlayerWins(other.GetComponent<Player>().Index);
			}

		}
		// Runs for any collider, reusing its own player's last flags, and hides every delivered icon
		// on this cauldron's panel.
		for (int i=0; i< hasItems.Length; ++i) 
		{
			if(hasItems[i])
				GUI.GetComponent<CanvasManager>().GatherItem((Items)i);
		}
	}
}
