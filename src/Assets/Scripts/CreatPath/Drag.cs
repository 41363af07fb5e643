/*
 * Handles mouse editing of one route point whose GameObject name is its integer index. A
 * right-button release on it in "编辑" state opens the delete prompt. A press flashes it, disables
 * its NavMeshAgent, turns off the other points' colliders, fills the point panel, and adds
 * DoubleButton. Dragging moves it over layer-12 surfaces at an enlarged scale and redraws the line
 * with the camera locked. Release restores the scale, agent and camera and redraws the whole
 * route. Press must come before drag and release, which undo its agent and scale changes.
 */
using UnityEngine;

/// <summary>
/// 对路线上的点进行拖拽引用事件！
/// </summary>
public class Drag : MonoBehaviour {
    /// <summary>
    /// Shared by Update and OnMouseDrag and rebuilt from the mouse position before each raycast.
    /// </summary>
    private Ray ray;                    //射线！
    private RaycastHit Hit;             //射线碰撞到的物体！
    private DoTweenClass doTweenClass;
    //路线点数据！
    private string pointName;           //点位名称
    /// <summary>
    /// These cached strings are only filled in OnMouseDown and passed on to InitPanelInfo.
    /// </summary>
    private string pointNum;            //点位序号
    private string pointPos;           //坐标
    private string pointDescribe;       //点位描述
    private string pointIsShowInfo;     //点位是否提示

    private void Awake() {
        // Created in Awake so the tween helper exists before any mouse callback can use it.
        doTweenClass = new DoTweenClass();              //实例化动画组件！
    }

    private void Start() {
        // This initial ray is always overwritten before it is used.
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    }

