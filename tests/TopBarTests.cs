// The top-right bar (home, refresh, full screen, above/below ground, manual), the name plates and their shield,
// the route flags, and the small effects not shown elsewhere (Emphasis, Shake, BallZoom, repairScroBar, MouseEnter).
using System.Linq;
using HighlightingSystem;
using UnityEngine;
using Xunit;

/// <summary>
/// Camera state names and the route and camera messages come from CameraTests helpers.
/// </summary>
public class TopBarTests : SceneTest
{
    const string Bar = "RightUp_UI/bgBig/";
    /// <summary>
    /// StartPos is the camera's start pose, and DownTarget is the point it looks at there. The look
    /// is checked by stepping from the camera along forward by the StartPos-to-DownTarget distance
    /// and landing on DownTarget.
    /// </summary>
    static readonly Vector3 StartPos = new Vector3(-71.2f, 79.2f, 194.3f), DownTarget = new Vector3(-13.4f, -45, 25.4f);
    static Transform Cam { get { return Camera.main.transform; } }
    static string Text(string path) { return Get<UILabel>(path).text; }
    static Color Colour(string path) { return Get<UIWidget>(path).color; }
    static string[] Names(string path) { return Obj(path).transform.Cast<Transform>().Select(t => t.name).ToArray(); }

