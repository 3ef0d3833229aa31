/*
 * Builds three camera components around one target, steps the shared player loop and checks that
 * two followers close in on the target while every camera ends up facing it. The target starts at
 * x = 10 with 90° of yaw, then moves 0.05 along X on each of 200 steps, so it ends at x = 20. Each
 * follower must end within 1 unit of its goal point.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    [Fact]
    public void SimpleCamerasFollowAndFaceAMovingTarget()
    {
        var target = new GameObject("target");
        target.transform.position = new Vector3(10, 0, 0);
        target.transform.rotation = Quaternion.Euler(0, 90, 0);

        CameraFollow follow = new GameObject("follow").AddComponent<CameraFollow>();
        follow.target = follow.lookAtTarget = target.transform;
        follow.smoothSpeed = 5;
        follow.offset = new Vector3(0, 2, -4);

        SmoothFollow smooth = new GameObject("smooth").AddComponent<SmoothFollow>();
        smooth.target = target.transform;
        smooth.smoothSpeedPosition = smooth.smoothSpeedRotation = 5;

        CameraLookAt look = new GameObject("look").AddComponent<CameraLookAt>();
        look.lookAtTarget = target.transform;
        look.transform.position = new Vector3(0, 0, 10);

        PlayerLoop.Step();
        // One step covers smoothSpeed × 0.02 = 10% of the gap.
        Assert.Equal(1f, follow.transform.position.x, 3);
        // SmoothFollow also starts at the origin and, with a position speed of 5, must cover the
        // same tenth of the 10-unit gap in one step.
        Assert.Equal(1f, smooth.transform.position.x, 3);

        for (int i = 0; i < 200; i++)
        {
            target.transform.position = target.transform.position + new Vector3(0.05f, 0, 0);
            PlayerLoop.Step();
        }

        Vector3 targetPosition = target.transform.position;
        Assert.True((follow.transform.position - (targetPosition + follow.offset)).magnitude < 1f);
        AssertFacing(follow.transform, targetPosition);
        Assert.True((smooth.transform.position - targetPosition).magnitude < 1f);
        // A dot product of 1 means SmoothFollow copies the target's heading rather than turning
        // toward the target's position.
        Assert.Equal(1f, Dot(smooth.transform.forward, target.transform.forward), 3);
        AssertFacing(look.transform, targetPosition);
    }

    /// <summary>
    /// A dot product of 1, to 3 places, between two unit vectors means the camera's forward points
    /// straight at the point.
    /// </summary>
    static void AssertFacing(Transform camera, Vector3 point)
    {
        Assert.Equal(1f, Dot(camera.forward, (point - camera.position).normalized), 3);
    }
}
