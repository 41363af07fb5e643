// Patrol: 播放 on a route row, the category filter bar, the walker along the route above and below
// ground, the speed bar, node and nearby-model pop-ups, the mini map, the path end with continue and quit.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the scene through text scripts passed to Run (messages to Main, clicks, waits and single
/// frames) and checks patrol mode end to end: playing a route row, the category filter bar, setup
/// above and below ground, the speed bar, node and nearby-model pop-ups, the mini map and the
/// end-of-path choices. Each test starts from OpenRouteList, which sends the user type, the shown
/// categories and the device, risk and route records. Patrol and WalkToTheEnd chain further steps
/// so later tests begin mid-walk. Every test ends with NoErrors.
/// </summary>
public class PatrolTests : SceneTest
{
    // Two devices beside the first segment above ground (within 10 units from x≈1.4), two risk points far away.
    const string Devices = "{\"infoList\":[{\"AutoId\":1,\"location3d\":\"10@1@5\",\"DeviceName\":\"泵A\"},{\"AutoId\":2,\"location3d\":\"10@1@-5\",\"DeviceName\":\"泵B\"}]}";
    /// <summary>
    /// The nearer risk point, at x 60 and z 60, is about 63 units from r1's end point at x 40, so
    /// no risk model interrupts the above-ground walks.
    /// </summary>
    const string Risks = "{\"infoList\":[{\"AutoId\":3,\"location3d\":\"60@1@60\",\"RiskPointName\":\"风险1\",\"RiskLevel\":\"一级\"},{\"AutoId\":4,\"location3d\":\"-90@1@90\",\"RiskPointName\":\"风险2\",\"RiskLevel\":\"二级\"}]}";
    // r1 above ground along x (0 → 20 → 40, the middle point shows its info), r2 below ground, r3 with one point.
    const string Routes = "{\"infoList\":["
        + "{\"RouteId\":\"r1\",\"RouteName\":\"地面巡检\",\"RouteType\":\"巡检\",\"RouteState\":\"正常\",\"RoutePosition\":\"井上\",\"RouteDescribe\":\"地面线\",\"RouteColor\":\"1,0,0\",\"PersonId\":\"p1@张三\",\"RoutePoints\":["
        + "{\"PointName\":\"起点\",\"PointDescribe\":\"d0\",\"PointIsShowInfo\":\"false\",\"PointNum\":0,\"location3d\":\"0@0.6@0\"},"
        + "{\"PointName\":\"中点\",\"PointDescribe\":\"中点描述\",\"PointIsShowInfo\":\"true\",\"PointNum\":1,\"location3d\":\"20@0.6@0\"},"
        + "{\"PointName\":\"终点\",\"PointDescribe\":\"d2\",\"PointIsShowInfo\":\"false\",\"PointNum\":2,\"location3d\":\"40@0.6@0\"}]},"
        + "{\"RouteId\":\"r2\",\"RouteName\":\"井下巡检\",\"RouteType\":\"救援\",\"RouteState\":\"正常\",\"RoutePosition\":\"井下\",\"RouteDescribe\":\"井下线\",\"RouteColor\":\"0,1,0\",\"PersonId\":\"p2@李四\",\"RoutePoints\":["
        + "{\"PointName\":\"A\",\"PointDescribe\":\"da\",\"PointIsShowInfo\":\"false\",\"PointNum\":0,\"location3d\":\"-240@-49.4@-280\"},"
        + "{\"PointName\":\"B\",\"PointDescribe\":\"db\",\"PointIsShowInfo\":\"true\",\"PointNum\":1,\"location3d\":\"-260@-49.4@-280\"},"
        + "{\"PointName\":\"C\",\"PointDescribe\":\"dc\",\"PointIsShowInfo\":\"false\",\"PointNum\":2,\"location3d\":\"-280@-49.4@-300\"}]},"
        + "{\"RouteId\":\"r3\",\"RouteName\":\"短线\",\"RouteType\":\"其他\",\"RouteState\":\"正常\",\"RoutePosition\":\"井上\",\"RouteDescribe\":\"x\",\"RouteColor\":\"0,0,1\",\"PersonId\":\"p3@王五\",\"RoutePoints\":["
        + "{\"PointName\":\"A\",\"PointDescribe\":\"da\",\"PointIsShowInfo\":\"false\",\"PointNum\":0,\"location3d\":\"0@0.6@0\"}]}]}";

