/*
 * Runs the top-right NGUI button bar: screen mode, the surface/underground switch, the input-mode
 * label, the help panel, reset and return to start. Awake registers the singleton and caches the
 * bar's children and seven showcase scroll views. Start lays the buttons out from right to left
 * and routes their clicks to OnClick, which dispatches by GameObject name. The reset button clears
 * shared scene lists and plays a fade-and-spin overlay whose tween callbacks end by reactivating
 * PrefabsObjects and idling the camera. Several label texts double as the state they display.
 */
using UnityEngine;

public class RightUpManager : MonoBehaviour {

    #region 右上条UI

    /// <summary>
    /// The first instance to wake claims this; later copies still run Init but cannot be reached
    /// through Instance.
    /// </summary>
    private static RightUpManager instance;
    public static RightUpManager Instance
    {
        get
        {
            return instance;
        }
    }

    public Transform TopRightBGBig;
    private GameObject RefreshBG;
    private GameObject RefreshTextrue;
    private GameObject factory;
    /// <summary>
    /// 回到总部
    /// </summary>
    public GameObject btnJ_4;
    /// <summary>
    /// 全屏
    /// </summary>
    public GameObject btnJ_3;
    private UILabel btnJ3_Name;
    /// <summary>
    /// 井上、下转换(在矿井情况下才会显示)
    /// </summary>
    public GameObject CoalMine;
    public UILabel CoalMine_Name;
    /// <summary>
    /// 切换漫游模式
    /// </summary>
    public GameObject btnJ_1;
    public UILabel go_UILabel;
    /// <summary>
    /// 说明书
    /// </summary>
    public GameObject btnJ_2;

    private GameObject UpBanner_UI;
    private bool TopRightSwitch = false;
    private GameObject PrefabsObjects;
    private DoTweenClass doTweenClass;

    #endregion

