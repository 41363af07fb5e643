/*
 * Holds two preset camera setups and applies one on request. The "井上" preset is chosen for that
 * exact string and the other preset for any other value. Switchover returns the chosen target,
 * sight distance and maximum distance through ref parameters. It also moves the camera, updates
 * the right-up button and the left logos, and sets the clear flags. It then aims the camera at the
 * target and reads back its angles so the caller's orbit angles match the new view.
 */
using UnityEngine;

public class CameraSwitchOver
{
    private Vector3 upStartPos;
    private Vector3 downStartPos;
    private Vector3 upStartTarget;
    private Vector3 downStartTarget;

    private Vector3 endDir;
    private float fDis;
    private float upStartDis;
    private float dwonStartDis;
    private float upMaxSightDis;
    private float dwonMaxSightDis;

    private GameObject cameras;
    private GameObject Ground;
    public CameraSwitchOver(GameObject camera, Vector3 UpStartPos, Vector3 DownStartPos, Vector3 UpStartTarget, Vector3 DownStartTarget,
        float UpStartDis, float DwonStartDis, float UpMaxSightDis, float DwonMaxSightDis)
    {
        cameras = camera;
        upStartPos = UpStartPos;
        downStartPos = DownStartPos;
        upStartTarget = UpStartTarget;
        downStartTarget = DownStartTarget;
        upStartDis = UpStartDis;
        dwonStartDis = DwonStartDis;
        upMaxSightDis = UpMaxSightDis;
        dwonMaxSightDis = DwonMaxSightDis;
    }

    /// <summary>
    /// UpOrDown must not be null, since Equals is called on it.
    /// </summary>
    public void Switchover(ref float xAxle, ref float yAxle, ref Vector3 Target, ref float sightDis, ref float maxSightDis, string UpOrDown)
    {
        if (UpOrDown.Equals("井上"))
        {
            Target = upStartTarget;
            sightDis = upStartDis;
            maxSightDis = upMaxSightDis;
            cameras.transform.position = upStartPos;

            // The label shows the other name, "井   下" when the up view is applied, and the button
            // is turned 180 degrees.
            RightUpManager.Instance.CoalMine_Name.text = "井   下";
            RightUpManager.Instance.CoalMine.transform.FindChild("CoalMine_Btn").rotation = Quaternion.Euler(0, 0, 180);

            LeftBtnManager.Instance.cloneLogoUP.SetActive(true);
            LeftBtnManager.Instance.cloneLogoDOWN.SetActive(false);
            Camera.main.clearFlags = CameraClearFlags.Skybox;
        }
        else
        {
            Target = downStartTarget;
            sightDis = dwonStartDis;
            maxSightDis = dwonMaxSightDis;
            cameras.transform.position = downStartPos;
            RightUpManager.Instance.CoalMine_Name.text = "井   上";
            RightUpManager.Instance.CoalMine.transform.FindChild("CoalMine_Btn").rotation = Quaternion.Euler(0, 0, 0);

            LeftBtnManager.Instance.cloneLogoUP.SetActive(false);
            LeftBtnManager.Instance.cloneLogoDOWN.SetActive(true);
            Camera.main.clearFlags = CameraClearFlags.SolidColor;
        }
        // LookAt must run before the angles are read, or they would describe the previous view.
        cameras.transform.LookAt(Target);

        // xAxle receives the yaw (y angle) and yAxle the pitch (x angle).
        xAxle = cameras.transform.eulerAngles.y;
        yAxle = cameras.transform.eulerAngles.x;

    }
}
