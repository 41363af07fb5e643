/*
 * Pans the orbit target while the right or middle mouse button is held. The camera moves with it,
 * keeping the same rotation and distance, and the new target is written back through ref.
 */
using UnityEngine;

/// <summary>
/// 鼠标右键或中键拖动，沿方向物体（direction）的水平轴平移目标和相机
/// </summary>
public class CameraPosition
{
    private GameObject cameras;
    private GameObject direction;
    private float moveSpeed = 0.01f;    //平移速度（乘以视距）

    public CameraPosition(GameObject camera, GameObject Direction)
    {
        cameras = camera;
        direction = Direction;
    }

    public void MovePos(ref Vector3 Target, ref float sightDis, ref float maxSightDis)
    {
        if (Input.GetMouseButton(1) || Input.GetMouseButton(2))
        {
            //方向物体只随相机水平转向，平移不改变高度
            direction.transform.rotation = Quaternion.Euler(0, cameras.transform.eulerAngles.y, 0);
            // Pan speed scales with distance, so at sightDis 50 one unit of mouse axis moves the
            // target 0.5 units.
            float speed = moveSpeed * sightDis;
            Target -= direction.transform.right * Input.GetAxis("Mouse X") * speed
                + direction.transform.forward * Input.GetAxis("Mouse Y") * speed;

            cameras.transform.position = Target + cameras.transform.rotation * new Vector3(0, 0, -sightDis);
            cameras.transform.LookAt(Target);
        }
    }
}
