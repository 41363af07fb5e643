// The detail pop-ups from a list row and from a 3D marker, the device photo and QR code, the rectification
// history, the monitoring gallery, the camera video; and the rules their labels rest on (JieDuan, DateTruncation).
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test goes through Page first and then works the popups of the ShowBackGround panel by
/// clicks, reading labels, textures and active flags under BG.
/// </summary>
public class DetailPopupTests : SceneTest
{
    /// <summary>
    /// The trailing slash lets the helpers append child paths, and TrimEnd('/') turns this back
    /// into the panel itself.
    /// </summary>
    const string BG = "UI Root/UIParentPanel/ShowPanel_UI/ShowBackGround/";

    // The page's records, two a type, a third device without images (one line each: a `send` takes the rest of its line).
    const string Devices = "AllDeviceInfo {\"infoList\":[{\"AutoId\":11,\"location3d\":\"10@0@20\",\"DeviceInfoId\":\"d1\",\"DeviceName\":\"锅炉一号\",\"DeviceSysNum\":\"ABCDEFGHIJKLMNOPQRSTUVWXYZ01\",\"DevicePrincipald\":\"张三\",\"DeviceSpecifications\":\"规格A\",\"DeviceManufacture\":\"太原重工\",\"DeviceLocation\":\"主井口\",\"DevicePurchaseDate\":\"2017-03-05 10:20:30\",\"DeviceFirstUseDate\":\"\",\"DeviceExpirationDate\":\"2020-01-01T00:00:00\",\"DeviceState\":\"正常\",\"Principal\":\"李四\",\"PrincipalTel\":\"123\",\"DeviceImgPath\":\"dev11.png\",\"DeviceField3\":\"qr11.png\"},"
        + "{\"AutoId\":12,\"location3d\":\"30@0@40\",\"DeviceInfoId\":\"d2\",\"DeviceName\":\"一二三四五六七八九十一二三四五六七八九十\",\"DeviceNum\":\"null\",\"DeviceState\":\"停用\",\"DeviceImgPath\":\"missing.png\",\"DeviceField3\":\"missing-qr.png\"},"
        + "{\"AutoId\":13,\"location3d\":\"50@0@60\",\"DeviceName\":\"无图设备\",\"DeviceImgPath\":\"\",\"DeviceField3\":\"\"}]}";
    /// <summary>
    /// HD1 has a principal and a phone, which the fzr label joins as name(phone). HD2 has neither,
    /// and its rectification photo file is never written by MakeImages.
    /// </summary>
    const string Hidden = "AllHiddenInfo {\"infoList\":[{\"AutoId\":21,\"location3d\":\"-20@0@0\",\"HiddenDangerInfoId\":\"HD1\",\"Name\":\"皮带跑偏\",\"HiddenDangerLevel\":\"一般隐患\",\"HiddenDangerState\":\"整改中\",\"InspectionDate\":\"2018-05-06 12:00:00\",\"Principal\":\"王五\",\"PrincipalTel\":\"555\"},"
        + "{\"AutoId\":22,\"location3d\":\"-30@0@10\",\"HiddenDangerInfoId\":\"HD2\",\"Name\":\"顶板离层\",\"HiddenDangerLevel\":\"重大隐患\",\"HiddenDangerState\":\"待整改\",\"InspectionDate\":\"2018-06-07 12:00:00\"}]}";
    /// <summary>
    /// HD1 gets three records, one of each type in number order. HD2 gets only the first type,
    /// which gives the single-entry history used in the blank-photo check.
    /// </summary>
    const string Rectifications = "AllHiddenDangerRectificatio {\"infoList\":[{\"AutoId\":31,\"HiddenDangerInfoId\":\"HD1\",\"RectificatioIdNum\":1,\"RectificatioIdType\":\"等待整改\",\"CreateDate\":\"2018-05-06 12:30:45\"},"
        + "{\"AutoId\":32,\"HiddenDangerInfoId\":\"HD1\",\"RectificatioIdNum\":2,\"RectificatioIdType\":\"等待审核\",\"CreateUserId\":\"赵六\",\"RectificatioIdName\":\"孙七\",\"RectificatioIdDate\":\"2018-05-10 08:00:00\",\"CreateDate\":\"2018-05-10 09:15:20\"},"
        + "{\"AutoId\":33,\"HiddenDangerInfoId\":\"HD1\",\"RectificatioIdNum\":3,\"RectificatioIdType\":\"审核通过\",\"ExamineUserId\":\"周八\",\"ExamineDate\":\"2018-05-12 10:00:00\",\"RectificatioIdDate\":\"2018-05-10 08:00:00\",\"CreateDate\":\"2018-05-12 10:05:00\"},"
        + "{\"AutoId\":34,\"HiddenDangerInfoId\":\"HD2\",\"RectificatioIdNum\":1,\"RectificatioIdType\":\"等待整改\",\"CreateDate\":\"2018-06-07 13:00:00\"}]}";
    /// <summary>
    /// The level text becomes the marker's trailing digit (MajorHazardsInfo|61|2, |62|4). IsListing
    /// "true" is shown as 是 in the gp label.
    /// </summary>
    const string Hazards = "AllDangerInfo {\"infoList\":[{\"AutoId\":61,\"location3d\":\"0@0@30\",\"MajorHazardsId\":\"MH1\",\"ObjectName\":\"液氨储罐\",\"ObjectLev\":\"二级\",\"AgentTime\":\"2018-01-02 03:04:05\",\"IsListing\":\"true\",\"IsReport\":\"false\"},"
        + "{\"AutoId\":62,\"location3d\":\"0@0@-30\",\"MajorHazardsId\":\"MH2\",\"ObjectName\":\"油库\",\"ObjectLev\":\"四级\"}]}";
    /// <summary>
    /// Only M1 has a thumbnail and a comma-separated list of two gallery images. M2 has no pictures
    /// and IsHazards "false", which the sfjc label shows as 否.
    /// </summary>
    const string Monitors = "AllMonitorInfo {\"infoList\":[{\"AutoId\":41,\"location3d\":\"20@0@-20\",\"MonitoringPointId\":\"M1\",\"MonitoringPointName\":\"主斜井\",\"MonitoringPointAddress\":\"井口\",\"MonitoringPointIsHazards\":\"true\",\"MonitoringPointThumbnail\":\"a.png\",\"MonitoringPointImgSrc\":\"b.png,c.png\"},"
        + "{\"AutoId\":42,\"location3d\":\"30@0@-30\",\"MonitoringPointId\":\"M2\",\"MonitoringPointName\":\"副井\",\"MonitoringPointIsHazards\":\"false\"}]}";
    const string Operations = "AllDangerWorkInfo {\"infoList\":[{\"AutoId\":71,\"location3d\":\"-10@0@-20\",\"AddressId\":\"A1\",\"OperationName\":\"动火作业\",\"DangerType\":\"动火\",\"OperationAddress\":\"机修车间\",\"ApprovalPerson\":\"吴九\"},"
        + "{\"AutoId\":72,\"location3d\":\"-20@0@-30\",\"AddressId\":\"A2\",\"OperationName\":\"高处作业\"}]}";
    /// <summary>
    /// OrganizationType "2" is shown as 政府有关部门 and "1" as 企业. The levels 一级 and 三级 end the marker
    /// names as 1 and 3.
    /// </summary>
    const string Risks = "AllRiskInfo {\"infoList\":[{\"AutoId\":81,\"location3d\":\"-30@0@30\",\"RiskPointId\":\"R1\",\"RiskPointName\":\"瓦斯抽采站\",\"RiskLevel\":\"一级\",\"OrganizationType\":\"2\"},"
        + "{\"AutoId\":82,\"location3d\":\"-40@0@40\",\"RiskPointId\":\"R2\",\"RiskPointName\":\"炸药库\",\"RiskLevel\":\"三级\",\"OrganizationType\":\"1\"}]}";
    const string Cameras = "AllVideoInfo {\"infoList\":[{\"AutoId\":51,\"location3d\":\"10@0@-10\",\"CameraId\":\"C1\",\"Address\":\"主井口\",\"Manufactor\":\"海康\"},"
        + "{\"AutoId\":52,\"location3d\":\"40@0@10\",\"CameraId\":\"C2\",\"Address\":\"副井口\",\"Manufactor\":\"大华\"}]}";

