/*
 * Runs a route-editing panel. Start shrinks the panel to zero scale, finds each widget by its
 * child name and sends every click through one OnClick dispatcher that switches on the clicked
 * object's name. Info fills the widgets from the entry in Singleton.Instance.routeInfo whose
 * RouteId equals LeftBtnManager.Instance.Routeid, creates a point object for each stored point and
 * draws the line. The dropdown-like controls share ActiveControl, so opening one lets OffChild
 * close the previous one, and EditParent handles a pick in any of them. Determine validates the
 * fields, sends them and the serialized points to the page with Application.ExternalCall, requests
 * the route list again and resets the panel. Info depends on the references that Start fills in,
 * so it must run after Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RouteEditPanel : MonoBehaviour {
    private CreateObject createObject;
    private DoTweenClass doTweenClass;

    /// <summary>
    /// The control whose menu or input is open now. While the staff list is open it holds
    /// PersonNamePanel, not the PersonName label, and OffChild and EditBGstripe test for that exact
    /// name.
    /// </summary>
    private GameObject ActiveControl;
    /// <summary>
    /// Raw position text of the loaded route. It is passed to CreateRoutePoint for each point, and
    /// ConversionPosition turns it into a number on save.
    /// </summary>
    private string RoutePositions;
    private UILabel Name;//巡检名称
    private UILabel PersonName; //人员姓名
    private UILabel Type;//巡检类型
    private UISprite ColorBlock;//颜色
    private UILabel State;//状态
    private GameObject RouteDescribeParent;
    private UILabel Describe;//描述
    private GameObject DescribeBox;//描述的Btn

    private GameObject determine;//确定
    private GameObject cancel;//取消

    private GameObject PersonNamePanel;
    /// <summary>
    /// Set by splitting the stored "id@name" value in Info, or from a clicked staff label's object
    /// name in EditParent. It is sent unchanged on save.
    /// </summary>
    private string PersonID;   //人员ID

    private GameObject AddRoute;//新增巡检点
    private GameObject EditRoute;//编辑路线

    private GameObject Point_ShowGroud;

    private GameObject R_line;
    private GameObject G_line;
    private GameObject B_line;

    /// <summary>
    /// Static, so they are shared by every instance. They hold the slider values most recently read
    /// by ColorChange.
    /// </summary>
    public static float r_num;
    public static float g_num;
    public static float b_num;

    private bool ColorSwitch;//控制Color选择面板

    /// <summary>
    /// Local position of the staff label that was picked last, kept so DelayCall can move the
    /// highlight bar there after the close tween.
    /// </summary>
    private Vector3 TempPos;

    private GameObject InputCaret;
    private GameObject InputHighlight;

    private GameObject TypeTriangle;
    private GameObject PersonIDTriangle;
    private GameObject StateTriangle;

    /// <summary>
    /// Reused list of labels handed to YesAndNoSave. It is cleared before each fill so repeated
    /// save attempts do not pile up entries.
    /// </summary>
    private List<UILabel> EditInfo;

    private DrowLineClass drowLineClass;

    void Start() {
        drowLineClass = new DrowLineClass();
        doTweenClass = new DoTweenClass();
        // Start fails here if no object named "UI Root" with a CreateObject component exists.
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        EditInfo = new List<UILabel>();
        ColorSwitch = false;
        this.gameObject.transform.localScale = Vector3.zero;//把面板缩小
        //获取组件 
        Point_ShowGroud = LeftBtnManager.Instance.Point_ShowGroud;
        // Every lookup below uses exact child names, so renaming an object in the scene breaks
        // Start with a NullReferenceException.
        Name = this.transform.FindChild("Name").GetComponent<UILabel>();
        Type = this.transform.FindChild("TypeParnet").FindChild("Type").GetComponent<UILabel>();
        State = this.transform.FindChild("StateParnet").FindChild("State").GetComponent<UILabel>();
        DescribeBox = this.transform.FindChild("DescribeBox").gameObject;
        RouteDescribeParent = this.transform.FindChild("RouteDescribeParent").gameObject;
        Describe = RouteDescribeParent.transform.FindChild("Describe").GetComponent<UILabel>();
        PersonName = this.transform.FindChild("PersonName").GetComponent<UILabel>();
        ColorBlock = this.transform.FindChild("ColorPanel").FindChild("ColorBlock").GetComponent<UISprite>();
        determine = this.transform.FindChild("determine").gameObject;
        cancel = this.transform.FindChild("cancel").gameObject;
        PersonNamePanel = this.transform.FindChild("PersonNamePanel").gameObject;
        AddRoute = this.transform.FindChild("AddRoute").gameObject;
        EditRoute = this.transform.FindChild("EditRoute").gameObject;
        R_line = ColorBlock.transform.FindChild("R_line").gameObject;
        G_line = ColorBlock.transform.FindChild("G_line").gameObject;
        B_line = ColorBlock.transform.FindChild("B_line").gameObject;
        TypeTriangle = this.transform.FindChild("TypeTriangle").gameObject;
        PersonIDTriangle = this.transform.FindChild("PersonIDTriangle").gameObject;
        StateTriangle = this.transform.FindChild("StateTriangle").gameObject;
        //注册监听
        UIEventListener.Get(EditRoute.gameObject).onClick = OnClick;
        UIEventListener.Get(EditRoute.gameObject).onHover = LeftBtnManager.Instance.ChangeIcon;

        // Name is the only control whose hover goes to OnHover; the others use ChangeIcon.
        UIEventListener.Get(Name.gameObject).onClick = OnClick;
        UIEventListener.Get(Name.gameObject).onHover = LeftBtnManager.Instance.OnHover;
        UIEventListener.Get(DescribeBox.gameObject).onClick = OnClick;
        UIEventListener.Get(DescribeBox.gameObject).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(ColorBlock.gameObject).onClick = OnClick;
        UIEventListener.Get(ColorBlock.gameObject).onHover = LeftBtnManager.Instance.ChangeIcon;

        // These handlers all share OnClick, which picks the action by object name, so the names of
        // these objects must match its switch cases.
        UIEventListener.Get(determine).onClick = OnClick;
        UIEventListener.Get(determine).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(cancel).onClick = OnClick;
        UIEventListener.Get(cancel).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(AddRoute).onClick = OnClick;
        UIEventListener.Get(AddRoute).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(Type.gameObject).onClick = OnClick;
        UIEventListener.Get(Type.gameObject).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(PersonName.gameObject).onClick = OnClick;
        UIEventListener.Get(PersonName.gameObject).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(State.gameObject).onClick = OnClick;
        UIEventListener.Get(State.gameObject).onHover = LeftBtnManager.Instance.ChangeIcon;

        // Wires the three slider handles to recolor the route while they are dragged.
        Edit_Color();
        Describe.depth = 3;//修改Describe.depth 避免 遮挡DescribeParent.clipRange
    }
    /// <summary>
    /// Loops over every loaded route. If two entries share the RouteId, both are loaded. Neither
    /// CurrentLineNode nor routePoint is cleared here, so new points are appended to whatever those
    /// lists already hold.
    /// </summary>
    public void Info() { //编辑路线的时候
        if (Singleton.Instance.routeInfo != null && Singleton.Instance.routeInfo.Count > 0) {
            foreach (DatasInfo info in Singleton.Instance.routeInfo) {
                if (LeftBtnManager.Instance.Routeid == info.RouteId) {//找到ID一致的巡检路线

                    // Sets the three dropdown arrows to one fixed 180-degree rotation before the
                    // fields are filled.
                    TypeTriangle.transform.localRotation = Quaternion.Euler(0, 0, 180);
                    StateTriangle.transform.localRotation = Quaternion.Euler(0, 0, 180);
                    PersonIDTriangle.transform.localRotation = Quaternion.Euler(0, 0, 180);

                    // Clears any rotation on the panel itself.
                    this.transform.rotation = Quaternion.Euler(0, 0, 0);
                    this.transform.rotation = Quaternion.Euler(0, 0, 0);

                    // The label shows JieDuan's result, while the UIInput below keeps the full
                    // name; Determine sends the UIInput value.
                    Name.text = Singleton.Instance.JieDuan(info.RouteName, Name); //巡检名称   

                    Name.GetComponent<UIInput>().value = info.RouteName; //巡检名称 输入框

                    // Each collider is added only once and sized from the label at that moment
                    // plus 5. InitInfo destroys only Name's collider, so Name's is rebuilt on
                    // every Info call while the other controls keep their first size.
                    if (Name.GetComponent<BoxCollider>() == null) {
                        Name.gameObject.AddComponent<BoxCollider>().size = new Vector3(Name.width + 5, Name.height + 5, 0);
                    }
                    Type.text = info.RouteType;//巡检类型  
                    if (Type.gameObject.GetComponent<BoxCollider>() == null) {
                        Type.gameObject.AddComponent<BoxCollider>().size = new Vector3(Type.width + 5, Type.height + 5, 0);
                    }
                    Describe.text = info.RouteDescribe;//巡检描述  
                    DescribeBox.GetComponent<UIInput>().value = info.RouteDescribe;//巡检描述  输入框
                    // The description label is shown 0.3 s later by ShowDescribe, which also moves
                    // it to the top. InitInfo hides it again.
                    this.Invoke("ShowDescribe", 0.3f);
                    // PersonId is split on '@': "17@abc" gives PersonID "17" and shows "abc".
                    // Without '@', both keep their previous values.
                    if (info.PersonId.Contains("@")) {
                        PersonID = info.PersonId.Split('@')[0];
                        PersonName.text = info.PersonId.Split('@')[1];
                    }
                    if (PersonName.gameObject.GetComponent<BoxCollider>() == null) {
                        PersonName.gameObject.AddComponent<BoxCollider>().size = new Vector3(PersonName.width + 5, PersonName.height + 5, 0);
                    }
                    State.text = info.RouteState;//巡检状态  
                    if (State.gameObject.GetComponent<BoxCollider>() == null) {
                        State.gameObject.AddComponent<BoxCollider>().size = new Vector3(State.width + 5, State.height + 5, 0);
                    }
                    RoutePositions = info.RoutePosition;//井上井下

                    // RouterColors mirrors the panel color, so lines drawn elsewhere use the same
                    // value.
                    ColorBlock.color = LeftBtnManager.Instance.ConversionColor(info.RouteColor);//颜色 
                    PathManager.Instance.RouterColors = ColorBlock.color;//给颜色变量赋值
                    if (ColorBlock.gameObject.GetComponent<BoxCollider>() == null) {
                        ColorBlock.gameObject.AddComponent<BoxCollider>().size = new Vector3(ColorBlock.width + 5, ColorBlock.height + 5, 0);
                    }

                    //隐藏picker的三个拖动条
                    foreach (Transform picker in ColorBlock.transform) {
                        // Hides every child of ColorBlock, sliders included. ShowOrShut turns them
                        // all back on when the color toggle opens.
                        picker.gameObject.SetActive(false);
                    }
                    PathManager.Instance.judgeUpDown = info.RoutePosition;//切换线颜色的时候用

                    for (int i = 0; i < info.RoutePoints.Count; i++) {
                        // location3d is "x@y@z", so "1.5@-2@30" gives (1.5, -2, 30). float.Parse
                        // uses the current culture and throws on a malformed value or on fewer
                        // than three parts.
                        Vector3 pos = new Vector3(
                            float.Parse(info.RoutePoints[i].location3d.Split('@')[0]),
                            float.Parse(info.RoutePoints[i].location3d.Split('@')[1]),
                            float.Parse(info.RoutePoints[i].location3d.Split('@')[2]));
                        // The index string is the node count before this point is added, so the
                        // first point gets "0", the second "1", and so on.
                        GameObject obj = createObject.CreateRoutePoint(pos, RoutePositions, Singleton.Instance.CurrentLineNode.Count.ToString());
                        Debug.Log("编辑命令：" + pos);
                        Singleton.Instance.CurrentLineNode.Add(obj);
                        //把点信息存储到 全局的点对象中
                        RoutePoints point = new RoutePoints();
                        // Copies each stored field into a new RoutePoints, so routePoint, which
                        // Determine later serializes, stays parallel to CurrentLineNode.
                        point.location3d = info.RoutePoints[i].location3d;
                        point.PointDescribe = info.RoutePoints[i].PointDescribe;
                        point.PointIsShowInfo = info.RoutePoints[i].PointIsShowInfo;
                        point.PointName = info.RoutePoints[i].PointName;
                        point.PointNum = info.RoutePoints[i].PointNum.ToString();
                        LeftBtnManager.Instance.routePoint.Add(point);
                    }
                    //设置默认显示顶部！
                    RouteDescribeParent.GetComponent<UIScrollView>().ResetPosition();//滚动条置顶 2015-11-18
                    // Draws the line once, after all points exist, using the count of points in
                    // this route.
                    drowLineClass.DrowLine(PathManager.Instance.LineWidth, ColorBlock.color, info.RoutePoints.Count);
                }
            }
        }
    }

    //Color设置
    private void Edit_Color() {
        // Only dragging the handles recolors the route. ColorChange reads each bar's value and
        // ignores the drag delta.
        UIEventListener.Get(R_line.transform.FindChild("R_kuai").gameObject).onDrag = OnDrag;
        UIEventListener.Get(G_line.transform.FindChild("G_kuai").gameObject).onDrag = OnDrag;
        UIEventListener.Get(B_line.transform.FindChild("B_kuai").gameObject).onDrag = OnDrag;
    }

    private void OnDrag(GameObject go, Vector2 delta) {
        ColorChange();
    }
    /// <summary>
    /// Slider values 1, 0.5 and 0 give the color (1, 0.5, 0, 1). Alpha is always 1. The line is
    /// then redrawn across every current node.
    /// </summary>
    private void ColorChange() {
        r_num = R_line.GetComponent<UIScrollBar>().value;
        g_num = G_line.GetComponent<UIScrollBar>().value;
        b_num = B_line.GetComponent<UIScrollBar>().value;
        ColorBlock.color = new Vector4(r_num, g_num, b_num, 1);
        PathManager.Instance.RouterColors = ColorBlock.color;
        drowLineClass.DrowLine(PathManager.Instance.LineWidth, ColorBlock.color, Singleton.Instance.CurrentLineNode.Count);
    }

    //注册一个监听点击的方法
    private void OnClick(GameObject go) {
        // In NGUI, touch ID -1 is the left mouse button, so clicks with other buttons or touches
        // are ignored.
        if (UICamera.currentTouchID == -1) {
            // Clicks on objects whose names match no case do nothing.
            switch (go.name) {
                case "Name":
                    RouteName_OnClick(go);
                    break;
                case "PersonName":
                    EditPersonId_OnClick(go);
                    break;
                case "Type":
                    EditRouteType_OnClick(go);
                    break;
                case "ColorBlock":
                    EditRouteColor_OnClick(go);
                    break;
                case "State":
                    EditRouteState_OnClick(go);
                    break;
                case "DescribeBox":
                    EditRouteDescribe_OnClick(go);
                    break;

                case "determine":
                    Determine_OnClick(go);
                    break;
                case "cancel":
                    Cancel_OnClick(go);
                    break;

                case "AddRoute":
                    AddRoute_OnClick(go);
                    break;

                case "EditRoute":
                    EditRoute_OnClick(go);
                    break;
                default:
                    break;
            }
        }
    }

    //编辑路线
    private void EditRoute_OnClick(GameObject go) {
        // Focuses on the middle node at index Count / 2: 5 nodes give index 2, and 4 nodes also
        // give index 2.
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        if (Singleton.Instance.CurrentLineNode.Count > 0) {
            Camera.main.GetComponent<CameraStateOperate>().initDW(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count / 2].transform.position);
        }
        OffChild(go);
        // Marks edit mode for LeftBtnManager. AddRoute_OnClick sets a different mode string.
        LeftBtnManager.Instance.StateJudge = "编辑";
        PathManager.Instance.RouterColors = ColorBlock.color;
        LeftBtnManager.Instance.TempPanel = this.gameObject;
        // Editing starts only when routePoint has entries. CurrentLineNode[0] below relies on
        // CurrentLineNode being filled along with routePoint, as Info does.
        if (LeftBtnManager.Instance.routePoint.Count > 0) {
            //路面的显示
            for (int i = 0; i < LeftBtnManager.Instance.upLuMian.Count; i++) {
                LeftBtnManager.Instance.upLuMian[i].SetActive(true);
            }

            // 如果为Null就加上 一般情况为空 因为新建路线点添加过
            for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count; i++) {
                // Drag is added only where it is missing, so entering edit mode again does not
                // stack components.
                if (Singleton.Instance.CurrentLineNode[i].GetComponent<Drag>() == null) {
                    Singleton.Instance.CurrentLineNode[i].gameObject.AddComponent<Drag>();
                }
            }

            CenterPopupManager.Instance.SwitchEditPanel(false);
            //是否加载圆点生成脚本
            if (!LeftBtnManager.Instance.Point_ShowGroud.GetComponent<PathPointManager>()) {
                LeftBtnManager.Instance.Point_ShowGroud.AddComponent<PathPointManager>();
            }
            //显示Btn
            LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(true);

            //加载壁面控制
            if (!Singleton.Instance.CurrentLineNode[0].GetComponent<CloseLuMian>()) {
                // CloseLumian is called only when the component is first added to the first node,
                // not on later edits.
                Singleton.Instance.CurrentLineNode[0].gameObject.AddComponent<CloseLuMian>().CloseLumian();
            }
        } else {
            LeftBtnManager.Instance.theShowTips("请新增路线点");
        }
    }

    //巡检线路名称
    private void RouteName_OnClick(GameObject go) {
        //设置光标显示
        OffChild(go);
        // ActiveControl is updated after OffChild so that OffChild still compares against the
        // previously open control.
        ActiveControl = go;
        OpenCursor(go);
    }

    //巡检类型
    private void EditRouteType_OnClick(GameObject go) {
        OffChild(go);
        // Opens or closes the options by the toggle's current value, then records the control so a
        // later click elsewhere can close it.
        ShowOrShut(go);
        ActiveControl = go;
        LeftBtnManager.Instance.RotateIcon(TypeTriangle, go.GetComponent<UIToggle>().value);
    }
    //状态
    private void EditRouteState_OnClick(GameObject go) {
        OffChild(go);
        ShowOrShut(go);
        ActiveControl = go;
        LeftBtnManager.Instance.RotateIcon(StateTriangle, go.GetComponent<UIToggle>().value);
    }

    //编辑描述
    private void EditRouteDescribe_OnClick(GameObject go) {
        OffChild(go);
        ActiveControl = go;
        //设置光标显示
        OpenCursor(go);
    }

    //修改人员
    private void EditPersonId_OnClick(GameObject go) {
        OffChild(go);

        // Toggle on scales the staff panel up and fills it; toggle off shrinks it.
        if (go.GetComponent<UIToggle>().value) {
            doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.one, 0.3f, null, true);
            // The list is built only while ScrollView holds fewer than two children. Cancel and
            // Determine destroy every child except BGstripe, so the next open rebuilds the list
            // from Enterprisetaff.
            if (PersonNamePanel.transform.FindChild("ScrollView").childCount < 2 && Singleton.Instance.Enterprisetaff != null) {
                for (int i = 0; i < Singleton.Instance.Enterprisetaff.Count; i++) {
                    GameObject label = Instantiate(Resources.Load("MyLabel")) as GameObject;
                    label.name = Singleton.Instance.Enterprisetaff[i].PersonnelId;
                    label.transform.SetParent(PersonNamePanel.transform.FindChild("ScrollView"));
                    label.transform.localScale = Vector3.one * 0.35f;
                    // Rows step down 20 units from y = 148, so row i = 2 sits at y = 108.
                    label.transform.localPosition = Vector3.up * 148 + Vector3.down * 20 * i;
                    label.GetComponent<UILabel>().fontSize = 36;
                    label.GetComponent<UILabel>().width = 300;
                    label.GetComponent<UILabel>().height = 55;
                    label.GetComponent<UILabel>().text = Singleton.Instance.Enterprisetaff[i].Name;
                    // The 300×55 collider matches the label size in the label's own space, which
                    // is then scaled by 0.35.
                    label.AddComponent<BoxCollider>().size = new Vector3(300, 55, 1);
                    // The prefab's UIEventTrigger is removed; clicks and hovers on the row go to
                    // EditParent and EditBGstripe, set below.
                    Destroy(label.GetComponent<UIEventTrigger>());
                    // The row's object name is the PersonnelId, and EditParent reads it back into
                    // PersonID.
                    UIEventListener.Get(label).onClick = EditParent;
                    UIEventListener.Get(label).onHover = EditBGstripe;

                    // Puts the highlight bar on the row matching the person currently shown.
                    if (PersonName.text == label.GetComponent<UILabel>().text) { PersonNamePanel.transform.FindChild("ScrollView").FindChild("BGstripe").transform.localPosition = label.transform.localPosition; }
                }
            }
        } else {
            doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, false);
        }
        // From here on, OffChild sees "PersonNamePanel" and closes the panel when any other
        // control is clicked.
        ActiveControl = PersonNamePanel;
        LeftBtnManager.Instance.RotateIcon(PersonIDTriangle, go.GetComponent<UIToggle>().value);
    }

    //编辑颜色
    private void EditRouteColor_OnClick(GameObject go) {
        OffChild(go);
        ShowOrShut(go);
        ActiveControl = go;
    }


    //save
    private void Determine_OnClick(GameObject go) {
        //检查信息是否为空
        EditInfo.Clear();
        // Checks the Describe label, not the DescribeBox input, together with the name, person,
        // type and state labels.
        EditInfo.Add(Name);
        EditInfo.Add(PersonName);
        EditInfo.Add(Type);
        EditInfo.Add(State);
        EditInfo.Add(Describe);
        // YesAndNoSave receives the labels and the point count. On false, the panel stays open and
        // nothing is sent.
        if (LeftBtnManager.Instance.YesAndNoSave(EditInfo, LeftBtnManager.Instance.routePoint.Count)) {
            ShowBtnPanel();
            //关闭路面
            for (int i = 0; i < LeftBtnManager.Instance.upLuMian.Count; i++) {
                LeftBtnManager.Instance.upLuMian[i].SetActive(false);
            }
            RoutePoints[] points = LeftBtnManager.Instance.routePoint.ToArray();
            Allpath pointList = new Allpath();
            pointList.RoutePoints = points;
            // JsonUtility yields {"RoutePoints":[...]}. The Replace removes the prefix and the
            // Remove drops the final brace, leaving the bare array: {"RoutePoints":[{..}]} becomes
            // [{..}].
            string Points = JsonUtility.ToJson(pointList);
            Points = Points.Replace("{\"RoutePoints\":", string.Empty);
            Points = Points.Remove(Points.Length - 1);//序列化
            //把颜色转换为字符串
            string RouteColor = ColorBlock.color.ToString().Replace("RGBA", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty);
            //通知web修改
            Application.ExternalCall("EditRoute", LeftBtnManager.Instance.Routeid, ConversionPosition(RoutePositions), ConversionType(Type.text), Name.GetComponent<UIInput>().value, DescribeBox.GetComponent<UIInput>().value, RouteColor,
                PersonID, ConversionState(State.text), Points);

            // Removes the staff rows but keeps BGstripe, so the next open rebuilds the list.
            foreach (Transform person in PersonNamePanel.transform.FindChild("ScrollView")) {
                if (!person.name.Equals("BGstripe")) {
                    Destroy(person.gameObject);
                }
            }
            // Empties the route list UI and the cached routeInfo before asking the page to send
            // the list again.
            Singleton.Instance.Destruction(LeftBtnManager.Instance.RouteManager.transform.FindChild("ScrollView"));
            if (Singleton.Instance.routeInfo != null && Singleton.Instance.routeInfo.Count > 0) {
                Singleton.Instance.routeInfo.Clear();
            }
            Application.ExternalCall("GetListRoute", string.Empty);
            LeftBtnManager.Instance.Clean();//清除线路并初始化UI
            // Called with the determine button, so it closes any open menu and refreshes the Name
            // label before InitInfo clears it.
            OffChild(go);//关闭底部按钮
            InitInfo();//初始化UI
            CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        } else {
            EditInfo.Clear();
        }
    }

    //取消
    private void Cancel_OnClick(GameObject go) {
        // Unlike Determine, nothing is sent to the page and routeInfo is kept. Points are dropped
        // by clearing routePoint and calling Clean.
        ShowBtnPanel();
        //关闭路面
        for (int i = 0; i < LeftBtnManager.Instance.upLuMian.Count; i++) {
            LeftBtnManager.Instance.upLuMian[i].SetActive(false);
        }
        OffChild(go);//关闭底部按钮
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        LeftBtnManager.Instance.ControlPath();
        LeftBtnManager.Instance.routePoint.Clear();
        LeftBtnManager.Instance.Clean();//清除线路并初始化UI
        foreach (Transform child in PersonNamePanel.transform.FindChild("ScrollView")) {
            if (!child.name.Equals("BGstripe")) {
                Destroy(child.gameObject);
            }
        }
        InitInfo();//初始化UI
    }

    //新增巡检点
    private void AddRoute_OnClick(GameObject go) {
        OffChild(go);
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        //路面的显示
        for (int i = 0; i < LeftBtnManager.Instance.upLuMian.Count; i++) {
            LeftBtnManager.Instance.upLuMian[i].SetActive(true);
        }

        if (Singleton.Instance.CurrentLineNode.Count > 0) {
            // Flashes the last node for 3 s and centers the camera on the middle node, so the user
            // sees where new points will follow.
            Singleton.Instance.Flash(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1], 3f);
            Camera.main.GetComponent<CameraStateOperate>().initDW(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count / 2].transform.position);
        }

        if (Singleton.Instance.CurrentLineNode.Count > 0) {
            // Expects the last node to have a child named "Plane", whose local y is reset to 0.
            Transform plane = Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].transform.FindChild("Plane");
            plane.localPosition = new Vector3(plane.localPosition.x, 0, plane.localPosition.z);

            if (!Singleton.Instance.CurrentLineNode[0].GetComponent<CloseLuMian>()) {
                Singleton.Instance.CurrentLineNode[0].gameObject.AddComponent<CloseLuMian>().CloseLumian();
            }
        }

        LeftBtnManager.Instance.TempPanel = this.gameObject;
        LeftBtnManager.Instance.StateJudge = "新增";
        // Sets the add mode together with StateJudge, then hides this panel and shows the path
        // buttons.
        PathManager.Instance.Add_point = true;
        PathManager.Instance.RouterColors = ColorBlock.color;
        CenterPopupManager.Instance.SwitchEditPanel(false);//添加路线面板关闭
        LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(true);//显示路线
    }

    //显示或隐藏节点
    private void ShowOrShut(GameObject go) {
        // When open, every child is activated and each one with a UIButton gets the pick and hover
        // handlers. Assigning the handlers replaces any earlier ones, so reopening does not
        // duplicate them. When closed, only the child named "Box" stays active.
        if (go.GetComponent<UIToggle>() && go.GetComponent<UIToggle>().value) {
            foreach (Transform child in go.transform) {
                child.gameObject.SetActive(true);
                if (child.GetComponent<UIButton>() != null) {
                    UIEventListener.Get(child.gameObject).onClick = EditParent;
                    UIEventListener.Get(child.gameObject).onHover = EditBGstripe;
                }
            }
        } else {
            foreach (Transform child in go.transform) {
                if (child.name != "Box") {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    //点击类型选择
    private void EditParent(GameObject go) {
        // The branch depends on the clicked item's parent. A ScrollView parent means a staff row,
        // a UILabel parent means a Type or State option, and a UISprite parent means a color
        // swatch on ColorBlock.
        if (UICamera.currentTouchID == -1) {
            if (go.transform.parent.name == "ScrollView") {
                PersonName.text = go.GetComponent<UILabel>().text;
                PersonID = go.name;
                PersonName.GetComponent<UIToggle>().value = false;
                //关闭PersonLabel
                doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, false);
                TempPos = go.transform.localPosition;
                // The 0.35 s delay runs past the 0.3 s close tween before DelayCall moves the
                // highlight to the picked row.
                Invoke("DelayCall", 0.35f);
                LeftBtnManager.Instance.RotateIcon(PersonIDTriangle, PersonName.GetComponent<UIToggle>().value);
            } else if (go.transform.parent.GetComponent<UILabel>() != null) {
                go.transform.parent.GetComponent<UILabel>().text = go.GetComponent<UILabel>().text;
                foreach (Transform child in go.transform.parent) {
                    if (child.name != "Box") {
                        child.gameObject.SetActive(false);
                    }
                }
                // Assumes ActiveControl is the control whose option was picked; it closes that
                // toggle and resets the arrow for Type or State.
                ActiveControl.GetComponent<UIToggle>().value = false;
                if (ActiveControl.name.Equals("Type")) {
                    LeftBtnManager.Instance.RotateIcon(TypeTriangle, ActiveControl.GetComponent<UIToggle>().value);
                }
                if (ActiveControl.name.Equals("State")) {
                    LeftBtnManager.Instance.RotateIcon(StateTriangle, ActiveControl.GetComponent<UIToggle>().value);
                }
            } else if (go.transform.parent.GetComponent<UISprite>() != null) {
                // The swatch's color becomes the route color, and the line is redrawn with it
                // across every current node.
                go.transform.parent.GetComponent<UISprite>().color = go.GetComponent<UISprite>().color;
                PathManager.Instance.RouterColors = go.transform.parent.GetComponent<UISprite>().color;
                foreach (Transform child in go.transform.parent) {
                    if (child.name != "Box") {
                        child.gameObject.SetActive(false);
                    }
                }
                ActiveControl.GetComponent<UIToggle>().value = false;
                PathManager.Instance.RouterColors = go.transform.parent.GetComponent<UISprite>().color;
                drowLineClass.DrowLine(PathManager.Instance.LineWidth, go.GetComponent<UISprite>().color, Singleton.Instance.CurrentLineNode.Count);
            }
            // Clears the mouse-over flag after a pick. EditBGstripe sets the flag while hovering.
            Singleton.Instance.InMouse(false);
        }
    }

    //背景条
    private void EditBGstripe(GameObject go, bool isOver) {
        if (isOver) {
            // Moves the highlight bar to the hovered item. For the staff list the bar lives under
            // ScrollView; other controls use a direct BGstripe child if they have one.
            if (ActiveControl.name == "PersonNamePanel") {
                ActiveControl.transform.FindChild("ScrollView").FindChild("BGstripe").transform.localPosition = go.transform.localPosition;
            } else if (ActiveControl.name != "PersonNamePanel" && ActiveControl.transform.FindChild("BGstripe") != null) {
                ActiveControl.transform.FindChild("BGstripe").localPosition = go.transform.localPosition;
            }
        }
        Singleton.Instance.InMouse(isOver);
    }

    //关闭子菜单
    private void OffChild(GameObject Btn) {
        // The first branch closes the staff panel when any control other than PersonName is
        // clicked. The second closes a different open menu: with Type open, a click on State hides
        // Type's children except Box, unchecks it and resets its arrow. Clicking the open control
        // again changes nothing here.
        if (ActiveControl != null && ActiveControl.name == "PersonNamePanel" && Btn.name != "PersonName") {
            doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, false);
            PersonName.GetComponent<UIToggle>().value = false;
            LeftBtnManager.Instance.RotateIcon(PersonIDTriangle, PersonName.GetComponent<UIToggle>().value);
        } else if (ActiveControl != null && ActiveControl.name != "PersonNamePanel" && ActiveControl.name != Btn.name) {
            foreach (Transform child in ActiveControl.transform) {
                if (child.name != "Box") {
                    child.gameObject.SetActive(false);
                }
            }
            if (ActiveControl.GetComponent<UIToggle>() != null) {
                ActiveControl.GetComponent<UIToggle>().value = false;
                if (ActiveControl.name.Equals("Type")) {
                    LeftBtnManager.Instance.RotateIcon(TypeTriangle, ActiveControl.GetComponent<UIToggle>().value);
                }
                if (ActiveControl.name.Equals("State")) {
                    LeftBtnManager.Instance.RotateIcon(StateTriangle, ActiveControl.GetComponent<UIToggle>().value);
                }
            }
        }
        // Refreshes the Name label from its input on every call; a result of "-" is shown as empty
        // text.
        Name.text = Singleton.Instance.JieDuan(Name.GetComponent<UIInput>().value, Name); //巡检名称   
        if (Name.text.Equals("-")) {
            Name.text = string.Empty;
        }
    }

    //类型转换
    private int ConversionType(string Type) {
        // Maps type text to the code sent on save; any other text, including empty, gives 0.
        int i = 0;
        switch (Type) {
            case "巡检":
                i = 1;
                break;
            case "救援":
                i = 2;
                break;
            case "消防":
                i = 3;
                break;
            case "其他":
                i = 9;
                break;
            default:
                break;
        }
        return i;
    }

    //状态转换
    private int ConversionState(string State) {
        // Maps state text to its code; unmatched text gives 0.
        int i = 0;
        switch (State) {
            case "正常":
                i = 1;
                break;
            case "停用":
                i = 2;
                break;
            case "建设中":
                i = 3;
                break;
            default:
                break;
        }
        return i;
    }

    //位置信息
    private int ConversionPosition(string Position) {
        // Maps the route position text to 1 or 2; anything else gives 0.
        int i = 0;
        switch (Position) {
            case "井上":
                i = 1;
                break;
            case "井下":
                i = 2;
                break;
            default:
                break;
        }
        return i;
    }

    //适当延迟
    private void DelayCall() {
        // Uses ActiveControl, which is still PersonNamePanel when a staff row was picked.
        ActiveControl.transform.FindChild("ScrollView").FindChild("BGstripe").transform.localPosition = TempPos;
    }

    //控制光标闪烁
    private void OpenCursor(GameObject go) {
        // The caret and highlight children are optional; each is shown only if it exists.
        if (go.transform.FindChild("Input Caret") != null) {
            InputCaret = go.transform.FindChild("Input Caret").gameObject;
            InputCaret.SetActive(true);
        }
        if (go.transform.FindChild("Input Highlight") != null) {
            InputHighlight = go.transform.FindChild("Input Highlight").gameObject;
            InputHighlight.SetActive(true);
        }
    }

    //初始化面板信息
    private void InitInfo() {
        // Clears the texts but not the ColorBlock color or PersonID. Only Name's collider is
        // removed, and Info rebuilds it.
        Name.text = string.Empty;
        Type.text = string.Empty;
        State.text = string.Empty;
        Describe.text = string.Empty;
        Describe.gameObject.SetActive(false);
        PersonName.text = string.Empty;
        if (Name.GetComponent<BoxCollider>() != null) {
            Destroy(Name.GetComponent<BoxCollider>());
        }
        // Resets the clip offset, clip window and position together so the description scroll view
        // starts at the top.
        RouteDescribeParent.GetComponent<UIPanel>().clipOffset = Vector2.zero;//修改clipOffset 和transform.localPosition 滚动条置顶 2015-11-18 
        RouteDescribeParent.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 442, 100);
        RouteDescribeParent.transform.localPosition = new Vector3(26.5f, -59, 0);
        RouteDescribeParent.GetComponent<UIScrollView>().ResetPosition(); //滚动条置顶 2015-11-18

        doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, false);
        // Re-enables model clicking and closes the edit panel as the last reset steps.
        Singleton.Instance.clickModelSwitch = true;
        CenterPopupManager.Instance.SwitchEditPanel(false);
    }

    private void ShowDescribe() {
        // Scheduled by Info 0.3 s after the description text is set.
        Describe.gameObject.SetActive(true); //显示文本 
        this.Describe.transform.localPosition = Vector3.up * 48; //文本位置置顶
    }

    private void ShowBtnPanel() {
        // Shows the top and upper-right panels again; both Determine and Cancel call this.
        UpBannerManager.Instance.SwitchUpBtnPanel(true);
        RightUpManager.Instance.SwitchRightUpPanel(true);
    }

}
