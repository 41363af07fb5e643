// The page's data and what a person does with it: mode switch, enabled categories, records into markers and
// list panels, company name, routes and staff, server address, save tips, bad records, the category buttons and their
// list panels, locate, hover thumbnails and icon tips, the browse-mode ball.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests start from SendAll, a page in mode 02 with every category and record. The rest send
/// only the messages they test and check the recorded page calls, the UI paths and the Singleton.
/// </summary>
public class PageDataTests : SceneTest
{
    /// <summary>
    /// RouteInfo is requested like the other categories, but
    /// EnabledCategoriesAreAskedForAndGetButtons shows that it gets no right-hand button.
    /// </summary>
    const string All = "DeviceInfo,RiskPointInfo,HiddenDangerInfo,MajorHazardsInfo,MonitoringPointInfo,DangerOperAddressInfo,CameraInfo,RouteInfo";
    /// <summary>
    /// Device 1 names an image and has no DeviceSpecifications, so its list row shows "-". Device 2
    /// has no image, so only one device texture is loaded; its purchase date has no time part and
    /// is shown as sent.
    /// </summary>
    const string Devices = "{\"infoList\":[{\"AutoId\":1,\"location3d\":\"10@1@20\",\"DeviceName\":\"提升机\",\"DeviceSysNum\":\"S-01\",\"DeviceSpecifications\":\"JK-2\",\"DeviceState\":\"正常\",\"DevicePurchaseDate\":\"2016-05-01 00:00:00\",\"DeviceImgPath\":\"a.png\"},"
        + "{\"AutoId\":2,\"location3d\":\"-20@1@30\",\"DeviceName\":\"通风机\",\"DeviceSysNum\":\"S-02\",\"DeviceState\":\"停用\",\"DevicePurchaseDate\":\"2015-01-02\"}]}";
    /// <summary>
    /// The second risk point sits at the origin. It gets a list row but no marker, which leaves
    /// three risk markers.
    /// </summary>
    const string Risks = "{\"infoList\":[{\"AutoId\":3,\"location3d\":\"5@1@5\",\"RiskPointName\":\"瓦斯\",\"RiskLevel\":\"一级\"},{\"AutoId\":4,\"location3d\":\"0@0@0\",\"RiskPointName\":\"粉尘\",\"RiskLevel\":\"二级\"},"
        + "{\"AutoId\":5,\"location3d\":\"6@1@5\",\"RiskPointName\":\"水害\",\"RiskLevel\":\"三级\"},{\"AutoId\":6,\"location3d\":\"7@1@5\",\"RiskPointName\":\"顶板\",\"RiskLevel\":\"四级\"}]}";
    const string Cameras = "{\"infoList\":[{\"AutoId\":11,\"location3d\":\"12@2@3\",\"CameraId\":\"c1\",\"Address\":\"主井口\",\"Manufactor\":\"海康\"},{\"AutoId\":12,\"location3d\":\"-12@2@-3\",\"CameraId\":\"c2\",\"Address\":\"副井口\"}]}";
    /// <summary>
    /// Each hidden danger's id is sent back in its own GetListHiddenDangerRectificatio call.
    /// </summary>
    const string Hidden = "{\"infoList\":[{\"AutoId\":21,\"location3d\":\"1@1@9\",\"HiddenDangerInfoId\":\"h1\",\"Name\":\"顶板离层\",\"HiddenDangerLevel\":\"一般隐患\"},{\"AutoId\":22,\"location3d\":\"2@1@9\",\"HiddenDangerInfoId\":\"h2\",\"Name\":\"积水\",\"HiddenDangerLevel\":\"重大隐患\"}]}";
    const string Majors = "{\"infoList\":[{\"AutoId\":31,\"location3d\":\"60@1@0\",\"ObjectName\":\"油库\",\"ObjectLev\":\"二级\",\"HazardImg\":\"m.png\"},{\"AutoId\":32,\"location3d\":\"-60@1@0\",\"ObjectName\":\"炸药库\",\"ObjectLev\":\"四级\"}]}";
    /// <summary>
    /// Point 41 names one thumbnail and two gallery files, which makes three monitoring textures.
    /// Point 42 names none.
    /// </summary>
    const string Monitors = "{\"infoList\":[{\"AutoId\":41,\"location3d\":\"40@1@-40\",\"MonitoringPointName\":\"瓦斯监测\",\"MonitoringPointThumbnail\":\"m.png\",\"MonitoringPointImgSrc\":\"a.png,m.png\"},{\"AutoId\":42,\"location3d\":\"-40@1@-40\",\"MonitoringPointName\":\"温度监测\"}]}";
    const string Works = "{\"infoList\":[{\"AutoId\":51,\"location3d\":\"7@1@30\",\"OperationName\":\"动火\"},{\"AutoId\":52,\"location3d\":\"8@1@40\",\"OperationName\":\"登高\"}]}";
    /// <summary>
    /// R1 has one point and a comma-separated colour. R2 has no points and uses "@" in its colour.
    /// </summary>
    const string Routes = "{\"infoList\":[{\"RouteId\":\"R1\",\"RouteName\":\"东线\",\"RouteType\":\"1\",\"RouteState\":\"1\",\"RoutePosition\":\"井上\",\"RouteColor\":\"1,0,0\",\"PersonId\":\"u1@王五\",\"RoutePoints\":[{\"PointName\":\"起点\",\"PointNum\":0,\"location3d\":\"0@0.6@0\"}]},"
        + "{\"RouteId\":\"R2\",\"RouteName\":\"西线\",\"RouteType\":\"2\",\"RouteState\":\"2\",\"RoutePosition\":\"井下\",\"RouteColor\":\"0@1@0\",\"PersonId\":\"u2@赵六\"}]}";
    const string Staff = "{\"infoList\":[{\"PersonnelId\":\"u1\",\"Name\":\"王五\"},{\"PersonnelId\":\"u2\",\"Name\":\"赵六\"}]}";
    /// <summary>
    /// Bg is the popup panel and Right the right-hand category buttons. Both end in "/" so names
    /// can be appended.
    /// </summary>
    const string Bg = "UI Root/UIParentPanel/ShowPanel_UI/ShowBackGround/", Right = "UI Root/UIParentPanel/RightBtn_UI/BtnBackGround/";

