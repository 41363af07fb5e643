/*
 * Drives the panel for creating a new route or editing an existing one, and hands the finished
 * route to the hosting web page. Start looks up every child widget by name, hides the panel by
 * zeroing its scale, and routes all clicks and hovers through OnClick and shared hover helpers.
 * OnClick chooses a handler by the clicked object's name. Most handlers first call OffChild, which
 * closes whichever dropdown ActiveControl last opened, so only one list is open at a time.
 * Determine_OnClick validates the fields, serializes the route points and sends them with
 * Application.ExternalCall. Both confirm and cancel finish through InitInfo, which clears the form
 * and the shared point list.
 */
using UnityEngine;
using System.Collections.Generic;
public class RouteAddPanel : MonoBehaviour {//新增路线界面
    private DoTweenClass doTweenClass;
   
    /// <summary>
    /// The control whose dropdown or caret was opened last. OffChild, EditParent, EditBGstripe and
    /// DelayCall all read it. It stays null until the first click, so OffChild checks for null
    /// before using it.
    /// </summary>
    private GameObject ActiveControl;
    

    /// <summary>
    /// Rebuilt on every confirm with the name, person, type and description labels, in that order,
    /// and passed to LeftBtnManager.YesAndNoSave for validation.
    /// </summary>
    private List<UILabel> EditInfo;
    /// <summary>
    /// 路线名称
    /// </summary>
    private UILabel Name;
    /// <summary>
    /// 类型
    /// </summary>
    private UILabel Type;
    /// <summary>
    /// 路线的描述容器
    /// </summary>
    private GameObject RouteDescribeParent;
    /// <summary>
    /// 路线描述
    /// </summary>
    private UILabel Describe;
    /// <summary>
    /// 路线描述框
    /// </summary>
    private GameObject DescribeBox;
    /// <summary>
    /// 人员名称
    /// </summary>
    private UILabel PersonName;
    /// <summary>
    /// 颜色模块
    /// </summary>
    private UISprite ColorBlock;
    /// <summary>
    /// 颜色参数
    /// </summary>
    private string ColorTemp;

    private GameObject determine;
    private GameObject cancel;
    /// <summary>
    /// 人员名称切换
    /// </summary>
    private GameObject PersonNamePanel;
    /// <summary>
    /// Set in EditParent from the picked label's GameObject name, which EditPersonId_OnClick sets
    /// to the staff member's PersonnelId, and then sent as an AddRoute argument.
    /// </summary>
    private string PersonID;
    private GameObject AddRoute;
    private GameObject EditRoute;
    //路线生成的区域

    private GameObject Point_ShowGroud;

    //RGB的控制的滑动切换
    private GameObject R_line;
    private GameObject G_line;
    private GameObject B_line;
    /// <summary>
    /// Static copies of the last slider values, each taken from a UIScrollBar value. ColorChange
    /// overwrites them on every drag.
    /// </summary>
    public static float r_num;
    public static float g_num;
    public static float b_num;
    bool ColorSwitch;
    /// <summary>
    /// Position of the person label that was just picked, kept so DelayCall can move the highlight
    /// stripe there after the close tween.
    /// </summary>
    Vector3 TempPos;

    private GameObject InputCaret;
    private GameObject InputHighlight;
    private GameObject TypeTriangle;
    private GameObject PersonIDTriangle;
    
    /// <summary>
    /// Redraws the route line in the chosen colour whenever a slider moves or a swatch is picked.
    /// </summary>
    private DrowLineClass drowLineClass;