    /// <summary>The page in route-planning mode sends its records; the user opens the route list.</summary>
    static void OpenRouteList()
    {
        // The category list names the three types; DeviceInfo and RiskPointInfo reappear as the
        // filter bar's toggles. Two frames pass after the records are sent, then LeftBtn_A is
        // clicked and a second's wait lets the list open.
        Run("frames 1\nsend Main MyUerType 02\nsend Main GetShowUIType DeviceInfo,RiskPointInfo,RouteInfo\n"
            + "send Main AllDeviceInfo " + Devices + "\nsend Main AllRiskInfo " + Risks + "\nsend Main AllRouteInfo " + Routes
            + "\nframes 2\nclick LeftBtn_A\nwait 1");
    }

    /// <summary>
    /// Rows under RouteManager/ScrollView are named by RouteId, so the ids from Routes address a
    /// row's Auto button directly.
    /// </summary>
    static void PlayRow(string id) { Run("click RouteManager/ScrollView/" + id + "/Auto," + id + "\nwait 1"); }

    /// <summary>Route list, 播放 on the row, Patrol on the filter bar.</summary>
    static void Patrol(string id)
    {
        OpenRouteList();
        PlayRow(id);
        // This click closes the filter bar and starts the walk, as the filter and setup tests
        // check.
        Run("click PointTogs_BG/Patrol_Btn");
    }

    /// <summary>Fastest walk above ground (0.1 a frame, "6 米/秒").</summary>
    static void Fast() { for (int i = 0; i < 18; i++) Run("click SpeedRight"); }

    /// <summary>
    /// Polls one frame at a time and stops as soon as the condition holds, counting each second as
    /// 30 frames. For example, a 20-second limit allows up to 600 frame steps. The condition is
    /// asserted once more after the loop, so a timeout fails with the limit in its message.
    /// </summary>
    static void Until(Func<bool> seen, float seconds)
    {
        for (int i = 0; i < seconds * 30 && !seen(); i++) Run("frames 1");
        Assert.True(seen(), "not seen within " + seconds + " s");
    }

    static string Text(string path) { return Get<UILabel>(path).text; }
    static bool Shown(string path) { return Obj(path).activeInHierarchy; }
    /// <summary>
    /// Returns the class name of the camera's current state, so tests compare it with names such as
    /// CameraStateIdle.
    /// </summary>
    static string CameraState() { return Camera.main.GetComponent<CameraStateManager>().currentState.GetType().Name; }
    /// <summary>
    /// Finds the walker by its object name gongren; tests that expect it to be gone use
    /// GameObject.Find instead.
    /// </summary>
    static Vector3 Walker() { return Obj("gongren").transform.position; }

    /// <summary>
    /// r3 has a single point, so playing it shows the SaveTip text and no filter bar. Playing r1
    /// opens the bar centred and hides the top banner. Closing the bar without patrolling restores
    /// the four side and top bars, leaves the camera idle and creates no walker.
    /// </summary>
    [Fact]
    public void Filter_ShortRouteGivesItsTip_CloseBringsTheBarsBack()
    {
        OpenRouteList();
        PlayRow("r3");
        Assert.Equal("路线点数量过少，请点编辑路线按钮添加路线点", Text("SaveTip/Label"));
        Assert.False(Shown("PointTogs_BG"));
        // The filter bar is still hidden from the r3 attempt, so this checks that r1 can open it
        // without any reset.
        PlayRow("r1");
        Assert.Equal(Vector3.zero, Obj("PointTogs_BG").transform.localPosition);
        Assert.False(Shown("UpBanner_BG"));
        Run("click PointTogs_BG/Close_Btn\nwait 1");
        Assert.False(Shown("PointTogs_BG"));
        foreach (string bar in new[] { "LeftBtn_UIGroud", "UpBanner_BG", "RightUp_UI/bgBig", "BtnBackGround" }) Assert.True(Shown(bar), bar);
        Assert.Equal("CameraStateIdle", CameraState());
        Assert.Null(GameObject.Find("gongren"));
        NoErrors();
    }

