/*
 * Places the camera for a close look at one point. The target is raised by height, the distance
 * becomes 30 capped by maxSightDis, and the pitch becomes 45 while the yaw is kept. These are
 * written back through ref so the caller's orbit values match the new pose.
 */
using UnityEngine;

/// <summary>
/// 定位：相机移到指定点附近，近距离俯视该点
/// </summary>
public class CameraFixedPoint
{
    private GameObject cameras;
    private float height;           //目标点抬高的高度（与初始目标一致：地面+height）
    private float fixedDis = 30f;   //定位后的视距
    private float fixedAngle = 45f; //定位后的俯视角

    public CameraFixedPoint(GameObject factory, GameObject camera, float Height)
    {
        cameras = camera;
        height = Height;
    }

    public void FixedPoint(Vector3 point, ref Vector3 Target, ref float sightDis, ref float maxSightDis, ref float xAxles, ref float yAxles)
    {
        Target = point + Vector3.up * height;
        // Example: with maxSightDis at 20, the distance becomes 20 rather than 30.
        sightDis = Mathf.Min(fixedDis, maxSightDis);
        xAxles = cameras.transform.eulerAngles.y;
        yAxles = fixedAngle;

        Quaternion rotation = Quaternion.Euler(yAxles, xAxles, 0);
        cameras.transform.rotation = rotation;
        cameras.transform.position = Target + rotation * new Vector3(0, 0, -sightDis);
        cameras.transform.LookAt(Target);
    }
}
