/*
 * Owns the central pop-up background and switches which of its child panels is visible. Awake sets
 * a static instance, and Start caches the background, its named child panels and a few scene
 * lookups, then scales the background to zero and deactivates it; Show and Close depend on that
 * setup. Show activates the panel whose name matches and deactivates the others. If the background
 * was hidden, Show also grows it with a 0.3 s tween, and it locks the camera. Close shrinks the
 * given object with a tween whose callback, ChangeFollow, restores the camera state and the
 * rightBtnSwitch and clickModelSwitch flags that Close and Show cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowPanelManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake only while still null, so the first instance is kept; it stays null until
    /// some instance's Awake has run.
    /// </summary>
    private static ShowPanelManager instance;
    public static ShowPanelManager Instance
    {
        get
        {
            return instance;
        }
    }
    //DOTween移动动画类
    private DoTweenClass doTweenClass;
    private GameObject ScrollView31;
    private GameObject ScrollViewLevel;
   
    //场景最大的背景板
    public GameObject bg;
    //各个功能模块界面的父对象集合
    public List<GameObject> panelList;
    private GameObject panel01;
    private GameObject panel02;
    private GameObject panel03;
    private GameObject panel04;
    private GameObject panel05;
    private GameObject panel06;
    private GameObject panel07;
    private GameObject p1;
    private GameObject p1_1;
    private GameObject p3;
    private GameObject p3_1;
    private GameObject p4;
    private GameObject p5;
    private GameObject p6;
    private GameObject p7;
    private GameObject pp1;
    private GameObject pp2;
    private GameObject pp3;
    private GameObject pp4;
    private GameObject pp5;
    private GameObject pp6;
    private GameObject pp7;
    private GameObject sm;
    public GameObject tips;
    //地图载入界面
    private GameObject panel4Level;
    //提供所有图标名的字典集合
    public IconNameClass iconNameClass;
    //右侧按钮的控制开关----弊端：如果连续快速点击右侧的功能按钮，会导致UI界面和摄像机缩放的冲突。
    public bool rightBtnSwitch;
    /// <summary>
    /// 面板4场景
    /// </summary>
    public GameObject Panel4Level
	{
        // Gives read access to the map panel that Init finds and adds to panelList.
        get { return panel4Level; }
	}
    //获取右侧所有按钮的父对象
    private GameObject RightBtn_UI;
    //获取中央显示各个不同界面的父对象
    private GameObject ShowPanel_UI;
    //获取功能显示的背景板
    public GameObject BigBG;

    void Awake()
    {
        // Only the first ShowPanelManager registers itself; a second one still runs its own Start
        // and Init but is not reachable through Instance.
        if (instance == null) { instance = this; }
        doTweenClass = new DoTweenClass();
    }
	// Use this for initialization
    void Start()
    {
        // Init runs in Start rather than Awake, so panelList, iconNameClass and the panel fields
        // stay null until this object's Start has run; Show or Close called earlier would throw.
        Init();
	}
    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        rightBtnSwitch = true;
        iconNameClass = new IconNameClass();
        // GameObject.Find returns only active objects, so Tips, RightBtn_UI and ShowPanel_UI must
        // be active at Start or these fields end up null.
        tips = GameObject.Find("Tips");
        panelList = new List<GameObject>();
        //获取右侧所有按钮的父对象
        RightBtn_UI = GameObject.Find("RightBtn_UI");
        //获取中央显示各个不同界面的父对象
        ShowPanel_UI = GameObject.Find("ShowPanel_UI");
        //获取最大的背景板
        BigBG = transform.Find("ShowBackGround").gameObject;
        sm = BigBG.transform.FindChild("sm").gameObject;
        panel01 = BigBG.transform.FindChild("panel01").gameObject;
        panel02 = BigBG.transform.FindChild("panel02").gameObject;
        panel03 = BigBG.transform.FindChild("panel03").gameObject;
        panel04 = BigBG.transform.FindChild("panel04").gameObject;
        panel05 = BigBG.transform.FindChild("panel05").gameObject;
        panel06 = BigBG.transform.FindChild("panel06").gameObject;
        panel07 = BigBG.transform.FindChild("panel07").gameObject;
        p1 = BigBG.transform.FindChild("p1").gameObject;
        p1_1 = BigBG.transform.FindChild("p1-1").gameObject;
        p3_1 = BigBG.transform.FindChild("p3-1").gameObject;
        p4 = BigBG.transform.FindChild("p4").gameObject;
        p5 = BigBG.transform.FindChild("p5").gameObject;
        p6 = BigBG.transform.FindChild("p6").gameObject;
        p7 = BigBG.transform.FindChild("p7").gameObject;
        p3 = BigBG.transform.FindChild("p3").gameObject;
        pp1 = BigBG.transform.FindChild("pp1").gameObject;
        pp2 = BigBG.transform.FindChild("pp2").gameObject;
        pp3 = BigBG.transform.FindChild("pp3").gameObject;
        pp4 = BigBG.transform.FindChild("pp4").gameObject;
        pp5 = BigBG.transform.FindChild("pp5").gameObject;
        pp6 = BigBG.transform.FindChild("pp6").gameObject;
        pp7 = BigBG.transform.FindChild("pp7").gameObject;
        //获取地图界面
        panel4Level = BigBG.transform.FindChild("panel4Level").gameObject;
        ScrollViewLevel = panel4Level.transform.FindChild("ScrollView|Level").gameObject;
        
        ScrollView31 = p3_1.transform.FindChild("Scroll View3-1").gameObject;
        
        // panelList holds every panel Show can switch; Show deactivates any entry it does not
        // match, while a panel left out of this list is never touched by Show.
        panelList.Add(panel01);
        panelList.Add(panel02);
        panelList.Add(panel03);
        panelList.Add(panel04);
        panelList.Add(panel05);
        panelList.Add(panel06);
        panelList.Add(panel07);
        panelList.Add(pp1);
        panelList.Add(pp2);
        panelList.Add(pp3);
        panelList.Add(pp4);
        panelList.Add(pp5);
        panelList.Add(pp6);
        panelList.Add(pp7);
        panelList.Add(p1);
        panelList.Add(p1_1);
        panelList.Add(p3_1);
        panelList.Add(p3);
        panelList.Add(p4);
        panelList.Add(p5);
        panelList.Add(p6);
        panelList.Add(p7);
        panelList.Add(sm);
        // 添加地图界面到父对象集合中
        panelList.Add(panel4Level);
        // bg is the same ShowBackGround child as BigBG; starting it at zero scale and inactive
        // lets the first Show tween it up from zero.
        bg = transform.Find("ShowBackGround").gameObject ;
        bg.transform.localScale = Vector3.zero;
        bg.SetActive(false);
    }
 
    /// <summary>
    /// 点击左侧菜单显示摄像机对象时的界面
    /// </summary>
    /// <param name="panelName">展示界面对象的名字</param>
    public void Show(string panelName)
    {

        // clickModelSwitch stays false from here until ChangeFollow sets it back at the end of a
        // Close.
        Singleton.Instance.clickModelSwitch = false;
        
        // Example: Show("p4") activates p4, deactivates every other listed panel, and tweens the
        // background in only if it was hidden.
        foreach(GameObject obj in panelList)
        {
            //搜索当目标对象的名字与获取界面相同时的情况
            if (panelName.Equals(obj.name) && obj.name.Equals("RouteManager"))
            {
                //当背板处于激活状态时，需要回收背板的资源
                if (bg.activeSelf)
                {
                    // Requesting an entry named RouteManager only closes the background if it is
                    // showing; that entry itself is not activated here.
                    Close(bg);
                }
            }
            //搜索当目标对象的名字与当前界面不相同，并且目标对象为路线管理的情况
            else if (!panelName.Equals(obj.name) && obj.name.Equals("RouteManager"))
            {
                //关闭详情，添加，编辑功能中的任意存在的界面
                CenterPopupManager.Instance.SwitchDetailsPanel(false);
                // When a different panel is requested, each RouteManager entry closes the centre
                // details, add and edit pop-ups and the route manager. The left button group is
                // turned back on only when StateJudge is not "播放".
                CenterPopupManager.Instance.SwitchAddPanel(false);
                CenterPopupManager.Instance.SwitchEditPanel(false);
                if (!LeftBtnManager.Instance.StateJudge.Equals("播放"))
                { LeftBtnManager.Instance.SwitchLeftBtn_UIGroud(true); }
                LeftBtnManager.Instance.SwitchRouteManager(false);
            }
            //搜索当目标对象的名字与获取界面相同时的情况----普遍情况，判断成立的对象为将要显示的对象
            else if (panelName.Equals(obj.name))
            {
                // The camera is locked while a panel is shown; ChangeFollow later picks Lock or
                // Idle when the background closes.
                CameraStateManager.Instance.ChangeState<CameraStateLock>();
                //当目标对象的层级被激活，则不存在动画显示过程
                if(bg.activeSelf)
                {
                    // With the background already visible the panel is just switched on, so moving
                    // between panels skips the tween.
                    obj.SetActive(true);
                }
                else
                {
                    //对最大背板采用动画效果进行展示
                    doTweenClass.tweenLocal(bg, bg.transform.localScale, Vector3.one, 0.3f, null, true);
                    obj.SetActive(true);
                    
                }
                FrontData.isRotate = false;
            }
            else
            {
                obj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 点击关闭按钮时调用的方法
    /// </summary>
    /// <param name="BigBG">关闭界面的按钮的父对象的父对象</param>
    public void Close(GameObject BigBG)
    {
        // rightBtnSwitch stays false during the shrink and is set true again only at the end of
        // ChangeFollow.
        rightBtnSwitch = false;
        // Shrinks the given object from its current scale to zero in 0.3 s, passing ChangeFollow
        // as the callback together with false; ChangeFollow's bool parameter becomes the object's
        // active state.
        doTweenClass.tweenLocal(BigBG, BigBG.transform.localScale, Vector3.zero, 0.3f, ChangeFollow, false);

    }
    /// <summary>
    /// 动画 -----------代理方法方式实现逻辑关联
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="Switch"></param>
    private void ChangeFollow(GameObject obj, bool Switch)
    {
        //设置对象的激活状态
        obj.SetActive(Switch);
        //设置摄像机对象的不同状态
        if (LeftBtnManager.Instance.RouteManager.activeSelf)
        {
            // The camera stays locked while the route manager is active, and otherwise returns to
            // idle.
            CameraStateManager.Instance.ChangeState<CameraStateLock>();
        }
        else
        {
            CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        }
        //将面板恢复到初始状态
        Singleton.Instance.ResetBtn();
        Singleton.Instance.clickModelSwitch = true;
        rightBtnSwitch = true;
    }
    /// <summary>
    /// 点击按钮时需要移除当前正在创建计时器组件，方便摄像机及时进入聚焦状态
    /// 播放功能也需要进行调用以重新开启计时器
    /// </summary>
    /// <param name="go">计时器存在的物体对象</param>
    public void ClickBtn(GameObject go)
    {
        // With no TimerClass present nothing happens; otherwise Destroy removes the component at
        // the end of the frame, not at once.
        if (go.GetComponent<TimerClass>())
        { Destroy(go.GetComponent<TimerClass>()); }
        // tips is moved to a fixed far position instead of being deactivated.
        tips.transform.position = new Vector3(8888, 8888, 8888);
    }
}
