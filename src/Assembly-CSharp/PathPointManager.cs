/*
 * Runs a single shared panel for adding or editing one point on a route. InitPanelInfo fills the
 * fields from strings, and the 是/否 dropdown (OnClick, then ShowState) decides whether the name and
 * description are shown. The confirm button runs Define, which writes a RoutePoints entry into
 * LeftBtnManager.Instance.routePoint: it appends one when StateJudge is "新增" and overwrites the
 * entries whose PointNum matches when it is "编辑". The cancel button runs Cancel, which rolls
 * Singleton.Instance.CurrentLineNode back and redraws the lines. Define's saving paths and Cancel
 * both finish with Clean, and Init, run from Start, must have found the child objects before
 * anything else is used.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class PathPointManager : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake only, so a second instance of this component leaves Instance pointing
    /// at the first one.
    /// </summary>
    static PathPointManager instance;
    private DrowLineClass drowLineClass;
    private DoTweenClass doTweenClass;
	public static PathPointManager Instance{
		get {return instance;}
	}
    public GameObject Name;
    public UILabel Num;
    public UILabel location;
    public GameObject describe;
    public GameObject determine;
    public GameObject cancel;
    
    //下拉菜单
    public UILabel Switch;
    /// <summary>
    /// The dropdown parts found under Switch in Init; clicking Switch shows all five, and ShowState
    /// and a saving Define hide them again together.
    /// </summary>
    GameObject True;
    GameObject False;
    GameObject Bg;
    GameObject ChooseGB;
    GameObject Dangban;
    /// <summary>
    /// 编辑的角标
    /// </summary>
    public int Editor_index;
    /// <summary>
    /// A reused list handed to YesAndNoSave; Define clears it before each fill.
    /// </summary>
    List<UILabel> EditInfo;

    public GameObject ScrollView;
    public GameObject PointdescribeBOX;
    public GameObject ScrollBar;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Created in Awake so both helpers exist before Init and the click handlers use them.
        doTweenClass = new DoTweenClass();
        drowLineClass = new DrowLineClass();
    }
    void Start()
    {
        Init();
    }



    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        EditInfo = new List<UILabel>();
        // Must be found before describe, which is looked up under ScrollView.
        ScrollView = transform.FindChild("ScrollView").gameObject;
      
        

        // The panel starts at zero scale and is also deactivated once Init has wired everything.
        this.gameObject.transform.localScale = Vector3.zero;
        Name = transform.FindChild("Point_Name").gameObject;
        Num = transform.FindChild("Num").GetComponent<UILabel>();
        location = transform.FindChild("location").GetComponent<UILabel>();
        describe = ScrollView.transform.FindChild("Pointdescribe").gameObject;
        determine = transform.FindChild("determine").gameObject;
        cancel = transform.FindChild("cancel").gameObject;
        PointdescribeBOX=transform.FindChild("PointdescribeBOX").gameObject;
        ScrollBar = transform.FindChild("ScrollBar").gameObject;

        Switch = transform.FindChild("Switch").GetComponent<UILabel>();
        True = Switch.transform.FindChild("True").gameObject;
        False = Switch.transform.FindChild("False").gameObject;
        Bg = Switch.transform.FindChild("Box").gameObject;
        ChooseGB = Switch.transform.FindChild("ChooseGB").gameObject;
        Dangban = Switch.transform.FindChild("Dangban").gameObject;

        // Defaults to 否, which matches the hidden name and description.
        Switch.GetComponent<UILabel>().text = "否";
        Switch.gameObject.AddComponent<UIButton>();
        True.AddComponent<UIButton>();
        False.AddComponent<UIButton>();
        Bg.AddComponent<UIButton>();
        True.gameObject.SetActive(false);
        False.gameObject.SetActive(false);
        Bg.gameObject.SetActive(false);
        ChooseGB.gameObject.SetActive(false);
        Dangban.SetActive(false);
        Switch.gameObject.AddComponent<BoxCollider>();
        // Each collider is the label size plus 5 units of margin, so a 40x20 label gets a 45x25
        // click area with zero depth.
        Switch.GetComponent<BoxCollider>().size = new Vector3(Switch.GetComponent<UILabel>().width + 5, Switch.GetComponent<UILabel>().height + 5, 0);
        True.AddComponent<BoxCollider>();
        True.GetComponent<BoxCollider>().size = new Vector3(True.GetComponent<UILabel>().width + 5, True.GetComponent<UILabel>().height + 5, 0); ;
        False.AddComponent<BoxCollider>();
        False.GetComponent<BoxCollider>().size = new Vector3(False.GetComponent<UILabel>().width + 5, False.GetComponent<UILabel>().height + 5, 0);
        // Both boxes start in the "not shown" colour, as they do after Clean.
        Name.transform.FindChild("BOX").GetComponent<UISprite>().color = LeftBtnManager.Instance.RoutecolorNo;
        PointdescribeBOX.GetComponent<UISprite>().color = LeftBtnManager.Instance.RoutecolorNo;
        // All buttons share OnClick, which dispatches by GameObject name, so these objects must
        // keep the names its cases test.
        UIEventListener.Get(determine).onClick = OnClick;
        UIEventListener.Get(cancel).onClick = OnClick;
        UIEventListener.Get(Switch.gameObject).onClick = OnClick;
        UIEventListener.Get(True).onClick = OnClick;
        UIEventListener.Get(False).onClick = OnClick;

        // OnHover1 only forwards the hover state; True and False use OnHover, which also moves the
        // ChooseGB highlight.
        UIEventListener.Get(determine).onHover = OnHover1;
        UIEventListener.Get(cancel).onHover = OnHover1;
        UIEventListener.Get(True).onHover = OnHover;
        UIEventListener.Get(False).onHover = OnHover;
        UIEventListener.Get(Name).onHover = OnHover1;
        UIEventListener.Get(PointdescribeBOX).onHover = OnHover1;
        UIEventListener.Get(Switch.gameObject).onHover = OnHover1;
        this.gameObject.SetActive(false);

    }
    /// <summary>
    /// 将坐标信息内容加上去
    /// </summary>
    /// <param name="name"></param>
    /// <param name="num"></param>
    /// <param name="pos"></param>
    /// <param name="des"></param>
    public void InitPanelInfo(string name, string num, string pos, string des,string PointIsShowInfo)
    {
        Name.GetComponent<UIInput>().value = name;
        // JieDuan is only called for a non-empty name; the UIInput keeps the full name while the
        // label shows JieDuan's result.
        Name.GetComponent<UILabel>().text = string.IsNullOrEmpty(name) ? name : Singleton.Instance.JieDuan(name, Name.GetComponent<UILabel>());
        Num.GetComponent<UILabel>().text = num;
        // Stored positions use '@' between components and are shown with commas, so "1.5@2@3"
        // displays as "1.5,2,3".
        location.GetComponent<UILabel>().text =LocalChanger1(pos);
        describe.GetComponent<UILabel>().text = des;
        // Only the exact string "true" opens the name and description; any other value, "True"
        // included, takes the else branch, and null throws.
        if (PointIsShowInfo.Equals("true"))
        {
            doTweenClass.tweenLocal(ScrollBar, ScrollBar.transform.localScale, Vector3.one * 0.5f, 0.3f, null, true);
            Switch.GetComponent<UILabel>().text = "是";
            Name.SetActive(true);
            describe.SetActive(true);
            // Colliders are added only when missing, so repeated calls never stack them.
            if (Name.GetComponent<BoxCollider>() == null)
            {
                Name.AddComponent<BoxCollider>().size = new Vector3(Name.GetComponent<UILabel>().width + 5, Name.GetComponent<UILabel>().height + 5, 1);
            }
            if(PointdescribeBOX.GetComponent<BoxCollider>()==null)
            {
                PointdescribeBOX.AddComponent<BoxCollider>().size = new Vector3(PointdescribeBOX.GetComponent<UISprite>().width, PointdescribeBOX.GetComponent<UISprite>().height, 1);
            }
        }
        else
        {
            // The hidden state removes both colliders so the name and description box cannot be
            // clicked.
            doTweenClass.tweenLocal(ScrollBar, ScrollBar.transform.localScale, Vector3.zero, 0.3f,doTweenClass.SwitchObject, false);
            Switch.GetComponent<UILabel>().text = "否";
            if (Name.GetComponent<BoxCollider>() != null)
            {
                Destroy(Name.GetComponent<BoxCollider>());
            }
            if (PointdescribeBOX.GetComponent<BoxCollider>() != null)
            {
                Destroy(PointdescribeBOX.GetComponent<BoxCollider>());
            }
            
        }
    }
    /// <summary>
    /// 按钮的点击
    /// </summary>
    /// <param name="btn"></param>
    void OnClick(GameObject btn)
    {
        // Acts only when NGUI reports touch ID -1, the left mouse button; other buttons are
        // ignored.
        if (UICamera.currentTouchID==-1)
        {
            switch (btn.name)
            {
                case"determine":
                    Define();
                    break;
                case "cancel":
                    Cancel();
                    break;
                //下拉菜单按钮
                case "Switch":
                        // Opens the dropdown; the choice itself is applied by the True and False
                        // cases through ShowState.
                        True.gameObject.SetActive(true);
                        False.gameObject.SetActive(true);
                        Bg.gameObject.SetActive(true);
                        ChooseGB.gameObject.SetActive(true);
                        Dangban.SetActive(true);
                    break;
                case "True":
                    ShowState(btn);
                    break;
                case "False":
                    ShowState(btn);
                    break;
            }
        }
    }
    /// <summary>
    /// 确定
    /// </summary>
    void Define()
    {

        // Re-enables the collider of every node except one named like this panel; each node is
        // expected to carry a BoxCollider.
        foreach (GameObject item in Singleton.Instance.CurrentLineNode)
        {
            if (item.name!=this.gameObject.name)
            {
                item.GetComponent<BoxCollider>().enabled = true;
            }  
        }
        // When show-info is 是, nothing is saved unless YesAndNoSave accepts the two labels; if it
        // returns false, the method ends without clearing or closing the panel.
        if (Switch.GetComponent<UILabel>().text.Equals("是"))
        {
            EditInfo.Clear();
            EditInfo.Add(Name.GetComponent<UILabel>());
            EditInfo.Add(describe.GetComponent<UILabel>());
            if (LeftBtnManager.Instance.YesAndNoSave(EditInfo, 2))
            {
                
                True.gameObject.SetActive(false);
                False.gameObject.SetActive(false);
                Bg.gameObject.SetActive(false);
                ChooseGB.gameObject.SetActive(false);
                Dangban.SetActive(false);

                if (LeftBtnManager.Instance.StateJudge.Equals("新增"))
                {
                    RoutePoints routePoints = new RoutePoints();
                    routePoints.PointName = Name.GetComponent<UIInput>().value;
                    routePoints.PointDescribe = describe.GetComponent<UILabel>().text;
                    routePoints.PointNum = Num.GetComponent<UILabel>().text;
                    // Turns the location text into '@'-separated form without parentheses, so
                    // "(1.0, 2.0, 3.0)" becomes "1.0@ 2.0@ 3.0".
                    routePoints.location3d = location.GetComponent<UILabel>().text.Replace(",", "@").Replace("(", string.Empty).Replace(")", string.Empty);
                    routePoints.PointIsShowInfo = "true";

                    LeftBtnManager.Instance.routePoint.Add(routePoints);

                    // Sets PathManager.Instance.Add_point to true, then removes the Drag component
                    // from the last node, the one just placed.
                    PathManager.Instance.Add_point = true;
                    if (Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].GetComponent<Drag>() != null)
                    {
                        Destroy(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].GetComponent<Drag>());
                    }

                }

                if (LeftBtnManager.Instance.StateJudge.Equals("编辑"))
                {
                   
                    // Every entry whose PointNum parses to the same integer as Num is overwritten;
                    // a non-numeric PointNum or Num makes int.Parse throw.
                    for (int i = 0; i < LeftBtnManager.Instance.routePoint.Count; i++)
                    {
                        if (int.Parse(LeftBtnManager.Instance.routePoint[i].PointNum) == int.Parse(Num.GetComponent<UILabel>().text))
                        {
                            LeftBtnManager.Instance.routePoint[i].PointName = Name.GetComponent<UIInput>().value;
                            LeftBtnManager.Instance.routePoint[i].PointNum = Num.GetComponent<UILabel>().text;
                            // Takes the location from the node's current world position rather
                            // than the label; Num "3" reads CurrentLineNode[2].
                            LeftBtnManager.Instance.routePoint[i].location3d = Singleton.Instance.CurrentLineNode[int.Parse(Num.GetComponent<UILabel>().text) - 1].transform.position.ToString().Replace(",", "@").Replace("(", string.Empty).Replace(")", string.Empty);
                            LeftBtnManager.Instance.routePoint[i].PointDescribe = describe.GetComponent<UILabel>().text;
                            LeftBtnManager.Instance.routePoint[i].PointIsShowInfo = "true";
                        }
                    }
                    
                }
                // Resets the fields first and then hides the point panel group.
                Clean();
                LeftBtnManager.Instance.SwitchPoint_ShowGroud(false);
            }

        }
        else
        {
            
            // With 否 there is no YesAndNoSave check, and the entry is stored with PointIsShowInfo
            // "false".
            if (LeftBtnManager.Instance.StateJudge.Equals("新增"))
            {
                RoutePoints routePoints =new RoutePoints();
                routePoints.PointName = Name.GetComponent<UIInput>().value;
                routePoints.PointDescribe = describe.GetComponent<UILabel>().text;
                routePoints.PointNum = Num.GetComponent<UILabel>().text;
                // Only commas become '@' on this path.
                routePoints.location3d = location.GetComponent<UILabel>().text.Replace(",", "@");
                routePoints.PointIsShowInfo = "false";
               
                LeftBtnManager.Instance.routePoint.Add(routePoints);

                PathManager.Instance.Add_point = true;
                if (Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].GetComponent<Drag>() != null)
                {
                    Destroy(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].GetComponent<Drag>());
                }
            }
            if (LeftBtnManager.Instance.StateJudge.Equals("编辑"))
            {
                
                for (int i = 0; i < LeftBtnManager.Instance.routePoint.Count; i++)
                {
                    if (int.Parse(LeftBtnManager.Instance.routePoint[i].PointNum) == int.Parse(Num.GetComponent<UILabel>().text))
                    {
                        LeftBtnManager.Instance.routePoint[i].PointName = Name.GetComponent<UIInput>().value;
                        LeftBtnManager.Instance.routePoint[i].PointNum = Num.GetComponent<UILabel>().text;
                        LeftBtnManager.Instance.routePoint[i].location3d = Singleton.Instance.CurrentLineNode[int.Parse(Num.GetComponent<UILabel>().text) - 1].transform.position.ToString().Replace(",", "@").Replace("(", string.Empty).Replace(")", string.Empty);
                        LeftBtnManager.Instance.routePoint[i].PointDescribe = describe.GetComponent<UILabel>().text;
                        LeftBtnManager.Instance.routePoint[i].PointIsShowInfo = "false";
                    }
                }
 
            }
            Clean();
            LeftBtnManager.Instance.SwitchPoint_ShowGroud(false);
        }
        
      
    }
    /// <summary>
    /// 鼠标在UI点击取消按钮后
    /// </summary>
    public void Cancel()
    {
        //取消按钮按下后，其他点启用碰撞器
        foreach (GameObject item in Singleton.Instance.CurrentLineNode)
        {
            if (item.name != this.gameObject.name)
            {
                item.GetComponent<BoxCollider>().enabled = true;
            }
        }
        LeftBtnManager.Instance.SwitchPoint_ShowGroud(false);
        if (LeftBtnManager.Instance.StateJudge.Equals("新增"))
        {
            // With more than one node, the just-added node is discarded and the previous node is
            // replaced by a fresh prefab instance without a line; a lone node is simply removed.
            if (Singleton.Instance.CurrentLineNode.Count > 1)
            {
                // The prefab is loaded from Resources on every cancel.
                GameObject prefabGame = Resources.Load("Prefabs/qizi") as GameObject;
                // Captured before removal: the second-to-last node becomes the last once the new
                // node is gone.
                Vector3 Pos = Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 2].transform.position;
                Destroy(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1]);
                Singleton.Instance.CurrentLineNode.Remove(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1]);
                // Here the last node is already the previous one, so its LineRenderer is the one
                // removed.
                Destroy(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].GetComponent<LineRenderer>());//删除线
                GameObject go = GameObject.Instantiate(prefabGame);
                // The replacement takes the old node's name, which must parse as an integer; "4"
                // stays "4".
                go.name = int.Parse(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].name) + string.Empty;
                // The scale depends on RightUpManager's name label matching "井   下" exactly,
                // spaces included.
                if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   下"))
                {
                    go.transform.localScale = Vector3.one * PathManager.Instance.upHoleWaypoints;
                }
                else
                {
                    go.transform.localScale = Vector3.one * PathManager.Instance.DownholeWaypoints;
                }
                // Warp moves the new agent onto the saved position of the node it replaces.
                go.GetComponent<NavMeshAgent>().Warp(Pos);
                // Destroying the old node, removing it and adding go keeps the list length and
                // order unchanged.
                Destroy(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1]);
                Singleton.Instance.CurrentLineNode.Remove(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1]);
                Singleton.Instance.CurrentLineNode.Add(go);
                // The prefab must carry a LineRenderer; its line stays hidden until the lines are
                // redrawn.
                Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].GetComponent<LineRenderer>().enabled = false;
            }
            else
            {
                Destroy(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1]);
                Singleton.Instance.CurrentLineNode.Remove(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1]);
            }

            PathManager.Instance.Add_point = true;
        }            

        if (LeftBtnManager.Instance.StateJudge.Equals("编辑"))
        {
            // Restores the node from its saved entry, which assumes routePoint is ordered by point
            // number: Num "2" reads routePoint[1] and moves CurrentLineNode[1].
            Editor_index = int.Parse(Num.GetComponent<UILabel>().text);
            // The NavMeshAgent is turned off while the transform is moved, because an enabled
            // agent controls the object's position itself.
            Singleton.Instance.CurrentLineNode[Editor_index - 1].GetComponent<NavMeshAgent>().enabled = false;
            Singleton.Instance.CurrentLineNode[Editor_index - 1].transform.position = LocalChanger(LeftBtnManager.Instance.routePoint[Editor_index - 1].location3d);
            
            Singleton.Instance.CurrentLineNode[Editor_index - 1].GetComponent<NavMeshAgent>().enabled = true;
            Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].GetComponent<LineRenderer>().enabled = false; 
        }
        // Redraws the lines over the node list as it stands after the rollback.
        drowLineClass.DrowLine(PathManager.Instance.LineWidth, PathManager.Instance.RouterColors,Singleton.Instance.CurrentLineNode.Count);
        Clean();

    }

    /// <summary>
    /// 将local位置进行转化
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public Vector3 LocalChanger(string str)
    {
        // Splits on '@' and parses the first three parts with float.Parse, so "1.5@2@-3" gives
        // (1.5, 2, -3); fewer than three parts throws, and extra parts are ignored.
        return new Vector3(float.Parse(str.Split('@')[0]), float.Parse(str.Split('@')[1]), float.Parse(str.Split('@')[2]));
    }
    /// <summary>
    /// 将local位置变成面板的显示
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string LocalChanger1(string str)
    {
        // The display form of LocalChanger's input: each '@' becomes a comma.
        return str.Replace("@", ",");
    }
    void OnHover(GameObject btn, bool isOver)
    {
        if (isOver)
        {
            if (ChooseGB != null)
            {
                // Moves the highlight onto the option under the mouse; leaving an option does not
                // move it back.
                ChooseGB.transform.localPosition = btn.transform.localPosition;
               
            }
        }
        Singleton.Instance.InMouse(isOver);
    }
    void OnHover1(GameObject btn, bool isOver)
    {
        Singleton.Instance.InMouse(isOver);
    }
    void ShowState(GameObject btn)
    {
        // Closes the dropdown before applying the choice, which is copied from the clicked
        // option's label.
        True.gameObject.SetActive(false);
        False.gameObject.SetActive(false);
        Bg.gameObject.SetActive(false);
        ChooseGB.gameObject.SetActive(false);
        Dangban.SetActive(false);
        Switch.GetComponent<UILabel>().text = btn.GetComponent<UILabel>().text;
        // Only the exact texts 是 and 否 change the panel; any other text just closes the dropdown.
        if (Switch.GetComponent<UILabel>().text.Equals("是"))
        {
            doTweenClass.tweenLocal(ScrollBar, ScrollBar.transform.localScale, Vector3.one * 0.5f, 0.3f, null, true);
            // Rebuilds the label from the full UIInput value; a "-" result is shown as empty.
            Name.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Name.GetComponent<UIInput>().value, Name.GetComponent<UILabel>());
            if (Name.GetComponent<UILabel>().text.Equals("-"))
            {
                Name.GetComponent<UILabel>().text = string.Empty;
            }
            if (Name.GetComponent<BoxCollider>() == null)
            {
                Name.AddComponent<BoxCollider>().size = new Vector3(Name.GetComponent<UILabel>().width + 5, Name.GetComponent<UILabel>().height + 5, 1);
            }
            if (PointdescribeBOX.GetComponent<BoxCollider>() == null)
            {
                PointdescribeBOX.AddComponent<BoxCollider>().size = new Vector3(PointdescribeBOX.GetComponent<UISprite>().width, PointdescribeBOX.GetComponent<UISprite>().height, 1);
            }
            Name.SetActive(true);
            describe.SetActive(true);
            Name.transform.FindChild("BOX").GetComponent<UISprite>().color = LeftBtnManager.Instance.RoutecolorYes;
            PointdescribeBOX.GetComponent<UISprite>().color = LeftBtnManager.Instance.RoutecolorYes;

            // Both branches reset the scroll view to the same 141x51 clip region at a fixed
            // position, so the description view is not left offset after the layout changes.
            ScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            ScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 141f, 51f);
            ScrollView.transform.localPosition = new Vector3(40.5f, -36f, 0f);
            ScrollView.GetComponent<UIScrollView>().ResetPosition();
        }
        else if (Switch.GetComponent<UILabel>().text.Equals("否"))
        {
            doTweenClass.tweenLocal(ScrollBar, ScrollBar.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, false);
            if (Name.GetComponent<BoxCollider>() != null)
            {
                Destroy(Name.GetComponent<BoxCollider>());
            }
            if (PointdescribeBOX.GetComponent<BoxCollider>() != null)
            {
                Destroy(PointdescribeBOX.GetComponent<BoxCollider>());
            }
            Name.SetActive(false);
            describe.SetActive(false);
            Name.transform.FindChild("BOX").GetComponent<UISprite>().color = LeftBtnManager.Instance.RoutecolorNo;
            PointdescribeBOX.GetComponent<UISprite>().color = LeftBtnManager.Instance.RoutecolorNo;

            ScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            ScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 141f, 51f);
            ScrollView.transform.localPosition = new Vector3(40.5f, -36f, 0f);
            ScrollView.GetComponent<UIScrollView>().ResetPosition();
            
        }

        // Clears the mouse-over state, because the hovered option has just been hidden.
        Singleton.Instance.InMouse(false);
    }
    /// <summary>
    /// 清空
    /// </summary>
    public void Clean()
    {
        // Removes the DoubleButton from node Num - 1 only when Num is non-empty and not past the
        // list end; the checks run in order, so parsing and indexing happen only after they pass.
        // Num "3" with five nodes clears CurrentLineNode[2].
        if (!String.IsNullOrEmpty(Num.GetComponent<UILabel>().text)&& int.Parse(Num.GetComponent<UILabel>().text) <= Singleton.Instance.CurrentLineNode.Count && Singleton.Instance.CurrentLineNode[int.Parse(Num.GetComponent<UILabel>().text) - 1].GetComponent<DoubleButton>())
        {
            Destroy(Singleton.Instance.CurrentLineNode[int.Parse(Num.GetComponent<UILabel>().text) - 1].GetComponent<DoubleButton>());
        }
        Name.GetComponent<UILabel>().text = string.Empty;
        Name.GetComponent<UIInput>().value = string.Empty;
        describe.GetComponent<UILabel>().text = string.Empty;
        PointdescribeBOX.GetComponent<UIInput>().value = string.Empty;
        // Num is cleared only after the DoubleButton step above has read it.
        Num.GetComponent<UILabel>().text = string.Empty;
        location.GetComponent<UILabel>().text = string.Empty;
        // Returns the switch to its default 否 and removes both colliders, matching the state Init
        // sets up.
        Switch.GetComponent<UILabel>().text = "否";
        if (PointdescribeBOX.GetComponent<BoxCollider>() != null)
        {
            Destroy(PointdescribeBOX.GetComponent<BoxCollider>());
        }
        if (Name.GetComponent<BoxCollider>() != null)
        {
            Destroy(Name.GetComponent<BoxCollider>());
        }
       
        Name.SetActive(false);
        describe.SetActive(false);
        // Shows the lower-left button group again now that the panel is closed.
        LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(true);

        Name.transform.FindChild("BOX").GetComponent<UISprite>().color = LeftBtnManager.Instance.RoutecolorNo;
        PointdescribeBOX.GetComponent<UISprite>().color = LeftBtnManager.Instance.RoutecolorNo;
        // Shrinks the scroll bar to zero, passing SwitchObject as the tween's completion callback.
        doTweenClass.tweenLocal(ScrollBar, ScrollBar.transform.localScale, Vector3.zero, 0.3f,doTweenClass.SwitchObject, false);
    }
}