    /// <summary>A file:// folder holding the two images the records name (a 4×4 PNG).</summary>
    static string ImageFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "PageDataTests");
        Directory.CreateDirectory(dir);
        byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAYAAACp8Z5+AAAADElEQVR4nGNgoBwAAABEAAHX40j9AAAAAElFTkSuQmCC");
        File.WriteAllBytes(Path.Combine(dir, "a.png"), png);
        File.WriteAllBytes(Path.Combine(dir, "m.png"), png);
        return "file://" + dir + "/";
    }

    /// <summary>The page after start: mode 02, the server address, all categories, then every record type.</summary>
    static void SendAll()
    {
        // All categories are enabled before the first record, and a frame is stepped in between.
        // Two frames after the last record let the markers and rows appear.
        Run("frames 1\nsend Main MyUerType 02\nsend Main GetUrlHost " + ImageFolder() + "\nsend Main GetShowUIType " + All + "\nframes 1\n"
            + "send Main AllDeviceInfo " + Devices + "\nsend Main AllRiskInfo " + Risks + "\nsend Main AllVideoInfo " + Cameras + "\n"
            + "send Main AllHiddenInfo " + Hidden + "\nsend Main AllDangerInfo " + Majors + "\nsend Main AllMonitorInfo " + Monitors + "\n"
            + "send Main AllDangerWorkInfo " + Works + "\nframes 2");
    }

    static string Text(string path) { return Get<UILabel>(path).text; }
    /// <summary>
    /// Unlike DetailPopupTests, Shown here uses activeInHierarchy, so a hidden parent also counts.
    /// </summary>
    static bool Shown(string path) { return Obj(path).activeInHierarchy; }
    static string State() { return Camera.main.GetComponent<CameraStateManager>().currentState.GetType().Name; }
    /// <summary>
    /// The markers are the direct children of PrefabsObjects, in the order the page created them.
    /// </summary>
    static GameObject[] Markers() { return Obj("PrefabsObjects").transform.Cast<Transform>().Select(t => t.gameObject).ToArray(); }
    static GameObject[] Balls() { return Obj("Main").transform.Cast<Transform>().Where(t => t.name == "ball").Select(t => t.gameObject).ToArray(); }
    static void Near(Vector3 a, Vector3 b) { Assert.True(Vector3.Distance(a, b) < 0.01f, a + " vs " + b); }
    /// <summary>
    /// A checkmark alpha of 1 marks the selected category button and 0 an unselected one.
    /// </summary>
    static float CheckAlpha(string btn) { return Get<UISprite>(Right + btn + "/Checkmark").color.a; }

    /// <summary>
    /// Each mode row gives the page calls expected after the switch, which groups are shown, the
    /// left button's label and how many balls a double-click on the ground leaves.
    /// </summary>
    [Theory]
    [InlineData("01", "pointPosition(2)", false, false, false, "路线信息", 1)]
    [InlineData("02", "GetUrlHost()", true, true, true, "路线信息", 0)]
    [InlineData("03", "pointPosition(2)", false, false, false, "路线信息", 0)]
    [InlineData("04", "GetUrlHost()|GetListRoute()|GetListCompanyPersonnelInfo()", true, false, true, "路线管理", 0)]
    public void ModeShowsItsUIGroupsAndAsksThePage(string mode, string calls, bool left, bool right, bool banner, string label, int balls)
    {
        Run("frames 1\nsend Main MyUerType " + mode + "\nwait 0.5");
        // The first three recorded calls are skipped, and the rest must match this mode's list in
        // order.
        Assert.Equal(calls.Split('|'), Calls().Skip(3));
        Assert.True(Shown("UI Root/UIParentPanel/RightUp_UI"));
        Assert.Equal(left, Shown("UI Root/UIParentPanel/LeftBtn_UI"));
        Assert.Equal(right, Obj(Right).activeSelf);
        Assert.Equal(banner, Shown("UI Root/UIParentPanel/UpBanner_UI"));
        Assert.Equal(label, Text("LeftBtn_UI/LeftBtn_UIGroud/LeftBtn_A/Label"));
        if (left) Assert.Equal(30, Obj("LeftBtn_UI/LeftBtn_UIGroud").transform.localPosition.x, 3);
        Assert.Equal(mode, Singleton.Instance.Model);
        // Only mode 01 drops a ball on a double-click on the ground.
        Run("dblclick MyModels/Factory/dimian");
        Assert.Equal(balls, Balls().Length);
        NoErrors();
    }

    [Fact]
    public void EnabledCategoriesAreAskedForAndGetButtons()
    {
        // The unknown name "Nothing" is ignored.
        Run("frames 1\nsend Main MyUerType 02\nsend Main GetShowUIType CameraInfo,Nothing,DeviceInfo,RouteInfo\nframes 1");
        // The requests come in device, camera, route order even though CameraInfo was listed
        // first. The first four recorded calls are skipped.
        Assert.Equal(new[] { "GetListDeviceInfo(8)", "GetListCamera(1)", "GetListRoute()" }, Calls().Skip(4));
        string[] shown = Obj(Right).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
        Assert.Equal(new[] { "CameraInfo", "DeviceInfo" }, shown.OrderBy(s => s));
        // Two buttons give the panel a height of 150. They stand 62 apart, at y 45 and −17, and
        // only the upper one keeps its divider Line.
        Assert.Equal(150, Get<UISprite>(Right).height);
        Near(new Vector3(-35, 45, 0), Obj(Right + "DeviceInfo").transform.localPosition);
        Near(new Vector3(-35, -17, 0), Obj(Right + "CameraInfo").transform.localPosition);
        Assert.True(Obj(Right + "DeviceInfo/Line").activeSelf);
        Assert.False(Obj(Right + "CameraInfo/Line").activeSelf);
        Transform top = Obj("UpBanner_UI/UpBanner_BG/UpBtnGroud").transform;
        // The top banner gets one button for each category shown, in the same device-then-camera
        // order.
        Assert.Equal(new[] { "DeviceInfo|UpBtn", "CameraInfo|UpBtn" }, top.Cast<Transform>().Select(t => t.name));
        Assert.Equal("摄像头", top.Find("CameraInfo|UpBtn/BtnName").GetComponent<UILabel>().text);
        NoErrors();
    }

    [Fact]
    public void RecordsBecomeMarkersAndListRows()
    {
        SendAll();
        Assert.Equal(new[] { "GetListHiddenDangerRectificatio(h1)", "GetListHiddenDangerRectificatio(h2)" }, Calls().Where(c => c.StartsWith("GetListHiddenDangerRectificatio")));
        GameObject dev = Obj("PrefabsObjects/DeviceInfo|1|");
        Near(new Vector3(10, 1, 20), dev.transform.position);
        Assert.Equal(LayerMask.NameToLayer("Points"), dev.layer);
        // Markers stand at their location3d on the Points layer and are pitched to 270°, which is
        // −90° about x.
        Assert.Equal(270, dev.transform.eulerAngles.x, 1);
        Assert.NotNull(dev.GetComponent<FlashingController>());
        // Markers follow the send order: 2 devices, 3 risks, 2 cameras, 2 hidden dangers, 2
        // hazards, 2 monitors and 2 works. That is 15 in total, which puts the indices at 0, 1, 5,
        // 7, 12 and 14.
        Assert.Equal(new[] { "DeviceInfo|1|", "DeviceInfo|2|", "CameraInfo|11|", "HiddenDangerInfo|21|", "MonitoringPointInfo|42|", "DangerOperAddressInfo|52|" },
            new[] { 0, 1, 5, 7, 12, 14 }.Select(i => Markers()[i].name));
        Assert.Equal(15, Markers().Length); // the risk point at 0,0,0 has no marker
        Transform rows = Obj(Bg + "panel01/ScrollView").transform;
        Assert.Equal(2, rows.childCount);
        UILabel[] row2 = rows.GetChild(1).GetComponentsInChildren<UILabel>(true);
        // A missing field shows "-", and a date without a time part is shown unchanged.
        Assert.Equal(new[] { "通风机", "S-02", "-", "停用", "2015-01-02" }, row2.Select(l => l.text));
        // The three icon buttons of a row all carry the record's marker name and differ only by
        // sprite.
        Assert.Equal(new[] { "详情", "二维码", "定位" }, rows.GetChild(0).GetComponentsInChildren<UIButton>(true).Where(b => b.name == "DeviceInfo|1|").Select(b => b.normalSprite));
        // The risk point at the origin still gets its row, so there are four rows and three
        // markers.
        Assert.Equal(4, Obj(Bg + "panel07/ScrollView").transform.childCount);
        NoErrors();
    }

    [Fact]
    public void MarkerNamesOfRiskPointsAndHazardsEndInTheirLevel()
    {
        SendAll();
        // The risk point at the origin has no marker, so the list skips AutoId 4.
        Assert.Equal(new[] { "RiskPointInfo|3|1", "RiskPointInfo|5|3", "RiskPointInfo|6|4", "MajorHazardsInfo|31|2", "MajorHazardsInfo|32|4" },
            Markers().Where(m => m.name.StartsWith("Risk") || m.name.StartsWith("Major")).Select(m => m.name));
    }

    [Theory]
    [InlineData("{\"infoList\":[{\"AutoId\":1,", "json反序列化出错", "获取的json数据为：{\"infoList\":[{\"AutoId\":1,   DeviceInfo类型的数据出错：数据为第1条")]
    [InlineData("{\"infoList\":[{\"AutoId\":2,\"location3d\":\"a@b@c\"}]}", "类型为：DeviceInfo的数据出错；  Json数据为：System.FormatException", "")]
    public void ABadRecordGivesTheErrorTextAndNoException(string json, string start, string end)
    {
        // No mode or categories are sent. The error text appears on a TextMesh of an object named
        // "New Game Object", no marker is created and no error is logged.
        Run("frames 1\nsend Main AllDeviceInfo " + json + "\nframes 1");
        TextMesh text = Get<TextMesh>("New Game Object");
        Assert.StartsWith(start, text.text);
        Assert.EndsWith(end, text.text);
        // Broken JSON is reported in red. A record that parses but has a bad location is reported
        // in green with the exception's type name.
        Assert.Equal(start.StartsWith("json") ? Color.red : Color.green, text.color);
        Assert.Empty(Markers());
        NoErrors();
    }

    [Fact]
    public void CompanyNameOrItsPlaceholder()
    {
        Run("frames 1\nsend Main GetFactoryName {\"factoryName\":\"东山煤矿\"}");
        Assert.Equal("东山煤矿", Text("UpBanner_UI/UpBanner_BG/facName"));
        Run("send Main GetFactoryName {\"factoryName\":\"\"}");
        // An empty company name shows the placeholder text.
        Assert.Equal("企业名称", Text("UpBanner_UI/UpBanner_BG/facName"));
    }

    [Fact]
    public void RoutesFillTheRouteListAndStaffTheSingleton()
    {
        // The person label shows the part of PersonId after "@".
        Run("frames 1\nsend Main MyUerType 04\nwait 0.5\nsend Main AllRouteInfo " + Routes + "\nsend Main AllCompanyPersonnelInfo " + Staff + "\nframes 1");
        Transform list = Obj("LeftBtn_UI/RouteManager/ScrollView").transform;
        Assert.Equal(new[] { "R1", "R2" }, list.Cast<Transform>().Select(t => t.name));
        Assert.Equal("王五", list.Find("R1/person").GetComponent<UILabel>().text);
        // Sending the routes again as route points keeps two rows in the list but appends to
        // Singleton.routeInfo, which ends with four entries.
        Run("send Main GetListRoutePoints " + Routes + "\nframes 1");
        Assert.Equal(2, list.childCount);
        Assert.Equal(new[] { "东线", "西线", "东线", "西线" }, Singleton.Instance.routeInfo.Select(r => r.name));
        Assert.Equal(new[] { "u1", "u2" }, Singleton.Instance.Enterprisetaff.Select(p => p.id));
        NoErrors();
    }

    [Fact]
    public void ImagesAreReadFromTheServerAddress()
    {
        SendAll();
        // Texture names are file|use|category|AutoId. Device 2 names no file and adds nothing.
        Assert.Equal(new[] { "a.png|QrCode|DeviceInfo|1" }, Singleton.Instance.deviceTextureList.Select(t => t.name));
        Assert.Equal(new[] { "m.png|SmallModel|MajorHazardsInfo|31" }, Singleton.Instance.majorTextureList.Select(t => t.name));
        // The monitoring thumbnail is loaded as SmallModel first, then each gallery file as
        // Thumbnail in list order.
        Assert.Equal(new[] { "m.png|SmallModel|MonitoringPointInfo|41", "a.png|Thumbnail|MonitoringPointInfo|41", "m.png|Thumbnail|MonitoringPointInfo|41" },
            Singleton.Instance.monitoringTextureList.Select(t => t.name));
        // A width of 4 shows the file was read and decoded, not replaced by a placeholder.
        Assert.Equal(4, Singleton.Instance.monitoringTextureList[0].width);
    }

    [Theory]
    [InlineData("AddRoute")]
    [InlineData("EditRoute")]
    [InlineData("DelRoute")]
    public void SaveResultShowsAsATipThatFades(string method)
    {
        // Each of the three save replies shows its text fully opaque at 0.3 s and is hidden again
        // by 2.9 s.
        Run("frames 1\nsend Main " + method + " 保存成功\nwait 0.3");
        Assert.True(Shown("UIParentPanel/SaveTip"));
        Assert.Equal("保存成功", Text("UIParentPanel/SaveTip/Label"));
        Assert.Equal(1, Get<UISprite>("UIParentPanel/SaveTip").alpha, 3);
        Run("wait 2.6");
        Assert.False(Shown("UIParentPanel/SaveTip"));
    }

    [Fact]
    public void ACategoryButtonOpensItsListAndCloseHidesIt()
    {
        SendAll();
        // After 0.4 s the list panel is open at full scale, the camera is locked, and the button
        // is checked with its collider disabled.
        Run("click " + Right + "DeviceInfo\nwait 0.4");
        Assert.True(Shown(Bg + "panel01"));
        Assert.Equal(Vector3.one, Obj(Bg).transform.localScale);
        Assert.Equal("CameraStateLock", State());
        Assert.Equal(1, CheckAlpha("DeviceInfo"));
        Assert.False(Get<BoxCollider>(Right + "DeviceInfo").enabled);
        // Pressing another category swaps the lists in one frame, unchecks and re-enables the
        // first button and makes the new one TempBtn.
        Run("click " + Right + "CameraInfo\nframes 1");
        Assert.False(Obj(Bg + "panel01").activeSelf);
        Assert.True(Shown(Bg + "panel02"));
        Assert.Equal(0, CheckAlpha("DeviceInfo"));
        Assert.True(Get<BoxCollider>(Right + "DeviceInfo").enabled);
        Assert.Equal(1, CheckAlpha("CameraInfo"));
        Assert.Same(Obj(Right + "CameraInfo"), RightBtnManager.Instance.TempBtn);
        // Closing the list hides the whole panel, returns the camera to Idle, unchecks the button
        // and leaves clickModelSwitch true.
        Run("click " + Bg + "panel02/Close\nwait 0.4");
        Assert.False(Obj(Bg).activeSelf);
        Assert.Equal("CameraStateIdle", State());
        Assert.Equal(0, CheckAlpha("CameraInfo"));
        Assert.True(Get<BoxCollider>(Right + "CameraInfo").enabled);
        Assert.True(Singleton.Instance.clickModelSwitch);
        NoErrors();
    }

    [Fact]
    public void LocateClosesTheListAndBringsTheCameraToTheMarker()
    {
        SendAll();
        Run("click " + Right + "DeviceInfo\nwait 0.4");
        // Row 1 is device 2. Its locate button is the one whose sprite is 定位.
        GameObject locate = Obj(Bg + "panel01/ScrollView").transform.GetChild(1).GetComponentsInChildren<UIButton>().Single(b => b.normalSprite == "定位").gameObject;
        Host.Click(locate, false);
        Run("wait 0.4");
        Assert.False(Obj(Bg).activeSelf);
        Transform cam = Camera.main.transform;
        Vector3 marker = Obj("PrefabsObjects/DeviceInfo|2|").transform.position;
        // After 0.4 s the camera is within 40 units of the marker and looks at it within 15°.
        Assert.True(Vector3.Distance(cam.position, marker) < 40);
        Assert.True(Vector3.Angle(cam.forward, marker - cam.position) < 15);
        NoErrors();
    }

    [Fact]
    public void PointPosPutsTheBallThereAndMovesItNextTime()
    {
        // A point at the origin places no ball, just as a record at the origin gets no marker.
        Run("frames 1\nsend Main PointPos 0@0@0\nframes 1");
        Assert.Empty(Balls());
        Run("send Main PointPos 10@1@20\nframes 1");
        Near(new Vector3(10, 1, 20), Balls().Single().transform.position);
        // A second position moves the same single ball instead of adding one, and the camera turns
        // to face it.
        Run("send Main PointPos -30@1@40\nframes 1");
        Vector3 ball = Balls().Single().transform.position;
        Near(new Vector3(-30, 1, 40), ball);
        Transform cam = Camera.main.transform;
        Assert.True(Vector3.Distance(cam.position, ball) < 40);
        Assert.True(Vector3.Angle(cam.forward, ball - cam.position) < 15);
        NoErrors();
    }

    [Fact]
    public void HoveringAMarkerShowsItsThumbnailAfterAWhile()
    {
        SendAll();
        const string m = "PrefabsObjects/MonitoringPointInfo|41|";
        // Hovering swaps the cursor at once. The thumbnail is still empty at 0.5 s and shown by
        // 0.9 s.
        Run("hover " + m + " on\nwait 0.5");
        Assert.Equal("MouseTexture", Cursor.texture.name);
        Assert.Null(Get<UITexture>("UIParentPanel/ShowTextuer").mainTexture);
        Run("wait 0.4");
        Assert.Equal("m.png|SmallModel|MonitoringPointInfo|41", Get<UITexture>("UIParentPanel/ShowTextuer").mainTexture.name);
        // Leaving restores the other cursor and clears the texture.
        Run("hover " + m + " off");
        Assert.Equal("MouseTexture1", Cursor.texture.name);
        Assert.Null(Get<UITexture>("UIParentPanel/ShowTextuer").mainTexture);
        // Leaving before the delay ends means nothing is shown afterwards.
        Run("hover " + m + " on\nwait 0.5\nhover " + m + " off\nwait 0.5");
        Assert.Null(Get<UITexture>("UIParentPanel/ShowTextuer").mainTexture);
        NoErrors();
    }

    [Fact]
    public void HoveringAListIconShowsItsNameAsATip()
    {
        SendAll();
        Run("click " + Right + "HiddenDangerInfo\nwait 0.4");
        GameObject icon = Obj(Bg + "panel03/ScrollView").transform.GetChild(0).GetComponentsInChildren<UIButton>().Single(b => b.normalSprite == "整改").gameObject;
        Host.Hover(icon, true);
        Run("wait 0.6");
        // After 0.6 s the tip shows the icon's name, placed 30 units above the icon.
        Assert.Equal("整改记录", Text("UI Root/Tips/Label"));
        Near(icon.transform.position + Vector3.up * 30, Obj("UI Root/Tips").transform.position);
        Host.Hover(icon, false);
        // When the hover ends, the tip is moved to (8888, 8888, 8888) and is not deactivated.
        Assert.Equal(new Vector3(8888, 8888, 8888), Obj("UI Root/Tips").transform.position);
    }

    [Fact]
    public void DoubleClicksDropAndMoveTheBallAndDraggingMovesItToo()
    {
        // In mode 01, a double-click on the ground creates one ball at height 0.5. Its position,
        // passed through FrontData.LocalChanger, is sent in the latest tempPos call.
        Run("frames 1\nsend Main MyUerType 01\nwait 0.5\ndblclick MyModels/Factory/dimian\nwait 0.5");
        GameObject ball = Balls().Single();
        string[] temp = Calls().Where(c => c.StartsWith("tempPos")).ToArray();
        Assert.Equal("tempPos(" + FrontData.LocalChanger(ball.transform.position.ToString()) + ")", temp.Last());
        Assert.Equal(0.5f, ball.transform.position.y, 2);
        Vector3 first = ball.transform.position;
        // A second double-click elsewhere moves the same ball and keeps it at height 0.5.
        Run("mouse 900 250\nbutton 0 down\nframes 1\nbutton 0 up\nframes 1\nbutton 0 down\nframes 1\nbutton 0 up\nframes 1\nwait 0.5");
        Assert.Same(ball, Balls().Single());
        Assert.NotEqual(first, ball.transform.position);
        Assert.Equal(0.5f, ball.transform.position.y, 2);
        int n = Calls().Length;
        Vector3 before = ball.transform.position;
        // Dragging the ball 40 px moves it, sends exactly one tempPos call and leaves the camera
        // in Idle.
        Run("drag Main/ball 40 0\nframes 1");
        Assert.NotEqual(before, ball.transform.position);
        Assert.Equal(new[] { "tempPos(" + FrontData.LocalChanger(ball.transform.position.ToString()) + ")" }, Calls().Skip(n));
        Assert.Equal("CameraStateIdle", State());
        NoErrors();
    }
}
