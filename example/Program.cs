using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;

/// <summary>
/// Unity's part, short: loads Menu, runs frames of 20 ms and plays a scripted round with the pads,
/// printing a line for each step beside what the scripts print.
/// </summary>
static class Program
{
    static void Main()
    {
        Console.WriteLine("Loading Menu.");
        Scenes.Build("Menu");
        // One frame before the first tap lets the menu's scripts run once with nothing held.
        Frame();
        Tap("Pad one presses Start: the splash gives way to the choices.", PlayerIndex.One, new GamePadButtons { Start = ButtonState.Pressed });
        Tap("Pad one presses Down.", PlayerIndex.One, dPad: new GamePadDPad { Down = ButtonState.Pressed });
        Tap("Pad one presses Up.", PlayerIndex.One, dPad: new GamePadDPad { Up = ButtonState.Pressed });
        Tap("Pad one presses Start on the 2-player choice.", PlayerIndex.One, new GamePadButtons { Start = ButtonState.Pressed });
        // One more frame, so a scene built at the end of the last tap runs once before its players
        // are read.
        Frame();

        Transform one = Tracked(PlayerIndex.One);
        Console.WriteLine("Players tracked by the camera: " + Camera.main.GetComponent<SmashBrosCamera>().players.Count
            + "; player one at " + one.position + ", player two at " + Tracked(PlayerIndex.Two).position + ".");
        for (int i = 0; i < 6; i++)
        {
            // The item prefabs are inactive and Find skips inactive objects, so the name with
            // "(Clone)" finds the copy in play.
            GameObject item = GameObject.Find((Items)i + "(Clone)");
            Console.WriteLine("Player one touches the " + (Items)i + " at " + item.transform.position + ".");
            // Contacts are delivered as messages, with player one's collider as the other party.
            item.SendMessage("OnTriggerEnter2D", one.GetComponent<BoxCollider2D>());
            Frame();
            Console.WriteLine("  Has it: " + one.GetComponent<Player>().HasItem((Items)i)
                + "; a new " + (Items)i + " lies at " + GameObject.Find((Items)i + "(Clone)").transform.position + ".");
        }
        Console.WriteLine("Player one touches the cauldron.");
        GameObject.Find("Cauldron1").SendMessage("OnTriggerEnter2D", one.GetComponent<BoxCollider2D>());
        Console.WriteLine("  The winning screen shows player one: " + GameObject.Find("Winner1").GetComponent<Image>().enabled + ".");

        Tap("Pad two presses Y.", PlayerIndex.Two, new GamePadButtons { Y = ButtonState.Pressed });
        Console.WriteLine("  Players tracked by the camera: " + Camera.main.GetComponent<SmashBrosCamera>().players.Count + ".");
        // Starts at 2 for the two frames Tap ran after Y was pressed; each frame is 0.02 s, so
        // frames × 0.02 is the time since the press.
        int frames = 2;
        // Runs until the camera lists player two again.
        for (; Tracked(PlayerIndex.Two) == null; frames++)
            Frame();
        Console.WriteLine("  Player two is back at " + Tracked(PlayerIndex.Two).position + " after " + frames * 0.02f + " s.");

        Tap("Pad one presses Start during play.", PlayerIndex.One, new GamePadButtons { Start = ButtonState.Pressed });
        Console.WriteLine(Host.QuitRequested ? "Quit requested: the run ends." : "No quit was requested.");
    }

    static Transform Tracked(PlayerIndex index)
    {
        // Null when no tracked player has this pad's index.
        return Camera.main.GetComponent<SmashBrosCamera>().players.FirstOrDefault(p => p.GetComponent<Player>().Index == index);
    }

    /// <summary>Holds the buttons for one frame, then releases them for one.</summary>
    static void Tap(string step, PlayerIndex pad, GamePadButtons buttons = default, GamePadDPad dPad = default)
    {
        Console.WriteLine(step);
        // The state is replaced whole, so any button not given here reads as released.
        GamePad.SetState(pad, new GamePadState { IsConnected = true, Buttons = buttons, DPad = dPad });
        Frame();
        // Releasing for a frame lets the next Tap count as a new press.
        GamePad.SetState(pad, new GamePadState { IsConnected = true });
        Frame();
        // Find gives null when no active object is named Menu; then nothing is printed.
        MenuControl menu = GameObject.Find("Menu")?.GetComponent<MenuControl>();
        if (menu != null)
            Console.WriteLine("  Splash shown: " + menu.start.enabled + "; pentagram at " + menu.Pentagram.position + ".");
    }

    /// <summary>One frame; a level that the scripts asked for is built, with pads one and two connected.</summary>
    static void Frame()
    {
        Host.Frame(0.02f);
        // The scripts set this when they ask for a level; null means nothing to load.
        if (Host.LoadedLevel == null)
            return;
        Console.WriteLine("Loading " + Host.LoadedLevel + ".");
        // Both pads are reset to connected with nothing held before the new scene's scripts read
        // them.
        GamePad.SetState(PlayerIndex.One, new GamePadState { IsConnected = true });
        GamePad.SetState(PlayerIndex.Two, new GamePadState { IsConnected = true });
        Scenes.Build(Host.LoadedLevel);
        // Cleared so each request builds its level once.
        Host.LoadedLevel = null;
    }
}
