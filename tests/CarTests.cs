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
        // The ground is at y = 0: 0 at the ray's full length, 1 at the wheel.
        Assert.All(controller.wheels, wheel => Assert.Equal(1 - wheel.transform.position.y / wheel.rayLength, wheel.distancePercentage, 3));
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

    [Fact]
    public void SteeringGivesAckermannAnglesToTheFrontWheelsOnlyAndWidensWithSpeed()
    {
        Input.SetAxis("Horizontal", 1);
        PlayerLoop.Step();
        // At rest the radius is 2: the outer (left) wheel gets atan(2/2.5), the inner atan(2/1.5).
        Assert.Equal(38.66f, controller.wheels[3].steerAngle, 2);
        Assert.Equal(53.13f, controller.wheels[2].steerAngle, 2);
        Assert.Equal(0f, controller.wheels[0].steerAngle);
        Assert.Equal(0f, controller.wheels[1].steerAngle);

        Input.SetAxis("Horizontal", -1);
        body.velocity = new Vector3(-40, 0, 0);
        PlayerLoop.Step();
        // Half of top speed gives a radius of about 21, and the left wheel is now the inner one.
        Assert.InRange(controller.currentTurnRadius, 20.5f, 21.5f);
        Assert.InRange(controller.wheels[3].steerAngle, -6f, -5f);
        Assert.True(controller.wheels[3].steerAngle < controller.wheels[2].steerAngle);
    }

    [Fact]
    public void SpeedIsShownCappedAndPlaysTheEffectAbove170()
    {
        PlayerLoop.Step(50);
        body.velocity = new Vector3(-10, 0, 0);
        PlayerLoop.Step();
        Assert.Equal("36 Kmh", controller.displayVitesseKmh.text);
        Assert.False(controller.particleSpeedEffect.isPlaying);
        Assert.Equal(new Vector3(0, -0.3f, 0).ToString(), body.centerOfMass.ToString());

        body.velocity = new Vector3(-100, 0, 0);
        PlayerLoop.Step();
        Assert.Equal("360 Kmh", controller.displayVitesseKmh.text);
        Assert.InRange(body.velocity.magnitude, 79.5f, 80.5f);
        Assert.True(controller.particleSpeedEffect.isPlaying);

        body.velocity = new Vector3(-40, 0, 0);
        PlayerLoop.Step();
        Assert.False(controller.particleSpeedEffect.isPlaying);
    }

    [Fact]
    public void RearWingBreaksAtTheBarrierOnlyAbove30Kmh()
    {
        PlayerLoop.Step(50);
        // The detector sits 1.3 ahead of the car and the barrier's face at x = -39.5, within its 3.
        car.transform.position = new Vector3(-36, car.transform.position.y, 0);
        body.velocity = new Vector3(-5, 0, 0);
        PlayerLoop.Step();
        Assert.NotNull(GameObject.Find("aileR"));
        Assert.Null(GameObject.Find("aileR_broken"));

        body.velocity = new Vector3(-10, 0, 0);
        PlayerLoop.Step();
        Assert.Null(GameObject.Find("aileR"));
        Assert.NotNull(GameObject.Find("aileR_broken"));
        Assert.Null(GameObject.Find("aileRDetector"));

        PlayerLoop.Step(749);
        Assert.NotNull(GameObject.Find("aileR_broken"));
        PlayerLoop.Step();
        Assert.Null(GameObject.Find("aileR_broken"));
    }

    [Fact]
    public void CameraZoneFlagIsSetInsideAndClearedOnExit()
    {
        PlayerLoop.Step();
        car.transform.position = new Vector3(-15, car.transform.position.y, 0);
        PlayerLoop.Step();
        Assert.True(controller.fkCameraSwitch);
        PlayerLoop.Step();
        Assert.True(controller.fkCameraSwitch);

        car.transform.position = new Vector3(-5, car.transform.position.y, 0);
        PlayerLoop.Step();
        Assert.False(controller.fkCameraSwitch);
    }

    [Fact]
    public void ChaseCameraSwitchesOffsetsInTheAirAndRotationInZones()
    {
        CameraFollow01 camera = GameObject.Find("camera").GetComponent<CameraFollow01>();
        PlayerLoop.Step(100);
        Assert.False(camera.activeWorldPosition);
        Assert.True(camera.activeLookAt);
        // Local offset (6, 2, 0), facing the car.
        Assert.True((camera.transform.position - (car.transform.position + new Vector3(6, 2, 0))).magnitude < 0.05f);
        Vector3 toCar = (car.transform.position - camera.transform.position).normalized;
        Assert.Equal(1f, Dot(camera.transform.forward, toCar), 3);

        // In the zone the camera takes the car's rotation times offsetRotation.
        car.transform.position = new Vector3(-15, car.transform.position.y, 0);
        PlayerLoop.Step(100);
        Assert.False(camera.activeLookAt);
        Assert.Equal(1f, Dot(camera.transform.forward, camera.offsetRotation * new Vector3(0, 0, 1)), 3);

        // Held up out of the wheels' reach: the world offset (6, 3, 0).
        car.transform.position = new Vector3(0, 20, 0);
        Physics.gravity = Vector3.zero;
        PlayerLoop.Step(60);
        Assert.True(camera.activeWorldPosition);
        Assert.InRange(camera.transform.position.y - car.transform.position.y, 2.7f, 3.3f);
    }
}
