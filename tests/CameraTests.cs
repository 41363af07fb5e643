// The camera: its states and their changes (Idle, Operate's orbit and free flight, Roaming, Dive, Patrol),
// initDW (CameraFixedPoint) and the markers' size by the camera's distance (smallzoom).
using UnityEngine;
using Xunit;

/// <summary>
/// Every test drives the scene with Run scripts, one command per line, and then reads the main
/// camera's transform and the class name of CameraStateManager's current state.
/// </summary>
public class CameraTests : SceneTest
{
    // A route above ground of three points; its first point shows its (long) description on arrival.
    public const string Route = "{\"infoList\":[{\"RouteId\":\"r1\",\"RouteName\":\"东线\",\"RouteType\":\"1\",\"RouteState\":\"1\",\"RoutePosition\":\"井上\","
        + "\"RouteDescribe\":\"巡检东线\",\"RouteColor\":\"1,0,0\",\"PersonId\":\"p1@张三\",\"AddTime\":\"2018-01-01 10:00:00\",\"UpdateTime\":\"2018-01-02 10:00:00\",\"RoutePoints\":["
        + "{\"PointName\":\"起\",\"PointDescribe\":\"" + LongText + "\",\"PointIsShowInfo\":\"true\",\"PointNum\":0,\"PointId\":\"1\",\"location3d\":\"-13.4@0.6@25.4\"},"
        + "{\"PointName\":\"中\",\"PointDescribe\":\"b\",\"PointIsShowInfo\":\"false\",\"PointNum\":1,\"PointId\":\"2\",\"location3d\":\"0@0.6@25.4\"},"
        + "{\"PointName\":\"终\",\"PointDescribe\":\"c\",\"PointIsShowInfo\":\"false\",\"PointNum\":2,\"PointId\":\"3\",\"location3d\":\"20@0.6@25.4\"}]}]}";
    /// <summary>
    /// The text is 55 characters long. Both fields are const, so Route's initializer takes this
    /// text in at compile time and the order of the two declarations does not matter.
    /// </summary>
    public const string LongText = "一二三四五六七八九十一二三四五六七八九十一二三四五六七八九十一二三四五六七八九十一二三四五六七八九十一二三四五";

    /// <summary>Two cameras of the page: one far from the start pose, one near it.</summary>
    public static string Cameras(string far, string near)
    {
        // The AutoIds 1 and 2 become the marker names CameraInfo|1| and CameraInfo|2| that the
        // Smallzoom test looks up. Each location3d is x@y@z, so "10@1@10" puts the first camera
        // about 216 units from StartPos and "-71@70@180" puts the second about 17 units from it.
        return "send Main AllVideoInfo {\"infoList\":[{\"AutoId\":1,\"location3d\":\"" + far + "\",\"CameraId\":\"c1\",\"Address\":\"东门\",\"Manufactor\":\"海康\"},"
            + "{\"AutoId\":2,\"location3d\":\"" + near + "\",\"CameraId\":\"c2\",\"Address\":\"西门\",\"Manufactor\":\"大华\"}]}";
    }

    /// <summary>Route management (mode 04) with the route, its row played from the route list.</summary>
    public const string PlayRoute = "send Main MyUerType 04\nsend Main GetShowUIType CameraInfo\nsend Main AllRouteInfo " + Route
        + "\nframes 2\nclick LeftBtn_UI/LeftBtn_UIGroud/LeftBtn_A\nwait 0.5\nclick RouteManager/ScrollView/r1/Auto,r1";

    /// <summary>
    /// This is the start pose the tests expect. The camera sits about 193.3 units from the target,
    /// since (57.8, -74.2, -168.9) is the offset to the target. Its yaw is atan2(57.8, -168.9) ≈
    /// 161.108°, which is the base that the orbit and free-flight checks add to or subtract from.
    /// </summary>
    static readonly Vector3 StartPos = new Vector3(-71.2f, 79.2f, 194.3f), StartTarget = new Vector3(-13.4f, 5, 25.4f);

