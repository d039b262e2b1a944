/*
 * Runs a match with scripted pad input and checks, frame by frame, that the tracking camera and
 * the pad-driven player control reach fixed positions, sizes and velocities.
 */
using UnityEngine;
using UnityStandardAssets._2D;
using XInputDotNetPure;
using Xunit;

public class CameraAndControlTests : SceneTest
{
    [Fact]
    public void CameraCentresOnTheTrackedPlayersAndFitsThemAll()
    {
        Match(PlayerIndex.One, PlayerIndex.Two);
        // The midpoint of (-10,2) and (20,-4) is (5,-1), and the camera keeps its z of -10.
        Tracked(PlayerIndex.One).transform.position = new Vector3(-10, 2);
        Tracked(PlayerIndex.Two).transform.position = new Vector3(20, -4);
        Frames(1);
        Assert.Equal(new Vector3(5, -1, -10), TrackingCamera.transform.position);
        Assert.Equal(17f, Camera.main.orthographicSize);

        // One player left: centred on it, at the minimum size.
        Tracked(PlayerIndex.Two).Kill();
        Frames(1);
        Assert.Equal(new Vector3(-10, 2, -10), TrackingCamera.transform.position);
        Assert.Equal(5f, Camera.main.orthographicSize);
    }

    [Fact]
    public void StickRunsAJumpsOnlyWhenGroundedAndXIsTheActionButton()
    {
        Match(PlayerIndex.One);
        Player player = Tracked(PlayerIndex.One);
        var body = player.GetComponent<Rigidbody2D>();
        var control = player.GetComponent<Platformer2DUserControl>();
        var ground = new Collision2D(new GameObject("Ground"));

        // A full left stick gives an x velocity of -5 and leaves y unchanged.
        Pad(PlayerIndex.One, stickX: -1);
        Frames(1);
        Assert.Equal(new Vector2(-5, 0), body.velocity);

        // In the air, A does nothing.
        Pad(PlayerIndex.One, new GamePadButtons { A = ButtonState.Pressed });
        Frames(1);
        Assert.Equal(0f, body.velocity.y);

        // Grounded, but A is still held from before: no new press.
        player.gameObject.SendMessage("OnCollisionStay2D", ground);
        Frames(1);
        Assert.Equal(0f, body.velocity.y);

        // A is released for one frame, and the ground contact is sent again just before the new
        // press, so the jump frame sees both a fresh press and a grounded player; the jump sets
        // the y velocity to 10.
        Pad(PlayerIndex.One);
        Frames(1);
        player.gameObject.SendMessage("OnCollisionStay2D", ground);
        Pad(PlayerIndex.One, new GamePadButtons { A = ButtonState.Pressed, X = ButtonState.Pressed });
        Frames(1);
        Assert.Equal(10f, body.velocity.y);
        Assert.True(control.IsActionButtonDown);
        // No frame runs between this and the next assertion, so the test expects
        // IsActionButtonDown to follow the pad state at once.
        Pad(PlayerIndex.One);
        Assert.False(control.IsActionButtonDown);
    }
}
