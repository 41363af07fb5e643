/*
 * Shows the details of one route, draws its points and connecting line, and switches the UI when
 * the panel's buttons are clicked. Start looks up the child widgets by name and wires the buttons,
 * so it must run before Info or any handler. Info finds the route whose id matches
 * LeftBtnManager.Instance.Routeid in Singleton.Instance.routeInfo, fills the labels, spawns one
 * point object per stored point and then draws the line. The GoAuto and Close handlers end in
 * InitInfo, which empties the labels, resets the description scroll area and hides the panel.
 */
using UnityEngine;

/// <summary>
/// 临时对象详情面板
/// </summary>
public class RouteDetailsPanel : MonoBehaviour
{

	//临时对象类别
	UILabel RouteName;
	UILabel RouteType;
	//临时对象标注
	UILabel RoutePosition;
	//临时对象描述
	GameObject RouteDescribeParent;
	UILabel RouteDescribe;
	//标记人
	UILabel RoutePersonName;
	//创建时间
	UILabel AddTimeInfo;
	//修改时间
	UILabel UpdateTimeInfo;
	//受否启用
	UILabel State;
	//指定线色
	UISprite ColorBlock;
	//滑动条
	GameObject ScrollBar;
	//关闭
	GameObject Close;
	int Width;
	//轨迹按钮
	GameObject LookPath;
	/// <summary>
	/// Holds the route last matched by Info; GoAuto_onClick passes it on to PointTogsManager.
	/// </summary>
	DatasInfo datasInfo;
	// Use this for initialization
	void Start ()
	{
		drowLineClass = new DrowLineClass ();


		// Needs a scene object named "UI Root" that carries a CreateObject component; Info builds
		// route points through it.
		createObject = GameObject.Find ("UI Root").GetComponent<CreateObject> ();
		RouteName = transform.FindChild ("Name").GetComponent<UILabel> ();
		RouteType = transform.FindChild ("Type").GetComponent<UILabel> ();
		RoutePosition = transform.FindChild ("Position").GetComponent<UILabel> ();

		RouteDescribeParent = transform.FindChild ("RouteDescribeParent").gameObject;
		RouteDescribe = RouteDescribeParent.transform.FindChild ("Describe").GetComponent<UILabel> ();
		RoutePersonName = transform.FindChild ("PersonName").GetComponent<UILabel> ();
		AddTimeInfo = transform.FindChild ("AddTimeInfo").GetComponent<UILabel> ();
		UpdateTimeInfo = transform.FindChild ("UpdateTimeInfo").GetComponent<UILabel> ();
		State = transform.FindChild ("State").GetComponent<UILabel> ();
		ColorBlock = transform.FindChild ("ColorBlock").GetComponent<UISprite> ();
		Close = transform.FindChild ("Close").gameObject;
		// Every child looked up here must exist under exactly these names, or the GetComponent
		// call on the result fails.
		UIEventListener.Get (Close).onClick = onCloseBtn;

		ScrollBar = transform.FindChild ("ScrollBar").gameObject;
		LookPath = transform.FindChild ("LookPath").gameObject;
		GoAuto = transform.FindChild ("GoAuto").gameObject;
		UIEventListener.Get (LookPath).onClick = LookPath_onClick;
		UIEventListener.Get (LookPath).onHover = LeftBtnManager.Instance.ChangeIcon;
		UIEventListener.Get (GoAuto).onClick = GoAuto_onClick;
		UIEventListener.Get (GoAuto).onHover = LeftBtnManager.Instance.ChangeIcon;
		// Registers this panel's GameObject with LeftBtnManager as its TempPanel.
		LeftBtnManager.Instance.TempPanel = this.gameObject;
	}

	DrowLineClass drowLineClass;
	//创建路线点
	CreateObject createObject;

	//赋值信息
	public void Info ()
	{
		// With no route list, or an empty one, nothing is filled in or drawn. The loop never
		// breaks, so if two routes share the id, the last one sets the labels and both add their
		// points.
		if (Singleton.Instance.routeInfo != null && Singleton.Instance.routeInfo.Count > 0) { 
			foreach (DatasInfo item in Singleton.Instance.routeInfo) {
				if (LeftBtnManager.Instance.Routeid == item.RouteId) { 
					datasInfo = item;
					//标题截断显示
					RouteName.text = Singleton.Instance.JieDuan (item.RouteName, RouteName);
					RouteType.text = item.RouteType;
					RoutePosition.text = item.RoutePosition;
					PathManager.Instance.judgeUpDown = item.RoutePosition;
					RouteDescribe.text = item.RouteDescribe;
					RouteDescribe.gameObject.SetActive (true);
					// For a PersonId such as "a@b", the text after the first '@' is shown; without
					// an '@' the label keeps its previous text.
					if (item.PersonId.Contains ("@")) { 
						RoutePersonName.text = item.PersonId.Split ('@') [1];
					}
					AddTimeInfo.text = Singleton.Instance.DateTruncation (item.AddTime, "时间");
					UpdateTimeInfo.text = Singleton.Instance.DateTruncation (item.UpdateTime, "时间");
					State.text = item.RouteState;
					ColorBlock.color = LeftBtnManager.Instance.ConversionColor (item.RouteColor);
					PathManager.Instance.RouterColors = ColorBlock.color;
					for (int j = 0; j < item.RoutePoints.Count; j++) {
						// location3d is split on '@' into x, y and z, so "1.5@0@-2" becomes (1.5,
						// 0, -2); float.Parse throws on text that is not a number.
						Vector3 thisPosition = new Vector3 (float.Parse (item.RoutePoints [j].location3d.Split ('@') [0]), float.Parse (item.RoutePoints [j].location3d.Split ('@') [1]), float.Parse (item.RoutePoints [j].location3d.Split ('@') [2]));
						// The node count before the Add is passed as a string, so with 3 existing
						// nodes the new point receives "3".
						GameObject routePoint = createObject.CreateRoutePoint (thisPosition, item.RoutePosition, Singleton.Instance.CurrentLineNode.Count.ToString ());
						Singleton.Instance.CurrentLineNode.Add (routePoint);
						// Each stored point is copied field by field into a new RoutePoints for
						// LeftBtnManager, with PointNum turned into a string.
						RoutePoints RoutePoint = new RoutePoints ();
						RoutePoint.location3d = item.RoutePoints [j].location3d;
						RoutePoint.PointDescribe = item.RoutePoints [j].PointDescribe;
						RoutePoint.PointIsShowInfo = item.RoutePoints [j].PointIsShowInfo;
						RoutePoint.PointName = item.RoutePoints [j].PointName;
						RoutePoint.PointNum = item.RoutePoints [j].PointNum.ToString ();
						LeftBtnManager.Instance.routePoint.Add (RoutePoint);
					}
					// Draws with the panel's colour and this route's point count, after all its
					// nodes have been added.
					drowLineClass.DrowLine (PathManager.Instance.LineWidth, ColorBlock.color, item.RoutePoints.Count);

				}
			}
		}
	}

