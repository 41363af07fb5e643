// Route management: the route list, add, edit, delete, details, and the save tip.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test method runs on a fresh instance, so the SceneTest constructor reloads the scene before
/// it; the tests drive the scene only through command lines, then read labels, positions, manager
/// state and the logged external calls.
/// </summary>
public class RouteTests : SceneTest
{
    /// <summary>
    /// The person JSON uses single quotes so it reads plainly inside a C# string; OpenList turns
    /// them into double quotes before sending. The ids p1 and p2 are also the row names that
    /// FillAddForm clicks in the person picker.
    /// </summary>
    const string Staff = "{'infoList':[{'PersonnelId':'p1','Name':'张三'},{'PersonnelId':'p2','Name':'李四'}]}";
    // r1 above ground, three points close together (all in view once the camera is on the middle one); r2 below ground.
    const string Routes = "{'infoList':["
        + "{'RouteId':'r1','RouteName':'主井巡检路线','RouteType':'巡检','RouteState':'正常','RoutePosition':'井上','RouteDescribe':'主井到副井',"
        + "'RouteColor':'1,0,0','PersonId':'p1@张三','AddTime':'2017-05-01 10:00:00','UpdateTime':'2017-05-02 11:00:00','RoutePoints':["
        + "{'PointName':'起点','PointDescribe':'主井口','PointIsShowInfo':'true','PointNum':1,'location3d':'-5@0.5@5'},"
        + "{'PointName':'中点','PointDescribe':'路口','PointIsShowInfo':'false','PointNum':2,'location3d':'0@0.5@0'},"
        + "{'PointName':'副井口东侧第二号巡检点位','PointDescribe':'副井口','PointIsShowInfo':'true','PointNum':3,'location3d':'5@0.5@-5'}]},"
        + "{'RouteId':'r2','RouteName':'救援路线','RouteType':'救援','RouteState':'停用','RoutePosition':'井下','RouteDescribe':'井底车场',"
        + "'RouteColor':'0f@0f@1f','PersonId':'p2@李四','AddTime':'','UpdateTime':'','RoutePoints':["
        + "{'PointName':'A','PointDescribe':'a','PointIsShowInfo':'false','PointNum':1,'location3d':'-250@-49.5@-290'},"
        + "{'PointName':'B','PointDescribe':'b','PointIsShowInfo':'false','PointNum':2,'location3d':'-270@-49.5@-305'}]}]}";

    /// <summary>The page answers the start-up calls with the mode, the categories, the staff and the routes; the list opens.</summary>
    static void OpenList(string mode, string routes = Routes)
    {
        // The mode goes first, and two frames pass before the category answer. Staff are sent
        // before routes, and LeftBtn_A opens the list only after both answers and a one-second
        // wait. Swapping one quote character for another keeps the payload's length, which the
        // delete test relies on when it cuts the string by index.
        Run("frames 1\nsend Main MyUerType " + mode + "\nframes 2\nsend Main GetShowUIType RouteInfo\nframes 1\nsend Main AllCompanyPersonnelInfo "
            + Staff.Replace('\'', '"') + "\nsend Main AllRouteInfo " + routes.Replace('\'', '"') + "\nwait 1\nclick LeftBtn_A\nwait 1");
    }

    static string Text(string path) { return Get<UILabel>(path).text; }
    static string Tip() { return Text("SaveTip/Label"); }
    /// <summary>
    /// Matching the name plus an opening bracket keeps "EditRoute" from matching a longer call name
    /// with the same start. LINQ's Last throws when no call matches, which fails the test.
    /// </summary>
    static string Last(string call) { return Calls().Last(c => c.StartsWith(call + "(")); }
    /// <summary>
    /// Compared against class names such as CameraStateLock, CameraStateIdle and
    /// CameraStateRoaming.
    /// </summary>
    static string CameraState() { return Camera.main.GetComponent<CameraStateManager>().currentState.GetType().Name; }
    /// <summary>
    /// Returns direct children only, in sibling order, so a list with no rows gives an empty array.
    /// </summary>
    static string[] Children(string path) { return Obj(path).transform.Cast<Transform>().Select(t => t.name).ToArray(); }
    /// <summary>
    /// Counts the route nodes placed in the scene; saving a route or closing details brings this
    /// back to zero.
    /// </summary>
    static int Nodes() { return Singleton.Instance.CurrentLineNode.Count; }