    /// <summary>
    /// The filter toggles take their starting ticks from the top category buttons. Select-all ticks
    /// or clears every toggle, and it tracks whether all toggles are ticked. Patrol hides the
    /// models of unticked types.
    /// </summary>
    [Fact]
    public void Filter_TogglesFollowTheTopButtons_SelectAll_PatrolHidesUntickedTypes()
    {
        OpenRouteList();
        // Turning the risk category off at the top bar before playing leaves its filter toggle
        // unticked, with a fully transparent checkmark.
        Run("click UpBtnGroud/RiskPointInfo|UpBtn");
        PlayRow("r1");
        Assert.Equal("设备点", Text("PointTogs_BG/DeviceInfo|Tog/BtnName"));
        Assert.Equal("风险点", Text("PointTogs_BG/RiskPointInfo|Tog/BtnName"));
        Assert.True(Get<UIToggle>("PointTogs_BG/DeviceInfo|Tog").value);
        Assert.False(Get<UIToggle>("PointTogs_BG/RiskPointInfo|Tog").value);
        Assert.False(Get<UIToggle>("PointTogs_BG/SelectAll_Btn").value);
        Assert.Equal(0f, Get<UISprite>("PointTogs_BG/RiskPointInfo|Tog/Checkmark").color.a);
        // The first select-all click ticks every type; the second clears them all, device
        // included.
        Run("click PointTogs_BG/SelectAll_Btn");
        Assert.True(Get<UIToggle>("PointTogs_BG/RiskPointInfo|Tog").value);
        Run("click PointTogs_BG/SelectAll_Btn");
        Assert.False(Get<UIToggle>("PointTogs_BG/DeviceInfo|Tog").value);
        // With only risk ticked, select-all stays off; ticking device as well makes every toggle
        // ticked and turns select-all on.
        Run("click PointTogs_BG/RiskPointInfo|Tog");
        Assert.False(Get<UIToggle>("PointTogs_BG/SelectAll_Btn").value);
        Run("click PointTogs_BG/DeviceInfo|Tog");
        Assert.True(Get<UIToggle>("PointTogs_BG/SelectAll_Btn").value);
        // Unticking risk leaves only devices, so after Patrol the device model stays active and
        // the risk model is hidden, while StateJudge reads 播放.
        Run("click PointTogs_BG/RiskPointInfo|Tog\nclick PointTogs_BG/Patrol_Btn\nwait 1");
        Assert.True(Obj("PrefabsObjects/DeviceInfo|1|").activeSelf);
        Assert.False(Obj("PrefabsObjects/RiskPointInfo|3|1").activeSelf);
        Assert.False(Shown("PointTogs_BG"));
        Assert.Equal("播放", LeftBtnManager.Instance.StateJudge);
        NoErrors();
    }

