/*
 * Free camera control with two input modes, chosen each frame by a UI label. In one mode the
 * camera is turned directly by the mouse and moved with keys. In the other mode helper objects
 * turn, pan and zoom it around a target point. Start seeds that target, the yaw and pitch and the
 * sight distance, and then builds the helpers. OnlyMouse, AlterMode and initDW pass these fields
 * by ref, so each helper sees the changes made by the one called before it. Each of those paths
 * then refreshes the name labels.
 */
using UnityEngine;

/// <summary>
/// 控制移动方向  
/// </summary>
public class CameraStateOperate : CameraStateBase
{
    private CameraRotate cameraRotate;
    private CameraPosition cameraPosition;
    private CameraSightDis cameraSightDis;
    private CameraSwitchOver cameraSwitchOver;
    private CameraFixedPoint cameraFixedPoint;

    public Vector3 upStartTarget;//初始目标
    public Vector3 downStartTarget;
    public Vector3 upStartPos;//初始位置
    public Vector3 downStartPos;
    /// <summary>
    /// Point the helper-driven camera orbits and looks at; it is shared by ref with every helper.
    /// </summary>
    private Vector3 target;

    private float cameraHeight = 0;
    private float upStartDis;//初始距离
    private float downStartDis;
    private float sightDis;//当前距离
    private float maxSightDis;
    private float upMaxSightDis;//最大距离
    private float dwonMaxSightDis;
    private float xAxles;
    private float yAxles;

    private GameObject dir;
    private GameObject upGround;
    private GameObject dwonGround;


    public enum RotationAxes   //枚举
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    public static RotationAxes axes = RotationAxes.MouseXAndY;

    private float fSpeed = 6.0f;      //移动速度
    private float sensitivityX = 5F;   //水平方向灵敏度
    private float sensitivityY = 5F;   //垂直方向灵敏度

    private float minimumX = -90F;     //限制水平方向角度
    private float maximumX = 90F;
    private float minimumY = -60F;     //限制垂直方向角度
    private float maximumY = 60F;

    /// <summary>
    /// Accumulated pitch from mouse motion, kept here rather than read back from the transform so
    /// the clamp applies to it.
    /// </summary>
    float rotationY = 0F;

    public void Start()
    {
        dir = GameObject.Find("direction");
        // Both ground objects are looked up under FactoryModel; the lower one is optional, so
        // downStartTarget stays at its default when it is absent.
        upGround = FactoryModel.transform.FindChild("dimian").gameObject;
        if (FactoryModel.transform.FindChild("dimian2"))
        {
            dwonGround = FactoryModel.transform.FindChild("dimian2").gameObject;
        }

        cameraHeight = 5;
        // Targets sit cameraHeight above the ground at fixed x and z, for example ground y 0 gives
        // (-13.4, 5, 25.4).
        upStartTarget = new Vector3(-13.4f, upGround.transform.position.y + cameraHeight, 25.4f);
        if (dwonGround != null)
        {
            downStartTarget = new Vector3(-13.4f, dwonGround.transform.position.y + cameraHeight, 25.4f);
        }
        upStartPos = new Vector3(-71.2f, 79.2f, 194.3f);
        downStartPos = new Vector3(-71.2f, 79.2f, 194.3f);

        maxSightDis = 350f;
        upStartDis = 195f;
        downStartDis = 195f;
        upMaxSightDis = 350f;
        dwonMaxSightDis = 350f;

        target = upStartTarget;
        transform.LookAt(target);

        // Yaw and pitch are read after LookAt, so the helpers start from the angles that face the
        // target.
        xAxles = transform.eulerAngles.y;
        yAxles = transform.eulerAngles.x;

        sightDis = Vector3.Distance(target, transform.position);

        // The helpers are created only here, so OnlyMouse, AlterMode and initDW depend on Start
        // having run.
        cameraRotate = new CameraRotate(gameObject);
        cameraPosition = new CameraPosition(gameObject, dir);
        cameraSightDis = new CameraSightDis(gameObject);
        cameraSwitchOver = new CameraSwitchOver(gameObject, upStartPos, downStartPos, upStartTarget, downStartTarget,
           upStartDis, downStartDis, upMaxSightDis, dwonMaxSightDis);
        cameraFixedPoint = new CameraFixedPoint(FactoryModel, gameObject, cameraHeight);
    }