    /// <summary>Fills the add form (name, type, person, description) as a person does.</summary>
    static void FillAddForm(string name, string type, string person, string describe)
    {
        // The type option is clicked as a child of the opened dropdown, and the person as the row
        // named by id, for example "p2". The half-second waits come between opening the picker,
        // picking, and typing. After the pick, the PersonName label shows the name, not the id.
        Run("type AddPanel/Name " + name + "\nclick AddPanel/TypeParnet/Type\nclick AddPanel/TypeParnet/Type/" + type
            + "\nclick AddPanel/PersonName\nwait 0.5\nclick AddPanel/PersonNamePanel/ScrollView/" + person + "\nwait 0.5\ntype AddPanel/DescribeBox " + describe);
    }

    [Fact]
    public void List_ShowsARowARoute_WithTheButtonsOfMode04_AndCloses()
    {
        // Mode 04 gives each row edit, Auto and delete buttons and shows AddBtn; mode 02 in the
        // details test gives Details and Auto instead.
        OpenList("04");
        Assert.True(Obj("RouteManager").activeSelf);
        // Opening the list locks the camera; closing it returns the camera to idle.
        Assert.Equal("CameraStateLock", CameraState());
        // Rows are stacked downward from y 110, 30 apart, in the order of the received list: r1 at
        // 110, r2 at 80.
        Assert.Equal(new Vector3(0, 110, 0), Obj("RouteManager/ScrollView/r1").transform.localPosition);
        Assert.Equal(new Vector3(0, 80, 0), Obj("RouteManager/ScrollView/r2").transform.localPosition);
        Assert.Equal(new[] { "主井巡检路线", "巡检", "张三", "正常" },
            new[] { "routeName", "routeType", "person", "routeState" }.Select(l => Text("RouteManager/ScrollView/r1/" + l)));
        // RouteColor "1,0,0" is read as comma-separated RGB, giving pure red; the "0f@0f@1f" form
        // of r2 is checked in the conversions test.
        Assert.Equal(Color.red, Get<UISprite>("RouteManager/ScrollView/r1/PathColor").color);
        // Button names carry the route id after a comma, so r2's buttons are edit,r2, Auto,r2 and
        // delete,r2.
        foreach (string b in new[] { "edit,r2", "Auto,r2", "delete,r2" }) Assert.True(Obj("RouteManager/ScrollView/r2/" + b).activeSelf);
        Assert.True(Obj("RouteManager/AddBtn").activeSelf);

        // Closing brings back the left button group, which stays hidden while the list is open, as
        // the delete test checks.
        Run("click RouteManager/CloseBtn\nwait 1");
        Assert.False(Obj("RouteManager").activeSelf);
        Assert.True(Obj("LeftBtn_UIGroud").activeSelf);
        Assert.Equal("CameraStateIdle", CameraState());
        NoErrors();
    }