    /// <summary>
    /// r1 lies above ground. Setup lays arrows along the route, places the walker at the first
    /// point facing the next one, and runs a dive camera before the patrol camera. It sets the
    /// route length, mini map and panels, and collapses device models that are not yet shown.
    /// </summary>
    [Fact]
    public void SetUp_AboveGround_ArrowsWalkerDiveThenPatrolPanelsMiniMap()
    {
        Patrol("r1");
        Run("frames 1");
        // 21 arrows over 40 units means one every 2 units, with the last, Arrow21, on the end
        // point (40, 0.6, 0).
        Assert.Equal(21, Obj("PathParent").transform.childCount);
        Assert.Equal(new Vector3(40, 0.6f, 0), Obj("PathParent/Arrow21").transform.position);
        Assert.Equal(1f, Get<MeshRenderer>("PathParent/Arrow1").material.color.a);
        Assert.Equal(0.2f, Get<MeshRenderer>("PathParent/Arrow11").material.color.a);
        Assert.Equal(new Vector3(0, 0.6f, 0), Walker());
        // A yaw of 90 degrees faces +x, toward the second point at x 20.
        Assert.Equal(90f, Obj("gongren").transform.eulerAngles.y, 1);
        Assert.Equal("CameraStateDive", CameraState());
        Assert.Equal(5399, Camera.main.cullingMask);
        Assert.Equal(Vector3.zero, Obj("PrefabsObjects/DeviceInfo|2|").transform.localScale);
        Assert.False(Get<smallzoom>("PrefabsObjects/DeviceInfo|2|").enabled);
        // During patrol the model pop-up panel sits under Observer_Panel; after quitting it moves
        // back under ShowPanel_UI.
        Assert.Equal("Observer_Panel", Singleton.Instance.showBackGround.transform.parent.name);
        // The length is the sum of the segments: 20 + 20 = 40.
        Assert.Equal("大约  40  米", Text("Pathing/RouteLengthData"));
        Assert.True(Shown("MiniMapParent"));
        // Above ground the mini map camera uses an orthographic size of 30; below ground it uses
        // 120.
        Assert.Equal(30f, GameObject.Find("MiniMapCamera").GetComponent<Camera>().orthographicSize);
        // After three seconds the dive has ended, the patrol camera has taken over and the walker
        // has started along +x.
        Run("wait 3");
        Assert.Equal("CameraStatePatrol", CameraState());
        Assert.Equal("地面巡检", Text("Pathing/PatchingName"));
        Assert.Equal("张三", Text("Pathing/PathingPerson"));
        // The label appends 路线 to the route's RouteType value 巡检.
        Assert.Equal("巡检路线", Text("Pathing/RouteType"));
        Assert.Equal("地面线", Text("Pathing/ScrollView/Pointdescribe"));
        Assert.Equal("0.6  米/秒", Text("Pathing/VisitatorialSpeedData"));
        Assert.Equal(new Vector3(130, 200, 0), Obj("LeftDown/Pathing").transform.localPosition);
        Assert.True(Shown("CameraTog"));
        Assert.Equal("全貌视角", Text("CameraTog/Label"));
        Assert.True(Walker().x > 0.1f);
        NoErrors();
    }

    /// <summary>
    /// r2 lies below ground. It is drawn as a two-position LineRenderer named 1 instead of arrows,
    /// and the walker is scaled 15 with no gongren1 child. The camera goes straight to the patrol
    /// state, and the speed starts at 3 m/s instead of 0.6.
    /// </summary>
    [Fact]
    public void SetUp_BelowGround_WalkingLineAndSphereWalker()
    {
        Patrol("r2");
        Run("frames 1");
        Assert.Equal("井   上", Text("CoalMine/Label"));
        Assert.Equal(0, Obj("PathParent").transform.childCount);
        Assert.Equal(2, Get<LineRenderer>("1").positionCount);
        GameObject walker = Obj("gongren");
        Assert.Null(walker.transform.Find("gongren1"));
        Assert.Equal(Vector3.one * 15, walker.transform.localScale);
        Assert.Equal("CameraStatePatrol", CameraState());
        Assert.Equal(120f, GameObject.Find("MiniMapCamera").GetComponent<Camera>().orthographicSize);
        // Segments of 20 and √(20² + 20²) ≈ 28.28 give 48.28, which shows as 48.2, so the value is
        // cut to one decimal rather than rounded.
        Assert.Equal("大约  48.2  米", Text("Pathing/RouteLengthData"));
        Run("wait 1");
        Assert.Equal("3  米/秒", Text("Pathing/VisitatorialSpeedData"));
        Assert.Equal("井下巡检", Text("Pathing/PatchingName"));
        Assert.False(Shown("CameraTog"));
        Assert.Equal("巡视视角", Text("CameraTog/Label"));
        // The second point lies at x -260, so the walker moves toward -x.
        Assert.InRange(Walker().x, -241.7f, -241.4f);
        // One step up below ground goes from 3 to 9.0, a step of 6, compared with 0.3 above
        // ground.
        Run("click SpeedRight");
        Assert.Equal("9.0  米/秒", Text("Pathing/VisitatorialSpeedData"));
        // At 9 m/s the remaining 18 or so units to point B take about two seconds, well within the
        // six allowed.
        Until(() => Shown("Detectioner_ShowGroud"), 6);
        Assert.Equal("B", Text("Detectioner_ShowGroud/PointName"));
        NoErrors();
    }

