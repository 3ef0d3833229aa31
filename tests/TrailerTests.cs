/*
 * Builds the car scene, finds the trailer by its tag and lets it settle for 50 steps, then drives
 * the coupling with the K and space keys and the gamepad buttons. Press holds a key for exactly
 * one step and then lifts it. The tests check that the joint attaches to the car's body at a fixed
 * anchor and that the trailer follows the car. A released trailer is removed 500 steps (10 s)
 * after release unless it is coupled again, and the trailer's wheels lift and brake only while the
 * attached flag is set.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// The trailer of the example's scene: coupling with K, release with Space, and its wheels.
/// </summary>
public class TrailerTests : SceneTest
{
    readonly GameObject car, trailer;
    readonly ConfJointTest coupling;

    public TrailerTests()
    {
        car = CarScene.Build();
        trailer = GameObject.FindGameObjectWithTag("chariot");
        coupling = trailer.GetComponent<ConfJointTest>();
        // The 50 steps let the trailer settle on its wheels before any test reads its parked
        // height.
        PlayerLoop.Step(50);
    }

    void Press(string key)
    {
        Input.SetKey(key, true);
        PlayerLoop.Step();
        Input.SetKey(key, false);
    }

    [Fact]
    public void KCouplesTheTrailerAndSpaceReleasesItUntilItIsDestroyed()
    {
        Press("k");
        ConfigurableJoint joint = trailer.GetComponent<ConfigurableJoint>();
        Assert.True(coupling.attached);
        Assert.Same(car.GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal(new Vector3(1.4f, 0.9f, 0).ToString(), joint.connectedAnchor.ToString());
        Assert.Equal(ConfigurableJointMotion.Locked, joint.yMotion);

        InputSystem.Press("<Gamepad>/buttonSouth");
        PlayerLoop.Step(50);
        // After 50 steps of acceleration, the trailer still sits on the anchor taken from the
        // car's local space.
        Assert.True((trailer.transform.position - car.transform.TransformPoint(joint.connectedAnchor)).magnitude < 1e-3f);
        Assert.Equal(car.GetComponent<Rigidbody>().velocity.x, trailer.GetComponent<Rigidbody>().velocity.x, 3);

        // Released, then coupled again within 10 s: it stays.
        Press("space");
        Assert.Null(trailer.GetComponent<ConfigurableJoint>());
        // 250 steps are 5 s, inside the 10 s window; 500 further steps would pass the deadline if
        // the earlier release still counted.
        PlayerLoop.Step(250);
        Press("k");
        PlayerLoop.Step(500);
        Assert.NotNull(GameObject.FindGameObjectWithTag("chariot"));

        // Released for good: gone 10 s later.
        Press("space");
        Assert.False(coupling.attached);
        // 499 steps keep the trailer; the 500th step, 10 s after release, removes it.
        PlayerLoop.Step(499);
        Assert.NotNull(GameObject.FindGameObjectWithTag("chariot"));
        PlayerLoop.Step();
        Assert.Null(GameObject.FindGameObjectWithTag("chariot"));
    }

    [Fact]
    public void TrailerWheelsLiftAndBrakeOnlyWhileCoupled()
    {
        // Parked on its own box, with its wheels within reach of the ground.
        Rigidbody body = trailer.GetComponent<Rigidbody>();
        amortisseurRemorque[] wheels = { GameObject.Find("roueRemorque_D").GetComponent<amortisseurRemorque>(), GameObject.Find("roueRemorque_G").GetComponent<amortisseurRemorque>() };
        Assert.All(wheels, wheel => Assert.True(wheel.groundTouch));
        Assert.All(wheels, wheel => Assert.Equal(1 - wheel.transform.position.y / wheel.rayLength, wheel.distancePercentage, 3));
        float parked = trailer.transform.position.y;
        Assert.Equal(new Vector3(0.9f, -1f, 0).ToString(), body.centerOfMass.ToString());

        InputSystem.Press("<Gamepad>/buttonWest");
        PlayerLoop.Step(10);
        // Uncoupled, braking neither raises the trailer nor moves it along X.
        Assert.Equal(parked, trailer.transform.position.y, 4);
        Assert.Equal(0f, body.velocity.x, 4);
        InputSystem.Release("<Gamepad>/buttonWest");

        // Coupled (the flag that K sets), the wheels lift it and brake along +X.
        coupling.attached = true;
        PlayerLoop.Step();
        InputSystem.Press("<Gamepad>/buttonWest");
        PlayerLoop.Step(10);
        Assert.True(trailer.transform.position.y > parked + 0.01f);
        Assert.True(body.velocity.x > 1f);
    }
}
