/*
 * Lets a player pick up an item they do not yet hold. It then frees its spawn point, has
 * GameManager place a fresh copy of the same item, and removes itself.
 */
using UnityEngine;

public enum Items{Blood , Book , Candle, Eye, Rat, Shroom }
[RequireComponent(typeof(SpriteRenderer), typeof(BoxCollider2D))]
public class Collectable : MonoBehaviour {

	[SerializeField]
	private Items item;

	private SpriteRenderer renderer;

	private BoxCollider2D collider;

	void Start () {
		renderer = GetComponent<SpriteRenderer> ();
		collider = GetComponent<BoxCollider2D> ();
		collider.isTrigger = true;

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Player")) 
		if(!other.GetComponent<Player>().HasItem(item) )
		{
			other.GetComponent<Player>().Collect(item);
			// Freeing the point first lets the new copy land on this same spot.
			GameManager.Instance.MakePlaceAvailable(this.transform.position);
			GameManager.Instance.CreateNewItem(item);
			Destroy(this.gameObject);
		}
	}
}