    public override void Init()
    {
        base.Init();

        state = StateType.Operate;
    }

    public override void OnEnter()
    {
        base.OnEnter();

    }

    public override void OnExcute()
    {
        // The label text selects the mode, and the idle timer below only advances in the second
        // branch.
        if (RightUpManager.Instance.go_UILabel.text.Equals("鼠   标"))
        {
            MouseMove();
            KeyMove();
        }
        else
        {
            OnlyMouse();

            // time comes from the base class; once it exceeds 1.5 seconds this state hands control
            // to the idle state.
            time += Time.deltaTime;
            if (time > 1.5f)
            {
                manager.ChangeState<CameraStateIdle>();
            }
        }
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public virtual void MouseMove()
    {
        // Yaw is the current yaw plus the mouse delta, while pitch comes from the clamped
        // accumulator and is negated so moving the mouse up tilts upward.
        float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;

        rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

        transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
    }

    /// <summary>
    /// 键盘控制
    /// </summary>
    public virtual void KeyMove()
    {
        // Holding left shift sets the static axes field to vertical only, and releasing it
        // restores both axes.
        if (Input.GetKeyDown(KeyCode.LeftShift))
            axes = RotationAxes.MouseY;
        else if (Input.GetKeyUp(KeyCode.LeftShift))
            axes = RotationAxes.MouseXAndY;

        //前后
        if (Input.GetKey(KeyCode.W))
        {
            // Translate works in local space, so W follows the camera's facing including its
            // pitch, at 6 units per second.
            transform.Translate(Vector3.forward * Time.deltaTime * fSpeed);
        }
        else if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(Vector3.back * Time.deltaTime * fSpeed);
        }
        //左右
        if (Input.GetKey(KeyCode.A))//向左平移
        {
            transform.Translate(Vector3.left * Time.deltaTime * fSpeed);
        }
        else if (Input.GetKey(KeyCode.D))//向右平移
        {
            transform.Translate(Vector3.right * Time.deltaTime * fSpeed);
        }

        //左右旋转
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Arrow keys turn one degree per frame, which is not scaled by deltaTime.
            transform.Rotate(0, -1, 0);
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.Rotate(0, 1, 0);
        }

        //移动
        if (Input.GetKey(KeyCode.Space))//空格
        {
            transform.Translate(Vector3.up * Time.deltaTime * fSpeed);
        }
        else if (Input.GetKey(KeyCode.B))//B键下降
        {
            transform.Translate(Vector3.down * Time.deltaTime * fSpeed);
        }
    }


    /// <summary>
    /// 摄像头控制
    /// </summary>
    public virtual void OnlyMouse()
    {
        // Order matters: rotation, then panning, then zoom, each reading the target and distances
        // left by the previous call.
        cameraRotate.Rotate(ref xAxles, ref yAxles, ref target, ref sightDis, ref maxSightDis);
        cameraPosition.MovePos(ref target, ref sightDis, ref maxSightDis);
        cameraSightDis.AdjustCameraSightDis(ref target, ref sightDis, ref maxSightDis);

        if (upZiTi != null)
        {
            upZiTi.ZoomName();
        }
        if (downZiTi != null)
        {
            downZiTi.ZoomName();
        }
    }


    /// <summary>
    /// 切换视线
    /// </summary>
    /// <param name="Mode"></param>
    public void AlterMode(string Mode)
    {
        // Mode picks the upper or lower view, and the switcher resets the shared angles, target
        // and distances from the start values it was given.
        cameraSwitchOver.Switchover(ref xAxles, ref yAxles, ref target, ref sightDis, ref maxSightDis, Mode);

        if (upZiTi != null)
        {
            upZiTi.ZoomName();
        }
        if (downZiTi != null)
        {
            downZiTi.ZoomName();
        }
    }


    /// <summary>
    /// 一级定位到当前看板
    /// </summary>
    /// <param name="vDingwei"></param>
    public virtual void initDW(Vector3 vDingwei)
    {
        // Recentres the shared target, distance and angles on vDingwei.
        cameraFixedPoint.FixedPoint(vDingwei, ref target, ref sightDis, ref maxSightDis, ref xAxles, ref yAxles);

        if (upZiTi != null)
        {
            upZiTi.ZoomName();
        }
        if (downZiTi != null)
        {
            downZiTi.ZoomName();
        }
    }
}