    /// <summary>
    /// The state is compared by class name, so the asserts need no reference to the state
    /// instances.
    /// </summary>
    public static string State() { return CameraStateManager.Instance.currentState.GetType().Name; }
    static Transform Cam { get { return Camera.main.transform; } }

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        // The distance must be strictly below the tolerance, and the message prints both vectors
        // for a failed run.
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void Idle_AKeyOrTheWheelStartsOperate_TheOrbitGoesBackToIdleAfterOneAndAHalfSeconds()
    {
        // Holding W for one frame switches to Operate without moving the camera, as the Near check
        // on StartPos shows.
        Run("frames 1\nkey W down\nframes 1\nkey W up");
        Assert.Equal("CameraStateOperate", State());
        Near(StartPos, Cam.position);
        // Between 1.4 s and 1.6 s the orbit returns to Idle, which brackets a timeout of about 1.5
        // s. The scroll wheel then wakes Operate just as a key does.
        Run("wait 1.4");
        Assert.Equal("CameraStateOperate", State());
        Run("wait 0.2");
        Assert.Equal("CameraStateIdle", State());
        Run("axis Mouse ScrollWheel 0.1\nframes 1");
        Assert.Equal("CameraStateOperate", State());
    }

    [Fact]
    public void Operate_DragOrbitsTheTarget_WheelZoomsOutToTheMaximum_RightDragPans()
    {
        float dis = Vector3.Distance(StartPos, StartTarget);
        // A 60 px horizontal drag in one frame adds exactly 30° of yaw (161.108 + 30). The radius
        // is kept to two decimals, and the point 'dis' ahead of the camera is still the target.
        Run("frames 1\nmouse 640 360\nbutton 0 down\nframes 1\nmouse 700 360\nframes 1");
        Assert.Equal(dis, Vector3.Distance(Cam.position, StartTarget), 2);
        Assert.Equal(161.108f + 30, Cam.eulerAngles.y, 1);
        Near(StartTarget, Cam.position + Cam.forward * dis, 0.05f);

        // A wheel value of -5 would go far past the limit, so the distance clamps to the 350-unit
        // maximum.
        Run("button 0 up\naxis Mouse ScrollWheel -5\nframes 1");
        Assert.Equal(350, Vector3.Distance(Cam.position, StartTarget), 1);

        Vector3 before = Cam.position;
        // A 40 px right drag moves the camera 14 units and moves the point 350 units ahead of it
        // by the same 14 units. That point keeps the target's height, so the pan stays in the
        // horizontal plane.
        Run("button 1 down\nmouse 700 400\nframes 1\nbutton 1 up");
        Vector3 target = Cam.position + Cam.forward * 350;
        Assert.Equal(StartTarget.y, target.y, 1);
        Assert.Equal(14, Vector3.Distance(StartTarget, target), 1);
        Assert.Equal(14, Vector3.Distance(before, Cam.position), 1);
        NoErrors();
    }

    [Fact]
    public void Operate_FreeFlightWithTheMouseLabel_KeysMoveAndTurn_MouseLooks()
    {
        // Clicking the button switches to free flight, and its label changes to the mouse text
        // checked next.
        Run("frames 1\nclick RightUp_UI/bgBig/btnJ_1");
        Assert.Equal("鼠   标", Get<UILabel>("RightUp_UI/bgBig/btnJ_1/Label").text);
        // Holding W for 31 frames moves the camera 6 units level: height unchanged and pitch set
        // to 0.
        Run("key W down\nframes 31\nkey W up");
        Vector3 flat = Cam.position - StartPos;
        Assert.Equal(0, flat.y, 3);
        Assert.Equal(6, flat.magnitude, 2);
        Assert.Equal(0, Cam.eulerAngles.x, 2);

        Vector3 p = Cam.position;
        // Space for 30 frames climbs 6 units. LeftArrow for 10 frames turns the yaw from 161.108°
        // to 151.108°, which is 1° a frame.
        Run("key Space down\nframes 30\nkey Space up\nkey LeftArrow down\nframes 10\nkey LeftArrow up");
        Near(p + Vector3.up * 6, Cam.position);
        Assert.Equal(151.108f, Cam.eulerAngles.y, 1);
        // A Mouse Y input of 20 in one frame leaves a pitch of 300°, which is 60° upward in
        // Unity's Euler angles.
        Run("axis Mouse Y 20\nframes 1");
        Assert.Equal(300, Cam.eulerAngles.x, 1);
        // Three seconds without input keep free flight in Operate, so the 1.5 s return to Idle
        // only applies to the orbit.
        Run("wait 3");
        Assert.Equal("CameraStateOperate", State());

        Run("click RightUp_UI/bgBig/btnJ_1\nwait 1.6");
        Assert.Equal("键   盘", Get<UILabel>("RightUp_UI/bgBig/btnJ_1/Label").text);
        Assert.Equal("CameraStateIdle", State());
    }