    [Fact]
    public void Add_PlacesPointsByDoubleClickOnTheGround_AndSaves()
    {
        OpenList("04");
        // StateJudge records which form is open; the delete and details tests see their own
        // values.
        Run("click RouteManager/AddBtn\nwait 1");
        Assert.Equal("新增", LeftBtnManager.Instance.StateJudge);
        Assert.Equal(Vector3.one, Obj("CenterPopup_UI/AddPanel").transform.localScale);
        // Empty fields show placeholder text in their labels.
        Assert.Equal("请输入路线名称", Text("AddPanel/Name"));
        Assert.Equal("请选择负责人", Text("AddPanel/PersonName"));
        FillAddForm("新的巡检路线", "消防", "p2", "从主井到选煤厂");
        Assert.Equal("李四", Text("AddPanel/PersonName"));
        // dragging the R slider's handle left (from the full end of the 200-long bar) lowers R in the swatch at once
        Run("click AddPanel/ColorPanel/ColorBlock\ndrag AddPanel/ColorPanel/ColorBlock/R_line/R_kuai -60 0");
        // Dragging the handle 60 to the left on the 200-long bar gives R = 1 − 60/200 = 0.7, while
        // G and B stay at 1. The saved call later carries these as 0.700, 1.000, 1.000 with alpha
        // 1.000.
        Assert.Equal(new Color(0.7f, 1, 1, 1), Get<UISprite>("AddPanel/ColorPanel/ColorBlock").color);

        // AddRoute switches to placing points. Each double-click on a ground object adds a node
        // and opens the point pop-up with the next number.
        Run("click AddPanel/AddRoute\nwait 1\ndblclick dimian\nwait 1");
        Assert.Equal(1, Nodes());
        Assert.True(Obj("Point_ShowGroud").activeSelf);
        Assert.Equal("1", Text("Point_ShowGroud/Num"));
        // Kept to check the saved location3d, which is this text with each comma turned into '@'.
        string location = Text("Point_ShowGroud/location");
        // With the switch set to True (是), the pop-up needs a name and a description before
        // determine is accepted, as the save test shows.
        Run("click Point_ShowGroud/Switch\nclick Point_ShowGroud/Switch/True\ntype Point_ShowGroud/Point_Name 主井口"
            + "\ntype Point_ShowGroud/PointdescribeBOX 主井口东侧\nclick Point_ShowGroud/determine\nwait 1");
        Assert.False(Obj("Point_ShowGroud").activeSelf);
        // Uplumian1 is another ground object. This second point is confirmed with empty fields and
        // is saved with an empty name.
        Run("dblclick Uplumian1\nwait 1");
        Assert.Equal("2", Text("Point_ShowGroud/Num"));
        // LeftBtn_B leaves point placing and returns to the form, whose determine sends the route.
        Run("click Point_ShowGroud/determine\nwait 1\nclick LeftBtn_B\nwait 1\nclick AddPanel/determine\nwait 1");

        string call = Last("AddRoute");
        // Argument order is position, type, name, description, RGBA to three decimals, person id,
        // then the points as JSON. Here the position is 1 and 消防 gives type 3. Each point carries
        // PointNum as a string and its location3d joined with '@'.
        Assert.StartsWith("AddRoute(1, 3, 新的巡检路线, 从主井到选煤厂, 0.700, 1.000, 1.000, 1.000, p2, [{\"PointName\":\"主井口\",\"PointDescribe\":\"主井口东侧\","
            + "\"PointNum\":\"1\",\"location3d\":\"" + location.Replace(",", "@") + "\",\"PointIsShowInfo\":\"true\"},{\"PointName\":\"\",", call);
        Assert.Contains("\"PointNum\":\"2\"", call);
        // After saving, the rows are removed and GetListRoute is the last call, so rows return
        // only when the page answers with AllRouteInfo again.
        Assert.Equal("GetListRoute()", Calls().Last());
        Assert.Equal(0, Nodes());
        Assert.Empty(Children("RouteManager/ScrollView"));
        Assert.False(Obj("CenterPopup_UI/AddPanel").activeSelf);
        Assert.Equal("CameraStateIdle", CameraState());
        NoErrors();
    }

