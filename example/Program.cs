using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The car scene that the scripts expect, built as a scene file would hold it: plain objects, no art.
/// The car drives along -X (its wheels push along their -right); the trailer hangs behind it on +X.
/// </summary>
public static class CarScene
{
    public static GameObject Box(string name, Vector3 position, Vector3 size, bool isTrigger = false)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = size;
        collider.isTrigger = isTrigger;
        return box;
    }

    public static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>Builds the ground, the car, its camera, an FK camera zone, a barrier and the trailer; returns the car.</summary>
    public static GameObject Build()
    {
        Box("ground", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
        Box("fkZone", new Vector3(-15, 1, 0), new Vector3(6, 4, 20), true).tag = "FKCameraSwitch";
        Box("barrier", new Vector3(-40, 1, 0), new Vector3(1, 2, 20));

        GameObject car = Box("car01_OK", new Vector3(0, 0.55f, 0), new Vector3(2.4f, 0.5f, 1.4f));
        car.AddComponent<Rigidbody>().mass = 150;
        var wheels = new amortisseur_01[4];
        string[] names = { "amortisseur_RR", "amortisseur_RL", "amortisseur_FR", "amortisseur_FL" };
        for (int i = 0; i < 4; i++)
        {
            GameObject wheelObject = Child(names[i], car, new Vector3(i < 2 ? 1 : -1, -0.1f, i % 2 == 0 ? 0.6f : -0.6f));
            amortisseur_01 wheel = wheels[i] = wheelObject.AddComponent<amortisseur_01>();
            wheel.target = Child("roue", wheelObject, Vector3.zero).transform;
            wheel.wheelFrontRight = i == 2;
            wheel.wheelFrontLeft = i == 3;
            wheel.acceleration = 300;
            wheel.freinage = 300;
        }

        CarController_01 controller = car.AddComponent<CarController_01>();
        controller.wheels = wheels;
        controller.centerOfMass1 = Child("centerOfMass1", car, new Vector3(0, -0.1f, 0)).transform;
        controller.centerOfMass2 = Child("centerOfMass2", car, new Vector3(0.1f, -0.1f, 0)).transform;
        controller.centerOfMass3 = Child("centerOfMass3", car, new Vector3(-0.1f, -0.1f, 0)).transform;
        controller.displayVitesseKmh = new GameObject("vitesseText").AddComponent<Text>();
        controller.particleSpeedEffect = Child("speedEffect", car, Vector3.zero).AddComponent<ParticleSystem>();
        controller.aileR = Child("aileR", car, new Vector3(1.1f, 0.35f, 0));
        controller.aileRDestroyVersion = Child("aileR_broken", car, new Vector3(1.1f, 0.35f, 0));
        controller.aileRDestroyVersion.SetActive(false);
        controller.aileRDetector = Child("aileRDetector", car, new Vector3(-1.3f, 0.3f, 0));
        controller.aileRDetector.transform.localRotation = Quaternion.Euler(0, -90, 0);
        controller.rayLength = 3;

        var camera = new GameObject("camera");
        camera.transform.position = new Vector3(6, 2.75f, 0);
        CameraFollow01 follow = camera.AddComponent<CameraFollow01>();
        follow.target = follow.lookAtTarget = car.transform;
        follow.offsetLocalPosition = new Vector3(6, 2, 0);
        follow.offsetWorldPosition = new Vector3(6, 3, 0);
        follow.offsetRotation = Quaternion.Euler(10, -90, 0);

        // The trailer's origin is its hitch; K puts it at the car's connectedAnchor (1.4, 0.9, 0).
        GameObject trailer = Box("chariot", new Vector3(1.4f, 1.35f, 0), new Vector3(1.2f, 0.5f, 1.2f));
        trailer.tag = "chariot";
        trailer.GetComponent<BoxCollider>().center = new Vector3(0.9f, -1.05f, 0);
        trailer.AddComponent<Rigidbody>().mass = 30;
        trailer.AddComponent<ConfJointTest>();
        ChariotFollow chariot = trailer.AddComponent<ChariotFollow>();
        chariot.centerOfMass1 = Child("centerOfMass1", trailer, new Vector3(0.9f, -0.4f, 0)).transform;
        chariot.centerOfMass2 = Child("centerOfMass2", trailer, new Vector3(0, -0.3f, 0)).transform;
        chariot.centerOfMass3 = Child("centerOfMass3", trailer, new Vector3(0, -0.3f, 0)).transform;
        foreach (float side in new[] { 0.5f, -0.5f })
        {
            GameObject wheelObject = Child(side > 0 ? "roueRemorque_D" : "roueRemorque_G", trailer, new Vector3(0.9f, -1.2f, side));
            wheelObject.AddComponent<amortisseurRemorque>().target = Child("roue", wheelObject, Vector3.zero).transform;
        }
        return car;
    }
}

/// <summary>
/// Plays the host's part: builds the car scene and drives it for a few seconds with keyboard and
/// gamepad input, printing what the scripts show every half second.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameObject car = CarScene.Build();
        CarController_01 controller = car.GetComponent<CarController_01>();
        CameraFollow01 camera = GameObject.Find("camera").GetComponent<CameraFollow01>();
        ConfJointTest trailer = GameObject.Find("chariot").GetComponent<ConfJointTest>();

        for (int frame = 0; frame <= 300; frame++)
        {
            // Steps of 0.02 s: K at 0.5 s, accelerate from 1 s, steer right from 2 to 2.6 s, Space at 4.5 s.
            Input.SetKey("k", frame == 25);
            if (frame == 50) InputSystem.Press("<Gamepad>/buttonSouth");
            Input.SetAxis("Horizontal", frame >= 100 && frame < 130 ? 0.5f : 0f);
            Input.SetKey("space", frame == 225);
            if (frame % 25 == 0)
            {
                System.Console.WriteLine($"t {frame * Time.fixedDeltaTime:F1}s | {controller.displayVitesseKmh.text} | car {car.transform.position}"
                    + $" | steer FL {controller.wheels[3].steerAngle:F1} FR {controller.wheels[2].steerAngle:F1}"
                    + $" | camera lookAt {camera.activeLookAt} world {camera.activeWorldPosition} | fk {controller.fkCameraSwitch}"
                    + $" | trailer coupled {trailer.attached} | wing broken {GameObject.Find("aileR") == null}");
            }
            PlayerLoop.Step();
        }
    }
}
