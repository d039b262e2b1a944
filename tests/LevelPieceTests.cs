/*
 * Builds single level pieces from bare game objects, sets their serialized fields through
 * Host.SetField, and then steps frames or sends collision and trigger messages straight to them to
 * check what each piece does. Helpers build pieces, lifts, vanishing platforms and a seesaw with
 * the same field layout for every test that uses them. Track and OnOff sample a piece after each
 * half-second frame. Tests that need players start a match first, and PlayerOne reads player one's
 * collider afresh on each use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XInputDotNetPure;
using Xunit;

public class LevelPieceTests : SceneTest
{
    /// <summary>
    /// Makes a game object with the given name at the given position, the origin by default, and
    /// returns its newly added T component.
    /// </summary>
    static T Piece<T>(string name, Vector3 position = default) where T : Component
    {
        var piece = new GameObject(name);
        piece.transform.position = position;
        return piece.AddComponent<T>();
    }

    static Collider2D PlayerOne
    {
        get { return Tracked(PlayerIndex.One).GetComponent<BoxCollider2D>(); }
    }

    [Fact]
    public void CanonFiresAlongItsTurningBarrelAndBulletsFlyEndAndKill()
    {
        Match(PlayerIndex.One);
        // The bullet prefab is tagged and given a Bullet component so that every fired copy can be
        // counted with FindGameObjectsWithTag.
        GameObject bullet = Scenes.Prefab("Bullet");
        bullet.tag = "Bullet";
        bullet.AddComponent<Bullet>();
        var canon = Piece<Canon>("Canon");
        Host.SetField(canon, "bullet", bullet.transform);
        Host.SetField(canon, "rotationPerSec", 90f);
        Host.SetField(canon, "_4WayShooter", true);
        Host.SetField(canon, "BulletSpeed", 2f);
        Host.SetField(canon, "BulletLifeTime", 0.5f);

        // There is no shot after half a second; after 1.25 seconds four shots exist, each 0.5 from
        // the canon, which at speed 2 is the distance covered in one 0.25 second frame.
        Frames(1, 0.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
        Frames(1, 0.5f);
        Frames(1, 0.25f);
        var shots = GameObject.FindGameObjectsWithTag("Bullet").Select(b => b.transform.position).ToList();
        // The four shots come from _4WayShooter; at rotationPerSec 90, the barrel has turned 90
        // degrees by the one-second mark.
        Assert.Equal(4, shots.Count);
        // Fired with the barrel turned 90 degrees: up first, then 90, 180 and -90 further.
        Near(new Vector3(0, 0.5f), shots[0]);
        Near(new Vector3(-0.5f, 0), shots[1]);
        Near(new Vector3(0, -0.5f), shots[2]);
        Near(new Vector3(0.5f, 0), shots[3]);
        // Another 0.3 seconds takes every shot past its 0.5 second life, so none remain.
        Frames(1, 0.3f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));

        // A copy made straight from the prefab keeps a LifeTime of 5; hitting another bullet
        // leaves that unchanged, while hitting a player kills the player and drops LifeTime to 0.
        Bullet shot = Object.Instantiate(bullet).GetComponent<Bullet>();
        shot.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Object.Instantiate(bullet)));
        Assert.Equal(5f, shot.LifeTime);
        shot.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(PlayerOne.gameObject));
        Assert.Null(Tracked(PlayerIndex.One));
        Assert.Equal(0f, shot.LifeTime);
    }

    [Fact]
    public void DeathTrapSnapsOnItsIntervalAndTrapsKill()
    {
        Match(PlayerIndex.One, PlayerIndex.Two);
        var trap = new GameObject("Trap");
        Animator animator = trap.AddComponent<Animator>();
        trap.AddComponent<DeathTrap>().idleTime = 3;

        // The test expects no snap after 1.5 seconds, the first Snap trigger by 2 seconds, no
        // second trigger from a single 5 second frame, and the second one on the following 0.25
        // second frame.
        Frames(1, 1.5f);
        Assert.Empty(animator.triggers);
        Frames(1, 0.5f);
        Assert.Equal(new[] { "Snap" }, animator.triggers);
        Frames(1, 5f);
        Assert.Single(animator.triggers);
        Frames(1, 0.25f);
        Assert.Equal(2, animator.triggers.Count);

        // The trap's trigger kills player one; a DeathTrigger pit kills player two and prints the
        // name of the object it killed.
        trap.SendMessage("OnTriggerEnter2D", PlayerOne);
        Assert.Null(Tracked(PlayerIndex.One));
        Collider2D two = Tracked(PlayerIndex.Two).GetComponent<BoxCollider2D>();
        Assert.Contains("Killed Player(Clone).", Printed(() => Piece<DeathTrigger>("Pit").gameObject.SendMessage("OnTriggerEnter2D", two)));
        Assert.Null(Tracked(PlayerIndex.Two));
    }

    [Fact]
    public void BlocksLayTheirTilesFitTheColliderAndTreadmillsPush()
    {
        // The tile prefab gets a SpriteRenderer because the treadmill tiles are checked for flipX
        // through their renderers.
        GameObject tile = Scenes.Prefab("Tile");
        tile.AddComponent<SpriteRenderer>();
        var block = Piece<BoxCollider2D>("Block", new Vector3(1, 1)).gameObject.AddComponent<Plattform>();
        Host.SetField(block, "tile", new[] { tile.transform });
        Host.SetField(block, "height", 2);
        var hazard = Piece<BoxCollider2D>("Hazard").gameObject.AddComponent<Hazard>();
        Host.SetField(hazard, "tile", tile.transform);
        Host.SetField(hazard, "width", 4);
        var treadmills = new Dictionary<TreadmillDirection, Treadmill>();
        // The left and right treadmills are built the same way, and each of the three tile fields
        // gets its own copy of the tile.
        foreach (TreadmillDirection direction in new[] { TreadmillDirection.Left, TreadmillDirection.Right })
        {
            var treadmill = Piece<BoxCollider2D>("Treadmill").gameObject.AddComponent<Treadmill>();
            Host.SetField(treadmill, "direction", direction);
            Host.SetField(treadmill, "speed", 1f);
            foreach (string field in new[] { "tile", "leftTile", "rightTile" })
                Host.SetField(treadmill, field, Object.Instantiate(tile).transform);
            treadmills[direction] = treadmill;
        }
        Frames(1);

        // Six tiles with the last at (3,0), together with a 3 by 2 collider offset by (1.5,-1),
        // mean three columns of two rows laid right and down from the block at (1,1); the offset
        // is half the size with y negated.
        Assert.Equal(6, block.transform.childCount);
        Assert.Equal(new Vector3(3, 0), block.transform.GetChild(5).position);
        Assert.Equal(new Vector2(1.5f, -1), block.GetComponent<BoxCollider2D>().offset);
        Assert.Equal(new Vector2(3, 2), block.GetComponent<BoxCollider2D>().size);
        // The hazard of width 4 at the origin lays one row of four tiles, the last at x 3, under a
        // 4 by 1 collider offset by (2,-0.5).
        Assert.Equal(4, hazard.transform.childCount);
        Assert.Equal(new Vector3(3, 0), hazard.transform.GetChild(3).position);
        Assert.Equal(new Vector2(2, -0.5f), hazard.GetComponent<BoxCollider2D>().offset);
        Assert.Equal(new Vector2(4, 1), hazard.GetComponent<BoxCollider2D>().size);

        Treadmill left = treadmills[TreadmillDirection.Left], right = treadmills[TreadmillDirection.Right];
        Assert.Equal(new Vector3(1, 0), left.transform.GetChild(0).position);
        // Only the left treadmill flips its tiles.
        Assert.All(left.GetComponentsInChildren<SpriteRenderer>(), tileRenderer => Assert.True(tileRenderer.flipX));
        Assert.All(right.GetComponentsInChildren<SpriteRenderer>(), tileRenderer => Assert.False(tileRenderer.flipX));
        Assert.Equal(new Vector2(50, -13) / 32f, left.GetComponent<BoxCollider2D>().offset);
        Assert.Equal(new Vector2(46, -13) / 32f, right.GetComponent<BoxCollider2D>().offset);
        Assert.Equal(new Vector2(82, 25) / 32f, right.GetComponent<BoxCollider2D>().size);

        // The left treadmill at speed 1 sets the crate's x velocity to -2; after two contacts with
        // the right one, the crate ends at 2.
        var body = Piece<Rigidbody2D>("Crate");
        left.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(body.gameObject));
        Assert.Equal(new Vector2(-2, 0), body.velocity);
        right.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(body.gameObject));
        right.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(body.gameObject));
        Assert.Equal(new Vector2(2, 0), body.velocity);
    }

    /// <summary>
    /// Creates a MovingPlattform at the origin with its direction, Speed and both Point fields set;
    /// point1 and point2 default to 1.
    /// </summary>
    static MovingPlattform Lift(MoveDirection direction, float speed, int point1 = 1, int point2 = 1)
    {
        var lift = Piece<MovingPlattform>("Lift");
        Host.SetField(lift, "direction", direction);
        Host.SetField(lift, "Speed", speed);
        Host.SetField(lift, "Point1", point1);
        Host.SetField(lift, "Point2", point2);
        return lift;
    }

    /// <summary>The lowest and highest x or y the lift reaches in these frames of half a second.</summary>
    static float[] Track(MovingPlattform lift, int frames)
    {
        var seen = new List<float>();
        for (int i = 0; i < frames; i++)
        {
            Frames(1, 0.5f);
            Vector3 at = lift.transform.position;
            // Adding x and y gives the lift's place along its single axis, because the other
            // coordinate stays 0 for a lift built at the origin.
            seen.Add(at.x + at.y);
        }
        return new[] { seen.Min(), seen.Max() };
    }

    [Fact]
    public void MovingPlattformGoesBetweenItsEndsCarriesRidersAndMakesOneTripWhenTriggered()
    {
        Match(PlayerIndex.One);
        // Points 1 and 2 at speed 1 put the ends at -1 and 2; one half-second frame moves 0.5,
        // which is how far Track sees each end overshot.
        MovingPlattform lift = Lift(MoveDirection.horizontal, 1, point2: 2);
        // Each end is passed by up to one step before it turns.
        Assert.Equal(new[] { -1.5f, 2.5f }, Track(lift, 20));

        Player rider = Tracked(PlayerIndex.One);
        // A rider that has entered the lift's collision moves by the same step as the lift in the
        // next frame; once killed, it is no longer carried.
        lift.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(rider.gameObject));
        Vector3 from = rider.transform.position, liftFrom = lift.transform.position;
        Frames(1, 0.5f);
        Assert.Equal(lift.transform.position - liftFrom, rider.transform.position - from);
        rider.Kill();
        from = rider.transform.position;
        Frames(1, 0.5f);
        Assert.Equal(from, rider.transform.position);
        // Contact from an object that is not a player prints nothing on enter or exit.
        var crate = new GameObject("Crate");
        Assert.Equal("", Printed(() =>
        {
            lift.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(crate));
            lift.gameObject.SendMessage("OnCollisionExit2D", new Collision2D(crate));
        }));

        // A triggered run goes to one end, to the other, and halts a step after turning back.
        MovingPlattform horizontal = Lift(MoveDirection.horizontal, 0);
        // Speed is 0, so all motion here comes from Trigger(1); the horizontal lift halts at x -1
        // and the vertical one at y 1.
        horizontal.Trigger(1);
        Assert.Equal(new[] { -1.5f, 1.5f }, Track(horizontal, 30));
        Assert.Equal(new Vector3(-1, 0), horizontal.transform.position);
        MovingPlattform vertical = Lift(MoveDirection.vertical, 0);
        vertical.Trigger(1);
        Assert.Equal(new[] { -1.5f, 1.5f }, Track(vertical, 30));
        Assert.Equal(new Vector3(0, 1), vertical.transform.position);
    }

    [Fact]
    public void MovingPlattformLaysItsRailsWhenVisualized()
    {
        // With visualize on and points 2 and 3, one frame lays five rail pieces under a holder
        // named after the lift, with the left end at x 8 and the right end at x 12 for a lift at x
        // 10, all at z 1.
        MovingPlattform lift = Lift(MoveDirection.horizontal, 0, 2, 3);
        lift.transform.position = new Vector3(10, 0);
        Host.SetField(lift, "visualize", true);
        foreach (string rail in new[] { "railHLeft", "railHCenter", "railHRight" })
            Host.SetField(lift, rail, Scenes.Prefab(rail).transform);
        Frames(1);

        Transform rails = GameObject.Find("DesignHolder for Lift").transform;
        Assert.Equal(5, rails.childCount);
        Assert.Equal("railHLeft(Clone)", rails.GetChild(0).gameObject.name);
        Assert.Equal(new Vector3(8, 0, 1), rails.GetChild(0).position);
        Assert.Equal("railHCenter(Clone)", rails.GetChild(3).gameObject.name);
        Assert.Equal("railHRight(Clone)", rails.GetChild(4).gameObject.name);
        Assert.Equal(new Vector3(12, 0, 1), rails.GetChild(4).position);
    }

    static VanishingPlattform Vanishing(bool timed, bool active)
    {
        // Builds a vanishing platform with a collider and one child SpriteRenderer, whose colour
        // OnOff checks; it stays on for 1 second and off for 0.5.
        var platform = Piece<BoxCollider2D>("Vanishing").gameObject.AddComponent<VanishingPlattform>();
        Piece<SpriteRenderer>("Tile").transform.parent = platform.transform;
        Host.SetField(platform, "timed", timed);
        Host.SetField(platform, "isActive", active);
        Host.SetField(platform, "ActiveTime", 1f);
        Host.SetField(platform, "InactiveTime", 0.5f);
        return platform;
    }

    static bool[] OnOff(VanishingPlattform platform, int frames)
    {
        var states = new bool[frames];
        for (int i = 0; i < frames; i++)
        {
            Frames(1, 0.5f);
            // Each sample pairs the collider's enabled state with the tile colour: white when on,
            // red when off.
            states[i] = platform.GetComponent<BoxCollider2D>().enabled;
            Assert.Equal(states[i] ? Color.white : Color.red, platform.GetComponentsInChildren<SpriteRenderer>()[0].color);
        }
        return states;
    }

    [Fact]
    public void VanishingPlattformSwitchesOnItsTimesOrForTheTriggeredTime()
    {
        // Timed and active, the platform is on for two half-second frames (ActiveTime 1), off for
        // one (InactiveTime 0.5), and then repeats.
        Assert.Equal(new[] { true, true, false, true, true, false }, OnOff(Vanishing(true, true), 6));

        Host.Reset();
        VanishingPlattform triggered = Vanishing(false, false);
        // Untimed and inactive, it stays off until Trigger(1), then stays on for three samples and
        // goes off again.
        Assert.Equal(new[] { false, false }, OnOff(triggered, 2));
        triggered.Trigger(1);
        Assert.Equal(new[] { true, true, true, false, false }, OnOff(triggered, 5));
    }

    [Fact]
    public void FallFallDropsLandsAndClimbsBackToRest()
    {
        // The block sits inside a holder at (3,5), so its localPosition measures how far it has
        // dropped from rest.
        var holder = new GameObject("Holder");
        holder.transform.position = new Vector3(3, 5);
        var body = Piece<Rigidbody2D>("Block", holder.transform.position);
        body.transform.parent = holder.transform;
        var block = body.gameObject.AddComponent<FallFall>();
        Host.SetField(block, "FallFallParticle", Scenes.Prefab("Dust").transform);
        Frames(1);

        // Activating frees only y movement and starts a downward velocity; landing freezes
        // everything and places the Dust at the holder plus the local drop, (3,5) + (0,-2) =
        // (3,3).
        block.Activate();
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation, body.constraints);
        Assert.True(body.velocity.y < 0);
        block.transform.localPosition = new Vector3(0, -2);
        block.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Floor")));
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, body.constraints);
        Assert.Equal(new Vector3(3, 3), GameObject.Find("Dust(Clone)").transform.position);

        // From -2 the block climbs to -0.5 after 1.5 seconds and is back at 0 a second later,
        // where it stays without printing "accending".
        Frames(3, 0.5f);
        Assert.Equal(new Vector3(0, -0.5f), block.transform.localPosition);
        Frames(2, 0.5f);
        Assert.Equal(Vector3.zero, block.transform.localPosition);
        Assert.DoesNotContain("accending", Printed(() => Frames(3, 0.5f)));
        Assert.Equal(Vector3.zero, block.transform.localPosition);

        // A player who stood on the idle block does not stop its next drop.
        block.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Witch")));
        block.Activate();
        Frames(1, 0.5f);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation, body.constraints);
    }

    [Fact]
    public void TrampolineBouncesOnlyAFallingPlayer()
    {
        Match(PlayerIndex.One);
        var body = PlayerOne.GetComponent<Rigidbody2D>();
        var trampoline = Piece<Trampoline>("Trampoline").gameObject;
        // A rising player keeps its velocity; a player falling at -3 is sent up at 10.
        body.velocity = new Vector2(0, 1);
        trampoline.SendMessage("OnTriggerEnter2D", PlayerOne);
        Assert.Equal(1f, body.velocity.y);
        body.velocity = new Vector2(0, -3);
        trampoline.SendMessage("OnTriggerEnter2D", PlayerOne);
        Assert.Equal(10f, body.velocity.y);
    }

    /// <summary>Anchors 2 to each side with their ropes, platforms hanging 3 below them.</summary>
    static WippeBase Seesaw()
    {
        // The root also gets a LineRenderer, whose second point the seesaw test expects at Anker2.
        var seesaw = Piece<LineRenderer>("Seesaw").gameObject.AddComponent<WippeBase>();
        foreach (var (part, x, y) in new[] { ("Anker1", -2, 0), ("Anker2", 2, 0), ("Wippe1", -2, -3), ("Wippe2", 2, -3) })
        {
            var go = new GameObject(part);
            go.transform.parent = seesaw.transform;
            go.transform.localPosition = new Vector3(x, y);
            if (y == 0)
                go.AddComponent<LineRenderer>();
            else
                go.AddComponent<WippePlatform>();
            // Each part is also stored in the seesaw field of the same name.
            Host.SetField(seesaw, part, go.transform);
        }
        return seesaw;
    }

    [Fact]
    public void SeesawDrawsItsRopesSinksTheLoadedSideHoldsBothAndLevelsEmpty()
    {
        WippeBase seesaw = Seesaw();
        var parts = new Dictionary<string, Transform>();
        foreach (string part in new[] { "Anker1", "Anker2", "Wippe1", "Wippe2" })
            parts[part] = GameObject.Find(part).transform;
        var witch = new GameObject("Witch") { tag = "Player" }.AddComponent<BoxCollider2D>();
        // Before each frame, a stay message carrying the witch's collider goes to every loaded
        // side; an empty list leaves both sides unloaded.
        void Run(int frames, params string[] loaded)
        {
            for (int i = 0; i < frames; i++)
            {
                foreach (string side in loaded)
                    parts[side].gameObject.SendMessage("OnTriggerStay2D", witch);
                Frames(1);
            }
        }

        Run(1, "Wippe1", "Wippe2");
        LineRenderer rope = parts["Anker1"].GetComponent<LineRenderer>();
        // Anker1's rope runs from its platform up to the anchor.
        Assert.Equal(parts["Wippe1"].position, rope.GetPosition(0));
        Assert.Equal(parts["Anker1"].position, rope.GetPosition(1));
        Assert.Equal(parts["Anker2"].position, seesaw.GetComponent<LineRenderer>().GetPosition(1));

        // After 100 frames with only Wippe1 loaded, Wippe2 has risen to about -1 while the two
        // heights still sum to -6, so both sides have moved equal amounts from -3 in opposite
        // directions.
        Run(100, "Wippe1");
        float low = parts["Wippe1"].localPosition.y;
        Assert.InRange(parts["Wippe2"].localPosition.y, -1f, -0.94f);
        Assert.Equal(-6f, low + parts["Wippe2"].localPosition.y, 3);
        // Loading both sides holds the heights where they are; 300 frames with no load bring both
        // back to about -3.
        Run(10, "Wippe2", "Wippe1");
        Assert.Equal(low, parts["Wippe1"].localPosition.y);
        Run(300);
        Assert.Equal(-3f, parts["Wippe1"].localPosition.y, 1);
        Assert.Equal(-3f, parts["Wippe2"].localPosition.y, 1);
    }

    [Fact]
    public void InteractiveButtonLightsUnderAPlayerAndTheActionButtonStartsItsEvent()
    {
        Match(PlayerIndex.One);
        var button = Piece<InteractiveButton>("Button");
        var light = new GameObject("Light");
        light.transform.parent = button.transform;
        MovingPlattform lift = Lift(MoveDirection.horizontal, 0);
        button.press.AddListener(() => lift.Trigger(1));
        Frames(1);
        Assert.False(light.activeSelf);

        // A player inside lights the button for the next frame, the lift stays put without X, and
        // two frames without the player turn the light off again.
        button.gameObject.SendMessage("OnTriggerStay2D", PlayerOne);
        Frames(1);
        Assert.True(light.activeSelf);
        Assert.Equal(Vector3.zero, lift.transform.position);
        Frames(2);
        Assert.False(light.activeSelf);

        // With X held while the player stays on the button, the press event triggers the lift,
        // which then moves right.
        Pad(PlayerIndex.One, new GamePadButtons { X = ButtonState.Pressed });
        button.gameObject.SendMessage("OnTriggerStay2D", PlayerOne);
        Frames(1);
        Assert.True(lift.transform.position.x > 0);
    }

    [Fact]
    public void TriggerZoneFiresEnterStayAndExit()
    {
        var zone = Piece<Trigger>("Zone");
        var heard = new List<string>();
        foreach (string name in new[] { "Enter", "Stay", "Exit" })
        {
            // Enter, Stay and Exit each get their own event, which records its name.
            var zoneEvent = new Trigger.TriggerEvent();
            zoneEvent.AddListener(() => heard.Add(name));
            Host.SetField(zone, name, zoneEvent);
        }
        Frames(1);
        // After one frame the zone has a trigger BoxCollider2D, although the test never adds one.
        Assert.True(zone.GetComponent<BoxCollider2D>().isTrigger);
        var crate = Piece<BoxCollider2D>("Crate");
        foreach (string message in new[] { "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D" })
            zone.gameObject.SendMessage(message, crate);
        Assert.Equal(new[] { "Enter", "Stay", "Exit" }, heard);
    }

    [Fact]
    public void PortalSendsThePlayerInsideToItsPartner()
    {
        Match(PlayerIndex.One);
        var portals = new List<Portal>();
        // Two id 1 portals stand at x 0 and 10 and an id 2 portal at x 20, so the portal at 0 must
        // pair with the other id 1 portal at 10.
        foreach (var (id, x) in new[] { (2, 20), (1, 0), (1, 10) })
        {
            var portal = Piece<Portal>("Portal", new Vector3(x, 0));
            portal.gameObject.tag = "Portal";
            Host.SetField(portal, "id", id);
            Host.SetField(portal, "portalEntry", Scenes.Prefab("Entry").transform);
            Host.SetField(portal, "portalExit", Scenes.Prefab("Exit").transform);
            portals.Add(portal);
        }
        Frames(1);
        Portal from = portals[1];
        Transform player = PlayerOne.transform;

        // Until a player enters, DoPortal moves nothing and spawns no Exit copy; after the player
        // exits, it again moves nothing.
        from.DoPortal();
        Assert.Null(GameObject.Find("Exit(Clone)"));
        from.gameObject.SendMessage("OnTriggerEnter2D", PlayerOne);
        from.DoPortal();
        Assert.Equal(new Vector3(10, 0), player.position);
        Assert.Equal(new Vector3(10, 0), GameObject.Find("Exit(Clone)").transform.position);

        from.gameObject.SendMessage("OnTriggerExit2D", PlayerOne);
        player.position = Vector3.zero;
        from.DoPortal();
        Assert.Equal(Vector3.zero, player.position);
        // SpawnParticles places an Entry copy at this portal's own position.
        from.SpawnParticles();
        Assert.Equal(Vector3.zero, GameObject.Find("Entry(Clone)").transform.position);
    }

    [Fact]
    public void EditorMarkersDrawWhatEachPieceMarks()
    {
        var spawn = Piece<SpawnPoint>("Spawn", new Vector3(1, 2));
        Host.SetField(spawn, "index", PlayerIndex.Two);
        Piece<ItemSpawner>("Spot", new Vector3(3, 4));
        Host.SetField(Piece<Hazard>("Hazard"), "width", 4);
        Host.SetField(Piece<Plattform>("Block", new Vector3(0, 1)), "height", 2);
        Host.SetField(Piece<Treadmill>("Treadmill"), "width", 5);
        MovingPlattform lift = Lift(MoveDirection.vertical, 0, 2, 3);
        lift.transform.position = new Vector3(10, 0);
        Seesaw();

        // Each draw call prints one line, so drawn holds the calls in the order the pieces are
        // asked to draw.
        string[] drawn = Printed(() =>
        {
            foreach (string name in new[] { "Spawn", "Spot", "Hazard", "Block", "Treadmill", "Lift", "Seesaw" })
                GameObject.Find(name).SendMessage("OnDrawGizmos");
        }).Split('\n');

        Assert.Contains("Gizmos.DrawIcon (1, 2, 0) spawn2.psd", drawn[0]);
        Assert.Contains("Gizmos.DrawIcon (3, 4, 0) ItemSpawn.psd", drawn[1]);
        // Cubes are centred half their size right and down from each piece, so the block at (0,1)
        // with height 2 is centred at (1.5,0); the hazard is red, the block gray and the treadmill
        // green.
        Assert.Contains("Gizmos.DrawCube (2, -0.5, 0) (4, 1, 0) RGBA(1, 0, 0, 1)", drawn[2]);
        Assert.Contains("Gizmos.DrawCube (1.5, 0, 0) (3, 2, 0) RGBA(0.5, 0.5, 0.5, 1)", drawn[3]);
        Assert.Contains("Gizmos.DrawCube (2.5, -0.5, 0) (5, 1, 0) RGBA(0, 1, 0, 1)", drawn[4]);
        Assert.Contains("Gizmos.DrawLine (10.5, 1.5, 0) (10.5, -3.5, 0)", drawn[5]);
        Assert.Contains("Gizmos.DrawWireSphere (0, -1, 0) 0.2", drawn[8]);
        Assert.Contains("Gizmos.DrawWireSphere (0, -5, 0) 0.2", drawn[9]);
    }
}
