/*
 * Runs a match by spawning a player for each connected pad and keeping a countdown queue for
 * respawns. It places one of each item on ItemSpawner-tagged points and tracks each point as free
 * or taken. Instance is assigned in Start, so it is null to callers that run earlier. Wins are
 * logged and handed to the winning screen.
 */
using UnityEngine;
using XInputDotNetPure;
using System.Collections.Generic;
using System.Linq;


public class GameManager : MonoBehaviour {

	[SerializeField]
	private Transform[] playerPrefabs;

	public static GameManager Instance;

	[SerializeField]
	private float RespawnTime;

	private Dictionary<PlayerIndex, float> respawns;

	public Dictionary<PlayerIndex, ItemBitflags> itemStore;

	public GameObject[] canvasManager;

	[SerializeField]
	private Transform spawnParticles;

	private Dictionary<Vector3, bool> itemLocations;
	// Use this for initialization
	void Start () {

		itemStore = new Dictionary<PlayerIndex, ItemBitflags>();
		itemStore.Add(PlayerIndex.One, ItemBitflags.None);
		itemStore.Add(PlayerIndex.Two, ItemBitflags.None);
		itemStore.Add(PlayerIndex.Three, ItemBitflags.None);
		itemStore.Add(PlayerIndex.Four, ItemBitflags.None);

		respawns = new Dictionary<PlayerIndex, float> ();
		Instance = this;
		// Only pads connected at this moment get a player here.
		if (GamePad.GetState (PlayerIndex.One).IsConnected)
			SpawnPlayer (PlayerIndex.One);
		if (GamePad.GetState (PlayerIndex.Two).IsConnected)
			SpawnPlayer (PlayerIndex.Two);
		if (GamePad.GetState (PlayerIndex.Three).IsConnected)
			SpawnPlayer (PlayerIndex.Three);
		if (GamePad.GetState (PlayerIndex.Four).IsConnected)
			SpawnPlayer (PlayerIndex.Four);

		itemLocations = new Dictionary<Vector3, bool> ();
		var holders = GameObject.FindGameObjectsWithTag ("ItemSpawner");
		foreach (var holder in holders) {
			itemLocations.Add(holder.transform.position, true);
		}

		CreateNewItem (Items.Blood);
		CreateNewItem (Items.Book);
		CreateNewItem (Items.Candle);
		CreateNewItem (Items.Eye);
		CreateNewItem (Items.Rat);
		CreateNewItem (Items.Shroom);
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)
			|| GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
			Application.Quit ();

		if(respawns.Count > 0)
		{
			List<PlayerIndex> excludes = new List<PlayerIndex> ();
			for(int i = 0; i < respawns.Keys.Count; ++i)
			{
				var index = respawns.Keys.ElementAt(i);
				// The check comes before the decrement, so an entry spawns on the first frame its
				// countdown is at or below zero; a RespawnTime of 0 spawns on the next frame.
				if( respawns[index] <= 0)
				{
					excludes.Add(index);
					SpawnPlayer(index);
				}
				respawns[index] = respawns[index] - Time.deltaTime;

			}

			// Removal waits until the loop ends so the index walk over Keys is not shifted
			// mid-loop.
			for(int i = 0; i < excludes.Count; ++i)
				respawns.Remove(excludes[i]);
		}
	}

	public void SpawnPlayer(PlayerIndex index)
	{
		Vector3 pos = Vector3.zero;
		switch (index) {
		case PlayerIndex.Four:
			// Spawn points are scene objects named Spawn1 to Spawn4, and an unmatched index spawns
			// at the origin.
			pos = GameObject.Find ("Spawn4").transform.position;
			break;
		case PlayerIndex.One:
			pos = GameObject.Find ("Spawn1").transform.position;
			break;
		case PlayerIndex.Three:
			pos = GameObject.Find ("Spawn3").transform.position;
			break;
		case PlayerIndex.Two:
			pos = GameObject.Find ("Spawn2").transform.position;
			break;
		default:
			break;
		}

		Transform newSpawn = Instantiate (spawnParticles);
		newSpawn.position = pos;
		Destroy (newSpawn.gameObject, 2f);
		SmashBrosCamera camera = Camera.main.GetComponent<SmashBrosCamera> ();
		// playerPrefabs is indexed by the PlayerIndex value, and the new player joins the camera's
		// tracked list.
		camera.players.Add (Instantiate (playerPrefabs [(int)index], pos, Quaternion.identity));
	}

	public void EnquePlayerSpawn(PlayerIndex index, GameObject sender)
	{
		// The index must not already be queued, since Add throws on a duplicate key.
		respawns.Add (index, RespawnTime);
		sender.SetActive (false);
		Destroy (sender, 1);
	}

	public void CreateNewItem(Items item)
	{
		var location = GetRandomItemLocation ();
		itemLocations [location] = false;

		// items must follow the Items enum order.
		Instantiate (items[(int)item], location, Quaternion.identity);
	}

	private Vector3 GetRandomItemLocation()
	{
		int rng = Random.Range (0, itemLocations.Count - 1);

		// This retries random indices until a free point turns up, so at least one point must be
		// free; Start's six calls therefore need six or more spawners.
		while(!itemLocations.ElementAt(rng).Value)
			rng = Random.Range (0, itemLocations.Count);

		return itemLocations.ElementAt (rng).Key;
	}

	public void MakePlaceAvailable(Vector3 v3)
	{
		itemLocations [v3] = true;
	}

    public void PlayerWins(PlayerIndex playerIndex)
    {
        print(playerIndex + " wins.");
        winningscreen.Instance.ShowWinning(playerIndex);
    }

	[SerializeField]
	private GameObject[] items;
}
