/*
 * Plays through the menu and whole matches with scripted pad input, checking spawning, item
 * collection and its HUD, winning at a cauldron, dying and respawning, and quitting. Tap holds the
 * buttons for one frame and releases them for the next, so every tap is a fresh press. Icon finds
 * an item's image in a player's HUD by the item's enum value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;
using Xunit;

public class MatchTests : SceneTest
{
    static void Tap(GamePadButtons buttons = default, GamePadDPad dPad = default)
    {
        Pad(PlayerIndex.One, buttons, dPad);
        Frames(1);
        Pad(PlayerIndex.One);
        Frames(1);
    }

    static Image Icon(int player, Items item)
    {
        return GameObject.Find("HUD" + player).transform.GetChild((int)item).GetComponent<Image>();
    }

    [Fact]
    public void MenuLeavesTheSplashWrapsThroughTheChoicesAndLoadsMain()
    {
        // After one frame with pad one connected and idle, the splash is still shown.
        MenuControl menu = Scenes.Menu();
        Pad(PlayerIndex.One);
        Frames(1);
        Assert.True(menu.start.enabled);

        Tap(new GamePadButtons { Start = ButtonState.Pressed });
        Assert.False(menu.start.enabled);
        Assert.Equal(menu.pentapos[0].position, menu.Pentagram.position);
        // Down steps through the three choices and wraps from the last back to 0; Up runs the
        // other way.
        foreach (int choice in new[] { 1, 2, 0 })
        {
            Tap(dPad: new GamePadDPad { Down = ButtonState.Pressed });
            Assert.Equal(menu.pentapos[choice].position, menu.Pentagram.position);
        }
        foreach (int choice in new[] { 2, 1, 0 })
        {
            Tap(dPad: new GamePadDPad { Up = ButtonState.Pressed });
            Assert.Equal(menu.pentapos[choice].position, menu.Pentagram.position);
        }

        // The first B returns to the splash without quitting; B on the splash requests a quit.
        Tap(new GamePadButtons { B = ButtonState.Pressed });
        Assert.True(menu.start.enabled);
        Assert.False(Host.QuitRequested);
        Tap(new GamePadButtons { B = ButtonState.Pressed });
        Assert.True(Host.QuitRequested);

        // The test expects the first Start to leave the splash again and the second to pick the
        // selected choice, which loads Main.
        Tap(new GamePadButtons { Start = ButtonState.Pressed });
        Assert.Null(Host.LoadedLevel);
        Tap(new GamePadButtons { Start = ButtonState.Pressed });
        Assert.Equal("Main", Host.LoadedLevel);
    }

    [Fact]
    public void MatchSpawnsAPlayerPerConnectedPadAndSixItemsOnSixSpots()
    {
        // Pads One and Three give two players, each at its own numbered spawn.
        Match(PlayerIndex.One, PlayerIndex.Three);
        Assert.Equal(2, TrackingCamera.players.Count);
        Assert.Equal(GameObject.Find("Spawn1").transform.position, Tracked(PlayerIndex.One).transform.position);
        Assert.Equal(GameObject.Find("Spawn3").transform.position, Tracked(PlayerIndex.Three).transform.position);
        Assert.NotNull(GameObject.Find("SpawnParticles(Clone)"));

        // Each of the six items has exactly one copy, and all stand on different ItemSpawner
        // spots; the spawn particles are gone within 100 frames.
        var spots = GameObject.FindGameObjectsWithTag("ItemSpawner").Select(spot => spot.transform.position).ToList();
        var placed = new HashSet<Vector3>();
        for (int i = 0; i < 6; i++)
            placed.Add(GameObject.Find((Items)i + "(Clone)").transform.position);
        Assert.Equal(6, placed.Count);
        Assert.Subset(new HashSet<Vector3>(spots), placed);

        Frames(100);
        Assert.Null(GameObject.Find("SpawnParticles(Clone)"));
    }

    [Fact]
    public void CollectingSetsTheBitWhitensTheIconAndPlacesANewCopy()
    {
        GameManager manager = Match(PlayerIndex.One);
        Collider2D player = Tracked(PlayerIndex.One).GetComponent<BoxCollider2D>();
        GameObject candle = GameObject.Find("Candle(Clone)");
        // Touching the candle sets the Candle bit for player one and whitens its HUD icon while
        // the others stay gray; the one candle copy left is a different object from the one
        // touched.
        candle.SendMessage("OnTriggerEnter2D", player);
        Frames(1);

        Assert.Equal(ItemBitflags.Candle, manager.itemStore[PlayerIndex.One]);
        Assert.Equal(Color.white, Icon(1, Items.Candle).color);
        Assert.Equal(Color.gray, Icon(1, Items.Book).color);
        GameObject[] candles = GameObject.FindGameObjectsWithTag("Untagged").Where(go => go.name == "Candle(Clone)").ToArray();
        Assert.NotSame(candle, Assert.Single(candles));

        // Held already: the new copy stays where it is.
        candles[0].SendMessage("OnTriggerEnter2D", player);
        Frames(1);
        Assert.Same(candles[0], GameObject.Find("Candle(Clone)"));
    }

    [Fact]
    public void AllSixItemsWinAtTheCauldronAndFewerWinNothing()
    {
        Match(PlayerIndex.One, PlayerIndex.Two);
        Player two = Tracked(PlayerIndex.Two);
        // Items 0 to 4 are collected, leaving Shroom, the last of the six.
        for (int i = 0; i < 5; i++)
            two.Collect((Items)i);
        GameObject cauldron = GameObject.Find("Cauldron2");

        // With five items, the player's own cauldron prints no win and shows no winner image, but
        // the test expects Blood's icon hidden while Shroom's stays shown.
        string printed = Printed(() => cauldron.SendMessage("OnTriggerEnter2D", two.GetComponent<BoxCollider2D>()));
        Assert.DoesNotContain("wins", printed);
        Assert.False(GameObject.Find("Winner2").GetComponent<Image>().enabled);
        Assert.False(Icon(2, Items.Blood).gameObject.activeSelf);
        Assert.True(Icon(2, Items.Shroom).gameObject.activeSelf);

        two.Collect(Items.Shroom);
        // Another player's cauldron neither lets them win nor takes their items.
        printed = Printed(() => GameObject.Find("Cauldron1").SendMessage("OnTriggerEnter2D", two.GetComponent<BoxCollider2D>()));
        Assert.DoesNotContain("wins", printed);
        Assert.True(Icon(1, Items.Blood).gameObject.activeSelf);
        // With all six items, player two's own cauldron prints "Two wins.", shows only Winner2 and
        // hides the Shroom icon.
        printed = Printed(() => cauldron.SendMessage("OnTriggerEnter2D", two.GetComponent<BoxCollider2D>()));
        Assert.Contains("Two wins.", printed);
        Assert.True(GameObject.Find("Winner2").GetComponent<Image>().enabled);
        Assert.False(GameObject.Find("Winner1").GetComponent<Image>().enabled);
        Assert.False(Icon(2, Items.Shroom).gameObject.activeSelf);
    }

    [Fact]
    public void YKillsAndThePlayerComesBackAtItsSpawnAfterRespawnTime()
    {
        Match(PlayerIndex.One, PlayerIndex.Two);
        Player two = Tracked(PlayerIndex.Two);
        two.transform.position = new Vector3(5, 5);
        object sender = null;
        // The killed handler keeps its sender, which the test expects to be the player's game
        // object.
        two.killed += (s, e) => sender = s;

        Pad(PlayerIndex.Two, new GamePadButtons { Y = ButtonState.Pressed });
        Frames(1);
        Pad(PlayerIndex.Two);
        Assert.Same(two.gameObject, sender);
        Assert.Null(Tracked(PlayerIndex.Two));
        Assert.False(two.gameObject.activeSelf);
        Assert.Equal(new Vector3(5, 5), GameObject.Find("DeathParticles(Clone)").transform.position);

        // The player is still gone after 140 frames and is back after 160, as a new Player at
        // Spawn2.
        Frames(140);
        Assert.Null(Tracked(PlayerIndex.Two));
        Frames(20);
        Assert.NotSame(two, Tracked(PlayerIndex.Two));
        Assert.Equal(GameObject.Find("Spawn2").transform.position, Tracked(PlayerIndex.Two).transform.position);
    }

    [Fact]
    public void EscapeOrStartOnPadOneQuitsDuringPlay()
    {
        // Escape, and then Start on pad one, each request a quit during play; the second case
        // starts over with Host.Reset and a new match.
        Match(PlayerIndex.One);
        Assert.False(Host.QuitRequested);
        Host.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.True(Host.QuitRequested);

        Host.Reset();
        Match(PlayerIndex.One);
        Pad(PlayerIndex.One, new GamePadButtons { Start = ButtonState.Pressed });
        Frames(1);
        Assert.True(Host.QuitRequested);
    }
}