    [Fact]
    public void Edit_FillsTheFormAndNodes_MovesAndRenamesPoints_AndSaves()
    {
        OpenList("04");
        // Editing fills the form from r1 and places its three nodes as objects named "0", "1" and
        // "2" by index, so "2" sits at the third point's location3d.
        Run("click RouteManager/ScrollView/r1/edit,r1\nwait 1");
        Assert.Equal(new[] { "主井巡检路线", "巡检", "正常", "张三", "主井到副井" },
            new[] { "EditPanel/Name", "EditPanel/TypeParnet/Type", "EditPanel/StateParnet/State", "EditPanel/PersonName", "EditPanel/RouteDescribeParent/Describe" }.Select(Text));
        Assert.Equal(Color.red, Get<UISprite>("EditPanel/ColorPanel/ColorBlock").color);
        Assert.Equal(new Vector3(5, 0.5f, -5), Obj("2").transform.position);
        // routePoint holds the points being edited, three entries for the three nodes.
        Assert.Equal(3, LeftBtnManager.Instance.routePoint.Count);

        // EditRoute enters point editing, where clicking a node opens its pop-up.
        Run("click EditPanel/EditRoute\nwait 1\nclick 2\nwait 1");
        // a point with info: 是, its name and description shown; the long name cut on the label only
        Assert.Equal("是", Text("Point_ShowGroud/Switch"));
        // The label shows nine characters plus an ellipsis, while the input's value keeps all
        // twelve.
        Assert.Equal("副井口东侧第二号巡…", Text("Point_ShowGroud/Point_Name"));
        Assert.Equal("副井口东侧第二号巡检点位", Get<UIInput>("Point_ShowGroud/Point_Name").value);
        Assert.Equal(Vector3.one * 0.5f, Obj("Point_ShowGroud/ScrollBar").transform.localScale);
        // Reopening the same node after determine still shows the name and description items.
        Run("click Point_ShowGroud/determine\nwait 1\nclick 2\nwait 1");
        Assert.True(Obj("Point_ShowGroud/Point_Name").activeSelf);
        Assert.True(Obj("Point_ShowGroud/ScrollView/Pointdescribe").activeSelf);
        Run("type Point_ShowGroud/PointdescribeBOX 副井口北\nclick Point_ShowGroud/determine\nwait 1");

        // Dragging node "1" (the middle point, received at 0, 0.5, 0) moves it and opens its
        // pop-up with the new position.
        Run("drag 1 -40 20\nwait 1");
        Vector3 moved = Obj("1").transform.position;
        Assert.NotEqual(new Vector3(0, 0.5f, 0), moved);
        // The location label is Vector3.ToString with the brackets removed.
        Assert.Equal(moved.ToString().Replace("(", "").Replace(")", ""), Text("Point_ShowGroud/location"));
        Run("click Point_ShowGroud/determine\nwait 1\nclick LeftBtn_B\nwait 1");
        // The state is changed to 建设中, which the call carries as the 3 after the person id.
        Run("click EditPanel/StateParnet/State\nclick EditPanel/StateParnet/State/建设中\nclick EditPanel/determine\nwait 1");

        Assert.Equal("EditRoute(r1, 1, 1, 主井巡检路线, 主井到副井, 1.000, 0.000, 0.000, 1.000, p1, 3, ["
            + "{\"PointName\":\"起点\",\"PointDescribe\":\"主井口\",\"PointNum\":\"1\",\"location3d\":\"-5@0.5@5\",\"PointIsShowInfo\":\"true\"},"
            + "{\"PointName\":\"中点\",\"PointDescribe\":\"路口\",\"PointNum\":\"2\",\"location3d\":\"" + moved.ToString().Replace(",", "@").Replace("(", "").Replace(")", "") + "\",\"PointIsShowInfo\":\"false\"},"
            + "{\"PointName\":\"副井口东侧第二号巡检点位\",\"PointDescribe\":\"副井口北\",\"PointNum\":\"3\",\"location3d\":\"5.0@ 0.5@ -5.0\",\"PointIsShowInfo\":\"true\"}])", Last("EditRoute"));
        Assert.Equal("GetListRoute()", Calls().Last());
        // Saving an edit removes the nodes, as saving a new route does.
        Assert.Equal(0, Nodes());
        NoErrors();
    }

    [Fact]
    public void Edit_AfterAFailedCheck_ADoubleClickMovesOnlyThePointInThePanel()
    {
        OpenList("04");
        Run("click RouteManager/ScrollView/r1/edit,r1\nwait 1\nclick EditPanel/EditRoute\nwait 1\nclick 2\nwait 1");
        // The "-" argument leaves the name empty here, as the tip shows, so determine is refused.
        Run("type Point_ShowGroud/Point_Name -\nclick Point_ShowGroud/determine\nwait 1");
        Assert.Equal("路线点名称不能为空,请输入路线点名称", Tip());
        // After the refused check, clicking node "0" and double-clicking the ground moves only
        // node "0" (pop-up number 1). Node "2", whose check failed, stays at its received place.
        Run("click 0\nwait 1\ndblclick dimian\nwait 1");
        Assert.Equal("1", Text("Point_ShowGroud/Num"));
        Assert.NotEqual(new Vector3(-5, 0.5f, 5), Obj("0").transform.position);
        Assert.Equal(new Vector3(5, 0.5f, -5), Obj("2").transform.position);
        NoErrors();
    }

