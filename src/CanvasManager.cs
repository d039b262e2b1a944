/*
 * Tracks one player's six item icons. Collecting an item brightens its icon and delivering it
 * hides the icon. Each change is recorded in a per-item state map, which Start seeds as open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using XInputDotNetPure;

enum ItemCanvas { closed, open, hidden, active }

public class CanvasManager : MonoBehaviour {
	[SerializeField]
	private PlayerIndex index;

	Dictionary<Items, ItemCanvas> currentCanvas;

	[SerializeField]
	GameObject[] elements;

	void Start(){
		currentCanvas = new Dictionary<Items, ItemCanvas>();
		currentCanvas.Add (Items.Blood, ItemCanvas.open);
		currentCanvas.Add (Items.Book, ItemCanvas.open);
		currentCanvas.Add (Items.Candle, ItemCanvas.open);
		currentCanvas.Add (Items.Eye, ItemCanvas.open);
		currentCanvas.Add (Items.Rat, ItemCanvas.open);
		currentCanvas.Add (Items.Shroom, ItemCanvas.open);
	}
#region enable-disable
	public void CollectItem(Items item){
		// elements is indexed by the Items value, so its order must follow Blood, Book, Candle,
		// Eye, Rat, Shroom.
		elements[(int)item].GetComponent<Image>().color = Color.white;
		currentCanvas [item] = ItemCanvas.active;
	}

	public void GatherItem(Items item){
		elements[(int)item].SetActive(false);
		currentCanvas [item] = ItemCanvas.hidden;
	}
#endregion
}