    #region  全景漫游
    private Transform showBackGround;
    private Transform panel01;
    private Transform panel02;
    private Transform panel03;
    private Transform panel04;
    private Transform panel05;
    private Transform panel06;
    private Transform panel07;
    #endregion
    #region 总
    /// <summary>
    /// 按钮排列序号
    /// </summary>
    private int btnIndex;
    #endregion

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Init();
    }

    private void Init()
    {
        btnIndex = 0;
        // These lookups rely on fixed scene names, so a missing object makes Awake fail with a
        // null reference.
        factory = GameObject.Find("MyModels").transform.FindChild("Factory").gameObject;
        doTweenClass = new DoTweenClass();
        PrefabsObjects = GameObject.Find("PrefabsObjects");
        // UpBanner_UI and RefreshBG_Parent are looked up as siblings of this bar under its parent.
        UpBanner_UI = transform.parent.FindChild("UpBanner_UI").gameObject;

        TopRightBGBig = transform.FindChild("bgBig");
        btnJ_4 = TopRightBGBig.FindChild("btnJ_4").gameObject;
        btn_RefreshParent = TopRightBGBig.FindChild("btn_RefreshParent").gameObject;
        btnJ_3 = TopRightBGBig.FindChild("btnJ_3").gameObject;
        btnJ3_Name = btnJ_3.transform.FindChild("Label").GetComponent<UILabel>();
        CoalMine = TopRightBGBig.FindChild("CoalMine").gameObject;
        CoalMine_Name = CoalMine.transform.FindChild("Label").GetComponent<UILabel>();
        btnJ_1 = TopRightBGBig.FindChild("btnJ_1").gameObject;
        go_UILabel = btnJ_1.transform.FindChild("Label").GetComponentInChildren<UILabel>();
        btnJ_2 = TopRightBGBig.FindChild("btnJ_2").gameObject;
        RefreshBG = transform.parent.FindChild("RefreshBG_Parent").FindChild("RefreshBG").gameObject;
        RefreshTextrue = transform.parent.FindChild("RefreshBG_Parent").FindChild("RefreshTextrue").gameObject;


        // Each field is the ScrollView inside one of seven showcase panels, and CleanAndReload
        // passes each one to Singleton.Destruction.
        showBackGround = GameObject.Find("ShowPanel_UI").transform.FindChild("ShowBackGround");
        panel01 = showBackGround.FindChild("panel01").FindChild("ScrollView");
        panel02 = showBackGround.FindChild("panel02").FindChild("ScrollView");
        panel03 = showBackGround.FindChild("panel03").FindChild("ScrollView");
        panel04 = showBackGround.FindChild("panel04").FindChild("ScrollView");
        panel05 = showBackGround.FindChild("panel05").FindChild("ScrollView");
        panel06 = showBackGround.FindChild("panel06").FindChild("ScrollView");
        panel07 = showBackGround.FindChild("panel07").FindChild("ScrollView");
    }

    void Start()
    {
        // A Down child under Factory adds the CoalMine switch as the rightmost button and widens
        // the background from 240 to 282.
        if (factory.transform.FindChild("Down"))
        {
            TopRightBGBig.GetComponent<UISprite>().width = 282;
            UIEventListener.Get(CoalMine.transform.FindChild("CoalMine_Btn").gameObject).onClick = OnClick;
            UIEventListener.Get(CoalMine.transform.FindChild("CoalMine_Btn").gameObject).onHover = OnHover;
            // Buttons go right to left at x = -30 - 45 * btnIndex. With the switch, that gives
            // CoalMine -30, btnJ_2 -75, btnJ_1 -120, btnJ_3 -165, refresh -210 and btnJ_4 -255;
            // without it, each button shifts one slot to the right.
            CoalMine.transform.localPosition = new Vector3(-30 - btnIndex * 45, -22, 0);
            // The label names the mode a click switches to, so "井   下" means the scene is above
            // ground and the UP logo shows.
            if (CoalMine_Name.text.Equals("井   下"))
            {
                LeftBtnManager.Instance.cloneLogoUP.SetActive(true);
                LeftBtnManager.Instance.cloneLogoDOWN.SetActive(false);
            }
            else
            {
                LeftBtnManager.Instance.cloneLogoUP.SetActive(false);
                LeftBtnManager.Instance.cloneLogoDOWN.SetActive(true);
            }
            btnIndex++;
        }
        else
        {
            TopRightBGBig.GetComponent<UISprite>().width = 240;
            CoalMine.SetActive(false);
        }
        UIEventListener.Get(btnJ_2).onClick = OnClick;
        UIEventListener.Get(btnJ_2).onHover = OnHover;
        btnJ_2.transform.localPosition = new Vector3(-30 - btnIndex * 45, -22, 0);
        btnIndex++;
        UIEventListener.Get(btnJ_1).onClick = OnClick;
        UIEventListener.Get(btnJ_1).onHover = OnHover;
        btnJ_1.transform.localPosition = new Vector3(-30 - btnIndex * 45, -22, 0);
        btnIndex++;
        UIEventListener.Get(btnJ_3).onClick = OnClick;
        UIEventListener.Get(btnJ_3).onHover = OnHover;
        btnJ_3.transform.localPosition = new Vector3(-30 - btnIndex * 45, -22, 0);
        btnIndex++;
        UIEventListener.Get(btn_RefreshParent).onClick = OnClick;
        UIEventListener.Get(btn_RefreshParent).onHover = OnHover;
        btn_RefreshParent.transform.localPosition = new Vector3(-30 - btnIndex * 45, -22, 0);
        btnIndex++;
        UIEventListener.Get(btnJ_4).onClick = OnClick;
        UIEventListener.Get(btnJ_4).onHover = OnHover;
        btnJ_4.transform.localPosition = new Vector3(-30 - btnIndex * 45, -22, 0);
        btnIndex++;
    }

    private void Update()
    {
        // Every 50 frames while windowed, the label is reset so it stays correct when full screen
        // ends without this button.
        if (Screen.fullScreen==false)
        {
            if (Time.frameCount%50==0)
            {
                btnJ3_Name.text = "全   屏";
            }
        }
    }
    /// <summary>
    /// 按钮单击发生事件
    /// </summary>
    private void OnClick(GameObject go)
    {
        // NGUI reports -1 for the left mouse button, so only left clicks act.
        if (UICamera.currentTouchID != -1)
            return;
        switch (go.name)
        {
            //回到总部
            case "btnJ_4":
                BackToStart();
                break;
            //重置返回
            case "btn_RefreshParent":
                // CleanAndReload deactivates PrefabsObjects right after the overlay starts fading
                // in, and AlphaReturn reactivates it once the overlay chain (0.3 s + 0.4 s + 1 s)
                // finishes.
                Singleton.Instance.CloseBtn(go);
                RefreshAround();
                CleanAndReload();
                break;
            case "btnJ_3":
                OnClick_Screen();
                break;
            case "CoalMine_Btn":
                OnClick_changeGround();
                break;
            case "btnJ_1":
                OnClick_CheckMouse();
                break;
            case "btnJ_2":
                OnClick_Explain();
                break;
            default:
                break;
        }
    }

    #region 右上条按钮事件

    //全屏事件
    private void OnClick_Screen()
    {
        if (Screen.fullScreen)
        {
            // Both branches keep 1640 x 820 and change only the full-screen flag; the label then
            // names the next action.
            Screen.SetResolution(1640, 820, false);
            btnJ3_Name.text = "全   屏";
        }
        else
        {
            Screen.SetResolution(1640, 820, true);
            btnJ3_Name.text = "退出全屏";
        }
    }

    /// <summary>
    /// 顶栏切换（进行挖煤井上和井下的转换）
    /// </summary>
    private void OnClick_changeGround()
    {
        go_UILabel.text = "键   盘";
        // Switching flips the label to the other mode and turns the arrow 180 degrees for 井上 and 0
        // degrees for 井下; the input label is also reset to "键   盘".
        if (CoalMine_Name.text.Equals("井   上"))
        {
            Camera.main.GetComponent<CameraStateOperate>().AlterMode("井上");
            CoalMine_Name.text = "井   下";
            CoalMine.transform.FindChild("CoalMine_Btn").rotation = Quaternion.Euler(0, 0, 180);

        }
        else
        {
            Camera.main.GetComponent<CameraStateOperate>().AlterMode("井下");
            CoalMine_Name.text = "井   上";
            CoalMine.transform.FindChild("CoalMine_Btn").rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    /// <summary>
    /// 鼠标、键盘操作切换
    /// </summary>
    private void OnClick_CheckMouse()
    {
        // Only the label text toggles here; the ground switch and BackToStart put it back to "键
        // 盘".
        if (go_UILabel.text.Equals("鼠   标"))
        {
            go_UILabel.text = "键   盘";
        }
        else
        {
            go_UILabel.text = "鼠   标";
        }

    }

    /// <summary>
    /// 说明书
    /// </summary>
    private void OnClick_Explain()
    {
        // The camera state is locked before the "sm" panel is shown.
        CameraStateManager.Instance.ChangeState<CameraStateLock>();

        ShowPanelManager.Instance.Show("sm");
    }

    #endregion
    /// <summary>
    /// 鼠标移动到箭头事件
    /// </summary>
    /// <param name="isOver">bool值</param>
    private void OnHover(GameObject go, bool isOver)
    {
        // Every bar button reports hover through this one handler.
        Singleton.Instance.InMouse(isOver);
    }

    /// <summary>
    /// 清除重新加载
    /// </summary>
    private void CleanAndReload()
    {
        // Clears content built for the current selection: spawned prefabs, toggle objects,
        // top-banner buttons and the shared lists in Singleton, LeftBtnManager and
        // UpBannerManager. Each list is cleared only when it is not null.
        if (PrefabsObjects.transform.childCount > 0)
        {
            NGUITools.DestroyChildren(PrefabsObjects.transform);
        }
        // The Togs objects are destroyed here, and the list itself is emptied further down.
        for (int i = 0; i < Singleton.Instance.Togs.Count; i++)
        {
            Destroy(Singleton.Instance.Togs[i]);
        }
        PrefabsObjects.SetActive(false);
        // AllSpecial02.SorReceive is cleared only when there were banner buttons to destroy.
        if (UpBanner_UI.GetComponent<UpBannerManager>().upBtn.Count > 0)
        {
            for (int i = 0; i < UpBannerManager.Instance.upBtn.Count; i++)
            {
                Destroy(UpBannerManager.Instance.upBtn[i]);
            }
            AllSpecial02.SorReceive.Clear();
        }

        AddPoint.prefabsObjects.Clear();
        if (Singleton.Instance.allInfo != null)
        {
            Singleton.Instance.allInfo.Clear();
        }
        if (Singleton.Instance.allLonglist != null)
        {
            Singleton.Instance.allLonglist.Clear();
        }
        if (Singleton.Instance.allRectificatioInfoInfo != null)
        {
            Singleton.Instance.allRectificatioInfoInfo.Clear();
        }
        if (Singleton.Instance.routeInfo != null)
        {
            Singleton.Instance.routeInfo.Clear();
        }
        if (Singleton.Instance.Togs != null)
        {
            Singleton.Instance.Togs.Clear();
        }
        if (LeftBtnManager.Instance.routePoint != null)
        {
            LeftBtnManager.Instance.routePoint.Clear();
        }
        if (UpBannerManager.Instance.upBtn != null)
        {
            UpBannerManager.Instance.upBtn.Clear();
        }
        Singleton.Instance.factoryName = string.Empty;
        LeftBtnManager.Instance.CloseAllPanel();
        ShowPanelManager.Instance.Close(Singleton.Instance.showBackGround);
        if (RightBtnManager.Instance.TempBtn != null)
        {
            // Sets the alpha of the last right-side button's Checkmark to 0, which hides it.
            RightBtnManager.Instance.TempBtn.transform.FindChild("Checkmark").GetComponent<UISprite>().color = new Color(1f, 0.92f, 0.016f, 0f);
        }
        Singleton.Instance.Destruction(panel01);
        Singleton.Instance.Destruction(panel02);
        Singleton.Instance.Destruction(panel03);
        Singleton.Instance.Destruction(panel04);
        Singleton.Instance.Destruction(panel05);
        Singleton.Instance.Destruction(panel06);
        Singleton.Instance.Destruction(panel07);
        // Application.ExternalCall calls these functions in the hosting web page, passing 1 to
        // uerType.
        Application.ExternalCall("uerType", 1);
        Application.ExternalCall("GetShowUIType");

    }

    /// <summary>
    /// 右上角回到初始位置
    /// </summary>
    void BackToStart()
    {
        go_UILabel.text = "键   盘";
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        // The label names the opposite mode, so this re-enters the current mode instead of
        // toggling it; "井   下" means the scene is above ground, so 井上 is applied again.
        if (CoalMine_Name.text.Equals("井   下"))
        {
            Camera.main.GetComponent<CameraStateOperate>().AlterMode("井上");
        }
        else
        {
            Camera.main.GetComponent<CameraStateOperate>().AlterMode("井下");
        }
    }

    //切换活动(背景缩小)
    public void SwitchRightUpPanel(bool Switch)
    {
        if (Switch)
        {
            // True slides the bar to its home position. False slides it up by its sprite height
            // plus 20 (a 40-high sprite ends at y = 60) and passes SwitchObject to the tween
            // helper as its callback.
            doTweenClass.tweenPos(TopRightBGBig.gameObject, TopRightBGBig.localPosition, Vector3.zero, 0.3f, null, Switch);
        }
        else
        {
            doTweenClass.tweenPos(TopRightBGBig.gameObject, TopRightBGBig.localPosition, (Vector3.up * (TopRightBGBig.GetComponent<UISprite>().height+20)), 0.3f, doTweenClass.SwitchObject, Switch);
        }
    }

    #region 刷新

    /// <summary>
    /// The reset button. Init assigns it even though it is public, so any Inspector value is
    /// overwritten.
    /// </summary>
    public GameObject btn_RefreshParent;

    public void RefreshAround()
    {
        // The collider is sized to the sprite so the whole overlay area receives input while it
        // shows.
        RefreshBG.GetComponent<BoxCollider>().size = new Vector3(RefreshBG.GetComponent<UISprite>().width, RefreshBG.GetComponent<UISprite>().height, 1);
        // Fades the overlay in over 0.3 s; the background fade carries AroundReturn as its
        // callback.
        doTweenClass.tweenAlpha(RefreshBG, RefreshBG.GetComponent<UISprite>().color, 1, 0.3f, AroundReturn, false);
        doTweenClass.tweenAlpha(RefreshTextrue, RefreshTextrue.GetComponent<UISprite>().color, 1, 0.3f, null, true);
    }

    /// <summary>
    /// 刷新旋转
    /// </summary>
    void AroundReturn(GameObject go, bool Switch)
    {
        // Spins the texture by 1080 degrees (three turns) about the view axis over 1 s; the
        // fade-out starts at 0.4 s, while it is still turning.
        doTweenClass.tweenRotate(RefreshTextrue, RefreshTextrue.transform.rotation, Vector3.back * 1080, 1, null, true);
        // Invoke finds Invisible by name, so renaming that method silently stops the fade-out.
        Invoke("Invisible", 0.4f);
    }

    /// <summary>
    /// 隐藏刷新
    /// </summary>
    private void Invisible()
    {
        // The background fades out in 1 s and carries AlphaReturn; the texture fades faster, in
        // 0.7 s.
        doTweenClass.tweenAlpha(RefreshBG, RefreshBG.GetComponent<UISprite>().color, 0, 1, AlphaReturn, false);
        doTweenClass.tweenAlpha(RefreshTextrue, RefreshTextrue.GetComponent<UISprite>().color, 0, 0.7f, null, true);
    }

    /// <summary>
    /// 显示人控制
    /// </summary>
    void AlphaReturn(GameObject go, bool Switch)
    {
        // Restores the scene after a reset: idle camera, unrotated overlay, PrefabsObjects active
        // again and the left button group shown.
        ControlCamera();
        RefreshBG.transform.rotation = Quaternion.identity;
        RefreshTextrue.transform.rotation = Quaternion.identity;
        PrefabsObjects.SetActive(true);
        LeftBtnManager.Instance.SwitchLeftBtn_UIGroud(true);
    }

    private void ControlCamera()
    {
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
    }

    #endregion
}