    [Fact]
    public void DeletePoint_RightClickAndConfirm_RemovesTheNodeAndRenumbers()
    {
        OpenList("04");
        // Right-clicking a node while editing opens the delete tip for a route point and hides the
        // lower-left group until the tip closes.
        Run("click RouteManager/ScrollView/r1/edit,r1\nwait 1\nclick EditPanel/EditRoute\nwait 1\nclick 1 right\nwait 1");
        Assert.True(Obj("DeleteTip").activeSelf);
        Assert.False(Obj("LeftDownBtn_UIGroud").activeSelf);
        Assert.Equal(DeleteType.RoutePoint, DeleteTipManager.Instance.deleteType);

        Run("click DeleteTip/determine\nwait 1");
        Assert.False(Obj("DeleteTip").activeSelf);
        Assert.True(Obj("LeftDownBtn_UIGroud").activeSelf);
        // Confirming renames the remaining nodes by index and renumbers the points from one. Node
        // "2" becomes "1" at 5, 0.5, -5, and 副井口东侧第二号巡检点位 becomes point 2.
        Assert.Equal(new[] { "0", "1" }, Singleton.Instance.CurrentLineNode.Select(n => n.name));
        Assert.Equal(new Vector3(5, 0.5f, -5), Obj("1").transform.position);
        Assert.Equal(new[] { "1:起点", "2:副井口东侧第二号巡检点位" }, LeftBtnManager.Instance.routePoint.Select(p => p.PointNum + ":" + p.PointName));
        NoErrors();
    }

    [Fact]
    public void DeletePoint_FirstAndLast_RenumbersFromOne_AndCancelKeepsThePoint()
    {
        OpenList("04");
        Run("click RouteManager/ScrollView/r1/edit,r1\nwait 1\nclick EditPanel/EditRoute\nwait 1");
        // Cancel keeps all three nodes and brings the lower-left group back.
        Run("click 1 right\nwait 1\nclick DeleteTip/cancel\nwait 1");
        Assert.Equal(3, Nodes());
        Assert.True(Obj("LeftDownBtn_UIGroud").activeSelf);
        // After the first point is deleted, 中点 becomes point 1 and node "0" now stands at its 0,
        // 0.5, 0.
        Run("click 0 right\nwait 1\nclick DeleteTip/determine\nwait 1");
        Assert.Equal(new[] { "1:中点", "2:副井口东侧第二号巡检点位" }, LeftBtnManager.Instance.routePoint.Select(p => p.PointNum + ":" + p.PointName));
        Assert.Equal(new Vector3(0, 0.5f, 0), Obj("0").transform.position);
        // Deleting the last of the two points leaves one node, whose line renderer is then
        // switched off.
        Run("click 1 right\nwait 1\nclick DeleteTip/determine\nwait 1");
        Assert.Equal(new[] { "1:中点" }, LeftBtnManager.Instance.routePoint.Select(p => p.PointNum + ":" + p.PointName));
        Assert.Equal("0", Singleton.Instance.CurrentLineNode.Single().name);
        Assert.False(Obj("0").GetComponent<LineRenderer>().enabled);
        NoErrors();
    }

    [Fact]
    public void DeleteRoute_AsksThePage_AndTheListIsAskedAgain()
    {
        OpenList("04");
        // Cancel closes the tip without any DelRoute call.
        Run("click RouteManager/ScrollView/r2/delete,r2\nwait 1\nclick DeleteTip/cancel\nwait 1");
        Assert.False(Obj("DeleteTip").activeSelf);
        Run("click RouteManager/ScrollView/r2/delete,r2\nwait 1");
        Assert.True(Obj("DeleteTip").activeSelf);
        // while the pop-up is open the list buttons only make it pulse
        Run("click RouteManager/ScrollView/r1/edit,r1\nframes 3");
        // A scale above 1 is the pulse. Meanwhile the edit pop-up never grows and no DelRoute is
        // sent.
        Assert.True(Obj("DeleteTip").transform.localScale.x > 1);
        Assert.False(Obj("CenterPopup_UI/EditPanel").transform.localScale.x > 0);
        Assert.DoesNotContain(Calls(), c => c.StartsWith("DelRoute"));

        Run("wait 1\nclick DeleteTip/determine\nwait 1");
        // Confirming sends DelRoute with the route id, then GetListRoute, which clears the rows
        // until the page answers.
        Assert.Equal("DelRoute(r2)", Calls()[Calls().Length - 2]);
        Assert.Equal("GetListRoute()", Calls().Last());
        Assert.Equal("删除", LeftBtnManager.Instance.StateJudge);
        Assert.Empty(Children("RouteManager/ScrollView"));

        // The page's DelRoute answer shows in the save tip. The route JSON is cut just before r2's
        // object and closed with "]}", leaving a list with r1 only. The index from the
        // single-quoted constant fits the double-quoted one because the swap is one character for
        // one.
        Run("send Main DelRoute 删除成功\nsend Main AllRouteInfo " + Routes.Replace('\'', '"').Substring(0, Routes.IndexOf(",{'RouteId':'r2'")) + "]}\nwait 1");
        Assert.Equal("删除成功", Tip());
        Assert.Equal(new[] { "r1" }, Children("RouteManager/ScrollView"));
        // The left button group stays hidden while the list is open.
        Assert.False(Obj("LeftBtn_UIGroud").activeSelf);
        NoErrors();
    }

