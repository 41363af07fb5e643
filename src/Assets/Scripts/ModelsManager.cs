/*
 * Mouse control for viewing a 3D model, handled each frame. The scroll wheel zooms by changing the
 * main camera's field of view, a left drag rotates this object while FrontData.isRotate is true,
 * and a right drag pans the main camera within fixed local bounds. Init gives the object a
 * starting tilt of 330 degrees around x.
 */
using UnityEngine;
using HighlightingSystem;
/// <summary>
/// 三维模型监控
/// </summary>
public class ModelsManager : MonoBehaviour
{
    
    Transform camera_Tr;
    Transform m_Transform;
    Vector3 mouseRight;
    Vector3 mousePos;
    float limity;//模型高度
    float moveSpeed = 0.2f;
    #region 鼠标滑轮变量
    float minFov = 5f, maxFov = 60f, sensitivity = 20f;
    #endregion
    #region 鼠标左键变量
    /// <summary>
    /// 速度
    /// </summary>
    float speed = 0.1f;
    #endregion
    // Use this for initialization
    void Start()
    {
        Init();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        camera_Tr = Camera.main.GetComponent<Transform>();
        m_Transform = GetComponent<Transform>();
        m_Transform.localEulerAngles = new Vector3(330f, 0f, 0f);
        m_Transform.Rotate(Vector3.up * 0f, Space.Self);
    }
    // Update is called once per frame
    void Update()
    {
        #region 模型缩放
        float fov = Camera.main.fieldOfView;
        // A wheel step of 0.1 changes the FOV by 2 degrees, and the result is clamped to 5–60.
        // Scrolling forward narrows the FOV, which zooms in.
        fov -= Input.GetAxis("Mouse ScrollWheel") * sensitivity;
        fov = Mathf.Clamp(fov, minFov, maxFov);
        Camera.main.fieldOfView = fov;
        #endregion
        #region 模型水平移动
        if (Input.GetMouseButtonDown(0))//左键开始时的坐标
        {
            mousePos = Input.mousePosition;
        }
        if (Input.GetMouseButton(0)&&FrontData.isRotate)//左键滑动
        {
            Vector3 offset = mousePos - Input.mousePosition;
            // A horizontal drag spins the object around its own up axis at 0.1 degree per pixel.
            m_Transform.Rotate(Vector3.up * offset.x * speed, Space.Self);
            //旋转角度，默认为30-70度    
            limity += offset.y * speed;
            // limity accumulates the vertical tilt, and a step that would take it outside [-30,
            // 65) is undone and skipped. Example: at 60, a 100 px drag adds 10 to make 70, so
            // limity reverts to 60 and no tilt happens.
            if (limity >= -30 && limity < 65)
            {
                m_Transform.Rotate(Vector3.left * offset.y * speed, Space.World);
            }
            else
            {
                limity -= offset.y * speed;
            }
            mousePos = Input.mousePosition;
        }

        #endregion
        #region 摄像机的平移
        if (Input.GetMouseButtonDown(1))
        {
            mouseRight = Input.mousePosition;
        }
        if (Input.GetMouseButton(1))
        {
            Vector3 offset = mouseRight - Input.mousePosition;


            //限制横轴,设备模型集合到原点，设置集合x的值100等于30
            if (camera_Tr.localPosition.x>-100)
            {
                if (camera_Tr.localPosition.x < 100)
                {
                    camera_Tr.localPosition += new Vector3(offset.x * moveSpeed, 0, 0);
                    camera_Tr.localPosition = new Vector3(Mathf.Clamp(camera_Tr.localPosition.x, -99, 99), camera_Tr.localPosition.y, camera_Tr.localPosition.z);

                }
            }
            #region z轴
            //限制Z轴
            if (camera_Tr.localPosition.z < -60)
            {
                if (camera_Tr.localPosition.z > -400)
                {
                    camera_Tr.localPosition -= new Vector3(0, 0, offset.y * moveSpeed);
                    camera_Tr.localPosition = new Vector3(camera_Tr.localPosition.x, camera_Tr.localPosition.y, Mathf.Clamp(camera_Tr.localPosition.z, -399, -61));
                }
            }
            #endregion
            mouseRight = Input.mousePosition;

        }
        #endregion
    }
}