    /// <summary>
    /// Covers the speed bar's steps and lower bound, pause and resume, arrow blinking on the walked
    /// segment, the camera toggle, and the stop button removing the walker.
    /// </summary>
    [Fact]
    public void Walking_SpeedBarPauseResumeCameraTogStop()
    {
        Patrol("r1");
        Run("wait 3\nclick SpeedRight");
        Assert.Equal("0.9  米/秒", Text("Pathing/VisitatorialSpeedData"));
        // 0.9 − 0.3 − 0.3 reaches 0.3, and the third click leaves it at 0.3, so 0.3 is the lowest
        // speed above ground.
        Run("click SpeedLeft\nclick SpeedLeft\nclick SpeedLeft");
        Assert.Equal("0.3  米/秒", Text("Pathing/VisitatorialSpeedData"));
        // SpeedMind pauses the walk, and its sprite switches to 播放2.
        Run("click SpeedMind");
        Assert.Equal("播放2", Get<UIButton>("SpeedMind").normalSprite);
        Vector3 at = Walker();
        // While paused, SpeedRight changes neither the speed nor the walker's position.
        Run("click SpeedRight\nwait 1");
        Assert.Equal(at, Walker());
        Assert.Equal("0.3  米/秒", Text("Pathing/VisitatorialSpeedData"));
        // Resuming restores the 暂停 sprite, and the walker moves on at 0.3.
        Run("click SpeedMind\nwait 1");
        Assert.Equal("暂停", Get<UIButton>("SpeedMind").normalSprite);
        Assert.InRange(Walker().x - at.x, 0.14f, 0.17f);
        Assert.StartsWith("大约  0.", Text("Pathing/VisitatorialLengthData"));
        // the arrows of the walked segment blink: every 0.4 s the even and odd ones swap
        var alphas = new System.Collections.Generic.HashSet<float>();
        for (int i = 0; i < 30; i++) { Run("frames 1"); alphas.Add(Get<MeshRenderer>("PathParent/Arrow2").material.color.a); }
        Assert.Equal(new[] { 0.4f, 1f }, alphas.OrderBy(x => x));
        // Arrow12 lies on the unwalked second segment, so it keeps the dim 0.2 alpha instead of
        // blinking.
        Assert.Equal(0.2f, Get<MeshRenderer>("PathParent/Arrow12").material.color.a);
        Run("click CameraTog");
        Assert.Equal("巡视视角", Text("CameraTog/Label"));
        // Toggling back puts the walker's own camera at (0, 2, -1.5) relative to the walker.
        Run("wait 1\nclick CameraTog");
        Assert.Equal("全貌视角", Text("CameraTog/Label"));
        Assert.Equal(new Vector3(0, 2, -1.5f), Obj("gongren/Camera").transform.localPosition);
        Run("click SpeedStop\nframes 1");
        Assert.Null(GameObject.Find("gongren"));
        NoErrors();
    }