    [Fact]
    public void Details_ShowsTheRoute_LookPathAndClose()
    {
        // Mode 02 hides AddBtn and gives rows Details and Auto instead of edit and delete.
        OpenList("02");
        Assert.False(Obj("RouteManager/AddBtn").activeSelf);
        // Skip(5) passes over the row's first five children, leaving only the buttons.
        Assert.Equal(new[] { "Details,r1", "Auto,r1" }, Children("RouteManager/ScrollView/r1").Skip(5));

        Run("click RouteManager/ScrollView/r1/Details,r1\nwait 1");
        Assert.Equal("详情", LeftBtnManager.Instance.StateJudge);
        // The add and update times are shown without their seconds; the position label shows the
        // received position.
        Assert.Equal(new[] { "主井巡检路线", "巡检", "井上", "主井到副井", "张三", "2017-05-01 10:00", "2017-05-02 11:00", "正常" },
            new[] { "Name", "Type", "Position", "RouteDescribeParent/Describe", "PersonName", "AddTimeInfo", "UpdateTimeInfo", "State" }.Select(l => Text("DetailsPanel/" + l)));
        Assert.Equal(Color.red, Get<UISprite>("DetailsPanel/ColorBlock").color);
        // Details also places r1's three nodes.
        Assert.Equal(3, Nodes());

        Vector3 before = Camera.main.transform.position;
        // LookPath hides the details pop-up, shows the lower-left group, and leaves the camera
        // idle but closer to the middle node "1" than before.
        Run("click DetailsPanel/LookPath\nwait 1");
        Assert.False(Obj("CenterPopup_UI/DetailsPanel").activeSelf);
        Assert.True(Obj("LeftDownBtn_UIGroud").activeSelf);
        Assert.Equal("CameraStateIdle", CameraState());
        Assert.True(Vector3.Distance(Camera.main.transform.position, Obj("1").transform.position) < Vector3.Distance(before, Obj("1").transform.position));

        // LeftBtn_B returns from LookPath to the pop-up. Close then removes the nodes, goes back
        // to the list and clears the Name label.
        Run("click LeftBtn_B\nwait 1\nclick DetailsPanel/Close\nwait 1");
        Assert.Equal(0, Nodes());
        Assert.False(Obj("CenterPopup_UI/DetailsPanel").activeSelf);
        Assert.True(Obj("RouteManager").activeSelf);
        Assert.Equal("", Text("DetailsPanel/Name"));
        NoErrors();
    }

    [Fact]
    public void SaveTip_ShowsThePagesAnswer_AndHidesAfterTwoSeconds()
    {
        // No list is needed here, since the page's EditRoute answer alone shows the tip at full
        // alpha. At 0.5 + 1.5 = 2.0 s the tip is still active; by 2.7 s it is hidden.
        Run("frames 1\nsend Main EditRoute 修改成功\nwait 0.5");
        Assert.True(Obj("SaveTip").activeSelf);
        Assert.Equal(1f, Get<UISprite>("SaveTip").alpha);
        Assert.Equal("修改成功", Tip());
        Run("wait 1.5");
        Assert.True(Obj("SaveTip").activeSelf);
        Run("wait 0.7");
        Assert.False(Obj("SaveTip").activeSelf);
        NoErrors();
    }

