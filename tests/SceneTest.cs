using System;
using System.IO;
using System.Linq;
using UnityEngine;
using XInputDotNetPure;
using Xunit;

// The stand-ins hold static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene with every pad disconnected.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        for (int i = 0; i < 4; i++)
            GamePad.SetState((PlayerIndex)i, default);
    }

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++)
            Host.Frame(deltaTime);
    }

    protected static void Pad(PlayerIndex index, GamePadButtons buttons = default, GamePadDPad dPad = default, float stickX = 0)
    {
        var state = new GamePadState { IsConnected = true, Buttons = buttons, DPad = dPad };
        state.ThumbSticks.Left.X = stickX;
        GamePad.SetState(index, state);
    }

    /// <summary>The Main scene with these pads connected, after the frames in which the manager and then the players start.</summary>
    protected static GameManager Match(params PlayerIndex[] pads)
    {
        foreach (PlayerIndex pad in pads)
            Pad(pad);
        GameManager manager = Scenes.Main();
        Frames(2);
        return manager;
    }

    protected static SmashBrosCamera TrackingCamera
    {
        get { return Camera.main.GetComponent<SmashBrosCamera>(); }
    }

    protected static Player Tracked(PlayerIndex index)
    {
        return TrackingCamera.players.Select(p => p.GetComponent<Player>()).FirstOrDefault(p => p.Index == index);
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    /// <summary>What the action printed: the gizmo lines and the scripts' logs.</summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