    void Start() {
        doTweenClass = new DoTweenClass();
        drowLineClass = new DrowLineClass();
        EditInfo = new List<UILabel>();
        ColorSwitch = false;
        // A zero scale keeps the panel invisible until some other code scales it up.
        transform.localScale = Vector3.zero;
        // The later FindChild calls depend on this exact child hierarchy, so renaming a child in
        // the scene throws here.
        Point_ShowGroud = LeftBtnManager.Instance.Point_ShowGroud;
        Name = transform.FindChild("Name").GetComponent<UILabel>();
        Type = transform.FindChild("TypeParnet").FindChild("Type").GetComponent<UILabel>();
        DescribeBox = transform.FindChild("DescribeBox").gameObject;
        RouteDescribeParent = transform.FindChild("RouteDescribeParent").gameObject;
        Describe = RouteDescribeParent.transform.FindChild("Describe").GetComponent<UILabel>();
        PersonName = transform.FindChild("PersonName").GetComponent<UILabel>();
        ColorBlock = transform.FindChild("ColorPanel").FindChild("ColorBlock").GetComponent<UISprite>();
        determine = transform.FindChild("determine").gameObject;
        cancel = transform.FindChild("cancel").gameObject;
        PersonNamePanel = transform.FindChild("PersonNamePanel").gameObject;
       
        
        AddRoute = transform.FindChild("AddRoute").gameObject;
        EditRoute = transform.FindChild("EditRoute").gameObject;

        R_line = ColorBlock.transform.FindChild("R_line").gameObject;
        G_line = ColorBlock.transform.FindChild("G_line").gameObject;
        B_line = ColorBlock.transform.FindChild("B_line").gameObject;
        TypeTriangle = transform.FindChild("TypeTriangle").gameObject;
        PersonIDTriangle = transform.FindChild("PersonIDTriangle").gameObject;

        // The click handlers are bound by GameObject, and OnClick later tells them apart only by
        // GameObject name.
        UIEventListener.Get(EditRoute.gameObject).onClick = OnClick;
        UIEventListener.Get(EditRoute.gameObject).onHover = LeftBtnManager.Instance.ChangeIcon;

        UIEventListener.Get(Name.gameObject).onClick = OnClick;
        UIEventListener.Get(Name.gameObject).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(DescribeBox).onClick = OnClick;
        UIEventListener.Get(DescribeBox).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(ColorBlock.gameObject).onClick = OnClick;
        UIEventListener.Get(ColorBlock.gameObject).onHover = LeftBtnManager.Instance.ChangeIcon;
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

        // Binds the drag handlers on the three slider thumbs, so dragging any one of them
        // recolours the swatch live.
        Edit_Color();

    }
    /// <summary>
    /// 颜色控制
    /// </summary>
    void ColorChange() {
        // The scrollbar values run from 0 to 1 and map straight onto colour channels. For example,
        // R=1, G=0.5, B=0 gives an opaque orange, because alpha is always 1.
        r_num = R_line.GetComponent<UIScrollBar>().value;
        g_num = G_line.GetComponent<UIScrollBar>().value;
        b_num = B_line.GetComponent<UIScrollBar>().value;
        ColorBlock.color = new Vector4(r_num, g_num, b_num, 1);

        // Stores the colour in PathManager so route points added later use it.
        PathManager.Instance.RouterColors = new Vector4(r_num, g_num, b_num, 1);
        // Redraws the line over all current nodes with the new colour, at PathManager's line
        // width.
        drowLineClass.DrowLine(PathManager.Instance.LineWidth,ColorBlock.color, Singleton.Instance.CurrentLineNode.Count);
    }
    /// <summary>
    /// 初始化信息
    /// </summary>
    public void Info()
    {
        // Sets both dropdown arrows to 180 degrees, the closed orientation that RotateIcon is
        // later asked to switch.
        TypeTriangle.transform.localRotation = Quaternion.Euler(0, 0, 180);
        PersonIDTriangle.transform.localRotation = Quaternion.Euler(0, 0, 180);
        // Colliders are added only when missing, so calling Info again does not stack them. Each
        // is 5 units larger than its widget so clicks land near the edges too.
        if (Name.GetComponent<BoxCollider>() == null)
        {
            Name.gameObject.AddComponent<BoxCollider>().size = new Vector3(Name.width + 5, Name.height + 5, 1);
        }
        Name.GetComponent<UILabel>().text = "请输入路线名称";
        Name.GetComponent<UIInput>().value = string.Empty;
        if (PersonName.gameObject.GetComponent<BoxCollider>() == null)
        {
            PersonName.gameObject.AddComponent<BoxCollider>().size = new Vector3(PersonName.width + 5, PersonName.height + 5, 1);
        }
        PersonName.GetComponent<UILabel>().text = "请选择负责人";
        if (Type.gameObject.GetComponent<BoxCollider>() == null)
        {
            Type.gameObject.AddComponent<BoxCollider>().size = new Vector3(Type.width + 5, Type.height + 5, 1);
        }
        Type.GetComponent<UILabel>().text = "请选择路线类型";
        // Each new route starts yellow, and PathManager is synced to this default a few lines
        // below.
        ColorBlock.color = Color.yellow;
        if (ColorBlock.gameObject.GetComponent<BoxCollider>() == null)
        {
            ColorBlock.gameObject.AddComponent<BoxCollider>().size = new Vector3(ColorBlock.width + 5, ColorBlock.height + 5, 1);
        }
        PathManager.Instance.RouterColors = ColorBlock.color;
        Describe.GetComponent<UILabel>().text = "请输入路线描述";
        DescribeBox.GetComponent<UIInput>().value =string.Empty;
        // Hides the swatch's children, including the RGB sliders, so the colour picker starts
        // closed.
        foreach (Transform child in ColorBlock.transform) {
            child.gameObject.SetActive(false);
        }
    }
    void Edit_Color()
    {
        // Binds the slider thumbs by child name. They must be direct children of their slider
        // lines, or FindChild returns null and this throws.
        UIEventListener.Get(R_line.transform.FindChild("R_kuai").gameObject).onDrag = OnDrag;
        UIEventListener.Get(G_line.transform.FindChild("G_kuai").gameObject).onDrag = OnDrag;
        UIEventListener.Get(B_line.transform.FindChild("B_kuai").gameObject).onDrag = OnDrag;

    }
    void OnDrag(GameObject go,Vector2 delta) {
        ColorChange();
    }
    void OnClick(GameObject go) {
        // In NGUI a touch id of -1 is the left mouse button, so clicks from other buttons or
        // touches are ignored.
        if (UICamera.currentTouchID==-1)
        {
            // The dispatch matches on the object name alone, so a renamed scene object simply
            // falls to the default case and does nothing.
            switch (go.name)
            {

                case "PersonName":
                    EditPersonId_OnClick(go);
                    break;
                case "Name":           
                    RouteName_OnClick(go);
                    break;
                case "DescribeBox":
                    EditRouteDescribe_OnClick(go);
                    break;
                case "ColorBlock":
                    EditRouteColor_OnClick(go);
                    break;
                case "Type":
                    EditRouteType_OnClick(go);
                    break;
                case "State":
                    EditRouteState_OnClick(go);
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
    /// <summary>
    /// 查看路线的按钮
    /// </summary>
    /// <param name="go"></param>
    void EditRoute_OnClick(GameObject go)
    {
        // Enters edit mode for the route already shown. This only happens when LeftBtnManager
        // holds route points; otherwise a tip is shown.
        OffChild(go);
        if (LeftBtnManager.Instance.routePoint.Count > 0)
        {
            // Integer division picks the middle node. With 5 nodes the index is 2, and with 4
            // nodes it is also 2.
            int middlePoint = Singleton.Instance.CurrentLineNode.Count / 2;
            Camera.main.GetComponent<CameraStateOperate>().initDW(Singleton.Instance.CurrentLineNode[middlePoint].transform.position);
            // The mode string and TempPanel tell LeftBtnManager that a route is being edited and
            // which panel to return to.
            LeftBtnManager.Instance.StateJudge = "编辑";
            PathManager.Instance.RouterColors = ColorBlock.color;
            LeftBtnManager.Instance.TempPanel = gameObject;         
            for (int i = 0; i < LeftBtnManager.Instance.upLuMian.Count; i++)
            {
                LeftBtnManager.Instance.upLuMian[i].SetActive(true);
            }
            for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count; i++)
            {
                // Attaches Drag to each node that lacks it, so the nodes can be moved while
                // editing.
                if (Singleton.Instance.CurrentLineNode[i].GetComponent<Drag>() == null)
                {
                    Singleton.Instance.CurrentLineNode[i].AddComponent<Drag>();
                }
            }
            CenterPopupManager.Instance.SwitchAddPanel(false);
            if (!LeftBtnManager.Instance.Point_ShowGroud.GetComponent<PathPointManager>())
            {
                LeftBtnManager.Instance.Point_ShowGroud.AddComponent<PathPointManager>();
            }
            
            LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(true);
            CameraStateManager.Instance.ChangeState<CameraStateIdle>();
            // CloseLuMian is added to the first node only once, and its CloseLumian runs only on
            // that first add.
            if (!Singleton.Instance.CurrentLineNode[0].GetComponent<CloseLuMian>()) {
                Singleton.Instance.CurrentLineNode[0].AddComponent<CloseLuMian>().CloseLumian();
            }
           

        }
        else
        {
            LeftBtnManager.Instance.theShowTips("请新增路线点");
         }
    }

    void RouteName_OnClick(GameObject go) {
        OffChild(go);
        ActiveControl = go;
        OpenCursor(go);    
    }
    void EditRouteType_OnClick(GameObject go) {
        OffChild(go);
        ShowOrShut(go);
        ActiveControl = go;
        // The arrow follows the toggle's new state, so opening the type list rotates it and
        // closing rotates it back.
        LeftBtnManager.Instance.RotateIcon(TypeTriangle, go.GetComponent<UIToggle>().value);
    }
    void EditRouteDescribe_OnClick(GameObject go) {
        OffChild(go);
        ActiveControl = go;
        OpenCursor(go);  
    }
    void EditPersonId_OnClick(GameObject go) {
        OffChild(go);
        // The UIToggle value has already flipped on this click: true means open the staff list,
        // false means close it.
        if (go.GetComponent<UIToggle>().value)
        {
            doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.one, 0.3f, null, true);
            // Labels are built only while the ScrollView holds fewer than 2 children, meaning only
            // the highlight stripe is present. This stops a second open from duplicating the list,
            // and confirm or cancel later destroy every child except BGstripe.
            if (PersonNamePanel.transform.FindChild("ScrollView").childCount < 2 && Singleton.Instance.Enterprisetaff != null)
            {
                for (int i = 0; i < Singleton.Instance.Enterprisetaff.Count; i++)
                {
                    GameObject label = Instantiate(Resources.Load("Prefabs/MyLabel")) as GameObject;
                    // The label is named after the PersonnelId, and EditParent reads PersonID back
                    // from this name.
                    label.name = Singleton.Instance.Enterprisetaff[i].PersonnelId;
                    label.transform.SetParent(PersonNamePanel.transform.FindChild("ScrollView"));
                    label.transform.localScale = Vector3.one * 0.35f;
                    // Rows step down 20 units from y=148: the first at 148, the second at 128, the
                    // tenth at -32.
                    label.transform.localPosition = Vector3.up * 148 + Vector3.down * 20 * i;
                    label.GetComponent<UILabel>().fontSize = 36;
                    label.GetComponent<UILabel>().width = 300;
                    label.GetComponent<UILabel>().height = 55;
                    label.GetComponent<UILabel>().text = Singleton.Instance.Enterprisetaff[i].Name;
                    label.AddComponent<BoxCollider>().size = new Vector3(300, 55, 1);
                    // Removes the prefab's own trigger so that only the listener bound next
                    // handles the click.
                    Destroy(label.GetComponent<UIEventTrigger>());
                    UIEventListener.Get(label).onClick = EditParent;
                    UIEventListener.Get(label).onHover = EditBGstripe;
                    // When a person is already chosen, the highlight stripe starts on that
                    // person's row.
                    if (PersonName.text == label.GetComponent<UILabel>().text)
                    {
                        PersonNamePanel.transform.FindChild("ScrollView").FindChild("BGstripe").localPosition = label.transform.localPosition;
                    }
                }
            }
        }
        else
        {
            // Shrinks the list to zero over 0.3 s, and SwitchObject runs when the tween ends.
            doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, false);
        }
        // Set even when closing, so OffChild knows the staff list was the last control and
        // collapses it on the next click elsewhere.
        ActiveControl = PersonNamePanel;
        LeftBtnManager.Instance.RotateIcon(PersonIDTriangle, go.GetComponent<UIToggle>().value);
    }
  
   
    void EditRouteState_OnClick(GameObject go) {
        OffChild(go);
        ShowOrShut(go);
        ActiveControl = go;
    }
    void EditRouteColor_OnClick(GameObject go) {
        OffChild(go);
        ShowOrShut(go);
        ActiveControl = go;
        
    }
    /// <summary>
    /// 新增路线/编辑路线 确定
    /// </summary>
    /// <param name="go"></param>
    void Determine_OnClick(GameObject go) {
        // Cleared first so repeated confirms never send stale or duplicated labels to validation.
        EditInfo.Clear();
        EditInfo.Add(Name);
        EditInfo.Add(PersonName);
        EditInfo.Add(Type);
        EditInfo.Add(Describe);
     
        // The route point count is passed with the labels, so validation can also refuse a route
        // that has no points.
        if (LeftBtnManager.Instance.YesAndNoSave(EditInfo,LeftBtnManager.Instance.routePoint.Count))
        {
            ShowBtnPanel();
            OffChild(go);
            for (int i = 0; i < LeftBtnManager.Instance.upLuMian.Count; i++)
            {
                LeftBtnManager.Instance.upLuMian[i].SetActive(false);
            }
            Allpath _Allpath = new Allpath();
            // Wraps the points in Allpath so JsonUtility, which cannot serialize a bare array, can
            // produce JSON.
            _Allpath.RoutePoints = LeftBtnManager.Instance.routePoint.ToArray();
            string Points = JsonUtility.ToJson(_Allpath);
            // Removes the wrapper key and the last character, the closing brace, leaving only the
            // array text. This holds only while RoutePoints is the sole serialized field of
            // Allpath.
            Points = Points.Replace("{\"RoutePoints\":", string.Empty);
            Points = Points.Remove(Points.Length-1);
            // Strips the RGBA prefix and the parentheses from Unity's colour string, leaving the
            // comma-separated r, g, b, a values.
            ColorTemp = ColorBlock.color.ToString().Replace("RGBA", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty);
            // Calls the page's JavaScript AddRoute with position code, type code, name,
            // description, colour, person id and points, in that order. The name and description
            // come from the UIInput values, not the label text.
            Application.ExternalCall("AddRoute", ConversionPosition(RightUpManager.Instance.CoalMine_Name.text.Equals("井   下")?"井上":"井下"), ConversionType(Type.text), Name.GetComponent<UIInput>().value, DescribeBox.GetComponent<UIInput>().value,ColorTemp,PersonID,Points);

            // Destroys the generated staff labels, which keeps the childCount<2 check in
            // EditPersonId_OnClick able to rebuild the list next time.
            foreach (Transform child in (PersonNamePanel.transform.FindChild("ScrollView"))) {
                if (!child.name.Equals("BGstripe")) {
                    Destroy(child.gameObject);
                }
            }
            
            // Empties the route list UI and the cached routeInfo, then asks the page for a fresh
            // route list with GetListRoute.
            Singleton.Instance.Destruction(LeftBtnManager.Instance.RouteManager.transform.FindChild("ScrollView"));
            if (Singleton.Instance.routeInfo != null && Singleton.Instance.routeInfo.Count > 0)
            {
                Singleton.Instance.routeInfo.Clear();
            }
            Application.ExternalCall("GetListRoute", string.Empty);
            // Resets the form and clears the shared route points only after they have been sent.
            InitInfo();
            CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        }
        else
        {
            
            EditInfo.Clear();
        }     
    }
    void Cancel_OnClick(GameObject go) {
        // Restores the top and right panels and hides the same objects that AddRoute_OnClick
        // showed, without sending anything.
        ShowBtnPanel();
        for (int i = 0; i < LeftBtnManager.Instance.upLuMian.Count; i++)
        {
            LeftBtnManager.Instance.upLuMian[i].SetActive(false);
        }
        OffChild(go);
        // Hands the path cleanup to LeftBtnManager before the form fields and points are cleared
        // in InitInfo.
        LeftBtnManager.Instance.ControlPath();
       
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        foreach (Transform child in (PersonNamePanel.transform.FindChild("ScrollView")))
        {
            if (!child.name.Equals("BGstripe"))
            {
                Destroy(child.gameObject);
            }
        }
        InitInfo();
    
    }
    /// <summary>
    /// 新增路线的按钮
    /// </summary>
    /// <param name="go"></param>
    void AddRoute_OnClick(GameObject go) {
        // Shows the objects that confirm and cancel hide again.
        for (int i = 0; i < LeftBtnManager.Instance.upLuMian.Count; i++)
        {
            LeftBtnManager.Instance.upLuMian[i].SetActive(true);
        }
        if (Singleton.Instance.CurrentLineNode.Count > 0)
        {
            // When nodes already exist, the last node flashes and the camera centres on the middle
            // node, the same Count/2 index as in edit mode.
            Singleton.Instance.Flash(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1], 3);
            Camera.main.GetComponent<CameraStateOperate>().initDW(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count /2].transform.position);
        }
        
        OffChild(go);
        
        LeftBtnManager.Instance.TempPanel = gameObject;
        // The new mode plus Add_point = true let PathManager place new route points in the chosen
        // colour.
        LeftBtnManager.Instance.StateJudge = "新增";
        PathManager.Instance.Add_point = true;
        PathManager.Instance.RouterColors = ColorBlock.color;
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        CenterPopupManager.Instance.SwitchAddPanel(false);
       
        LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(true);

        if (Singleton.Instance.CurrentLineNode.Count > 0)
        {
            if (!Singleton.Instance.CurrentLineNode[0].GetComponent<CloseLuMian>())
            {
                Singleton.Instance.CurrentLineNode[0].AddComponent<CloseLuMian>().CloseLumian();
            }
          }
    }
    void ShowOrShut(GameObject go) {
        // A missing UIToggle is treated as closed, so that branch hides the children.
        if (go.GetComponent<UIToggle>() != null && go.GetComponent<UIToggle>().value)
        {
            foreach (Transform child in go.transform)
            {
                child.gameObject.SetActive(true);
                if (child.GetComponent<UIButton>()!=null)
                {
                    // Each option button is rebound on every open; assigning the delegate replaces
                    // the old binding rather than adding another.
                    UIEventListener.Get(child.gameObject).onClick = EditParent;
                    UIEventListener.Get(child.gameObject).onHover = EditBGstripe;
                }
                
            }
        }
        else
        {
            foreach (Transform child in go.transform)
            {
                // The child named Box stays visible, since it is the control's own frame; only the
                // option list is hidden.
                if (child.name != "Box")
                {
                    child.gameObject.SetActive(false);
                }
            }
        }


    }
    void EditParent(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            // Picks the branch by the clicked item's parent: the ScrollView for the staff list, a
            // UILabel parent for text dropdowns such as Type, or a UISprite parent for colour
            // swatches.
            if (go.transform.parent.name == "ScrollView")
            {
                PersonName.text = go.GetComponent<UILabel>().text;
                // The GameObject name holds the PersonnelId set when the list was built.
                PersonID = go.name;
                PersonName.GetComponent<UIToggle>().value = false;
                doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, false);
                TempPos = go.transform.localPosition;
                // The 0.35 s delay outlasts the 0.3 s close tween, so DelayCall moves the stripe
                // once the list has shrunk. This relies on ActiveControl still being
                // PersonNamePanel when it fires.
                Invoke("DelayCall", 0.35f);
                LeftBtnManager.Instance.RotateIcon(PersonIDTriangle, PersonName.GetComponent<UIToggle>().value);
            }
            else if (go.transform.parent.GetComponent<UILabel>() != null)
            {
                // Copies the option's text into the dropdown label, and ConversionType later reads
                // that text on confirm.
                go.transform.parent.GetComponent<UILabel>().text = go.GetComponent<UILabel>().text;
                foreach (Transform child in go.transform.parent)
                {
                    if (child.name != "Box")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                // Closing the toggle in code keeps its state in step with the now hidden options.
                ActiveControl.GetComponent<UIToggle>().value = false;
                if (go.transform.parent.name.Equals("Type")) {
                    LeftBtnManager.Instance.RotateIcon(TypeTriangle, ActiveControl.GetComponent<UIToggle>().value);
                }
            }else if (go.transform.parent.GetComponent<UISprite>() != null)
            {
                // The swatch takes the picked colour, and PathManager and the drawn line follow it
                // so the route shows the new colour at once.
                go.transform.parent.GetComponent<UISprite>().color = go.GetComponent<UISprite>().color;
                PathManager.Instance.RouterColors = go.transform.parent.GetComponent<UISprite>().color;
                foreach (Transform child in go.transform.parent)
                {
                    if (child.name != "Box")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                ActiveControl.GetComponent<UIToggle>().value = false;
                PathManager.Instance.RouterColors = go.transform.parent.GetComponent<UISprite>().color;
                drowLineClass.DrowLine(PathManager.Instance.LineWidth,go.GetComponent<UISprite>().color, Singleton.Instance.CurrentLineNode.Count);
            }
            
            // Tells Singleton the pointer has left the UI after a pick, since the option it
            // hovered is now hidden.
            Singleton.Instance.InMouse(false);
        }
    }
    void EditBGstripe(GameObject go,bool isOver) {
        if (isOver)
        {
            // The staff list keeps its stripe under ScrollView, while other dropdowns keep
            // BGstripe as a direct child. Controls with neither stripe get no highlight.
            if (ActiveControl.name== "PersonNamePanel")
            {
                ActiveControl.transform.FindChild("ScrollView").FindChild("BGstripe").localPosition = go.transform.localPosition;
            }
            else if (ActiveControl.name != "PersonNamePanel"&&ActiveControl.transform.FindChild("BGstripe")!=null)
            {
                ActiveControl.transform.FindChild("BGstripe").localPosition = go.transform.localPosition;
            }
        }
        // Passes the hover state on every enter and exit, not only on enter, so Singleton can
        // track whether the pointer is over the panel.
        Singleton.Instance.InMouse(isOver);
    }
   
    /// <summary>
    /// 隐藏子物体（当即将操作另外一个物体时）
    /// </summary>
    /// <param name="Btn"></param>
    void OffChild(GameObject Btn) {
        // Closes the staff list when it was the last control and the new click is not on the
        // person field itself, so reopening it through PersonName is left alone.
        if (ActiveControl!=null && ActiveControl.name == PersonNamePanel.name && Btn.name != PersonName.name)
        {
            
            doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, false);
            PersonName.GetComponent<UIToggle>().value = false;
            LeftBtnManager.Instance.RotateIcon(PersonIDTriangle, PersonName.GetComponent<UIToggle>().value);
            
        } else if (ActiveControl != null && ActiveControl.name != PersonNamePanel.name && ActiveControl.name != Btn.name)
        {
            // For any other previous control, hides its children except Box, unless the same
            // control was clicked again.
            foreach (Transform child in ActiveControl.transform)
            {
                if (child.name != "Box")
                {
                    child.gameObject.SetActive(false);
                }
            }

            if (ActiveControl.GetComponent<UIToggle>() != null)
            {
                ActiveControl.GetComponent<UIToggle>().value = false;
                if (ActiveControl.name.Equals("Type")) {
                    LeftBtnManager.Instance.RotateIcon(TypeTriangle, ActiveControl.GetComponent<UIToggle>().value);
                }
            }  

        }
        // Runs on every click path that calls OffChild. It reformats the displayed name from the
        // input value through JieDuan, and a result of "-" is shown as empty.
        Name.text = Singleton.Instance.JieDuan(Name.GetComponent<UIInput>().value, Name);
        if (Name.text.Equals("-")) {
            Name.text = string.Empty ;
        }
    }
    /// <summary>
    /// Unknown text, including the placeholder prompt or an empty label, returns 0. For example, 救援
    /// gives 2 and 其他 gives 9.
    /// </summary>
    int ConversionType(string Type) {//转换类型0(未知),1(巡检),2(救援),3(消防),9(其他),
        int typeTemp=0;
        switch (Type)
        {
            case "巡检":
                typeTemp = 1;
                break;
            case "救援":
                typeTemp = 2;
                break;
            case "消防":
                typeTemp = 3;
                break;
            case "其他":
                typeTemp = 9;
                break;
            default:
                break;
        }
        return typeTemp;
    }
    /// <summary>
    /// Same pattern as ConversionType: 正常 gives 1, 停用 gives 2, 建设中 gives 3, and any other text
    /// gives 0.
    /// </summary>
    int ConversionState(string State)
    {//转换类型
        int StateTemp = 0;
        switch (State)
        {
            case "正常":
                StateTemp = 1;
                break;
            case "停用":
                StateTemp = 2;
                break;
            case "建设中":
                StateTemp = 3;
                break;
            default:
                break;
        }
        return StateTemp;
    }

    /// <summary>
    /// 井上 gives 1 and 井下 gives 2. The caller always passes one of these two literals.
    /// </summary>
    int ConversionPosition(string Position)
    {//转换矿场 1（井外），2（井内）
        int PositionTemp = 0;
        switch (Position)
        {
            case "井上": PositionTemp = 1;
                break;
            case "井下":
                PositionTemp = 2;
                break;
            default:
                break;
        }
        return PositionTemp;
    }
    void DelayCall() {
        // Uses ActiveControl's ScrollView path, so it expects ActiveControl to be PersonNamePanel
        // when the Invoke fires.
        ActiveControl.transform.FindChild("ScrollView").FindChild("BGstripe").localPosition = TempPos;
    }
    //显示光标
    void OpenCursor(GameObject go) {
        // Shows the NGUI input caret and highlight children when the field has them, so the field
        // looks focused right after the click.
        if (go.transform.FindChild("Input Caret") != null)
        {
            InputCaret = go.transform.FindChild("Input Caret").gameObject;
            InputCaret.SetActive(true);
        }
        if (go.transform.FindChild("Input Highlight") != null)
        {
            InputHighlight = go.transform.FindChild("Input Highlight").gameObject;
            InputHighlight.SetActive(true);
        }
    }
    void InitInfo() {
        // Empties the labels instead of restoring the prompts; Info sets the prompt texts again
        // the next time the panel is prepared.
        Name.text = string.Empty;
        Type.text = string.Empty;
        Describe.text = string.Empty;
        PersonName.text = string.Empty ;
        Singleton.Instance.clickModelSwitch = true;
        // Clears the shared route points, so the next add or edit starts with no points.
        LeftBtnManager.Instance.routePoint.Clear();
        LeftBtnManager.Instance.Clean();
        RouteDescribeParent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        // Resets the description's scroll clip to 445 by 103 at zero offset and moves the panel
        // back to its rest position, so a long description scrolled earlier does not leave the
        // next form offset.
        RouteDescribeParent.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 445, 103);
        RouteDescribeParent.transform.localPosition = new Vector3(20.5f, -28, 0);
        RouteDescribeParent.GetComponent<UIScrollView>().ResetPosition();
        // Collapses the staff list and then the whole add panel.
        doTweenClass.tweenLocal(PersonNamePanel, PersonNamePanel.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, false);
        CenterPopupManager.Instance.SwitchAddPanel(false);
    }
    void ShowBtnPanel() {
        // Brings back the top banner and top-right panels, the other UI shown while the route form
        // is closed.
        UpBannerManager.Instance.SwitchUpBtnPanel(true);
        RightUpManager.Instance.SwitchRightUpPanel(true);
    }



}