    /// <summary>
    /// At 6 m/s the walker reaches the middle point, which has PointIsShowInfo true. The point
    /// pop-up opens, the speed reads 0, and SpeedRight is ignored until Close. The walk then
    /// resumes at 6 m/s and ends at the last point with the Idle parameter at 0.
    /// </summary>
    [Fact]
    public void NodeArrival_PointPopUpPausesTheWalk_CloseGoesOn_LastNodeEndsThePath()
    {
        Patrol("r1");
        Run("wait 3");
        Fast();
        // The pop-up opens with the walker between 19.4 and 19.7, just short of the node at x 20.
        Until(() => Shown("Detectioner_ShowGroud"), 20);
        Assert.InRange(Walker().x, 19.4f, 19.7f);
        float at = Walker().x;
        Assert.Equal("中点", Text("Detectioner_ShowGroud/PointName"));
        Assert.Equal("中点描述", Text("Detectioner_ShowGroud/ScrollView/Pointdescribe"));
        Assert.Equal("0  米/秒", Text("Pathing/VisitatorialSpeedData"));
        Run("wait 0.5\nclick SpeedRight");
        Assert.Equal("0  米/秒", Text("Pathing/VisitatorialSpeedData"));
        Assert.Equal(at, Walker().x);
        // Half a second after Close, the walker has passed x 20.
        Run("click Detectioner_ShowGroud/Close\nwait 0.5");
        Assert.False(Shown("Detectioner_ShowGroud"));
        Assert.Equal("6  米/秒", Text("Pathing/VisitatorialSpeedData"));
        Assert.True(Walker().x > 20);
        Until(() => Shown("PathEnding"), 10);
        Assert.InRange(Walker().x, 39.4f, 40f);
        Assert.Equal(0, Get<Animator>("gongren/gongren1").GetInteger("Idle"));
        NoErrors();
    }

    /// <summary>
    /// A model pop-up opens on the frame the walker reaches the middle point. The point pop-up
    /// waits until the model pop-up's panel closes, then opens with the walk paused. JiXu resumes
    /// it at 6 m/s.
    /// </summary>
    [Fact]
    public void NodeArrival_DuringAModelPopUp_OpensWhenThatCloses()
    {
        OpenRouteList();
        // a risk point that comes within 10 units on the very frame the walker reaches the middle point
        Run("send Main AllRiskInfo {\"infoList\":[{\"AutoId\":5,\"location3d\":\"29.45@0.6@0\",\"RiskPointName\":\"风险5\",\"RiskLevel\":\"一级\"}]}");
        PlayRow("r1");
        Run("click PointTogs_BG/Patrol_Btn\nwait 3");
        Fast();
        // A shown model carries the #remove suffix in its name, so its appearance marks the model
        // pop-up opening.
        Until(() => GameObject.Find("RiskPointInfo|5|1#remove") != null, 20);
        Assert.InRange(Walker().x, 19.4f, 19.7f);
        Assert.True(Singleton.Instance.showBackGround.activeSelf);
        Assert.False(Shown("Detectioner_ShowGroud"));
        // The point pop-up appears only once the model panel has gone.
        Until(() => Shown("Detectioner_ShowGroud"), 5);
        Assert.False(Singleton.Instance.showBackGround.activeSelf);
        Assert.Equal("中点", Text("Detectioner_ShowGroud/PointName"));
        Assert.Equal("0  米/秒", Text("Pathing/VisitatorialSpeedData"));
        Run("wait 0.5\nclick Detectioner_ShowGroud/JiXu\nwait 0.5");
        Assert.Equal("6  米/秒", Text("Pathing/VisitatorialSpeedData"));
        NoErrors();
    }