    // The server's images: a folder the page names with GetUrlHost (HD1 = the rectification photo of that hidden danger).
    static readonly string images = MakeImages();

    static string MakeImages()
    {
        string dir = Path.Combine(Path.GetTempPath(), "DetailPopupTests");
        Directory.CreateDirectory(dir);
        byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 1, 0, 0, 0, 1 };
        foreach (string f in new[] { "dev11.png", "qr11.png", "a.png", "b.png", "c.png", "HD1" }) File.WriteAllBytes(Path.Combine(dir, f), png);
        return "file://" + dir + "/";
    }

    /// <summary>The page in route-planning mode (right-hand buttons shown) with all categories and these records.</summary>
    static void Page(params string[] records)
    {
        // The mode, the image address and the category list are sent before any record, so the
        // records are built with their categories enabled and their images readable.
        Run("frames 1\nsend Main MyUerType 02\nsend Main GetUrlHost " + images
            + "\nsend Main GetShowUIType DeviceInfo,RiskPointInfo,HiddenDangerInfo,MajorHazardsInfo,MonitoringPointInfo,DangerOperAddressInfo,CameraInfo");
        // Each record gets its own Run, so every send stays on a single line.
        foreach (string r in records) Run("send Main " + r);
        // Two frames are stepped after the last record before the tests click rows or markers.
        Run("frames 2");
    }

    static string Text(string path) { return Get<UILabel>(BG + path).text; }
    /// <summary>
    /// A loaded texture's name starts with its file name followed by "|", so callers check with
    /// StartsWith. A texture cleared on close reads as null.
    /// </summary>
    static string Tex(string path) { Texture t = Get<UITexture>(BG + path).mainTexture; return t == null ? null : t.name; }
    /// <summary>
    /// Shown reads activeSelf, the object's own flag, so it ignores whether BG itself is active.
    /// </summary>
    static bool Shown(string path) { return Obj(BG + path).activeSelf; }
    static string State() { return Camera.main.GetComponent<CameraStateManager>().currentState.GetType().Name; }

    /// <summary>Clicks the n-th icon (详情, 二维码, 定位…: same names) of the row-th row of a list, as a person would.</summary>
    static void ClickIcon(string list, int row, int n)
    {
        // The icon buttons of a row are the children whose names contain "|", since they are named
        // after the record (for example DeviceInfo|11|). n counts them in child order, and in
        // PageDataTests that order is 详情, 二维码, 定位.
        Host.Click(Entries(Obj(BG + list).transform.GetChild(row)).Where(c => c.name.Contains("|")).ElementAt(n).gameObject, false);
    }

    /// <summary>
    /// Each row gives the records, the category button, the list icon under BG, the popup, a label
    /// inside it and its expected text.
    /// </summary>
    [Theory]
    [InlineData(Devices, "DeviceInfo", "panel01/ScrollView/sbd/DeviceInfo|11|", "p1", "Scroll View1/DeviceManufacture", "太原重工")]
    [InlineData(Hidden, "HiddenDangerInfo", "panel03/ScrollView/yhd/HiddenDangerInfo|21|", "p3", "Scroll View3/fzr", "王五(555)")]
    [InlineData(Hazards, "MajorHazardsInfo", "panel04/ScrollView/wxy/MajorHazardsInfo|61|2", "p4", "Scroll View4/gp", "是")]
    [InlineData(Monitors, "MonitoringPointInfo", "panel05/ScrollView/jcd/MonitoringPointInfo|41|", "p5", "Scroll View5/wz", "井口")]
    [InlineData(Operations, "DangerOperAddressInfo", "panel06/ScrollView/wxzy/DangerOperAddressInfo|71|", "p6", "Scroll View6/fzr", "吴九")]
    [InlineData(Risks, "RiskPointInfo", "panel07/ScrollView/fxd/RiskPointInfo|81|1", "p7", "Scroll View7/jglx", "政府有关部门")]
    public void DetailsOfAListRowFillThePopupAndCloseReturnsToTheList(string records, string button, string icon, string popup, string label, string expected)
    {
        Page(records);
        Run("click " + button + "\nwait 0.5\nclick " + BG + icon);
        // Every icon path starts with a seven-character panel name such as "panel01", so the first
        // seven characters name the list that the popup replaces.
        string list = icon.Substring(0, 7);
        Assert.True(Shown(popup));
        Assert.False(Shown(list));
        Assert.Equal(expected, Text(popup + "/" + label));
        Run("click " + BG + popup + "/Close");
        Assert.False(Shown(popup));
        Assert.True(Shown(list));
        NoErrors();
    }

    [Theory]
    [InlineData(Devices, "DeviceInfo|11|", "pp1", "Scroll View1/DeviceManufacture", "太原重工")]
    [InlineData(Cameras, "CameraInfo|51|", "pp2", "Scroll View2/sccj", "海康")]
    [InlineData(Hidden, "HiddenDangerInfo|22|", "pp3", "Scroll View3/yhmc", "顶板离层")]
    [InlineData(Hazards, "MajorHazardsInfo|62|4", "pp4", "Scroll View4/mc", "油库")]
    [InlineData(Monitors, "MonitoringPointInfo|42|", "pp5", "Scroll View5/sfjc", "否")]
    [InlineData(Operations, "DangerOperAddressInfo|72|", "pp6", "Scroll View6/nameL", "高处作业")]
    [InlineData(Risks, "RiskPointInfo|82|3", "pp7", "Scroll View7/jglx", "企业")]
    public void AClickOnAMarkerOpensItsPopupAndMarksItsButton(string records, string marker, string popup, string label, string expected)
    {
        Page(records);
        Run("click PrefabsObjects/" + marker + "\nwait 0.5");
        // Opening a marker's popup activates the whole ShowBackGround panel, not only the popup.
        Assert.True(Obj(BG.TrimEnd('/')).activeSelf);
        Assert.True(Shown(popup));
        Assert.Equal(expected, Text(popup + "/" + label));
        // While the popup is open the camera is locked. The category button matching the marker's
        // name before its first "|" becomes RightBtnManager's TempBtn, and its collider is
        // disabled.
        Assert.Equal("CameraStateLock", State());
        GameObject btn = RightBtnManager.Instance.TempBtn;
        Assert.Equal(marker.Split('|')[0], btn.name);
        Assert.False(btn.GetComponent<BoxCollider>().enabled);
        // Closing takes half a second here before the panel is hidden, the camera is back in Idle
        // and the button's collider is enabled again.
        Run("click " + BG + popup + "/Close\nwait 0.5");
        Assert.False(Obj(BG.TrimEnd('/')).activeSelf);
        Assert.Equal("CameraStateIdle", State());
        Assert.True(btn.GetComponent<BoxCollider>().enabled);
        NoErrors();
    }

    [Fact]
    public void QrCodeIconShowsThePhotoAndCodeOrTheBlankImage()
    {
        Page(Devices);
        Run("click DeviceInfo\nwait 0.5");
        // Row 0, second icon: it opens p1-1 for device 11, whose two files exist in the image
        // folder.
        ClickIcon("panel01/ScrollView", 0, 1);
        Assert.True(Shown("p1-1"));
        Assert.Equal("锅炉一号", Text("p1-1/Scroll View1/DeviceName"));
        Assert.Equal("规格A", Text("p1-1/Scroll View1/DeviceSpecifications"));
        Assert.Equal("主井口", Text("p1-1/Scroll View1/DeviceLocation"));
        Assert.StartsWith("dev11.png|", Tex("p1-1/Scroll View1/ImgBox/DeviceImg"));
        Assert.StartsWith("qr11.png|", Tex("p1-1/Scroll View1/QrCode"));
        Run("click " + BG + "p1-1/Close");
        Assert.True(Shown("panel01"));
        // Closing clears the QR texture, so the next device cannot show this one's code.
        Assert.Null(Tex("p1-1/Scroll View1/QrCode"));
        ClickIcon("panel01/ScrollView", 1, 1);
        // Device 12 names files that were never written, and both textures fall back to the blank
        // image.
        Assert.Equal("暂无图片", Tex("p1-1/Scroll View1/ImgBox/DeviceImg"));
        Assert.Equal("暂无图片", Tex("p1-1/Scroll View1/QrCode"));
        // no image paths at all: the blank image, not another device's photo
        Run("click " + BG + "p1-1/Close");
        ClickIcon("panel01/ScrollView", 2, 1);
        Assert.Equal("暂无图片", Tex("p1-1/Scroll View1/ImgBox/DeviceImg"));
        Assert.Equal("暂无图片", Tex("p1-1/Scroll View1/QrCode"));
        NoErrors();
    }

    [Fact]
    public void RectificationHistoryHasOneEntryARecordByItsType()
    {
        Page(Hidden, Rectifications);
        // The row icon is named after the hidden danger's id (HD1) rather than its AutoId.
        Run("click HiddenDangerInfo\nwait 0.5\nclick " + BG + "panel03/ScrollView/yhd/HiddenDangerInfo|HD1|");
        Assert.True(Shown("p3-1"));
        Assert.False(Shown("panel03"));
        Transform list = Obj(BG + "p3-1/Scroll View3-1").transform;
        // Each entry's heading is the record's number and type in NGUI bold tags, listed in number
        // order.
        Assert.Equal(new[] { "[b]1 等待整改[/b]", "[b]2 等待审核[/b]", "[b]3 审核通过[/b]" }, Entries(list).Select(e => e.GetComponent<UILabel>().text));
        // Each type shows its own set of labels. The record time keeps its first 16 characters
        // (date and minutes), and the rectification and review dates keep their first 10 (the
        // day).
        Assert.Equal(new[] { "记录时间", "2018-05-06 12:30" }, Labels(list.GetChild(0)));
        Assert.Equal(new[] { "填报人", "赵六", "整改人员", "孙七", "整改日期", "2018-05-10", "记录时间", "2018-05-10 09:15" }, Labels(list.GetChild(1)));
        Assert.Equal(new[] { "审核人", "周八", "审核日期", "2018-05-12", "记录时间", "2018-05-12 10:05" }, Labels(list.GetChild(2)));
        // Only the second and third records carry a Details child. The first carries the photo,
        // read from the file named after the hidden danger.
        Assert.Equal(new[] { false, true, true }, Entries(list).Select(e => e.Find("Details(Clone)") != null));
        Assert.StartsWith("HD1|", list.GetChild(0).Find("HiddenTexture(Clone)").GetComponent<UITexture>().mainTexture.name);
        float[] at = Entries(list).Select(e => e.localPosition.y).ToArray();
        // The entries step down by 135 from 90, so the third stands at 90 − 2 × 135 = −180.
        Assert.Equal(new[] { 90f, -45f, -180f }, at);

        // Closing empties the list; opened again, the entries stand where they stood.
        Run("click " + BG + "p3-1/Close");
        Assert.True(Shown("panel03"));
        // Closing destroys the entries. Reopening must place them at the same heights, so the
        // layout does not carry over from the earlier opening.
        Assert.Equal(0, list.childCount);
        Run("click " + BG + "panel03/ScrollView/yhd/HiddenDangerInfo|HD1|");
        Assert.Equal(at, Entries(list).Select(e => e.localPosition.y));
        Run("click " + BG + "p3-1/Close\nclick " + BG + "panel03/ScrollView/yhd/HiddenDangerInfo|HD2|");
        // HD2 has no photo file, so its single entry shows the blank image.
        Assert.Equal("暂无图片", list.GetChild(0).Find("HiddenTexture(Clone)").GetComponent<UITexture>().mainTexture.name);
        NoErrors();
    }

    static Transform[] Entries(Transform list) { return Enumerable.Range(0, list.childCount).Select(list.GetChild).ToArray(); }
    /// <summary>
    /// Only direct children that carry a UILabel are read, in child order; other children such as
    /// Details are skipped.
    /// </summary>
    static string[] Labels(Transform entry) { return Entries(entry).Select(c => c.GetComponent<UILabel>()).Where(l => l != null).Select(l => l.text).ToArray(); }

    [Fact]
    public void ThumbnailOpensTheGalleryOfThePointsPicturesAndCloseReturns()
    {
        Page(Monitors);
        Run("click MonitoringPointInfo\nwait 0.5\nclick " + BG + "panel05/ScrollView/jcd/MonitoringPointInfo|41|");
        // The thumbnail button's name carries the category and AutoId of the point it belongs to.
        Run("click " + BG + "p5/Scroll View5/Thumbnail|MonitoringPointInfo|41");
        Assert.True(Shown("panel4Level"));
        Assert.False(Shown("p5"));
        Transform gallery = Obj(BG + "panel4Level/ScrollView|Level").transform;
        // One frame is made for each name in the comma-separated list, with textures named after
        // its files in order.
        Assert.Equal(new[] { "b.png", "c.png" }, Entries(gallery).Select(f => f.GetComponent<UITexture>().mainTexture.name.Split('|')[0]));
        // The two frames sit side by side at x −150 and 150, 300 apart, on the row at y 90.
        Assert.Equal(new[] { new Vector3(-150, 90, 0), new Vector3(150, 90, 0) }, Entries(gallery).Select(f => f.localPosition));
        Assert.Equal("框", gallery.GetChild(0).GetComponent<UISprite>().spriteName);
        Run("click " + BG + "panel4Level/Close");
        // Closing the gallery destroys its frames and shows p5 again.
        Assert.Equal(0, gallery.childCount);
        Assert.True(Shown("p5"));

        // A point without pictures, from its marker: one blank frame.
        Run("click " + BG + "p5/Close\nclick " + BG + "panel05/Close\nwait 0.5\nclick PrefabsObjects/MonitoringPointInfo|42|\nwait 0.5");
        Run("click " + BG + "pp5/Scroll View5/Thumbnail|MonitoringPointInfo|42");
        // A point with no pictures still gets one frame, holding the blank image.
        Assert.Equal(new[] { "暂无图片" }, Entries(gallery).Select(f => f.GetComponent<UITexture>().mainTexture.name));
        NoErrors();
    }

    [Fact]
    public void VideoIconAndThePopupsVideoButtonAskThePageToOpenTheCamera()
    {
        Page(Cameras);
        Run("click CameraInfo\nwait 0.5\nclick " + BG + "panel02/ScrollView/camera/CameraInfo|51|");
        // The list's video icon records one page call carrying the category and the marker's name;
        // Calls().Last() is that call.
        Assert.Equal("OpenWindow(CameraInfo, CameraInfo|51|)", Calls().Last());
        Run("click " + BG + "panel02/Close\nwait 0.5\nclick PrefabsObjects/CameraInfo|52|\nwait 0.5");
        // The xh label shows the AutoId, and the wz3d button uses the video sprite.
        Assert.Equal("52", Text("pp2/Scroll View2/xh"));
        Assert.Equal("视频", Get<UISprite>(BG + "pp2/Scroll View2/wz3d").spriteName);
        Run("click " + BG + "pp2/Scroll View2/wz3d");
        Assert.Equal("OpenWindow(CameraInfo, CameraInfo|52|)", Calls().Last());
        NoErrors();
    }

    [Fact]
    public void PatrolPopup_HidesTheVideoButtonAndThumbnail_AMarkerClickShowsThemAgain()
    {
        Page(Cameras, Monitors);
        // What the patrol walker does near a marker (Observer): the pop-up without its buttons.
        new ShowInfoClass().ShowInfo("CameraInfo|51|", false);
        Assert.False(Shown("pp2/Scroll View2/wz3d"));
        new ShowInfoClass().ShowInfo("MonitoringPointInfo|41|", false);
        Assert.False(Shown("pp5/Scroll View5/Thumbnail"));
        Run("click " + BG + "pp5/Close\nwait 0.5\nclick PrefabsObjects/CameraInfo|52|\nwait 0.5");
        // A marker click shows the button again. After it, the thumbnail is found under its
        // record-suffixed name instead of the plain name.
        Assert.True(Shown("pp2/Scroll View2/wz3d"));
        Run("click " + BG + "pp2/Close\nwait 0.5\nclick PrefabsObjects/MonitoringPointInfo|41|\nwait 0.5");
        Assert.True(Shown("pp5/Scroll View5/Thumbnail|MonitoringPointInfo|41"));
        NoErrors();
    }

    [Fact]
    public void JieDuan_EmptyShowsDashAndALongValueIsCutToTheLabel()
    {
        Page(Devices);
        Run("click DeviceInfo\nwait 0.5\nclick " + BG + "panel01/ScrollView/sbd/DeviceInfo|11|");
        // An empty value, an absent key and the text "null" all read as "-".
        Assert.Equal("-", Text("p1/Scroll View1/DeviceFirstUseDate"));   // ""
        Assert.Equal("-", Text("p1/Scroll View1/DeviceNum"));            // absent
        Assert.Equal("ABCDEFGHIJKLMNOPQRSTUVWXYZ01", Text("p1/Scroll View1/DeviceSysNum"));  // 28 half-width characters fill 280 px
        Run("click " + BG + "p1/Close");
        ClickIcon("panel01/ScrollView", 1, 0);
        // Twenty full-width characters need 400 px, which is more than 280. Thirteen of them plus
        // the ellipsis fill 14 × 20 = 280.
        Assert.Equal("一二三四五六七八九十一二三…", Text("p1/Scroll View1/DeviceName"));   // 20 px a character, 280 px
        Assert.Equal("-", Text("p1/Scroll View1/DeviceNum"));            // "null"
        NoErrors();
    }

    [Fact]
    public void DateTruncation_DateKeepsTheDayTimeKeepsHoursAndMinutes()
    {
        Page(Devices, Hazards);
        Run("click DeviceInfo\nwait 0.5\nclick " + BG + "panel01/ScrollView/sbd/DeviceInfo|11|");
        // Date fields keep their first ten characters, whether a space or a "T" follows the day.
        Assert.Equal("2017-03-05", Text("p1/Scroll View1/DevicePurchaseDate"));
        Assert.Equal("2020-01-01", Text("p1/Scroll View1/DeviceExpirationDate"));
        Run("click " + BG + "p1/Close\nclick " + BG + "panel01/Close\nwait 0.5\nclick MajorHazardsInfo\nwait 0.5\nclick " + BG + "panel04/ScrollView/wxy/MajorHazardsInfo|61|2");
        // The tbsj time field keeps hours and minutes. The absent report time shows "-".
        Assert.Equal("2018-01-02 03:04", Text("p4/Scroll View4/tbsj"));
        Assert.Equal("-", Text("p4/Scroll View4/sbsj"));
        NoErrors();
    }
}
