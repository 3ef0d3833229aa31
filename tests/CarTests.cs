using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// The car of the example's scene: its suspension and drive, its controller, its rear wing and the
/// camera zones.
/// </summary>
public class CarTests : SceneTest
{
    const string Accelerate = "<Gamepad>/buttonSouth", Brake = "<Gamepad>/buttonWest";

    readonly GameObject car;
    Rigidbody body => car.GetComponent<Rigidbody>();
    CarController_01 controller => car.GetComponent<CarController_01>();

    public CarTests()
    {
        car = CarScene.Build();
    }

    [Fact]
    public void CarSettlesOnItsWheelsThenDrivesAndBrakes()
    {
        PlayerLoop.Step(100);
        Assert.All(controller.wheels, wheel => Assert.True(wheel.groundTouch));
        // The box's bottom (0.25 under the root) stays clear of the ground.
        Assert.InRange(car.transform.position.y, 0.4f, 0.6f);
        Assert.InRange(body.velocity.magnitude, 0f, 0.05f);

        InputSystem.Press(Accelerate);
        PlayerLoop.Step(50);
        // Four wheels of 300 push 150 kg along their -right, 8 m/s² for 1 s.
        Assert.InRange(body.velocity.x, -8.5f, -7.5f);
        Assert.InRange(System.Math.Abs(body.velocity.z), 0f, 0.01f);

        InputSystem.Release(Accelerate);
        float released = body.velocity.x;
        PlayerLoop.Step(10);
        Assert.Equal(released, body.velocity.x, 1);

        InputSystem.Press(Brake);
        PlayerLoop.Step(25);
        Assert.InRange(body.velocity.x, released + 3.5f, released + 4.5f);
    }

    [Fact]
    public void GripOpposesTheWheelsSidewaysSpeed()
    {
        PlayerLoop.Step(100);
        body.velocity = new Vector3(0, 0, 3);
        PlayerLoop.Step(10);
        Assert.InRange(body.velocity.z, 0f, 1f);
    }
}
