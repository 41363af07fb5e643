/*
 * Connects the 3D scene to the hosting web page through Application.ExternalCall. Start locates UI
 * panels by name, and Init asks the page for the user mode and for the types to display. MyUerType
 * takes a mode code, shows or hides panels for that mode and stores it in
 * Singleton.Instance.Model. GetShowUIType turns a comma list of type names into SorReceive and
 * into per-type list requests. Update lets the user double-click the scene to place or move a
 * single draggable ball and reports its position to the page, and PointPos uses the same ball to
 * focus the camera on given coordinates.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AllSpecial02 : MonoBehaviour
{
    
    GameObject ReceiveBC;
    public string MOSHI;
    /// <summary>
    /// Known type names. Their order sets the order of SorReceive, and names outside this array are
    /// ignored.
    /// </summary>
    string[] sContrast = {"DeviceInfo", "RiskPointInfo", "HiddenDangerInfo", "MajorHazardsInfo", "MonitoringPointInfo",
    "DangerOperAddressInfo", "CameraInfo", "RouteInfo" };
    /// <summary>
    /// 拆分字符串，得到每个字符串内容
    /// </summary>
    string[] Receive;
    /// <summary>
    /// 将相同的值存进list
    /// </summary>
    public static List<string> SorReceive;
    #region 射线拾取
    Ray ray;
    RaycastHit hit;
    #endregion
    /// <summary>
    /// 判断单击进本模式
    /// </summary>
    bool isgo = true;
    #region 拾取标记点
    /// <summary>
    /// The single ball marker shared by Update, LookSphere and PointPos; it stays null until the
    /// first placement.
    /// </summary>
    GameObject go;
    Vector3 mousePos;
    #endregion
    #region 2016.11.14-21修改，用于判断显示某种设备
    GameObject UI_Root;
    GameObject UpBanner_UI;
    GameObject RightBtn_UI;
    GameObject Right;
    GameObject Left;
    GameObject LeftBtn_UIGroud;
    GameObject LeftBtn_A;
    GameObject CtlbackGroundTopRight;
    /// <summary>
    /// Cleared after the first GetShowUIType call, so RightBtnManager builds its buttons only once.
    /// </summary>
    bool rightBtn = true;//主要是判断框架是否创建过了
    int iState = 0;
    #endregion
    #region 双击
    /// <summary>
    /// Time of the last left-button release while isgo is true; Update compares against it to
    /// detect a double-click.
    /// </summary>
    private float timer = 0;
    #endregion

    int roomDevice;//房间设备
    #region 路线状态码
    ////路线状态码
    public static string strRouteState;
    /// 状态码 UNKNOW("未知"),AUDITING("申核中"),
    ///SUBMIT_AGAIN("重新提交"),SUBMIT_COMPLETELY("提交完成"),
    ///AUDIT_FAIL("审核未通过"),AUDIT_ABANDON("审核被废弃"),
    ///AUDIT_PASS("审批通过"),BIND_AGAIN("重新绑定"),ALREADY_BIND("已绑定")
    #endregion
    void Start()
    {
        // This empty status is what mode 04 and RouteInfo requests pass to GetListRoute.
        strRouteState = string.Empty;
        ReceiveBC = GameObject.Find("ReceiveBC");
        UI_Root = GameObject.Find("UI Root");
        // Each FindChild result is used directly, so a missing child anywhere in the UI Root
        // hierarchy makes these lookups throw.
        RightBtn_UI = UI_Root.transform.FindChild("UIParentPanel").FindChild("RightBtn_UI").gameObject;
        UpBanner_UI = UI_Root.transform.FindChild("UIParentPanel").FindChild("UpBanner_UI").gameObject;
        Right = RightBtn_UI.transform.FindChild("BtnBackGround").gameObject;
        Left = UI_Root.transform.FindChild("UIParentPanel").FindChild("LeftBtn_UI").gameObject;
        CtlbackGroundTopRight = UI_Root.transform.FindChild("UIParentPanel").FindChild("RightUp_UI").gameObject;
        LeftBtn_UIGroud = Left.transform.FindChild("LeftBtn_UIGroud").gameObject;
        LeftBtn_A = LeftBtn_UIGroud.transform.FindChild("LeftBtn_A").gameObject;

        // Seeds the double-click timer, so a first release within 0.3 s of start also counts as a
        // double-click.
        timer = Time.time;
        Init();
    }

    private void Init()
    {
        //刚进入时在web网页UI上划出选择UI，在3DUi上划出UpBanner_UI
        Application.ExternalCall("uerType", 1);
        Application.ExternalCall("GetShowUIType");//发送需要显示的类型
    }
    /// <summary>
    /// 从前端接收值
    /// </summary>
    /// <param name="s">值的类型</param>
    public void MyUerType(string s)
    {
        // Only mode 01 enables double-click ball placement by setting isgo to true. Each known
        // mode records itself in Singleton.Instance.Model, and unknown codes change nothing.
        switch (s)
        {
            //在线浏览
            case "01":
                Application.ExternalCall("pointPosition", 2);
                isgo = true;
                CtlbackGroundTopRight.SetActive(true);
                Left.SetActive(false);
                Right.SetActive(false);
                UpBanner_UI.SetActive(false);
                Singleton.Instance.Model = s;
                break;
            //路线规划
            case "02":
                // Route planning shows both side panels and the banner, and relabels the first
                // left button.
                Application.ExternalCall("GetUrlHost");//得到服务器地址
                isgo = false;
                CtlbackGroundTopRight.SetActive(true);
                Left.SetActive(true);
                Right.SetActive(true);
                UpBanner_UI.SetActive(true);
                Singleton.Instance.Model = s;
                LeftBtn_A.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "路线信息";
                LeftBtnManager.Instance.SwitchLeftBtn_UIGroud(true);
                break;
            //指挥中心
            case "03":
                Application.ExternalCall("pointPosition", 2);
                isgo = false;
                CtlbackGroundTopRight.SetActive(true);
                Left.SetActive(false);
                Right.SetActive(false);
                UpBanner_UI.SetActive(false);
                Singleton.Instance.Model = s;
                break;
            //路线管理
            case "04":
                isgo = false;
                Application.ExternalCall("GetUrlHost");//得到服务器地址
                CtlbackGroundTopRight.SetActive(true);
                Left.SetActive(true);
                Right.SetActive(false);
                LeftBtn_A.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "路线管理";
                UpBanner_UI.SetActive(true);
                // An empty string splits into one empty entry that matches no known type.
                // SorReceive is therefore cleared and no per-type list is requested before the
                // banner refresh.
                GetShowUIType(string.Empty);
                Singleton.Instance.Model = s;
                Application.ExternalCall("GetListRoute", strRouteState);
                Application.ExternalCall("GetListCompanyPersonnelInfo");
                LeftBtnManager.Instance.SwitchLeftBtn_UIGroud(true);
                break;
            default:
                break;

        }
    }
    #region
    private void GetShowUIType(string s)
    {
        //定义一个List集合，分别用于存储比较后被web外部调用的**到unity
        SorReceive = new List<string>();
        //用另外一个方法将字符串转成字符串数组
        Receive = s.Split(',');//将拿过来的值，根据逗号拆分
        // For each known type, the inner loop breaks at its first match in the input, so a
        // duplicate is handled once. Entries are not trimmed, so " DeviceInfo" matches nothing.
        // Example: CameraInfo,RouteInfo,DeviceInfo gives SorReceive [DeviceInfo, CameraInfo] and
        // requests GetListDeviceInfo 8, GetListCamera 1 and GetListRoute with strRouteState.
        for (int i = 0; i < sContrast.Length; i++)
        {
            for (int j = 0; j < Receive.Length; j++)
            {
                if (sContrast[i] == Receive[j])//判断两个数组是否一致
                {
                    //如果不是路线详细，加入集合
                    if (Receive[j] != MyPreType.RouteInfo.ToString())
                    {
                        // RouteInfo is requested below but kept out of SorReceive.
                        SorReceive.Add(Receive[j]);
                    }
                    ////路线状态码
                    //// UNKNOW("未知"),AUDITING("申核中"),SUBMIT_AGAIN("重新提交"),SUBMIT_COMPLETELY("提交完成"),AUDIT_FAIL("审核未通过"),
                    ////AUDIT_ABANDON("审核被废弃"),AUDIT_PASS("审批通过"),BIND_AGAIN("重新绑定"),ALREADY_BIND("已绑定");
                    switch (Receive[j])
                    {
                        case "DeviceInfo":
                            Application.ExternalCall("GetListDeviceInfo", "8");
                            break;
                        case "RiskPointInfo":
                            Application.ExternalCall("GetListRiskPoint", "6");
                            break;
                        case "HiddenDangerInfo":
                            Application.ExternalCall("GetListHiddenDangerInfo", "2");
                            break;
                        case "MajorHazardsInfo":
                            Application.ExternalCall("GetListMajorHazards", "3");
                            break;
                        case "MonitoringPointInfo":
                            Application.ExternalCall("GetListMonitoringPoint", "4");
                            break;
                        case "DangerOperAddressInfo":
                            Application.ExternalCall("GetListDangerOperAddress", "5");
                            break;
                        case "CameraInfo":
                            Application.ExternalCall("GetListCamera", "1");
                            break;
                        case "RouteInfo":
                            Application.ExternalCall("GetListRoute", strRouteState);
                            break;
                        default: break;
                    }
                    break;
                }
            }
        }
        // Runs after SorReceive has been rebuilt.
        UpBannerManager.Instance.TopPanel();
        // GetButtne runs only on the first call, because rightBtn is cleared right after.
        if (rightBtn == true)
        {
            RightBtnManager.Instance.GetButtne();
            rightBtn = false;
        }
    }
    #endregion
    #region 根据坐标，确定画面显示
    private void PointPos(string posText)
    {
        if (!string.IsNullOrEmpty(posText))
        {
            // Expects x@y@z, so 1.5@0@-3 gives (1.5, 0, -3). float.Parse uses the current culture,
            // and input with fewer than three parts throws.
            string[] strpos = posText.Split('@');
            Vector3 pos = new Vector3(float.Parse(strpos[0]), float.Parse(strpos[1]), float.Parse(strpos[2]));

            // A zero position is treated as no position: no ball is placed and the camera does not
            // move.
            if(pos!=Vector3.zero)
                Camera.main.GetComponent<CameraStateOperate>().initDW(LookSphere(pos).transform.position);
        }
    }
    #endregion
    /// <summary>
    /// 实时查看设备在脸上的位置，用信号，文字的形式提示
    /// </summary>
    void Update()
    {
        // Releases are timed only while isgo is true.
        if (Input.GetMouseButtonUp(0) && isgo == true)
        {
            // Two releases less than 0.3 s apart count as a double-click. A single release only
            // stamps timer.
            if (Time.time - timer < 0.3f)//时间间隔小于0.3秒  
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    #region 如果第一次单击场景中的模型和UI，则生成一个小球，拖动小球通过拖动小球可得到模型上的坐标，如果已生成小球，通过拖动小球得到坐标
                    // The first double-click on anything other than the ball creates the ball;
                    // later double-clicks move the existing ball to the hit point.
                    if (!hit.collider.name.Equals("ball") && go == null)
                    {
                        LookSphere(hit.point);
                        // Sends the ball's position string, converted by FrontData.LocalChanger,
                        // to the page's tempPos function.
                        Application.ExternalCall("tempPos", FrontData.LocalChanger(go.transform.position.ToString()));
                    }
                    else
                    {
                        go.transform.position = hit.point;
                        Application.ExternalCall("tempPos", FrontData.LocalChanger(go.transform.position.ToString()));
                    }
                    #endregion
                }
            }
            // Updated on every release, so a third quick release pairs with the second one.
            timer = Time.time;
        }
    }
    /// <summary>
    /// 获取要加载的对象
    /// </summary>
    /// <param name="pos">射线拾取到的点</param>
    /// <returns></returns>
    private Vector3 JustMove(Vector3 pos)
    {
        pos = go.transform.position;
        return pos;
    }
    /// <summary>
    /// 加载球,获取相交的点
    /// </summary>
    /// <param name="pos">射线拾取到的点</param>
    private GameObject LookSphere(Vector3 pos)
    {
        // Created once and reused; later calls only reposition it.
        if (go == null)
            go = Instantiate(Resources.Load("Prefabs/ball"), Vector3.zero, Quaternion.identity) as GameObject;
        // Parents the ball under this object and names it ball, which Update uses to tell the ball
        // apart from other scene hits.
        go.transform.SetParent(this.gameObject.transform);
        go.name = "ball";
        go.transform.position = pos;
        // Adds DragOBJ only if it is absent, so repeated calls don't stack components.
        if (!go.GetComponent<DragOBJ>())
            go.AddComponent<DragOBJ>();
        return go;
    }
}