    /// <summary>Where a plate or flag shows the world point p: its screen point, from the screen's centre.</summary>
    static Vector3 OnScreen(Vector3 p)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(p);
        // WorldToScreenPoint counts pixels from the bottom-left, so subtracting half the screen
        // gives the offset from the centre. At 1280x720, a point at (700, 400) gives (60, 40, 0).
        // Width and height are ints, so an odd size halves with integer division.
        return new Vector3(s.x - Screen.width / 2, s.y - Screen.height / 2, 0);
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Positions are floats, so a 0.05 tolerance replaces exact equality.
        Assert.True(Vector3.Distance(expected, actual) < 0.05f, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void Home_BackToTheStartPoseOfTheCurrentLevel_KeyboardLabel_Idle()
    {
        // Switches level with CoalMine, turns on keyboard mode and holds W for a second to move
        // the camera off its start.
        Run("frames 1\nclick " + Bar + "CoalMine/CoalMine_Btn\nclick " + Bar + "btnJ_1\nkey W down\nwait 1\nkey W up");
        Assert.NotEqual(StartPos, Cam.position);
        // Home resets the keyboard button's label, idles the camera and puts it back at StartPos
        // looking at DownTarget, while the level label stays as it was.
        Run("click " + Bar + "btnJ_4");
        Assert.Equal("键   盘", Text(Bar + "btnJ_1/Label"));
        Assert.Equal("CameraStateIdle", CameraTests.State());
        Assert.Equal("井   上", Text(Bar + "CoalMine/Label"));
        Near(StartPos, Cam.position);
        Near(DownTarget, Cam.position + Cam.forward * Vector3.Distance(StartPos, DownTarget));
    }

    [Fact]
    public void Refresh_ClearsEverythingAndAsksAgain_TheIconFadesInItsOwnColour()
    {
        Run("frames 1\nsend Main MyUerType 02\nsend Main GetShowUIType CameraInfo\n" + CameraTests.Cameras("10@1@10", "20@1@-10")
            + "\nframes 1\nclick RightBtn_UI/BtnBackGround/CameraInfo\nwait 0.4");
        Assert.Equal(1, Colour("RightBtn_UI/BtnBackGround/CameraInfo/Checkmark").a);
        // Cleared so that Calls() shows only what refresh sends.
        Host.Lines.Clear();
        Run("click " + Bar + "btn_RefreshParent");
        // Refresh asks for the mode and the categories again, but not for the company name that
        // start-up asks for.
        Assert.Equal(new[] { "uerType(1)", "GetShowUIType()" }, Calls());
        // Spawned objects and panel rows are removed, and the CameraInfo checkmark drops to alpha
        // 0.
        Assert.Equal(0, Obj("PrefabsObjects").transform.childCount);
        Assert.False(Obj("PrefabsObjects").activeSelf);
        Assert.Equal(0, Obj("ShowBackGround/panel02/ScrollView").transform.childCount);
        Assert.Equal(0, Colour("RightBtn_UI/BtnBackGround/CameraInfo/Checkmark").a);
        // At 1.1 s the icon is turned away from 0 and fading in white. By 2.6 s the icon and
        // background are transparent, the objects are shown again and the camera is idle.
        Run("wait 1.1");
        Assert.InRange(Obj("RefreshBG_Parent/RefreshTextrue").transform.eulerAngles.z, 10, 350); // the icon spins while the page reloads
        Color icon = Colour("RefreshBG_Parent/RefreshTextrue");
        Assert.Equal(new Color(1, 1, 1, icon.a), icon);
        Assert.InRange(icon.a, 0.01f, 0.99f);
        Run("wait 1.5");
        Assert.Equal(0, Colour("RefreshBG_Parent/RefreshTextrue").a);
        Assert.Equal(0, Colour("RefreshBG_Parent/RefreshBG").a);
        Assert.True(Obj("PrefabsObjects").activeSelf);
        Assert.False(Obj("ShowBackGround").activeSelf);
        Assert.Equal("CameraStateIdle", CameraTests.State());
        NoErrors();
    }

    [Fact]
    public void FullScreen_LeavesAndEntersFullScreen()
    {
        Run("frames 1");
        // After one frame the scene is full screen, even though the constructor asked for a
        // window.
        Assert.True(Screen.fullScreen);
        // The label names what the button will do: 全   屏 when windowed and 退出全屏 in full screen.
        // Re-entering full screen gives a width of 1640.
        Run("click " + Bar + "btnJ_3");
        Assert.False(Screen.fullScreen);
        Assert.Equal("全   屏", Text(Bar + "btnJ_3/Label"));
        Run("click " + Bar + "btnJ_3");
        Assert.True(Screen.fullScreen);
        Assert.Equal(1640, Screen.width);
        Assert.Equal("退出全屏", Text(Bar + "btnJ_3/Label"));
    }

    [Fact]
    public void AboveBelowGround_AlterModeSwitchesPoseLabelButtonPlatesAndSky()
    {
        // After one CoalMine click the button is at 0 degrees and labelled 井   上, cloneLogoDOWN
        // shows while cloneLogoUP hides, and the camera clears to a solid colour.
        Run("frames 1\nclick " + Bar + "btnJ_1\nclick " + Bar + "CoalMine/CoalMine_Btn");
        Assert.Equal("键   盘", Text(Bar + "btnJ_1/Label"));
        Assert.Equal("井   上", Text(Bar + "CoalMine/Label"));
        Assert.Equal(0, Obj(Bar + "CoalMine/CoalMine_Btn").transform.eulerAngles.z, 1);
        Assert.False(Obj("cloneLogoUP").activeSelf);
        Assert.True(Obj("cloneLogoDOWN").activeSelf);
        Assert.Equal(CameraClearFlags.SolidColor, Camera.main.clearFlags);
        Near(StartPos, Cam.position);
        Near(DownTarget, Cam.position + Cam.forward * Vector3.Distance(StartPos, DownTarget));

        // A second click turns the button to 180 degrees, swaps the plate sets, draws the skybox
        // and pitches the camera to 22.57.
        Run("click " + Bar + "CoalMine/CoalMine_Btn");
        Assert.Equal("井   下", Text(Bar + "CoalMine/Label"));
        Assert.Equal(180, Obj(Bar + "CoalMine/CoalMine_Btn").transform.eulerAngles.z, 1);
        Assert.True(Obj("cloneLogoUP").activeSelf);
        Assert.False(Obj("cloneLogoDOWN").activeSelf);
        Assert.Equal(CameraClearFlags.Skybox, Camera.main.clearFlags);
        Assert.Equal(22.57f, Cam.eulerAngles.x, 1);
    }

    [Fact]
    public void Manual_LocksTheCameraUntilItsCloseIsClicked()
    {
        Run("frames 1\nclick " + Bar + "btnJ_2\nwait 0.4");
        Assert.Equal("CameraStateLock", CameraTests.State());
        Assert.True(Obj("ShowBackGround/sm").activeInHierarchy);
        Assert.Equal(Vector3.one, Obj("ShowBackGround").transform.localScale);
        // Seven seconds of W and scrolling outlast the 6.5 s after which StartTests sees an idle
        // camera roam, yet the camera stays locked at StartPos.
        Run("key W down\naxis Mouse ScrollWheel 1\nwait 7\nkey W up");
        Assert.Equal("CameraStateLock", CameraTests.State());
        Near(StartPos, Cam.position);
        Run("click ShowBackGround/sm/Close\nwait 0.4");
        Assert.False(Obj("ShowBackGround").activeSelf);
        Assert.Equal("CameraStateIdle", CameraTests.State());
    }

    /// <summary>A plate's size at distance d: 1 within minDis 150, down to 0.6 at maxDis 350, none beyond.</summary>
    static float PlateScale(float d) { return d > 350 ? 0 : d <= 150 ? 1 : Mathf.Max(0.6f, 1 - (d - 150) / 200); }

    [Fact]
    public void NamePlates_OneAnAnchorAtItsScreenPoint_ScaledByDistance_HiddenOffView()
    {
        Run("frames 1");
        string[] up = { "主井", "副井", "办公楼", "选煤厂" };
        Assert.Equal(up, Names("cloneLogoUP"));
        Assert.Equal(new[] { "井底车场", "采煤工作面" }, Names("cloneLogoDOWN"));
        System.Collections.Generic.List<float> seen = new System.Collections.Generic.List<float>();
        foreach (string wheel in new[] { "0", "0.5", "-5" })
        {
            // Each wheel value is applied twice with a frame after each, moving the camera so the
            // three passes hit 0, 0.6, 1 and a value between, as the asserts after the loop
            // require.
            Run("axis Mouse ScrollWheel " + wheel + "\nframes 1\naxis Mouse ScrollWheel " + wheel + "\nframes 1");
            foreach (string n in up)
            {
                Transform plate = Obj("cloneLogoUP/" + n).transform, anchor = Obj("UpLogoPos/" + n).transform;
                Assert.Equal(n, plate.GetComponentInChildren<UILabel>().text);
                // Each plate sits at its anchor's offset from the screen centre and is scaled by
                // the camera's distance to the anchor.
                Near(OnScreen(anchor.position), plate.localPosition);
                Assert.Equal(PlateScale(Vector3.Distance(anchor.position, Cam.position)), plate.localScale.x, 3);
                seen.Add(plate.localScale.x);
            }
        }
        Assert.Contains(0f, seen);
        Assert.Contains(0.6f, seen);
        Assert.Contains(1f, seen);
        Assert.Contains(seen, x => x > 0.6f && x < 1);
        // In keyboard mode, a frame of W and a 36-unit turn on Mouse X leave every upper plate
        // deactivated.
        Run("click " + Bar + "btnJ_1\nkey W down\nframes 1\nkey W up\naxis Mouse X 36\nframes 1");
        Assert.All(up, n => Assert.False(Obj("cloneLogoUP/" + n).activeSelf));
    }

    [Fact]
    public void LogoShield_FadesAPlateHiddenBehindSomething_NotForWhatIsBeyondTheCamera()
    {
        // c1 between the anchor 主井 and the camera, c2 beyond the camera on the same line
        Vector3 anchor = new Vector3(-13.4f, 15, 25.4f), between = Vector3.Lerp(anchor, StartPos, 0.8f), beyond = Vector3.LerpUnclamped(anchor, StartPos, 1.2f);
        // Formats a point as x@y@z with up to three decimals, the form the camera messages take.
        System.Func<Vector3, string> at = v => v.x.ToString("0.###") + "@" + v.y.ToString("0.###") + "@" + v.z.ToString("0.###");
        // With c2 beyond the camera, the plate of 主井 stays opaque. With c1 between, it fades to 0
        // while the plate of 副井 stays at 1.
        Run("frames 1\nsend Main MyUerType 01\n" + CameraTests.Cameras(at(beyond), "20@1@-10") + "\nwait 0.6");
        Assert.Equal(1, Colour("cloneLogoUP/主井").a);
        Run(CameraTests.Cameras(at(between), "20@1@-10") + "\nwait 0.6");
        Assert.Equal(0, Colour("cloneLogoUP/主井").a);
        Assert.Equal(1, Colour("cloneLogoUP/副井").a);
        // 640, 360 is the centre of the 1280x720 screen. After a 60-pixel left-button drag from
        // there, the plate of 主井 is opaque again.
        Run("mouse 640 360\nbutton 0 down\nframes 1\nmouse 700 360\nframes 1\nbutton 0 up\nwait 0.6");
        Assert.Equal(1, Colour("cloneLogoUP/主井").a);
    }

    [Fact]
    public void Flags_StartAndEndAboveTheFirstAndLastNodeOfTheShownRoute()
    {
        Run("frames 1\nsend Main MyUerType 02\nsend Main GetShowUIType CameraInfo\nsend Main AllRouteInfo " + CameraTests.Route
            + "\nframes 1\nclick LeftBtn_UI/LeftBtn_UIGroud/LeftBtn_A\nwait 0.5");
        // The flags are transparent until a route's details are shown, and again after Close.
        Assert.Equal(0, Colour("FlagLogoPos/StartFlag").a);
        Run("click RouteManager/ScrollView/r1/Details,r1\nframes 1");
        Assert.Equal(1, Colour("FlagLogoPos/StartFlag").a);
        Assert.Equal(1, Colour("FlagLogoPos/EndFlag").a);
        // Each flag stands 50 units above the screen offset of its node: the first node at -13.4,
        // 0.6, 25.4 and the last at 20, 0.6, 25.4.
        Near(OnScreen(new Vector3(-13.4f, 0.6f, 25.4f)) + Vector3.up * 50, Obj("FlagLogoPos/StartFlag").transform.localPosition);
        Near(OnScreen(new Vector3(20, 0.6f, 25.4f)) + Vector3.up * 50, Obj("FlagLogoPos/EndFlag").transform.localPosition);
        Run("click CenterPopup_UI/DetailsPanel/Close\nframes 1");
        Assert.Equal(0, Colour("FlagLogoPos/StartFlag").a);
        Assert.Equal(0, Colour("FlagLogoPos/EndFlag").a);
    }

    [Fact]
    public void Emphasis_FlashesYellowAndGreyFromHalfASecond()
    {
        // At 0.4 s the light is not yet flashing; by 0.6 s it flashes between yellow and grey.
        Run("frames 1\nwait 0.4");
        Highlighter h = Get<Highlighter>("Equipment/WarningLight");
        Assert.False(h.flashing);
        Run("wait 0.2");
        Assert.True(h.flashing);
        Assert.Equal(Color.yellow, h.flashingColorMin);
        Assert.Equal(Color.gray, h.flashingColorMax);
    }

    [Fact]
    public void Shake_TheBeaconPulsesBetweenTenAndFifteen()
    {
        Transform beacon = Obj("Equipment/Beacon").transform;
        Run("frames 1");
        // min starts above and max below any expected scale, so the first sample sets both. The 40
        // frames reach 10 and 15 to two places.
        float min = 100, max = 0;
        for (int i = 0; i < 40; i++)
        {
            Run("frames 1");
            min = Mathf.Min(min, beacon.localScale.x);
            max = Mathf.Max(max, beacon.localScale.x);
        }
        Assert.Equal(10, min, 2);
        Assert.Equal(15, max, 2);
    }

    [Fact]
    public void BallZoom_TheBallGrowsWithTheCamerasDistance()
    {
        Run("frames 1\nsend Main MyUerType 01\nsend Main PointPos 30@0.5@-20\nframes 1");
        Transform ball = Obj("Main/ball").transform;
        float d = Vector3.Distance(Cam.position, ball.position);
        // The scale is distance × 0.035, for example 3.5 at a distance of 100.
        Assert.Equal(d * 0.035f, ball.localScale.x, 3);
        // Two wheel steps back move the camera more than 20 further off, and the scale follows.
        Run("axis Mouse ScrollWheel -1\nframes 1\naxis Mouse ScrollWheel -1\nframes 1");
        Assert.True(Vector3.Distance(Cam.position, ball.position) > d + 20);
        Assert.Equal(Vector3.Distance(Cam.position, ball.position) * 0.035f, ball.localScale.x, 3);
    }

    [Fact]
    public void RepairScroBar_ALongNodeDescriptionShowsTheScrollBar()
    {
        Run("frames 1\n" + CameraTests.PlayRoute + "\nwait 3");
        Assert.Equal(CameraTests.LongText, Text("Detectioner_ShowGroud/ScrollView/Pointdescribe"));
        // Right after the long text arrives the scroll bar is hidden; half a second later its
        // alpha is 0.999.
        Assert.Equal(0, Get<UIScrollBar>("Detectioner_ShowGroud/ScrollBar").alpha);
        Run("wait 0.5");
        Assert.Equal(0.999f, Get<UIScrollBar>("Detectioner_ShowGroud/ScrollBar").alpha);
    }

    [Fact]
    public void MouseEnter_TheHoveredItemGetsTheBackground()
    {
        Run("frames 1\nhover CenterTips/Item2 on");
        // Hovering Item2 moves the shared background to y −30, and hovering Item1 moves it back to
        // 0.
        Assert.Equal(new Vector3(0, -30, 0), Obj("CenterTips/BGPanel").transform.localPosition);
        Run("hover CenterTips/Item2 off\nhover CenterTips/Item1 on");
        Assert.Equal(Vector3.zero, Obj("CenterTips/BGPanel").transform.localPosition);
    }
}