    [Fact]
    public void Save_ShowsATipForEachEmptyField_AndForTooFewPoints()
    {
        // The state of r1 is blanked in the received data, so its edit form later has no state.
        OpenList("04", Routes.Replace("'RouteState':'正常'", "'RouteState':''"));
        Run("click RouteManager/AddBtn\nwait 1");
        // Each pass presses determine, keeps the tip, then fills just the field that tip asked
        // for. The five tips therefore come in check order: name, person, type, description, then
        // too few points.
        string[] tips = new string[5];
        string[] fill = { "type AddPanel/Name 路线", "click AddPanel/PersonName\nwait 0.5\nclick AddPanel/PersonNamePanel/ScrollView/p1\nwait 0.5",
            "click AddPanel/TypeParnet/Type\nclick AddPanel/TypeParnet/Type/其他", "type AddPanel/DescribeBox 描述", "" };
        for (int i = 0; i < 5; i++)
        {
            Run("click AddPanel/determine");
            tips[i] = Tip();
            Run(fill[i]);
        }
        Assert.Equal(new[] { "路线名称不能为空，请输入路线名称", "负责人不能为空，请选择负责人姓名。", "路线类型不能为空，请选择路线类型。",
            "路线描述不能为空，请输入路线的描述。", "路线点数量不能过少，请增加路线点的数量。" }, tips);
        // None of the refused saves reaches the page.
        Assert.DoesNotContain(Calls(), c => c.StartsWith("AddRoute"));

        // the point pop-up with 是 needs a name and a description
        Run("click AddPanel/AddRoute\nwait 1\ndblclick dimian\nwait 1\nclick Point_ShowGroud/Switch\nclick Point_ShowGroud/Switch/True\nclick Point_ShowGroud/determine");
        Assert.Equal("路线点名称不能为空,请输入路线点名称", Tip());
        Run("type Point_ShowGroud/Point_Name 点\nclick Point_ShowGroud/determine");
        Assert.Equal("路线点描述不能为空，请输入路线点描述", Tip());
        // Refused point checks add no point.
        Assert.Empty(LeftBtnManager.Instance.routePoint);

        // the edit form also needs a state
        Run("click Point_ShowGroud/cancel\nwait 1\nclick LeftBtn_B\nwait 1\nclick AddPanel/cancel\nwait 1");
        Run("click RouteManager/ScrollView/r1/edit,r1\nwait 1\nclick EditPanel/determine");
        Assert.Equal("路线状态不能为空，请选择路线的状态。", Tip());
        Assert.DoesNotContain(Calls(), c => c.StartsWith("EditRoute"));
        NoErrors();
    }

    [Fact]
    public void Conversions_PositionTypeStateAndColourOfTheSavedRoute()
    {
        OpenList("04");
        // r2 as received: 井下 → 2, 救援 → 2, 停用 → 2, colour "0f@0f@1f" → blue
        Assert.Equal(Color.blue, Get<UISprite>("RouteManager/ScrollView/r2/PathColor").color);
        // The position and type codes follow the route id, and the state code follows the person
        // id, as in the edit test.
        Run("click RouteManager/ScrollView/r2/edit,r2\nwait 1\nclick EditPanel/determine\nwait 1");
        Assert.StartsWith("EditRoute(r2, 2, 2, 救援路线, 井底车场, 0.000, 0.000, 1.000, 1.000, p2, 2, [", Last("EditRoute"));

        // The earlier save cleared the rows, so the routes are sent again before LeftBtn_A reopens
        // the list.
        Run("send Main AllRouteInfo " + Routes.Replace('\'', '"') + "\nwait 1");
        // a route added below ground (the top-right label then reads 井   上): position 2; 其他 → 9
        Run("click CoalMine_Btn\nwait 3\nclick LeftBtn_A\nwait 1\nclick RouteManager/AddBtn\nwait 1\nclick AddPanel/AddRoute\nwait 1"
            + "\ndblclick dimian2\nwait 1\nclick Point_ShowGroud/determine\nwait 1\ndblclick Downlumian2\nwait 1\nclick Point_ShowGroud/determine\nwait 1\nclick LeftBtn_B\nwait 1");
        // Nodes placed below ground are scaled to 15.
        Assert.Equal(Vector3.one * 15, Obj("0").transform.localScale);
        FillAddForm("井下路线", "其他", "p1", "井底");
        Run("click AddPanel/determine\nwait 1");
        Assert.StartsWith("AddRoute(2, 9, 井下路线, 井底, 1.000, 0.922, 0.016, 1.000, p1, [", Last("AddRoute"));
        NoErrors();
    }
}