    private void Update() {
        // Every Drag instance runs this check, so each one raycasts and reacts only when the hit
        // collider's name equals its own.
        if (Input.GetMouseButtonUp(1) && LeftBtnManager.Instance.StateJudge.Equals("编辑")) {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out Hit)) {
                // Matching is by name, so the name must be unique and parse as an int for the
                // following int.Parse.
                if (Hit.collider.name.Equals(this.name)) {
                    CenterPopupManager.Instance.SwitchDeleteTip(true);
                    //关闭删除和取消操作！
                    LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(false);
                    //当前的路线点的值！
                    PathManager.Instance.iNames = int.Parse(Hit.collider.name);
                    //deleteType唯一标识符，用于区分删除的类型！这里是线路点的删除！
                    DeleteTipManager.Instance.deleteType = DeleteType.RoutePoint;
                }
            }
        }
    }

    private void OnMouseDrag() {
        //拖拽路线点时改变路线点的scale值（近大远小）！
        if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   下")) {
            // Only the exact label "井   下", with its three spaces, picks upHoleWaypoints, and any
            // other label picks DownholeWaypoints. The 1.4 factor enlarges the point while it is
            // held: a base of 2 tweens to 2.8 over 0.3 s.
            doTweenClass.tweenLocal(this.gameObject, this.transform.localScale, Vector3.one * PathManager.Instance.upHoleWaypoints * 1.4f, 0.3f, null, true);
        }
        else {
            doTweenClass.tweenLocal(this.gameObject, this.transform.localScale, Vector3.one * PathManager.Instance.DownholeWaypoints * 1.4f, 0.3f, null, true);
        }
        // The camera stays locked for the whole drag and OnMouseUp returns it to idle.
        CameraStateManager.Instance.ChangeState<CameraStateLock>();
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        //拖动的时候画线！
        PathManager.Instance.drowLineClass.DrowLine(PathManager.Instance.LineWidth, PathManager.Instance.RouterColors, int.Parse(this.name));
        // A ray that hits nothing, or hits a collider outside layer 12, leaves the point where it
        // is for this frame.
        if (Physics.Raycast(ray, out Hit)) {
            if (Hit.collider.gameObject.layer == 12) {
                this.transform.position = Hit.point;
                //处理位置显示控件坐标的显示！去括号赋值！
                PathPointManager.Instance.location.text = this.transform.position.ToString().Replace("(", string.Empty).Replace(")", string.Empty);
            }
        }
    }

    private void OnMouseUp() {
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        // Turns back on the agent that OnMouseDown disabled, so the point can be positioned again.
        if (!this.transform.GetComponent<NavMeshAgent>().enabled) {
            this.transform.GetComponent<NavMeshAgent>().enabled = true;
        }

        //拖起后scale缩小！
        if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   下")) {
            // Tweens back to the base scale, without the 1.4 factor used while dragging.
            doTweenClass.tweenLocal(this.gameObject, this.transform.localScale, Vector3.one * PathManager.Instance.upHoleWaypoints, 0.3f, null, true);
        }
        else {
            doTweenClass.tweenLocal(this.gameObject, this.transform.localScale, Vector3.one * PathManager.Instance.DownholeWaypoints, 0.3f, null, true);
        }
        // Unlike the drag redraw, this one passes the full node count so the whole route is
        // rebuilt.
        PathManager.Instance.drowLineClass.DrowLine(PathManager.Instance.LineWidth, PathManager.Instance.RouterColors, Singleton.Instance.CurrentLineNode.Count);
    }

    //鼠标点下显示Plane和Logo！
    private void OnMouseDown() {
        //点击时操作路线点快速闪白！
        Singleton.Instance.Flash(this.gameObject, 3f);

        // Sets only the local y of the "Plane" child to 0 and keeps its x and z.
        this.transform.FindChild("Plane").transform.localPosition = new Vector3(this.transform.FindChild("Plane").transform.localPosition.x, 0, this.transform.FindChild("Plane").transform.localPosition.z);
        #region 取消NavMeshAgent
        //***************  这里是进入点位编辑界面  *****************/
        if (this.GetComponent<NavMeshAgent>().enabled) {
            // The agent is disabled so that setting the position by drag or double click takes
            // effect; OnMouseUp enables it again.
            this.GetComponent<NavMeshAgent>().enabled = false;
        }
        #endregion
        //处理路线编辑按钮的隐藏！画路线点的显示！
        LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(false);
        // Swaps the route-edit button group for the point group while a point is being edited.
        LeftBtnManager.Instance.SwitchPoint_ShowGroud(true);
        //路线点在编辑期间处于不可选状态！
        foreach (GameObject lineNode in Singleton.Instance.CurrentLineNode) {
            //除了当前点之外的所有点禁用碰撞器，不可点击修改！
            if (!lineNode.name.Equals(this.gameObject.name)) {
                // Every other point loses its collider so it cannot be pressed or dragged; their
                // LineRenderers are switched on.
                lineNode.GetComponent<BoxCollider>().enabled = false;
                lineNode.GetComponent<LineRenderer>().enabled = true;
                //双击移动只留给当前点！
                if (lineNode.GetComponent<DoubleButton>() != null) {
                    // Destroy takes effect at the end of the frame, and afterwards only this point
                    // keeps a DoubleButton.
                    Destroy(lineNode.GetComponent<DoubleButton>());
                }
            }
        }
        //处理界面上的可修改状态
        if (LeftBtnManager.Instance.StateJudge.Equals("编辑")) {
            /*********************  给路线点的名称赋初始值  ***********************/
            pointName = LeftBtnManager.Instance.routePoint[int.Parse(this.gameObject.name)].PointName;
            // The name is used as an index into routePoint; for example, point "3" reads
            // routePoint[3], so the list must have more entries than the highest point name.
            pointNum = LeftBtnManager.Instance.routePoint[int.Parse(this.gameObject.name)].PointNum;
            pointPos = (this.transform.position.ToString()).Replace("(", string.Empty).Replace(")", string.Empty);
            pointDescribe = LeftBtnManager.Instance.routePoint[int.Parse(this.gameObject.name)].PointDescribe;
            pointIsShowInfo = LeftBtnManager.Instance.routePoint[int.Parse(this.gameObject.name)].PointIsShowInfo;
            PathPointManager.Instance.InitPanelInfo(pointName, pointNum, pointPos, pointDescribe, pointIsShowInfo);
        }
        else {
            // When not editing, the panel gets the node count as the number, blank name and
            // description, and "false" for show-info; with 4 nodes the number is "4".
            pointNum = Singleton.Instance.CurrentLineNode.Count.ToString();
            pointPos = (this.transform.position.ToString()).Replace("(", string.Empty).Replace(")", string.Empty);
            PathPointManager.Instance.InitPanelInfo(string.Empty, pointNum, pointPos, string.Empty, "false");
        }
        //程序自动生成名称
        PathManager.Instance.Add_point = false;
        //赋值控件的值！
        //路线控件值的初始化如果为是或是否的时候！
        if (LeftBtnManager.Instance.StateJudge.Equals("编辑") && LeftBtnManager.Instance.routePoint.Count == Singleton.Instance.CurrentLineNode.Count) {
            // Runs only when the saved points and scene nodes have the same count, so the index
            // stays in range. "是" is stored as "true" and "否" as "false", and any other label
            // leaves the value unchanged.
            if (PathPointManager.Instance.Switch.GetComponent<UILabel>().text.Equals("是")) {
                LeftBtnManager.Instance.routePoint[int.Parse(this.gameObject.name)].PointIsShowInfo = "true";
            }
            if (PathPointManager.Instance.Switch.GetComponent<UILabel>().text.Equals("否")) {
                LeftBtnManager.Instance.routePoint[int.Parse(this.gameObject.name)].PointIsShowInfo = "false";
            }
        }
        //如果没有添加组件就给当前的路线点组件添加组件！
        if (this.gameObject.GetComponent<DoubleButton>() == null) {
            // Ensures the pressed point, and only it, can be moved by double click.
            this.gameObject.AddComponent<DoubleButton>();
        }
    }
}