    /// <summary>
    /// Each device near the first segment is shown for about three seconds. It is highlighted,
    /// scaled and given its own panel, while the walker stands still under the Lock camera. The
    /// next device follows, then the walk resumes at 0.6 m/s with the walker's camera back on.
    /// </summary>
    [Fact]
    public void NearbyModels_EachPopsUpForThreeSeconds_ThenTheNext_ThenTheWalkGoesOn()
    {
        Patrol("r1");
        Until(() => GameObject.Find("DeviceInfo|1|#remove") != null, 12);
        Assert.Equal(new Color(0f, 0.8f, 1f, 0.4f), Get<MeshRenderer>("PrefabsObjects/DeviceInfo|1|#remove").material.color);
        Run("wait 0.6");
        Vector3 at = Walker();
        // The speed reads 0 during a model pop-up, like it does at a node pop-up.
        Assert.Equal("0  米/秒", Text("Pathing/VisitatorialSpeedData"));
        Assert.Equal(Vector3.one * 0.8f, Obj("PrefabsObjects/DeviceInfo|1|#remove").transform.localScale);
        Assert.Equal(Vector3.one * 1.5f, Obj("PrefabsObjects/DeviceInfo|1|#remove/LootShortBlue").transform.localScale);
        Assert.Equal(-215f, Singleton.Instance.showBackGround.transform.localPosition.y);
        Assert.Equal("泵A", Text("pp1/Scroll View1/DeviceName"));
        Assert.Equal("CameraStateLock", CameraState());
        // The walker's own camera is turned off while the Lock camera frames the model.
        Assert.False(Obj("gongren").transform.Find("Camera").gameObject.activeSelf);
        Run("wait 2");
        Assert.Equal(at, Walker());
        // The second device has the same x as the first, so it comes next. The first device then
        // shrinks to zero scale while the second takes the 0.8 scale and the panel text.
        Until(() => GameObject.Find("DeviceInfo|2|#remove") != null, 2);
        Run("wait 0.6");
        Assert.Equal(Vector3.zero, Obj("PrefabsObjects/DeviceInfo|1|#remove").transform.localScale);
        Assert.Equal(Vector3.one * 0.8f, Obj("PrefabsObjects/DeviceInfo|2|#remove").transform.localScale);
        Assert.Equal("泵B", Text("pp1/Scroll View1/DeviceName"));
        Assert.Equal("0  米/秒", Text("Pathing/VisitatorialSpeedData"));
        // Three more seconds close the last pop-up and restore the patrol camera and the 0.6
        // speed.
        Run("wait 3");
        Assert.False(Singleton.Instance.showBackGround.activeSelf);
        Assert.Equal("0.6  米/秒", Text("Pathing/VisitatorialSpeedData"));
        Assert.Equal("CameraStatePatrol", CameraState());
        Assert.True(Walker().x > at.x);
        Assert.True(Obj("gongren").transform.Find("Camera").gameObject.activeSelf);
        NoErrors();
    }

    /// <summary>
    /// The mini map camera stays 10 units above the walker. Na_btn and Am_btn change its size by 3
    /// per click, and MiniMapTog slides the map 230 units right and back.
    /// </summary>
    [Fact]
    public void MiniMap_FollowsZoomsAndFolds()
    {
        Patrol("r1");
        Run("wait 3");
        Transform cam = GameObject.Find("MiniMapCamera").transform;
        Assert.Equal(Walker() + Vector3.up * 10, cam.position);
        // Two Na_btn clicks give 30 + 2 × 3 = 36; one Am_btn click then gives 36 − 3 = 33, checked
        // to two decimals.
        Run("click Na_btn\nclick Na_btn\nwait 0.6");
        Assert.Equal(36f, cam.GetComponent<Camera>().orthographicSize, 2);
        Run("click Am_btn\nwait 0.6");
        Assert.Equal(33f, cam.GetComponent<Camera>().orthographicSize, 2);
        Run("click MiniMapTog\nwait 0.5");
        Assert.Equal("右折叠", Get<UISprite>("MiniMapTog").spriteName);
        Assert.Equal(new Vector3(230, 0, 0), Obj("MiniMapParent/MiniMap").transform.localPosition);
        Run("click MiniMapTog\nwait 0.5");
        Assert.Equal("左折叠", Get<UISprite>("MiniMapTog").spriteName);
        Assert.Equal(Vector3.zero, Obj("MiniMapParent/MiniMap").transform.localPosition);
        NoErrors();
    }

