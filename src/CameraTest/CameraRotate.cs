/*
 * Orbits the camera around Target while the left mouse button is held. It updates the caller's yaw
 * and pitch through ref and keeps sightDis unchanged.
 */
using UnityEngine;

/// <summary>
/// 鼠标左键拖动，相机围绕目标旋转
/// </summary>
public class CameraRotate
{
    private GameObject cameras;
    private float xSpeed = 5f;      //水平旋转速度
    private float ySpeed = 5f;      //垂直旋转速度
    private float yMinLimit = 5f;   //俯仰角限制
    private float yMaxLimit = 85f;

    public CameraRotate(GameObject camera)
    {
        cameras = camera;
    }

    public void Rotate(ref float xAxles, ref float yAxles, ref Vector3 Target, ref float sightDis, ref float maxSightDis)
    {
        if (Input.GetMouseButton(0))
        {
            xAxles += Input.GetAxis("Mouse X") * xSpeed;
            yAxles -= Input.GetAxis("Mouse Y") * ySpeed;
            // Angles above 180 are first brought into the negative range. For example, 350 becomes
            // -10, which the clamp then raises to 5 instead of lowering it to 85.
            if (yAxles > 180)
            {
                yAxles -= 360;
            }
            yAxles = Mathf.Clamp(yAxles, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(yAxles, xAxles, 0);
            cameras.transform.rotation = rotation;
            cameras.transform.position = Target + rotation * new Vector3(0, 0, -sightDis);
            cameras.transform.LookAt(Target);
        }
    }
}