    [Fact]
    public void Roaming_CirclesARoadSurfaceUntilAKey()
    {
        // The camera is left untouched for 6.1 s after start, and the test expects Roaming by
        // then.
        Run("frames 1\nwait 6.1");
        Assert.Equal("CameraStateRoaming", State());
        // The roaming radius is |(0, 120, 200)| = √54400 ≈ 233.2. Projecting that far along the
        // view must land within 0.1 of one of the three road surfaces.
        float dis = new Vector3(0, 120, 200).magnitude;
        Vector3 centre = Cam.position + Cam.forward * dis;
        Assert.Contains(new[] { "Uplumian1", "Uplumian2", "Uplumian3" }, n => Vector3.Distance(Obj("Factory/" + n).transform.position, centre) < 0.1f);
        Vector3 p = Cam.position;
        Run("wait 1");
        Assert.Equal(dis, Vector3.Distance(Cam.position, centre), 1);
        // In one second the radius holds and the camera sweeps about 3° around the centre. With
        // precision 0, xUnit rounds both sides to whole degrees.
        Assert.Equal(3, Vector3.Angle(p - centre, Cam.position - centre), 0);
        Run("key Space down\nframes 1\nkey Space up");
        Assert.Equal("CameraStateOperate", State());
    }

    [Fact]
    public void DiveThenPatrol_TheCameraDropsFromHighAboveToBehindTheWalker()
    {
        // Playing the route's row puts the camera into Dive at once, more than 150 units above the
        // walker "gongren".
        Run("frames 1\n" + PlayRoute + "\nframes 1");
        Assert.Equal("CameraStateDive", State());
        Transform walker = Obj("gongren").transform;
        Assert.True(Cam.position.y > walker.position.y + 150);
        Run("wait 2.6");
        Assert.Equal("CameraStatePatrol", State());
        // After 2.6 s Patrol holds the camera 2 units above the walker. Horizontally it is about
        // 1.5 units away; with precision 0, both 1.5 and the distance are rounded to whole numbers
        // before they are compared.
        Assert.Equal(walker.position.y + 2, Cam.position.y, 1);
        Assert.Equal(1.5f, Vector3.Distance(new Vector3(Cam.position.x, 0, Cam.position.z), new Vector3(walker.position.x, 0, walker.position.z)), 0);
        NoErrors();
    }

    [Fact]
    public void InitDW_ThePagesPointGetsACloseViewFromAbove()
    {
        // In mode 01 a page point at y 0.5 is viewed from 5 units above it (5.5), at 30 units
        // distance and 45° pitch. That puts the camera about 21.2 units higher than the target
        // point.
        Run("frames 1\nsend Main MyUerType 01\nsend Main PointPos 30@0.5@-20\nframes 1");
        Vector3 target = new Vector3(30, 5.5f, -20);
        Assert.Equal(30, Vector3.Distance(Cam.position, target), 2);
        Assert.Equal(45, Cam.eulerAngles.x, 1);
        Near(target, Cam.position + Cam.forward * 30, 0.05f);
        NoErrors();
    }

    [Fact]
    public void Smallzoom_MarkersGrowWithDistance_HiddenDuringAPatrolAndBackAfterIt()
    {
        // The far camera is about 216 units from StartPos, which gives a scale of 0.8 × 216 / 30 ≈
        // 5.76. The near one is about 17 units away, and its scale stays 0.8 rather than the
        // formula's 0.45, so 0.8 is the lower limit.
        Run("frames 1\n" + Cameras("10@1@10", "-71@70@180") + "\nframes 1");
        Transform far = Obj("PrefabsObjects/CameraInfo|1|").transform, near = Obj("PrefabsObjects/CameraInfo|2|").transform;
        Assert.Equal(0.8f * Vector3.Distance(StartPos, far.position) / 30, far.localScale.x, 3);
        Assert.Equal(0.8f, near.localScale.x, 3);
        // Three seconds into the played route (Dive, then Patrol) the far marker is scaled to
        // zero.
        Run(PlayRoute + "\nwait 3");
        Assert.Equal(Vector3.zero, far.localScale);
        // Clicking SpeedStop ends the patrol, and both scales return to their values by distance
        // from StartPos.
        Run("click SpeedShowGroud/SpeedStop\nframes 1");
        Assert.Equal(0.8f * Vector3.Distance(StartPos, far.position) / 30, far.localScale.x, 3);
        Assert.Equal(0.8f, near.localScale.x, 3);
    }
}
