using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;

/// <summary>
/// Unity's part: builds each scene as its scene file would, from the real classes, with the names,
/// tags and serialized fields the scripts look up. Prefabs are inactive objects; art is blank.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        // Any other name builds nothing.
        if (name == "Menu")
            Menu();
        else if (name == "Main")
            Main();
    }

    /// <summary>The splash image, the pentagram and a marker for each of the 2, 3 and 4 player choices.</summary>
    public static MenuControl Menu()
    {
        var menu = new GameObject("Menu").AddComponent<MenuControl>();
        menu.start = new GameObject("Splash").AddComponent<Image>();
        menu.Pentagram = new GameObject("Pentagram").transform;
        menu.pentapos = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            menu.pentapos[i] = new GameObject("Choice" + (i + 2)).transform;
            // Markers run down at y 0, -2 and -4 for the 2, 3 and 4 player choices.
            menu.pentapos[i].position = new Vector3(-3, -2 * i);
        }
        return menu;
    }

    public static GameManager Main()
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        // Tagged MainCamera, the tag Camera.main looks up.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<SmashBrosCamera>();
        // Back at z -10 from the pieces at z 0; the camera test expects this z to be kept.
        camera.transform.position = new Vector3(0, 0, -10);
        var winning = new GameObject("WinningScreen");
        winning.AddComponent<winningscreen>();

        var players = new Transform[4];
        manager.canvasManager = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var index = (PlayerIndex)i;
            var spawn = new GameObject("Spawn" + (i + 1)).AddComponent<SpawnPoint>();
            // Spawns at x -6, -2, 2 and 6, 4 apart; each cauldron sits 4 below its spawn.
            spawn.transform.position = new Vector3(4 * i - 6, 0);
            // SetField writes the script's field by name, as a scene file would.
            Host.SetField(spawn, "index", index);

            // An inactive prefab, so neither Find nor the tag lookup sees it until it is copied.
            var player = Prefab("Player");
            player.tag = "Player";
            var script = player.AddComponent<Player>();
            Host.SetField(script, "index", index);
            Host.SetField(script, "particles", Prefab("DeathParticles").transform);
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<UnityStandardAssets._2D.Platformer2DUserControl>();
            players[i] = player.transform;

            // A HUD panel with an icon per item, in Items order, dim until collected.
            var panel = new GameObject("HUD" + (i + 1));
            var icons = new GameObject[6];
            for (int item = 0; item < 6; item++)
            {
                // Named and ordered by Items, so icon k belongs to (Items)k.
                icons[item] = new GameObject(((Items)item).ToString());
                icons[item].AddComponent<Image>().color = Color.gray;
                icons[item].transform.parent = panel.transform;
            }
            var canvas = panel.AddComponent<CanvasManager>();
            Host.SetField(canvas, "index", index);
            Host.SetField(canvas, "elements", icons);
            manager.canvasManager[i] = panel;

            var cauldron = new GameObject("Cauldron" + (i + 1)).AddComponent<Cauldron>();
            cauldron.transform.position = new Vector3(4 * i - 6, -4);
            Host.SetField(cauldron, "index", index);
            Host.SetField(cauldron, "GUI", panel);

            var winner = new GameObject("Winner" + (i + 1));
            // Winner1 is for pad one, and so on; all start hidden.
            winner.AddComponent<Image>().enabled = false;
            winner.transform.parent = winning.transform;
        }

        var items = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            items[i] = Prefab(((Items)i).ToString());
            // Each prefab carries its own Items value; its copies are named that value plus
            // "(Clone)".
            Host.SetField(items[i].AddComponent<Collectable>(), "item", (Items)i);
        }
        for (int i = 0; i < 8; i++)
        {
            // Eight spots from x -7 to 7, 2 apart, at y 4, all sharing one name and tag.
            var spot = new GameObject("ItemSpawner") { tag = "ItemSpawner" };
            spot.AddComponent<ItemSpawner>();
            spot.transform.position = new Vector3(2 * i - 7, 4);
        }

        Host.SetField(manager, "playerPrefabs", players);
        Host.SetField(manager, "RespawnTime", 3f);
        Host.SetField(manager, "spawnParticles", Prefab("SpawnParticles").transform);
        Host.SetField(manager, "items", items);
        return manager;
    }

    /// <summary>An inactive object, as a prefab.</summary>
    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        // Inactive, so Find and FindGameObjectsWithTag skip it, while Instantiate gives an active
        // copy.
        prefab.SetActive(false);
        return prefab;
    }
}
