/*
 * Tests the touch-button input manager and a set of prototype movement, raycast, thruster,
 * rotation and suspension scripts, each on objects built fresh in the scene that the base
 * constructor resets. The helpers create a bare rigidbody object, a flat ground box and a vector
 * comparison with a tolerance of 1e-3. Each test sets axes, keys or gamepad buttons, steps the
 * player loop a fixed number of times, and compares positions and velocities with values worked
 * out from a fixed step of Time.fixedDeltaTime, 0.02 s.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// The touch buttons and the prototype scripts, each in a small scene of its own.
/// </summary>
public class PrototypeTests : SceneTest
{
    /// <summary>
    /// The object gets a Rigidbody but no collider; tests that need one add it themselves.
    /// </summary>
    static GameObject Body(string name, Vector3 position)
    {
        var body = new GameObject(name);
        body.transform.position = position;
        body.AddComponent<Rigidbody>();
        return body;
    }

    /// <summary>
    /// The box is centred at y = -0.5 with a height of 1, so its top face lies at y = 0, the height
    /// the raycast and hover tests measure from.
    /// </summary>
    static void Ground() => CarScene.Box("ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));

    /// <summary>
    /// Both vectors go into the failure message, so a mismatch shows how far off the result was.
    /// </summary>
    static void AssertNear(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");

    [Fact]
    public void TouchButtonsGiveFrameStatesAndEaseTheSteer()
    {
        InputManager manager = new GameObject("input").AddComponent<InputManager>();
        TouchButton left = manager.leftButton = new GameObject("left").AddComponent<TouchButton>();
        TouchButton right = manager.rightButton = new GameObject("right").AddComponent<TouchButton>();

        right.PressDown();
        PlayerLoop.Step();
        Assert.Equal(InputManager.ButtonState.PressedDown, right.CurrentState);
        // The steer eases in by 0.02 a step while right is held: 0.02 on the press step, 0.04 on
        // the next.
        Assert.Equal(0.02f, manager.HorizontalInput, 4);
        PlayerLoop.Step();
        Assert.Equal(InputManager.ButtonState.Held, right.CurrentState);
        Assert.Equal(0.04f, manager.HorizontalInput, 4);

        // Left wins while both are held.
        left.PressDown();
        PlayerLoop.Step();
        // With both held, the value moves back toward left by one step of 0.02, from 0.04 down to
        // 0.02.
        Assert.Equal(0.02f, manager.HorizontalInput, 4);

        left.Release();
        right.Release();
        PlayerLoop.Step();
        Assert.Equal(InputManager.ButtonState.Released, left.CurrentState);
        // Released lasts for one step and becomes None on the next, while the steer drops straight
        // to 0.
        Assert.Equal(0f, manager.HorizontalInput, 4);
        PlayerLoop.Step();
        Assert.Equal(InputManager.ButtonState.None, left.CurrentState);
    }

    [Fact]
    public void RbMovementPushesAlongLocalMinusXAndYaws()
    {
        RbMovement movement = Body("rb", Vector3.zero).AddComponent<RbMovement>();
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Horizontal", 1);
        PlayerLoop.Step(2);

        // The axes are read in Update, so only the second step pushes: 1000 N for 0.02 s.
        Assert.Equal(-20f, movement.rb.velocity.x, 1);
        // Yawing 0.4° gives forward.x = sin(0.4°), which is almost exactly 0.4° expressed in
        // radians.
        Assert.Equal(0.4f * Mathf.Deg2Rad, movement.transform.forward.x, 4);
        float speed = movement.rb.velocity.magnitude;
        PlayerLoop.Step();
        // 3.6 converts m/s to km/h, so 20 m/s reads 72.
        Assert.Equal(speed * 3.6f, movement.VitesseKmH, 2);
    }

    [Fact]
    public void RbMovement02PushesFromTheActionsAndSwingsAroundItsPivot()
    {
        GameObject body = Body("rb", Vector3.zero);
        RbMovement_02 movement = body.AddComponent<RbMovement_02>();
        movement.pivotPoint = CarScene.Child("pivot", body, Vector3.zero).transform;
        // A single child at y = -0.1 serves as all three centre-of-mass markers.
        movement.centerOfMass1 = movement.centerOfMass2 = movement.centerOfMass3 = CarScene.Child("com", body, new Vector3(0, -0.1f, 0)).transform;
        movement.pivotPointDistance = 2;

        InputSystem.Press("<Gamepad>/buttonSouth");
        PlayerLoop.Step(2);
        // Holding the south button for two steps leaves a speed of 1 along -X.
        Assert.Equal(-1f, movement.rb.velocity.x, 3);
        AssertNear(new Vector3(0, -0.3f, 0), movement.rb.centerOfMass);
        InputSystem.Release("<Gamepad>/buttonSouth");

        // Steering right moves the pivot to (1, 0.3, 2) and the body turns 1° a step around it.
        Input.SetAxis("Horizontal", 1);
        PlayerLoop.Step();
        Assert.Equal(new Vector3(1, 0.3f, 2).ToString(), movement.pivotPoint.localPosition.ToString());
        Vector3 before = body.transform.position, pivot = movement.pivotPoint.position, heading = body.transform.forward;
        PlayerLoop.Step();
        // The expected position rotates the old offset from the pivot by 1° about Y, adds the
        // pivot back, then adds one step of the body's velocity.
        Vector3 swung = Quaternion.Euler(0, 1, 0) * (before - pivot) + pivot + movement.rb.velocity * Time.fixedDeltaTime;
        AssertNear(swung, body.transform.position);
        AssertNear(Quaternion.Euler(0, 1, 0) * heading, body.transform.forward);
    }

    [Fact]
    public void Raycast01MovesToTargetUnderABoxAndBackWithout()
    {
        Raycast_01 mover = new GameObject("mover").AddComponent<Raycast_01>();
        mover.target = new Vector3(0, 0, 5);
        GameObject roof = CarScene.Box("roof", new Vector3(0, 5, 0), new Vector3(4, 1, 4));
        PlayerLoop.Step(10);
        // Under the roof the mover gains 0.02 a step toward z = 5, so after 10 steps it is at 0.2.
        AssertNear(new Vector3(0, 0, 0.2f), mover.transform.position);

        roof.SetActive(false);
        PlayerLoop.Step(5);
        // Without the roof it goes back 0.02 a step: after 5 steps it has returned from 0.2 to
        // 0.1.
        AssertNear(new Vector3(0, 0, 0.1f), mover.transform.position);
    }

    [Fact]
    public void Raycast02PlacesAndTiltsItsObjectOnTheSurface()
    {
        // Rolled 90°, its ray points along +X at a wall whose face looks along -X.
        Raycast_02 mover = new GameObject("mover").AddComponent<Raycast_02>();
        mover.transform.position = new Vector3(0, 1, 0);
        mover.transform.rotation = Quaternion.Euler(0, 0, 90);
        mover.objectToPlace = new GameObject("placed").transform;
        mover.speedNormal = 50;
        CarScene.Box("wall", new Vector3(1.5f, 1, 0), new Vector3(1, 4, 4));
        Input.SetAxis("Horizontal", 1);
        PlayerLoop.Step();

        // The horizontal axis moves the mover 0.02 along Z. The placed object lands on the wall's
        // face at x = 1 (centre 1.5, width 1), with its up along the face's normal, -X.
        AssertNear(new Vector3(0, 1, 0.02f), mover.transform.position);
        AssertNear(new Vector3(1, 1, 0.02f), mover.objectToPlace.position);
        AssertNear(new Vector3(-1, 0, 0), mover.objectToPlace.up);
    }

    [Fact]
    public void Raycast03SnapsOntoTheSurfaceBelow()
    {
        Ground();
        Raycast_03 snapper = new GameObject("snapper").AddComponent<Raycast_03>();
        snapper.transform.position = new Vector3(2, 3, 1);
        PlayerLoop.Step();
        // Starting 3 above the ground top, it drops straight down to y = 0, and current matches
        // that drop, (2, 3, 1) − (2, 0, 1).
        AssertNear(new Vector3(2, 0, 1), snapper.transform.position);
        AssertNear(new Vector3(0, 3, 0), snapper.current);
    }

    [Fact]
    public void Raycast04PushesItsParentBodyUp()
    {
        Ground();
        GameObject body = Body("body", new Vector3(0, 1, 0));
        // The ray starts at the body's centre, 1 above the ground.
        CarScene.Child("point", body, Vector3.zero).AddComponent<Raycast_04>();
        PlayerLoop.Step();
        // Hit at 1 of 1.2: a spring force of 100 × (1 - 1/1.2) ≈ 16.7 N against 9.81 N of gravity.
        Assert.Equal((100 * (1 - 1 / 1.2f) - 9.81f) * Time.fixedDeltaTime, body.GetComponent<Rigidbody>().velocity.y, 3);
    }

    [Fact]
    public void Thruster1LiftsHarderNearTheGroundAndSwitchesGravity()
    {
        Ground();
        GameObject body = Body("hover", new Vector3(0, 0.7f, 0));
        ThrusterScript1 hover = body.AddComponent<ThrusterScript1>();
        hover.thrusters = new[] { body.transform };
        hover.thrusterDistance = 1;
        hover.thrusterStrength = 2000;
        Rigidbody rb = body.GetComponent<Rigidbody>();

        // 0.3 of compression: 2000 × 0.3 × 0.02 N lifts it against gravity.
        PlayerLoop.Step();
        Assert.Equal((12 - 9.81f) * Time.fixedDeltaTime, rb.velocity.y, 3);

        // Half compression or more: gravity and velocity are zeroed, then the lift alone moves it.
        body.transform.position = new Vector3(0, 0.3f, 0);
        rb.velocity = new Vector3(0, -1, 0);
        PlayerLoop.Step();
        Assert.Equal(Vector3.zero.ToString(), Physics.gravity.ToString());
        // At y = 0.3 the compression is 0.7, so the push is 2000 × 0.7 × 0.02 = 28. Because the
        // prior velocity of -1 is cleared and gravity is zero, one step leaves exactly 28 × 0.02.
        Assert.Equal(28 * Time.fixedDeltaTime, rb.velocity.y, 3);

        body.transform.position = new Vector3(0, 5, 0);
        PlayerLoop.Step();
        // Out of the thruster's 1-unit reach, gravity comes back as -9.8 rather than the -9.81
        // used elsewhere.
        Assert.Equal(-9.8f, Physics.gravity.y);
    }

    [Fact]
    public void Thruster2MovesOnlyWhileItsLastThrusterFindsGround()
    {
        Ground();
        GameObject body = Body("hover", new Vector3(0, 0.5f, 0));
        body.AddComponent<BoxCollider>();
        ThrusterScript2 hover = body.AddComponent<ThrusterScript2>();
        hover.thrusters = new[] { body.transform };
        hover.thrustLength = 1;
        Input.SetAxis("Vertical", 1);
        PlayerLoop.Step(2);
        // Two steps with the stick forward move it 0.5 along -X. groundDistance reads 0.5, the
        // body's height above the ground top.
        Assert.Equal(-0.5f, body.transform.position.x, 3);
        Assert.Equal(0.5f, hover.groundDistance, 2);

        // Off the ground the stick is no longer read: the last push goes on.
        body.transform.position = body.transform.position + new Vector3(0, 5, 0);
        PlayerLoop.Step();
        Input.SetAxis("Vertical", -1);
        PlayerLoop.Step();
        Assert.False(hover.groundHit);
        // With no ground hit, the stick's -1 is ignored and the earlier push carries it 0.5 a step
        // for two more steps, from -0.5 to -1.5.
        Assert.Equal(-1.5f, body.transform.position.x, 3);
    }

    [Fact]
    public void TransformPrototypesTurnAsTheirSummariesSay()
    {
        Rotation_01 roller = new GameObject("roller").AddComponent<Rotation_01>();
        RotationSmooth_01 yawer = new GameObject("yawer").AddComponent<RotationSmooth_01>();
        DesignAmortiLookAt looker = new GameObject("looker").AddComponent<DesignAmortiLookAt>();
        looker.lookAtTarget = new GameObject("target").transform;
        looker.lookAtTarget.position = new Vector3(0, 0, 5);
        looker.bob = new GameObject("bob").transform;
        looker.bob.rotation = Quaternion.Euler(0, 0, 30);
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        PlayerLoop.Step();

        // Rolled 0.2° about Z, then moved 10 along the new local X.
        AssertNear(Quaternion.Euler(0, 0, 0.2f) * new Vector3(10, 0, 0), roller.transform.position);
        // A tenth of the way to 60° of yaw.
        Assert.Equal(6f * Mathf.Deg2Rad, System.MathF.Asin(yawer.transform.forward.x), 3);
        // The looker sits at the origin, so facing the target at (0, 0, 5) means a forward of +Z,
        // while its up copies the 30° roll of bob.
        AssertNear(new Vector3(0, 0, 1), looker.transform.forward);
        AssertNear(looker.bob.up, looker.transform.up);
    }

    [Fact]
    public void Amortisseur02SetsTheRootVelocityAlongItsUp()
    {
        Ground();
        GameObject body = Body("body", new Vector3(0, 0.5f, 0));
        GameObject leg = CarScene.Child("leg", body, new Vector3(0, -0.2f, 0));
        leg.transform.localRotation = Quaternion.Euler(0, 0, 30);
        // The leg is rolled 30°, so its up is tilted away from vertical and the expected velocity
        // gains an X part.
        leg.AddComponent<amortisseur_02>();
        PlayerLoop.Step();
        // 10 along up, then a step of its own 1 N push and gravity.
        Vector3 up = leg.transform.up;
        AssertNear(up * 10 + (up + Physics.gravity) * Time.fixedDeltaTime, body.GetComponent<Rigidbody>().velocity);
    }
}
