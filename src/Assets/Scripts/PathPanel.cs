/*
 * Builds an NGUI list of routes from Singleton.Instance.routeInfo, one prefab row per route inside
 * a clipped scroll view, and wires per-row buttons that differ by Singleton.Instance.Model ("04"
 * gets edit/play/delete, "02" gets details/play). Each button's name carries "prefix,RouteId", and
 * the click handlers read the route id back from that name or from the parent row's name. Most
 * handlers first require a left-mouse click (NGUI touch ID -1) and pass through TrueAndFalas,
 * which blocks them while the delete-tip popup is open and pulses that popup instead. Handlers
 * hide the surrounding panels, store the route id and a state string on LeftBtnManager, then open
 * a popup or start playback through PointTogsManager. Start must run before any click, because it
 * creates doTweenClass and assigns AddBtn.
 */
using DG.Tweening;
using UnityEngine;
using System;

public class PathPanel : MonoBehaviour {
    /// <summary>
    /// Looked up lazily in OnEnable and initAllData because Unity calls OnEnable before Start, so
    /// these may be needed before Start has assigned them.
    /// </summary>
    private GameObject ScrollView;
    private GameObject scrollBar;
    private GameObject CloseBtn;
    private GameObject AddBtn;
    /// <summary>
    /// Row index while initAllData builds the list; reset to 0 on each call and used to space rows
    /// vertically.
    /// </summary>
    private int iCount = 0;
    private GameObject people;
    private Camera Camera1;

    /// <summary>
    /// Created in Start and used by TrueAndFalas and CallBack, so those need Start to have run
    /// first.
    /// </summary>
    public DoTweenClass doTweenClass;
    private DrowLineClass drowLineClass;
    private CreateObject createObject;

    /// <summary>
    /// Runs every time the panel is shown, so the list reopens scrolled to the top with the same
    /// clip window that Start and initAllData use.
    /// </summary>
    void OnEnable()
    {
        if (ScrollView == null)
        {
            ScrollView = this.transform.FindChild("ScrollView").gameObject;
        }
        if (scrollBar == null)
        {
            scrollBar = this.transform.FindChild("ScrollBar").gameObject;
        }

        scrollBar.GetComponent<UIScrollBar>().value = 0;

        // NGUI clipRange is (centre x, centre y, width, height): a 450×250 window centred on the
        // panel, which is then shifted 18 units down.
        ScrollView.GetComponent<UIPanel>().clipRange= new Vector4(0,0,450,250);
        ScrollView.transform.localPosition = Vector3.down * 18;
    }

    void Start()
    {
        doTweenClass = new DoTweenClass();
        drowLineClass = new DrowLineClass();
        createObject = new CreateObject();
        
        CloseBtn = this.transform.FindChild("CloseBtn").gameObject;
        UIEventListener.Get(CloseBtn).onClick = CloseBtn_OnClick;
        UIEventListener.Get(CloseBtn).onHover = LeftBtnManager.Instance.ChangeIcon;

        ScrollView = this.transform.FindChild("ScrollView").gameObject;
        ScrollView.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 450, 250);
        ScrollView.transform.localPosition = Vector3.down * 18;

