/*
 * Runs the left-side menu of the route editor as a singleton Unity component that other scripts
 * reach through Instance. Awake calls Init, which looks up child objects by fixed names, collects
 * the factory's "Uplumian" children and wires NGUI click and hover handlers; clicks come back
 * through OnClickBut, which dispatches on the button's name. The Switch methods show or hide
 * panels with 0.3-second position or scale tweens, while the public helpers clear route nodes,
 * show a timed tip, parse color strings, remove named components and check route form input before
 * saving. Much of the shared state lives on Singleton.Instance, not in this class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeftBtnManager : MonoBehaviour
{

    #region 单例模式
    /// <summary>
    /// Set only by the first instance to run Awake; a later instance still runs Init but does not
    /// replace it.
    /// </summary>
    private static LeftBtnManager instance;
    public static LeftBtnManager Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    private GameObject Ground;
    private GameObject Factory_Model;
    /// <summary>
    /// Set in Init from the "UI Root" object, so any value assigned in the Inspector is
    /// overwritten.
    /// </summary>
    public CreateObject createObject;

    /// <summary>
    /// Filled in Init with every direct child of "Factory" whose name contains "Uplumian"; the
    /// match is case-sensitive and does not search deeper levels.
    /// </summary>
    public List<GameObject> upLuMian;
    public GameObject LuMian2;
    public List<RoutePoints> routePoint;
    public string StateJudge;
    public string Routeid;
    public int pointNum;
    /// <summary>
    /// Both route colors are assigned in Init, so Inspector values never survive: cyan at 0.7
    /// alpha, and grey at zero alpha.
    /// </summary>
    public Color RoutecolorYes;
    public Color RoutecolorNo;
    public GameObject cloneLogoUP;
    public GameObject cloneLogoDOWN;

    public GameObject LeftBtn_UIGroud;
    public GameObject RouteManager;
    public GameObject Point_ShowGroud;
    private GameObject LeftBtn_A;
    public GameObject LeftBtn_B;

    public GameObject LeftDownBtn_UIGroud;
    public GameObject CameraTog;


    private GameObject showTips;
    private UILabel showTipsLabel;
    public GameObject TempPanel;
    private GameObject DelayShowTemp;


    private DoTweenClass doTweenClass;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Init();
    }
    /// <summary>
    /// Every lookup uses a fixed child name, and a missing child fails at once on .gameObject.
    /// LeftBtn_UIGroud and LeftDownBtn_UIGroud must be found before their buttons A and B are
    /// searched under them.
    /// </summary>
    public void Init()
    {
        doTweenClass = new DoTweenClass();

        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();

        showTips = transform.parent.FindChild("SaveTip").gameObject;
        showTipsLabel = showTips.transform.FindChild("Label").GetComponent<UILabel>();

        routePoint = new List<RoutePoints>();

        RoutecolorYes = new Color(0f, 1f, 1f, 0.7f);
        RoutecolorNo = new Color(0.66f, 0.66f, 0.66f, 0f);

        cloneLogoUP = transform.parent.FindChild("cloneLogoUP").gameObject;
        cloneLogoDOWN = transform.parent.FindChild("cloneLogoDOWN").gameObject;

        LeftBtn_UIGroud = transform.FindChild("LeftBtn_UIGroud").gameObject;
        RouteManager = transform.FindChild("RouteManager").gameObject;
        Point_ShowGroud = transform.FindChild("Point_ShowGroud").gameObject;
        LeftDownBtn_UIGroud = transform.FindChild("LeftDownBtn_UIGroud").gameObject;

        LeftBtn_A = LeftBtn_UIGroud.transform.FindChild("LeftBtn_A").gameObject;
        LeftBtn_B = LeftDownBtn_UIGroud.transform.FindChild("LeftBtn_B").gameObject;
        CameraTog = transform.FindChild("CameraTog").gameObject;

        Factory_Model = GameObject.Find("Factory");
        upLuMian = new List<GameObject>();
        for (int i = 0; i < Factory_Model.transform.childCount; i++)
        {
            if (Factory_Model.transform.GetChild(i).name.Contains("Uplumian"))
            {
                upLuMian.Add(Factory_Model.transform.GetChild(i).gameObject);
            }
        }

        // CameraTog starts hidden. Its hover goes to ChangeIcon, while both side buttons use
        // OnHover; both forward to the same Singleton call.
        CameraTog.SetActive(false);
        UIEventListener.Get(LeftBtn_A).onClick = OnClickBut;
        UIEventListener.Get(LeftBtn_A).onHover = OnHover;

        UIEventListener.Get(LeftBtn_B).onClick = OnClickBut;
        UIEventListener.Get(LeftBtn_B).onHover = OnHover;

        UIEventListener.Get(CameraTog).onClick = OnClickBut;
        UIEventListener.Get(CameraTog).onHover = ChangeIcon;
    }

    private void Start()
    {
        // Runs after every Awake, so the RouteManager found in Init exists by now; ControlPath
        // later calls Show with the name "RouteManager".
        ShowPanelManager.Instance.panelList.Add(RouteManager);
    }

    /// <summary>
    /// Hides this menu's three panels and the three center popups, then empties the route list's
    /// ScrollView.
    /// </summary>
    public void CloseAllPanel()
    {
        SwitchRouteManager(false);
        SwitchLeftBtn_UIGroud(false);
        SwitchPoint_ShowGroud(false);
        CenterPopupManager.Instance.SwitchDetailsPanel(false);
        CenterPopupManager.Instance.SwitchAddPanel(false);
        CenterPopupManager.Instance.SwitchEditPanel(false);
        CleanAllData();
    }
    /// <summary>
    /// 清除所有数据
    /// </summary>
    public void CleanAllData()
    {
        Transform ScrollView = RouteManager.transform.FindChild("ScrollView");
        Singleton.Instance.Destruction(ScrollView);
    }

    /// <summary>
    /// 切换左边栏
    /// </summary>
    private void OnClickBut(GameObject btn)
    {
        // NGUI reports -1 for the left mouse button, so other buttons and touches are ignored.
        // Names without a case do nothing.
        if (UICamera.currentTouchID == -1)
        {
            switch (btn.name)
            {
                case "LeftBtn_A":
                    ControlPath();
                    break;
                case "CameraTog":
                    ChangingViews();
                    break;
                case "LeftBtn_B":
                    Back();
                    break;
            }
        }
    }

    /// <summary>
    /// Shows by scaling up to Vector3.one and hides by scaling down to zero. Only the hide tween
    /// passes doTweenClass.SwitchObject as its callback.
    /// </summary>
    public void SwitchLeftDownBtn_UIGroud(bool Switch)
    {
        if (Switch)
            doTweenClass.tweenLocal(LeftDownBtn_UIGroud, LeftDownBtn_UIGroud.transform.localScale, Vector3.one, 0.3f, null, Switch);
        else
            doTweenClass.tweenLocal(LeftDownBtn_UIGroud, LeftDownBtn_UIGroud.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, Switch);
    }

    /// <summary>
    /// Slides along x by the sprite width: with a width of 400, showing moves to x = 200 and hiding
    /// moves to x = -400.
    /// </summary>
    public void SwitchRouteManager(bool Switch)
    {
        if (Switch)
            doTweenClass.tweenPos(RouteManager, RouteManager.transform.localPosition, Vector3.right * (RouteManager.GetComponent<UISprite>().width / 2), 0.3f, null, Switch);
        else
            doTweenClass.tweenPos(RouteManager, RouteManager.transform.localPosition, Vector3.left * RouteManager.GetComponent<UISprite>().width, 0.3f, doTweenClass.SwitchObject, Switch);
    }

    public void SwitchLeftBtn_UIGroud(bool Switch)
    {
        // The division applies to the whole vector, so this gives the same half-width target as
        // SwitchRouteManager.
        if (Switch)
            doTweenClass.tweenPos(LeftBtn_UIGroud, LeftBtn_UIGroud.transform.localPosition, Vector3.right * (LeftBtn_UIGroud.GetComponent<UISprite>().width) / 2, 0.3f, null, Switch);
        else
            doTweenClass.tweenPos(LeftBtn_UIGroud, LeftBtn_UIGroud.transform.localPosition, Vector3.left * (LeftBtn_UIGroud.GetComponent<UISprite>().width), 0.3f, doTweenClass.SwitchObject, Switch);
    }

    public void SwitchPoint_ShowGroud(bool Switch)
    {
        if (Switch)
            doTweenClass.tweenLocal(Point_ShowGroud, Point_ShowGroud.transform.localScale, Vector3.one, 0.3f, null, Switch);
        else
            doTweenClass.tweenLocal(Point_ShowGroud, Point_ShowGroud.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, Switch);
    }

    /// <summary>
    /// 返回编辑
    /// </summary>
    private void Back()
    {
        CameraStateManager.Instance.ChangeState<CameraStateLock>();
        PathManager.Instance.Add_point = false;
        doTweenClass.tweenLocal(TempPanel, TempPanel.transform.localScale, Vector3.one, 0.3f, null, true);
        SwitchLeftDownBtn_UIGroud(false);
        if (Singleton.Instance.CurrentLineNode.Count > 0)
        {
            // The Count > 0 guard is not needed, because an empty list simply skips the loop.
            for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count; i++)
            {
                if (Singleton.Instance.CurrentLineNode[i].GetComponent<Drag>() != null)
                {
                    Destroy(Singleton.Instance.CurrentLineNode[i].GetComponent<Drag>());
                }
            }
        }           
    }
    /// <summary>
    /// 路线管理面板
    /// </summary>
    public void ControlPath()
    {
        // PathPanel is added only once, so repeated opens reuse the same component.
        if (!RouteManager.GetComponent<PathPanel>())
        {
            RouteManager.AddComponent<PathPanel>();
        }
        // Resets the buttons through Singleton, slides the route list in and the button bar out,
        // then registers the panel as shown and locks the camera.
        Singleton.Instance.ResetBtn();
        SwitchRouteManager(true);
        SwitchLeftBtn_UIGroud(false);
        ShowPanelManager.Instance.Show("RouteManager");
        CameraStateManager.Instance.ChangeState<CameraStateLock>();
    }

    /// <summary>
    /// 切换视角
    /// </summary>
    private void ChangingViews()
    {
        // The label text itself holds the view state. Reading "巡视视角" switches it and calls
        // ChangeFollow; any other text only sets the label back to "巡视视角".
        if (CameraTog.transform.FindChild("Label").GetComponent<UILabel>().text.Equals("巡视视角"))
        {
            CameraTog.transform.FindChild("Label").GetComponent<UILabel>().text = "全貌视角";
            Camera.main.GetComponent<CameraStatePatrol>().ChangeFollow();
        }
        else
        {
            CameraTog.transform.FindChild("Label").GetComponent<UILabel>().text = "巡视视角";
        }
    }

    /// <summary>
    /// Unlike Back, this destroys the node objects themselves and clears both Singleton lists.
    /// TextureNode is a list of lists, so each inner list's objects are destroyed before the outer
    /// list is emptied.
    /// </summary>
    public void Clean()
    {
        if (Singleton.Instance.CurrentLineNode.Count > 0)
        {
            for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count; i++)
            {
                Destroy(Singleton.Instance.CurrentLineNode[i]);
            }
            Singleton.Instance.CurrentLineNode.Clear();
        }
        if (Singleton.Instance.TextureNode.Count > 0)
        {
            for (int i = 0; i < Singleton.Instance.TextureNode.Count; i++)
            {
                for (int j = 0; j < Singleton.Instance.TextureNode[i].Count; j++)
                {
                    Destroy(Singleton.Instance.TextureNode[i][j]);
                }
            }
            Singleton.Instance.TextureNode.Clear();
        }
    }
    public void FadeOutTips()
    {
        // Fades the tip's alpha to 0 over 0.5 s and passes SwitchObject with false as the
        // completion callback.
        doTweenClass.tweenAlpha(showTips, Color.white, 0, 0.5f, doTweenClass.SwitchObject, false);
    }
    void FadeInTips()
    {
        doTweenClass.tweenAlpha(showTips, Color.white, 1, 0.25f, null, true); 
    }
    /// <summary>
    /// 保存提示。
    /// </summary>
    public void theShowTips(string result)
    {
        showTipsLabel.text = result;
        FadeInTips();
        TimerClass.Get(showTips).SetHigTime(2, 0, FadeOutTips);
    }
    /// <summary>
    /// Removes every "f" first, then splits on "@" or ","; if both appear, the comma split runs
    /// last and wins. For example, "0.5f,1f,0.2f" becomes "0.5,1,0.2" and then (0.5, 1, 0.2, 1).
    /// Alpha is always 1, and a string with neither separator returns Vector4.one.
    /// </summary>
    public Vector4 ConversionColor(string _color)
    {
        Vector4 Color = Vector4.one;
        if (_color.Contains("f"))
        {
            _color = _color.Replace("f", string.Empty);
        }
        if (_color.Contains("@"))
        {
            // Fewer than three parts after splitting makes the index throw, and a part that is not
            // numeric makes float.Parse throw.
            Color = new Vector4(float.Parse(_color.Split('@')[0]), float.Parse(_color.Split('@')[1]), float.Parse(_color.Split('@')[2]), 1);
        }
        if (_color.Contains(","))
        {
            Color = new Vector4(float.Parse(_color.Split(',')[0]), float.Parse(_color.Split(',')[1]), float.Parse(_color.Split(',')[2]), 1);
        }
        return Color;
    }
    /// <summary>
    /// Maps a name to a component type and destroys that component on go if it has one; an unknown
    /// name does nothing.
    /// </summary>
    public void DestroyScript(string Script, GameObject go)
    {
        switch (Script)
        {
            case "RouteDetailsPanel":
                if (go.GetComponent<RouteDetailsPanel>() != null)
                {
                    Destroy(go.GetComponent<RouteDetailsPanel>());
                }
                break;
            case "RouteAddPanel":
                if (go.GetComponent<RouteAddPanel>() != null)
                {
                    Destroy(go.GetComponent<RouteAddPanel>());
                }
                break;
            case "RouteEditPanel":
                if (go.GetComponent<RouteEditPanel>() != null)
                {
                    Destroy(go.GetComponent<RouteEditPanel>());
                }
                break;
            case "DompleteData":
                if (go.GetComponent<DompleteData>() != null)
                {
                    Destroy(go.GetComponent<DompleteData>());
                }
                break;
            case "CloseLuMian":
                if (go.GetComponent<CloseLuMian>() != null)
                {
                    Destroy(go.GetComponent<CloseLuMian>());
                }
                break;
            case "NavMeshAgent":
                if (go.GetComponent<UnityEngine.NavMeshAgent>() != null)
                {
                    Destroy(go.GetComponent<UnityEngine.NavMeshAgent>());
                }
                break;

        }
    }

    /// <summary>
    /// True sets the z-rotation to 0 and false flips the icon by 180 degrees.
    /// </summary>
    public void RotateIcon(GameObject Icon, bool Value)
    {
        if (Value)
        {
            Icon.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            Icon.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }
    }

    /// <summary>
    /// Labels are matched by their GameObject name. A field is rejected when it is empty, still
    /// shows its placeholder or shows "-", and labels with other names are ignored.
    /// </summary>
    public bool YesAndNoSave(List<UILabel> Info, int iCount)
    {
        for (int i = 0; i < Info.Count; i++)
        {
            // The first failing field shows its tip and returns false at once, so only one tip
            // appears at a time, in list order.
            if ((Info[i].name.Equals("Name") && string.IsNullOrEmpty(Info[i].text)) || (Info[i].name.Equals("Name") && Info[i].text.Equals("请输入路线名称")) || (Info[i].name.Equals("Name") && Info[i].text.Equals("-")))
            {
                theShowTips("路线名称不能为空，请输入路线名称");
                return false;
            }
            if ((Info[i].name.Equals("PersonName") && string.IsNullOrEmpty(Info[i].text)) || (Info[i].name.Equals("PersonName") && Info[i].text.Equals("请选择负责人")) || (Info[i].name.Equals("PersonName") && Info[i].text.Equals("-")))
            {
                theShowTips("负责人不能为空，请选择负责人姓名。");
                return false;
            }
            if ((Info[i].name.Equals("Type") && string.IsNullOrEmpty(Info[i].text)) || (Info[i].name.Equals("Type") && Info[i].text.Equals("请选择路线类型")) || (Info[i].name.Equals("Type") && Info[i].text.Equals("-")))
            {
                theShowTips("路线类型不能为空，请选择路线类型。");
                return false;
            }
            if ((Info[i].name.Equals("State") && string.IsNullOrEmpty(Info[i].text)) || (Info[i].name.Equals("State") && Info[i].text.Equals("请选择路线状态")) || (Info[i].name.Equals("State") && Info[i].text.Equals("-")))
            {
                theShowTips("路线状态不能为空，请选择路线的状态。");
                return false;
            }
            if ((Info[i].name.Equals("Describe") && string.IsNullOrEmpty(Info[i].text)) || (Info[i].name.Equals("Describe") && Info[i].text.Equals("请输入路线描述")) || (Info[i].name.Equals("Describe") && Info[i].text.Equals("-")))
            {
                theShowTips("路线描述不能为空，请输入路线的描述。");
                return false;
            }
            if ((Info[i].name.Equals("Point_Name") && string.IsNullOrEmpty(Info[i].text)) || (Info[i].name.Equals("Point_Name") && Info[i].text.Equals("请输入路线点名称")) || (Info[i].name.Equals("Point_Name") && Info[i].text.Equals("-")))
            {
                theShowTips("路线点名称不能为空,请输入路线点名称");
                return false;
            }
            if ((Info[i].name.Equals("Pointdescribe") && string.IsNullOrEmpty(Info[i].text)) || (Info[i].name.Equals("Pointdescribe") && Info[i].text.Equals("请输入路线点描述")) || (Info[i].name.Equals("Pointdescribe") && Info[i].text.Equals("-")))
            {
                theShowTips("路线点描述不能为空，请输入路线点描述");
                return false;
            }
        }
        // Runs only after every label passes, and an empty Info list reaches it directly. A route
        // needs at least two points: an iCount of 1 fails and 2 passes.
        if (iCount <= 1)
        {
            theShowTips("路线点数量不能过少，请增加路线点的数量。");
            return false;
        }
        return true;
    }
    /// <summary>
    /// 触发Onhover确定鼠标是否隐藏
    /// </summary>
    public void ChangeIcon(GameObject go, bool isOver)
    {
        // Passes the hover state on to Singleton.InMouse; OnHover below does the same for the side
        // buttons.
        Singleton.Instance.InMouse(isOver);
    }
    /// <summary>
    /// 触发Onhover确定鼠标是否隐藏
    /// </summary>
    public void OnHover(GameObject go, bool isOver)
    {
        Singleton.Instance.InMouse(isOver);
    }
}