	GameObject GoAuto;

	void GoAuto_onClick (GameObject go)
	{
		//左键
		if (UICamera.currentTouchID == -1) {
			//轨迹勾选列表界面开启，刷新数据,底部按钮UI变化
			Singleton.Instance.PointTogs.GetComponent<PointTogsManager> ().SwitchPointTogs (true);
			CenterPopupManager.Instance.SwitchDetailsPanel (false);
			//默认全选
			Singleton.Instance.SynchronismTogs (Singleton.Instance.Togs, UpBannerManager.Instance.upBtn, Singleton.Instance.PointTogs_BG.transform.FindChild ("SelectAll_Btn").gameObject);
			Singleton.Instance.RefushTogs ();
			// Must run before InitInfo, which resets ColorBlock to yellow; the panel list receives
			// the route's real colour.
			GameObject.Find ("PointTogs").GetComponent<PointTogsManager> ().SetInfo (datasInfo, ColorBlock.color);
			InitInfo ();

		}

	}

	/// <summary>
	/// Parses a "x@y@z" string the same way Info does.
	/// </summary>
	Vector3 GetPoint (string str)
	{
		return new Vector3 (float.Parse (str.Split ('@') [0]), float.Parse (str.Split ('@') [1]), float.Parse (str.Split ('@') [2]));
	}

	void LookPath_onClick (GameObject go)
	{
		//左键
		if (UICamera.currentTouchID == -1) {
			//相机移动到指定位置 一定不为空
			if (Singleton.Instance.CurrentLineNode.Count > 0) {
				// Centres the camera on the middle node: 5 nodes give index 2, and 4 nodes also
				// give index 2.
				Camera.main.GetComponent<CameraStateOperate> ().initDW (Singleton.Instance.CurrentLineNode [Singleton.Instance.CurrentLineNode.Count / 2].transform.position);
			}
			CenterPopupManager.Instance.SwitchDetailsPanel (false);
			LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud (true);
			//改变相机状态
			CameraStateManager.Instance.ChangeState<CameraStateIdle> ();
		}
	}
	//关闭按钮
	void onCloseBtn (GameObject go)
	{
		// Clears LeftBtnManager's route state, then restores the route manager and the top,
		// right-top and right button panels.
		LeftBtnManager.Instance.Clean ();
		//改变相机状态
		CameraStateManager.Instance.ChangeState<CameraStateIdle> ();
		LeftBtnManager.Instance.SwitchRouteManager (true);
		//打开最上面的那些按钮的显示
		UpBannerManager.Instance.SwitchUpBtnPanel (true);
		RightUpManager.Instance.SwitchRightUpPanel (true);

		RightBtnManager.Instance.SwitchRightBtnPanel (true);
		InitInfo ();

	}

	//初始化数据信息
	void InitInfo ()
	{
		RouteName.text = string.Empty;
		RouteType.text = string.Empty;
		RoutePosition.text = string.Empty;
		RouteDescribe.text = string.Empty;
		RoutePersonName.text = string.Empty;
		AddTimeInfo.text = string.Empty;
		UpdateTimeInfo.text = string.Empty;
		State.text = string.Empty;
		//重置滑动容器位置显示
		//设置原始位置
		RouteDescribeParent.GetComponent<UIPanel> ().clipOffset = Vector2.zero;
		//设置原始大小
		RouteDescribeParent.GetComponent<UIPanel> ().clipRange = new Vector4 (0, 0, 450, 84);
		//设置原始位置
		RouteDescribeParent.transform.localPosition = new Vector3 (20, -79, 0);
		//让Scroll View中的Grid把位置重置设置为0
		RouteDescribeParent.GetComponent<UIScrollView> ().ResetPosition ();
		// Yellow is the colour the swatch shows while no route is loaded.
		ColorBlock.color = Color.yellow;


		// Lets model clicks through again once the panel is cleared.
		Singleton.Instance.clickModelSwitch = true;
		//关闭详情面板
		CenterPopupManager.Instance.SwitchDetailsPanel (false);

	}
}