        // Model "02" hides the add button and "04" wires it. For any other value AddBtn stays
        // null, so the null checks in initAllData skip it.
        if (Singleton.Instance.Model.Equals("02"))
        {
            AddBtn = this.transform.FindChild("AddBtn").gameObject;
            AddBtn.SetActive(false);
        }
        else if (Singleton.Instance.Model.Equals("04"))
        {
            AddBtn = this.transform.FindChild("AddBtn").gameObject;
            UIEventListener.Get(AddBtn).onClick = AddBtn_OnClick;
            UIEventListener.Get(AddBtn).onHover = LeftBtnManager.Instance.ChangeIcon;
        }
    }

    /// <summary>
    /// Does nothing when routeInfo is null. Otherwise it adds one row per route in list order and
    /// resets the scroll state afterwards.
    /// </summary>
    public void initAllData() {
        if (Singleton.Instance.routeInfo == null)
            return;
        if (ScrollView == null)
        {
            ScrollView = this.transform.FindChild("ScrollView").gameObject;
        }
        if (scrollBar == null)
        {
            scrollBar = this.transform.FindChild("ScrollBar").gameObject;
        }
        iCount = 0;

        foreach (var item in Singleton.Instance.routeInfo)
        {
            GameObject path = Instantiate(Resources.Load("Prefabs/Path"), Vector3.zero, Quaternion.identity)as GameObject;
            path.gameObject.transform.SetParent(ScrollView.transform);

            // The row's name is the route id; Auto_Onclick finds its route by comparing the
            // button's parent name with RouteId.
            path.name = item.RouteId;

            // y = 110 − 30 × iCount, so the first row sits at 110, the second at 80 and the fifth
            // at −10; rows below the 250-high clip window are reached by scrolling.
            path.transform.localPosition = Vector3.up * 110 + Vector3.down * 30 * iCount;

            path.transform.localScale = Vector3.one;

            /// 创建路线名称
            GameObject routeName = path.transform.FindChild("routeName").gameObject;
            routeName.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.RouteName, routeName.GetComponent<UILabel>());

            /// 创建路线类型
            GameObject routeType =  path.transform.FindChild("routeType").gameObject;
            routeType.GetComponent<UILabel>().text = item.RouteType;
            /// 创建巡视人员
            GameObject person = path.transform.FindChild("person").gameObject;

            // PersonId is split on '@' and element [1] is shown, e.g. "7@Guard" shows "Guard".
            // Without an '@' the label keeps the prefab's text.
            if (item.PersonId.Contains("@"))
            {
                person.GetComponent<UILabel>().text = (item.PersonId.Split('@'))[1];
            }

            /// 创建路线状态
            GameObject routeState = path.transform.FindChild("routeState").gameObject;
            routeState.GetComponent<UILabel>().text = item.RouteState;
            /// 创建路线颜色
            GameObject PathColor = path.transform.FindChild("PathColor").gameObject;
            PathColor.GetComponent<UISprite>().color = LeftBtnManager.Instance.ConversionColor(item.RouteColor);
            // x offsets place delete (177) between edit (150) and play (205), although delete is
            // created last.
            if (Singleton.Instance.Model.Equals("04"))
            {
                //======================添加按钮
                if (AddBtn != null) {
                    AddBtn.SetActive(true);
                }
                /// 创建编辑按钮
                GameObject edit = LeftBtnManager.Instance.createObject.CreateSprite("Prefabs/Details", path.transform, "编辑", Vector3.one, Vector3.right * 150, 16, 16, UIBasicSprite.Type.Simple, true);
                // Edit_Onclick recovers the id with Split(',')[1], which returns the text between
                // the first and any second comma, so the whole RouteId comes back only when it
                // contains no comma.
                edit.name = "edit," + item.RouteId;
                UIEventListener.Get(edit).onClick = Edit_Onclick;
                 UIEventListener.Get(edit).onHover = OnHover;
                // 创建播放按钮
                GameObject Auto = LeftBtnManager.Instance.createObject.CreateSprite("Prefabs/Details", path.transform, "播放", Vector3.one, Vector3.right * 205, 16, 16, UIBasicSprite.Type.Simple, true);
                Auto.name = "Auto," + item.RouteId;
                UIEventListener.Get(Auto).onClick = Auto_Onclick;
                UIEventListener.Get(Auto).onHover = OnHover;
                //创建删除按钮
                GameObject delete = LeftBtnManager.Instance.createObject.CreateSprite("Prefabs/Details", path.transform, "删除", Vector3.one, Vector3.right * 177, 16, 16, UIBasicSprite.Type.Simple, true);
                delete.name = "delete," + item.RouteId;
                UIEventListener.Get(delete).onClick = Delete_Onclick;
                   UIEventListener.Get(delete).onHover = OnHover;
            }
            else if (Singleton.Instance.Model.Equals("02"))
            {
                /////======================添加按钮
                if (AddBtn != null)
                {
                    AddBtn.SetActive(false);
                }
                /// 创建详情按钮
                GameObject Details = LeftBtnManager.Instance.createObject.CreateSprite("Prefabs/Details", path.transform, "详情", Vector3.one, Vector3.right*160, 16, 16, UIBasicSprite.Type.Simple, true);
                Details.name = "Details," + item.RouteId;
                UIEventListener.Get(Details).onClick = Details_OnClick;
                    UIEventListener.Get(Details).onHover = OnHover;
                // 创建播放按钮
                GameObject Auto = LeftBtnManager.Instance.createObject.CreateSprite("Prefabs/Details", path.transform, "播放", Vector3.one, Vector3.right * 193, 16, 16, UIBasicSprite.Type.Simple, true);
                Auto.name = "Auto," + item.RouteId;
                UIEventListener.Get(Auto).onClick = Auto_Onclick;
                 UIEventListener.Get(Auto).onHover = OnHover;
            }
            iCount = iCount + 1;
        }

        // Resetting the scrollbar, clip offset, clip range and position after the rows are added
        // returns the view to its top even if it was scrolled before the rebuild.
        scrollBar.GetComponent<UIScrollBar>().value = 0;

        /// 列表创建完后，把所有数据位置跟面板大小重置一遍
        ScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        ScrollView.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 450, 250);
        ScrollView.transform.localPosition = Vector3.down * 18;
    }

    /// <summary>
    /// Empties the shared route point list on LeftBtnManager, so the edit, add and details popups
    /// start without points from an earlier route.
    /// </summary>
    private void Clean()
    {
        LeftBtnManager.Instance.routePoint.Clear();
    }

    /// <summary>
    /// The state string and Routeid are set before OpenPathPanel, so RouteEditPanel.Info can read
    /// them when it is called there.
    /// </summary>
    private void Edit_Onclick(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            if (TrueAndFalas())
            {
                HiddenPanel();
                Clean();
                LeftBtnManager.Instance.StateJudge = "编辑";
                LeftBtnManager.Instance.Routeid = go.name.Split(',')[1];
                OpenPathPanel("编辑");
            }
        }
    }
    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="go"></param>
    private void Auto_Onclick(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            if (TrueAndFalas())
            {
                // Linear search for the route whose RouteId equals the clicked row's name; a match
                // with too few points shows a tip and stops the loop.
                for (int i = 0; i < Singleton.Instance.routeInfo.Count; i++)
                {
                    if ((go.transform.parent).name.Equals(Singleton.Instance.routeInfo[i].RouteId))
                    {
                        // Playback needs at least two route points; a route with 0 or 1 points
                        // shows the tip and the panels are not hidden.
                        if (Singleton.Instance.routeInfo[i].RoutePoints.Count > 1)
                        {
                            HiddenPanel();
                            LeftBtnManager.Instance.Routeid = Singleton.Instance.routeInfo[i].RouteId;
                            LeftBtnManager.Instance.SwitchRouteManager(false);
                            // In mode "02" the point toggles are shown and synchronised before
                            // SetInfo receives the route and the row's colour sprite tint. In
                            // other modes SetInfo is followed by PatrolPrepare.
                            if (Singleton.Instance.Model.Equals("02"))
                            {
                                Singleton.Instance.PointTogs.GetComponent<PointTogsManager>().SwitchPointTogs(true);
                                Singleton.Instance.SynchronismTogs(Singleton.Instance.Togs, UpBannerManager.Instance.upBtn, Singleton.Instance.PointTogs_BG.transform.FindChild("SelectAll_Btn").gameObject);
                                Singleton.Instance.RefushTogs();
                                GameObject.Find("PointTogs").GetComponent<PointTogsManager>().SetInfo(Singleton.Instance.routeInfo[i], go.transform.parent.FindChild("PathColor").GetComponent<UISprite>().color);
                            }
                            else
                            {
                                GameObject.Find("PointTogs").GetComponent<PointTogsManager>().SetInfo(Singleton.Instance.routeInfo[i], go.transform.parent.FindChild("PathColor").GetComponent<UISprite>().color);
                                GameObject.Find("PointTogs").GetComponent<PointTogsManager>().PatrolPrepare();
                            }
                        }
                        else
                        {
                            LeftBtnManager.Instance.theShowTips("路线点数量过少，请点编辑路线按钮添加路线点");
                            break;
                        }
                    }
                }
            }
        }
    }

    private void Delete_Onclick(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            if (TrueAndFalas())
            {
                // Here the id comes from stripping the "delete," prefix, so any commas inside the
                // RouteId are kept.
                DeleteTipManager.Instance.Routeid = go.name.Replace("delete,",string.Empty);
                CenterPopupManager.Instance.SwitchDeleteTip(true);
                // The delete popup is opened with this route id and a Route delete type; while it
                // stays active, TrueAndFalas makes the other handlers refuse clicks.
                DeleteTipManager.Instance.deleteType =DeleteType.Route;
            }
        }
    }

    /// <summary>
    /// Opens the read-only details popup for the route encoded in the button name, following the
    /// same steps as Edit_Onclick with "详情" as the state.
    /// </summary>
    private void Details_OnClick(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
                HiddenPanel();
                Clean();
                LeftBtnManager.Instance.StateJudge = "详情";
                LeftBtnManager.Instance.Routeid = go.name.Split(',')[1];
                OpenPathPanel("详情");
        }
    }



    /// <summary>
    /// Restores the left buttons, top banner and, in mode "02", the right panel, and re-enables
    /// model clicks. The camera change below is outside both checks, so it runs on every click.
    /// </summary>
    private void CloseBtn_OnClick(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            if (TrueAndFalas())
            {
                LeftBtnManager.Instance.SwitchLeftBtn_UIGroud(true);
                LeftBtnManager.Instance.SwitchRouteManager(false);
                UpBannerManager.Instance.SwitchUpBtnPanel(true);
                if (Singleton.Instance.Model.Equals("02"))
                {
                    RightBtnManager.Instance.SwitchRightBtnPanel(true);
                }

                Singleton.Instance.clickModelSwitch = true;
            }
        }
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
    }

    /// <summary>
    /// Starts a new route: no Routeid is set here, only the "新增" state and an emptied point list.
    /// </summary>
    private void AddBtn_OnClick(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            if (TrueAndFalas())
            {
                HiddenPanel();
                LeftBtnManager.Instance.StateJudge = "新增";
                Clean();
                OpenPathPanel("新增");
            }
        }
    }

    /// <summary>
    /// Each popup gets its Route…Panel component on first use through AddComponent and reuses it
    /// later; Info runs before the popup is shown. Model clicking is turned off until
    /// CloseBtn_OnClick sets it back.
    /// </summary>
    void OpenPathPanel(string name)
    {
        Singleton.Instance.clickModelSwitch = false;

        LeftBtnManager.Instance.SwitchRouteManager(false);

        // The three exact string matches decide which popup opens; any other name only turns off
        // model clicks and closes the route manager.
        if (name.Equals("新增"))
        {
            
            if (CenterPopupManager.Instance.AddPanel.GetComponent<RouteAddPanel>())
            {
                CenterPopupManager.Instance.AddPanel.GetComponent<RouteAddPanel>().Info();
            }
            else
            {
                CenterPopupManager.Instance.AddPanel.AddComponent<RouteAddPanel>().Info();
            }
            CenterPopupManager.Instance.SwitchAddPanel(true);

        }

        if (name.Equals("编辑"))
        {
            if (CenterPopupManager.Instance.EditPanel.GetComponent<RouteEditPanel>())
            {
                CenterPopupManager.Instance.EditPanel.GetComponent<RouteEditPanel>().Info();
            }
            else
            {
                CenterPopupManager.Instance.EditPanel.AddComponent<RouteEditPanel>().Info();
            }
            CenterPopupManager.Instance.SwitchEditPanel(true);
        }

        if (name.Equals("详情"))
        {
            if (CenterPopupManager.Instance.DetailsPanel.GetComponent<RouteDetailsPanel>())
            {
                CenterPopupManager.Instance.DetailsPanel.GetComponent<RouteDetailsPanel>().Info();
            }
            else
            {
                CenterPopupManager.Instance.DetailsPanel.AddComponent<RouteDetailsPanel>().Info();
            }
            CenterPopupManager.Instance.SwitchDetailsPanel(true);
        }
    }

    /// <summary>
    /// Hides the panels that surround this list before a popup or playback takes over; the right
    /// panel only exists in mode "02".
    /// </summary>
    private void HiddenPanel()
    {
        if (Singleton.Instance.Model.Equals("02"))
        {
            RightBtnManager.Instance.SwitchRightBtnPanel(false);
        }
        UpBannerManager.Instance.SwitchUpBtnPanel(false);
        RightUpManager.Instance.SwitchRightUpPanel(false);
    }

    /// <summary>
    /// Shared hover handler for the row buttons, forwarding enter and exit to iconNameClass for the
    /// icon label.
    /// </summary>
    private void OnHover(GameObject go,bool isOver)
    {
        if (isOver)
        {
            ShowPanelManager.Instance.iconNameClass.MouseEnter(go);
        }
        else
        {
            ShowPanelManager.Instance.iconNameClass.MouseExit(go);
        }
    }
    /// <summary>
    /// 为真则没有删除弹窗
    /// </summary>
    /// <returns></returns>
    public bool TrueAndFalas()
    {
        /// 有删除路线弹窗中断其他事件
        if (DeleteTipManager.Instance.gameObject.activeSelf)
        {
            // Scales the delete popup from its current scale to 1.2 over 0.1 s, and CallBack then
            // shrinks it back, giving a short pulse that shows the popup is blocking.
            doTweenClass.tweenLocal(DeleteTipManager.Instance.gameObject, DeleteTipManager.Instance.transform.localScale, Vector3.one * 1.2f, 0.1f, CallBack, false);
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Tweens the object back to scale 1 over 0.1 s, passing true where the first tween passed
    /// false.
    /// </summary>
    void CallBack(GameObject go, bool Switch)
    {
        doTweenClass.tweenLocal(go, go.transform.localScale, Vector3.one, 0.1f, CallBack, true);
    }
}
