/*
 * Zooms with the mouse wheel, changing sightDis in proportion to itself, then moving the camera
 * along its current view direction to the new distance.
 */
using UnityEngine;

/// <summary>
/// 鼠标滚轮调整相机与目标的距离
/// </summary>
public class CameraSightDis
{
    private GameObject cameras;
    private float minSightDis = 5f;     //最近距离
    private float zoomSpeed = 1f;       //缩放速度

    public CameraSightDis(GameObject camera)
    {
        cameras = camera;
    }

    public void AdjustCameraSightDis(ref Vector3 Target, ref float sightDis, ref float maxSightDis)
    {
        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (wheel != 0)
        {
            // Example: a wheel value of 0.1 at distance 40 gives 36. The result is then kept
            // between 5 and maxSightDis.
            sightDis -= wheel * sightDis * zoomSpeed;
            sightDis = Mathf.Clamp(sightDis, minSightDis, maxSightDis);

            cameras.transform.position = Target + cameras.transform.rotation * new Vector3(0, 0, -sightDis);
            cameras.transform.LookAt(Target);
        }
    }
}