    /// <summary>
    /// Brings r1 to its end screen at top speed, dismissing the middle point's pop-up with JiXu.
    /// One more second passes after PathEnding appears, so both end tests start from the same
    /// state.
    /// </summary>
    static void WalkToTheEnd()
    {
        Patrol("r1");
        Run("wait 3");
        Fast();
        Until(() => Shown("Detectioner_ShowGroud"), 20);
        // JiXu on the point pop-up resumes the walk, the same way Close does in the node-arrival
        // test.
        Run("wait 0.5\nclick Detectioner_ShowGroud/JiXu");
        Until(() => Shown("PathEnding"), 10);
        Run("wait 1");
    }

    /// <summary>
    /// Continuing restarts the walk from the first node at the default 0.6, not the 6 used before.
    /// Node marker 0 is collapsed, marker 2 is at scale 3, marker 1 has its RoutePointDetection
    /// again, and the Idle parameter is 1.
    /// </summary>
    [Fact]
    public void End_ContinueWalksAgainFromTheFirstNode()
    {
        WalkToTheEnd();
        Run("click PathEnding/JiXu\nwait 1");
        Assert.False(Shown("PathEnding"));
        Assert.Equal("0.6  米/秒", Text("Pathing/VisitatorialSpeedData"));
        Assert.InRange(Walker().x, 0.1f, 1f);
        Assert.Equal(Vector3.zero, Obj("0").transform.localScale);
        Assert.Equal(Vector3.one * 3, Obj("2").transform.localScale);
        Assert.NotNull(Obj("1").GetComponent<RoutePointDetection>());
        Assert.Equal(1, Get<Animator>("gongren/gongren1").GetInteger("Idle"));
        NoErrors();
    }

    /// <summary>
    /// Quitting removes the walker, node markers and arrows. It hides the patrol panels and mini
    /// map, brings back the side and top bars, and clears StateJudge and the route name. It also
    /// returns the camera to idle and the device models to their normal look and behaviour.
    /// </summary>
    [Fact]
    public void End_QuitPutsEverythingBack()
    {
        WalkToTheEnd();
        Run("click PathEnding/TuiChu\nwait 1");
        Assert.Null(GameObject.Find("gongren"));
        Assert.Null(GameObject.Find("0"));
        Assert.Equal(0, Obj("PathParent").transform.childCount);
        Assert.False(Shown("PathEnding"));
        Assert.False(Shown("CameraTog"));
        Assert.False(Shown("MiniMapParent"));
        Assert.False(Shown("LeftDown/Pathing"));
        Assert.False(Shown("LeftDown/SpeedShowGroud"));
        Assert.Equal("", Text("Pathing/PatchingName"));
        foreach (string bar in new[] { "LeftBtn_UIGroud", "UpBanner_BG", "RightUp_UI/bgBig", "BtnBackGround" }) Assert.True(Shown(bar), bar);
        Assert.Equal("", LeftBtnManager.Instance.StateJudge);
        Assert.Equal("CameraStateIdle", CameraState());
        Assert.Equal(7959, Camera.main.cullingMask);
        Assert.Equal("井   下", Text("CoalMine/Label"));
        GameObject device = Obj("PrefabsObjects/DeviceInfo|1|");
        Assert.Equal(Color.white, device.GetComponent<MeshRenderer>().material.color);
        Assert.True(device.GetComponent<smallzoom>().enabled);
        Assert.Null(device.GetComponent<GetDistanceFromFinder>());
        Assert.True(device.transform.localScale.x > 1);
        // The model pop-up panel returns under ShowPanel_UI, after sitting under Observer_Panel
        // during patrol.
        Assert.Equal("ShowPanel_UI", Singleton.Instance.showBackGround.transform.parent.name);
        Assert.Equal(0f, RightBtnManager.Instance.btnT.transform.Find("Checkmark").GetComponent<UISprite>().color.a);
        Assert.True(Singleton.Instance.clickModelSwitch);
        NoErrors();
    }
}
