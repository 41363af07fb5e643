/*
 * Builds a panel of toggle buttons, one for each category key in AllSpecial02.SorReceive, laid out
 * symmetrically around the panel centre, and uses their checked states to decide which model
 * groups stay visible when a patrol starts. Init creates the toggles through InstantiateTog, which
 * adds each one to the shared Singleton.Instance.Togs list. The click handlers, the select-all
 * logic and CloseModles all read that list. SetInfo must supply the route data and colour before
 * Patrol_Btn is clicked, because PatrolPrepare reads datasInfo and color to build and draw the
 * route. SwitchPointTogs slides the panel in or out with a 0.3 second tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointTogsManager : MonoBehaviour
{
    List<string> list = new List<string>
    {
        "DeviceInfo",
        "RiskPointInfo",
        "HiddenDangerInfo",
        "DangerOperAddressInfo",
        "MajorHazardsInfo",
        "MonitoringPointInfo"
    };


    GameObject PointTogs_BG;
    GameObject SelectAll_Btn;
    GameObject Patrol_Btn;
    DrowLineClass drowLineClass;

    GameObject Close_Btn;

    DatasInfo datasInfo;

    CreateObject createObject;

    Color color;

    /// <summary>
    /// Stores the route data and line colour that PatrolPrepare reads. Nothing else assigns
    /// datasInfo, so a patrol click before this call finds it null.
    /// </summary>
    public void SetInfo(DatasInfo DatasInfo, Color Color)
    {
        datasInfo = DatasInfo;
        color = Color;
    }
    /// <summary>
    /// Finds the panel children and wires the click and hover handlers. createObject is assigned
    /// only here, and PatrolPrepare needs it to create route points.
    /// </summary>
    void Start()
    {
        drowLineClass = new DrowLineClass();
        // Requires a scene object named "UI Root" that carries a CreateObject component.
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        PointTogs_BG = transform.FindChild("PointTogs_BG").gameObject;
        SelectAll_Btn = PointTogs_BG.transform.FindChild("SelectAll_Btn").gameObject;
        Patrol_Btn = PointTogs_BG.transform.FindChild("Patrol_Btn").gameObject;
        Close_Btn = PointTogs_BG.transform.FindChild("Close_Btn").gameObject;
        UIEventListener.Get(SelectAll_Btn).onClick = OnClickBtn;
        UIEventListener.Get(Patrol_Btn).onClick = OnClickBtn;
        UIEventListener.Get(Close_Btn).onClick = OnClickBtn;
        UIEventListener.Get(SelectAll_Btn).onHover = OnHover;
        UIEventListener.Get(Patrol_Btn).onHover = OnHover;
        UIEventListener.Get(Close_Btn).onHover = OnHover;
    }

    /// <summary>
    /// Repeats the lookup and wiring done in Start, so it works even if called before Start. It
    /// then places num toggles on a row at y = 30. num is taken as the number of SorReceive entries
    /// to show, so a num larger than that list indexes past its end.
    /// </summary>
    public void Init(int num)
    {
        drowLineClass = new DrowLineClass();
        PointTogs_BG = transform.FindChild("PointTogs_BG").gameObject;
        SelectAll_Btn = PointTogs_BG.transform.FindChild("SelectAll_Btn").gameObject;
        Patrol_Btn = PointTogs_BG.transform.FindChild("Patrol_Btn").gameObject;
        Close_Btn = PointTogs_BG.transform.FindChild("Close_Btn").gameObject;
        UIEventListener.Get(SelectAll_Btn).onClick = OnClickBtn;
        UIEventListener.Get(Patrol_Btn).onClick = OnClickBtn;
        UIEventListener.Get(Close_Btn).onClick = OnClickBtn;
        UIEventListener.Get(SelectAll_Btn).onHover = OnHover;
        UIEventListener.Get(Patrol_Btn).onHover = OnHover;
        UIEventListener.Get(Close_Btn).onHover = OnHover;
        // One toggle sits at the centre. Two toggles sit at -45 and +45.
        if (num < 3)
        {
            if (num == 1)
            {
                GameObject toggle = InstantiateTog(AllSpecial02.SorReceive[0]);
                toggle.transform.localPosition = Vector3.zero + Vector3.up * 30;
            }
            else
            {
                GameObject toggle1 = InstantiateTog(AllSpecial02.SorReceive[0]);
                toggle1.transform.localPosition = Vector3.left * 45 + Vector3.up * 30;
                GameObject toggle2 = InstantiateTog(AllSpecial02.SorReceive[1]);
                toggle2.transform.localPosition = Vector3.right * 45 + Vector3.up * 30;
            }
        }
        else
        {
            // With an even count, the two middle entries sit at -25 and +25, and each further pair
            // steps 50 outward. For num = 4, indices 1 and 2 go to -25 and +25, then the loop with
            // i = 1 puts index 0 at -75 and index 3 at +75. Lower indices always go left, so
            // left-to-right order matches list order.
            if (num % 2 == 0)
            {
                Debug.Log("偶数");
                GameObject toggle0 = InstantiateTog(AllSpecial02.SorReceive[num / 2 - 1]);
                toggle0.transform.localPosition = Vector3.left * 25  + Vector3.up * 30;
                GameObject toggle1 = InstantiateTog(AllSpecial02.SorReceive[num / 2 + 0]);
                toggle1.transform.localPosition = Vector3.right * 25  + Vector3.up * 30;
                for (int i = 1; i <= (num - 2) / 2; i++)
                {
                    GameObject toggle2 = InstantiateTog(AllSpecial02.SorReceive[num / 2 - 1 - i]);
                    toggle2.transform.localPosition = Vector3.left * (50 * i + 25) + Vector3.up * 30;
                    GameObject toggle = InstantiateTog(AllSpecial02.SorReceive[num / 2 + i]);
                    toggle.transform.localPosition = Vector3.right * (50 * i + 25) + Vector3.up * 30;
                    Debug.Log(i);
                }
            }
            else
            {
                // With an odd count, the middle entry sits at 0 and pair i sits at -50*i and
                // +50*i. For num = 5, index 2 goes to 0, indices 1 and 3 to -50 and +50, and
                // indices 0 and 4 to -100 and +100.
                GameObject toggle0 = InstantiateTog(AllSpecial02.SorReceive[(num - 1 ) / 2]);
                toggle0.transform.localPosition = Vector3.zero  + Vector3.up * 30;
                for (int i = 1; i <= (num - 1) / 2; i++)
                {
                    GameObject toggle1 = InstantiateTog(AllSpecial02.SorReceive[(num - 1) / 2 - i]);
                    toggle1.transform.localPosition = Vector3.left * 50 * i  + Vector3.up * 30;
                    GameObject toggle2 = InstantiateTog(AllSpecial02.SorReceive[(num - 1) / 2 + i]);
                    toggle2.transform.localPosition = Vector3.right * 50 * i + Vector3.up * 30;
                }
            }
        }
    }

    /// <summary>
    /// Creates one toggle from the TopButten prefab under the panel background. It names the toggle
    /// "&lt;key&gt;|Tog" so CloseModles can recover the key by splitting on '|'. The normal sprite,
    /// checkmark sprite and label text all use the display name from SetTextureOrSetLabel.
    /// </summary>
    GameObject InstantiateTog(string name)
    {
        GameObject toggle = Instantiate(Resources.Load("Prefabs/TopButten"), Vector3.one, Quaternion.identity) as GameObject;
        toggle.transform.SetParent(PointTogs_BG.transform);
        toggle.transform.localScale = Vector3.one;
        toggle.name = name + "|Tog";
        // The trigger BoxCollider is sized to the sprite's width and height so clicks register
        // over the whole button.
        toggle.AddComponent<BoxCollider>().isTrigger = true;
        toggle.GetComponent<BoxCollider>().size =
            new Vector3(toggle.GetComponent<UISprite>().width, toggle.GetComponent<UISprite>().height, 0);
        toggle.GetComponent<UIButton>().normalSprite = SetTextureOrSetLabel(name);
        toggle.transform.Find("Checkmark").GetComponent<UISprite>().spriteName = SetTextureOrSetLabel(name);
        toggle.transform.Find("Checkmark").GetComponent<UISprite>().color = Color.yellow;
        toggle.transform.Find("BtnName").GetComponent<UILabel>().text = SetTextureOrSetLabel(name);
        if (name.Equals("DangerOperAddressInfo"))
        {
            toggle.GetComponent<UISprite>().width = 40;
            toggle.GetComponent<UISprite>().height = 40;
            toggle.GetComponent<UISprite>().type = UIBasicSprite.Type.Simple;
            toggle.transform.Find("Checkmark").GetComponent<UISprite>().width = 40;
            toggle.transform.Find("Checkmark").GetComponent<UISprite>().height = 40;
            toggle.transform.Find("Checkmark").GetComponent<UISprite>().type = UIBasicSprite.Type.Simple;
        }
        UIEventListener.Get(toggle).onClick = OnClickTog;
        UIEventListener.Get(toggle).onHover = OnHover;
        // Adding the toggle to the shared list is what includes it in select-all, the all-checked
        // test and CloseModles.
        Singleton.Instance.Togs.Add(toggle);
        return toggle;
    }

    /// <summary>
    /// Maps category keys to display names, and returns any unlisted key unchanged. The result is
    /// used both as a sprite name and as label text.
    /// </summary>
    string SetTextureOrSetLabel(string name)
    {
        switch (name)
        {
            case "RiskPointInfo":
                name = "风险点";
                break;
            case "HiddenDangerInfo":
                name = "隐患点";
                break;
            case "MajorHazardsInfo":
                name = "危险源";
                break;
            case "MonitoringPointInfo":
                name = "监测点";
                break;
            case "DangerOperAddressInfo":
                name = "危险作业";
                break;
            case "CameraInfo":
                name = "摄像头";
                break;
            case "DeviceInfo":
                name = "设备点";
                break;
            default:
                break;
        }
        return name;
    }

    /// <summary>
    /// Passes the hover state to Singleton.Instance.InMouse.
    /// </summary>
    void OnHover(GameObject go, bool isOver)
    {
        Singleton.Instance.InMouse(isOver);
    }

    /// <summary>
    /// Keeps the select-all toggle in step with the others. Unchecking any toggle clears
    /// select-all. Checking one sets select-all only when every toggle in Togs is checked: the
    /// counter can reach the list count only on the last item, and only if all items are checked.
    /// </summary>
    void OnClickTog(GameObject go)
    {
        if (!go.GetComponent<UIToggle>().value)
        {
            SelectAll_Btn.GetComponent<UIToggle>().value = false;
        }
        else
        {
            int checkedCount = 0;
            for (int i = 0; i < Singleton.Instance.Togs.Count; i++)
            {
                if (Singleton.Instance.Togs[i].GetComponent<UIToggle>().value)
                {
                    checkedCount++;
                    if (checkedCount == Singleton.Instance.Togs.Count)
                    {
                        SelectAll_Btn.GetComponent<UIToggle>().value = true;//当全部被选中时
                    }
                }
            }
        }

    }

    /// <summary>
    /// Dispatches on the clicked button's object name.
    /// </summary>
    void OnClickBtn(GameObject go)
    {
        switch (go.name)
        {
            case "Patrol_Btn"://开始巡视
                // The toggle states are applied to the models before PatrolPrepare builds the
                // route, and the panel then slides out.
                CloseModles();

                PatrolPrepare();
                Singleton.Instance.PointTogs.GetComponent<PointTogsManager>().SwitchPointTogs(false);
                break;
            case "Cancel_Btn":
                
                break;
            case "SelectAll_Btn":
                SelectAllOrCancelAll(go);
                break;
            // Closing slides this panel out and the left, top, upper-right and right panels back
            // in. It also returns the camera to its idle state and turns model clicking back on,
            // which SwitchPointTogs(true) had turned off.
            case "Close_Btn":

                Singleton.Instance.PointTogs.GetComponent<PointTogsManager>().SwitchPointTogs(false);
                LeftBtnManager.Instance.SwitchLeftBtn_UIGroud(true);
                UpBannerManager.Instance.SwitchUpBtnPanel(true);
                RightUpManager.Instance.SwitchRightUpPanel(true);
                RightBtnManager.Instance.SwitchRightBtnPanel(true);
                CameraStateManager.Instance.ChangeState<CameraStateIdle>();
                Singleton.Instance.clickModelSwitch = true;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 工具栏 全选 或者 全不选 
    /// </summary>
    /// <param name="go"></param>
    void SelectAllOrCancelAll(GameObject go)
    {
        // When select-all is checked, every toggle in Togs is set to true. When it is unchecked
        // and the list is non-empty, the toggles are first set true and then all set false, so
        // they end up unchecked. An empty list changes nothing.
        bool judge = false;
        if (go.GetComponent<UIToggle>().value)
        {
            for (int i = 0; i < Singleton.Instance.Togs.Count; i++)
            {
                Singleton.Instance.Togs[i].GetComponent<UIToggle>().value = true;
            }
        }
        else
        {
            for (int i = 0; i < Singleton.Instance.Togs.Count; i++)
            {
                judge = Singleton.Instance.Togs[i].GetComponent<UIToggle>().value = true;
            }
            if (judge)
            {
                for (int i = 0; i < Singleton.Instance.Togs.Count; i++)
                {
                    if (Singleton.Instance.Togs[i].GetComponent<UIToggle>().value)
                    {
                        Singleton.Instance.Togs[i].GetComponent<UIToggle>().value = false;
                    }
                }
            }
        }

    }
    /// <summary>
    /// For each toggle, takes the key before '|' and shows or hides every child of
    /// PathManager.Instance.Parents whose name has the same prefix, following the toggle's checked
    /// state. Children whose prefix matches no toggle are left as they are. The work is the number
    /// of toggles times the number of children.
    /// </summary>
    void CloseModles()
    {
        if (Singleton.Instance.Togs.Count > 0)
        {
            string s = null;
            for (int i = 0; i < Singleton.Instance.Togs.Count; i++)
            {
                s = Singleton.Instance.Togs[i].name.Split('|')[0];
                for (int j = 0; j < PathManager.Instance.Parents.childCount; j++)
                {
                    if (PathManager.Instance.Parents.GetChild(j).name.Split('|')[0].Equals(s))
                    {
                        PathManager.Instance.Parents.GetChild(j).gameObject.SetActive(Singleton.Instance.Togs[i].GetComponent<UIToggle>().value);
                    }
                }
            }
        }

    }

    //路径点创建
    public void PatrolPrepare()
    {
        // A route needs at least two points. With zero or one point, the method does nothing.
        if (datasInfo.RoutePoints.Count > 1)
        {
            LeftBtnManager.Instance.StateJudge = "播放";
            PathManager.Instance.RouterColors = color;
            // Sets the main camera's culling mask to a fixed layer mask value.
            Camera.main.GetComponent<Camera>().cullingMask = 5399;
            // A RoutePosition of "井上" takes the first branch; any other value takes the second. In
            // the first branch, AlterMode runs only when CoalMine_Name does not read "井   下". Only
            // this branch locks the camera state.
            if (datasInfo.RoutePosition.Equals("井上"))
            {
                if (RightUpManager.Instance.CoalMine_Name.text != "井   下")
                {
                    Camera.main.GetComponent<CameraStateOperate>().AlterMode("井上");
                }
                RightUpManager.Instance.go_UILabel.text = "键   盘";
                CameraStateManager.Instance.ChangeState<CameraStateLock>();

                LeftBtnManager.Instance.CameraTog.transform.FindChild("Label").GetComponent<UILabel>().text = "全貌视角";
                LeftBtnManager.Instance.cloneLogoDOWN.SetActive(false);
                LeftBtnManager.Instance.cloneLogoUP.SetActive(true);
            }
            else
            {
                //切换井下地图
                if (RightUpManager.Instance.CoalMine_Name.text != "井   上")
                {
                    Camera.main.GetComponent<CameraStateOperate>().AlterMode("井下");
                }
                RightUpManager.Instance.go_UILabel.text = "键   盘";
                LeftBtnManager.Instance.CameraTog.transform.FindChild("Label").GetComponent<UILabel>().text = "巡视视角";
                LeftBtnManager.Instance.cloneLogoDOWN.SetActive(true);
                LeftBtnManager.Instance.cloneLogoUP.SetActive(false);
            }
            // Route points are created only while CurrentLineNode is empty. Later patrols just
            // recolour the existing nodes yellow.
            if (Singleton.Instance.CurrentLineNode.Count < 1)
            {
                for (int i = 0; i < datasInfo.RoutePoints.Count; i++)
                {

                    // Each point is named from CurrentLineNode.Count before the Add, so the names
                    // are "0", "1", and so on. The parse below subtracts one to reach the previous
                    // node. When the third point, named "2", is added, node 1 gets its
                    // NavMeshAgent enabled. This way every node that gains a successor has an
                    // active agent.
                    GameObject point =
                        createObject.CreateRoutePoint(GetPoint(datasInfo.RoutePoints[i].location3d),
                        datasInfo.RoutePosition, Singleton.Instance.CurrentLineNode.Count.ToString());
                    Debug.Log("巡视命令：" + GetPoint(datasInfo.RoutePoints[i].location3d));
                    point.transform.FindChild("Plane").GetComponent<Renderer>().material.color = Color.yellow;
                    Singleton.Instance.CurrentLineNode.Add(point);
                    if (Singleton.Instance.CurrentLineNode.Count > 1)
                    {
                        if (!(Singleton.Instance.CurrentLineNode[int.Parse(point.name) - 1].GetComponent<NavMeshAgent>().enabled))
                        {
                            Singleton.Instance.CurrentLineNode[int.Parse(point.name) - 1].GetComponent<NavMeshAgent>().enabled = true;
                        }
                    }
                    // Copies the point's data into LeftBtnManager.Instance.routePoint, turning
                    // PointNum into a string. Entries are added only on the pass that creates the
                    // nodes.
                    RoutePoints route = new RoutePoints();
                    route.location3d = datasInfo.RoutePoints[i].location3d;
                    route.PointDescribe = datasInfo.RoutePoints[i].PointDescribe;
                    route.PointIsShowInfo = datasInfo.RoutePoints[i].PointIsShowInfo;
                    route.PointName = datasInfo.RoutePoints[i].PointName;
                    route.PointNum = datasInfo.RoutePoints[i].PointNum.ToString();
                    LeftBtnManager.Instance.routePoint.Add(route);
                }
            }
            else
            {
                for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count; i++)
                {
                    Singleton.Instance.CurrentLineNode[i].transform.FindChild("Plane").GetComponent<MeshRenderer>().material.color = Color.yellow;
                }
            }
            // Records the route position on PathManager, then draws arrows for "井上" or, for any
            // other position, the route using the path's line width, colour and node count.
            PathManager.Instance.judgeUpDown = datasInfo.RoutePosition;
            if (datasInfo.RoutePosition.Equals("井上"))
            {
                drowLineClass.CreateArrow();
            }
            else
            {
                drowLineClass.SaveDwonRoute(PathManager.Instance.LineWidth, PathManager.Instance.RouterColors, Singleton.Instance.CurrentLineNode.Count);
            }
        }
    }

    /// <summary>
    /// Parses "x@y@z" into a vector. For example, "1.5@0@-3" gives (1.5, 0, -3). Fewer than three
    /// parts throws an index exception, and non-numeric parts make float.Parse throw.
    /// </summary>
    Vector3 GetPoint(string str)
    {
        return new Vector3(float.Parse(str.Split('@')[0]), float.Parse(str.Split('@')[1]), float.Parse(str.Split('@')[2]));
    }

    /// <summary>
    /// Showing the panel turns off model clicking, tweens the panel to the origin, and resets each
    /// checkmark sprite to its toggle's normal sprite. Hiding it tweens the panel up by half its
    /// height plus half the screen height, with SwitchObject as the completion callback. With a
    /// height of 100 and a screen height of 1080, the target is y = 50 + 540 = 590.
    /// </summary>
    public void SwitchPointTogs(bool Switch)
    {
        if (Switch)
        {
            Singleton.Instance.clickModelSwitch = false;
            Singleton.Instance.doTween.tweenPos(PointTogs_BG, PointTogs_BG.transform.localPosition,
                        Vector3.zero, 0.3f, null, Switch);
            for (int i = 0; i < Singleton.Instance.Togs.Count; i++)
            {
                Singleton.Instance.Togs[i].transform.FindChild("Checkmark").GetComponent<UISprite>().spriteName =
                    Singleton.Instance.Togs[i].GetComponent<UIButton>().normalSprite;
            }
        }
        else
        {
            Singleton.Instance.doTween.tweenPos(PointTogs_BG, PointTogs_BG.transform.localPosition,
                        Vector3.up * (PointTogs_BG.GetComponent<UISprite>().height / 2 + Screen.height / 2), 0.3f, Singleton.Instance.doTween.SwitchObject, Switch);
        }
    }
}
