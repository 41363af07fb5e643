/*
 * Manages a right-hand column of category buttons. Each button is renamed to a MyPreType key,
 * shown only when that key appears in AllSpecial02.SorReceive, and opens a matching panel through
 * ShowPanelManager when clicked. Awake sets the static Instance and creates the tween and icon
 * helpers. GetButtne must run next: it finds the child buttons, renames and wires them, and lays
 * them out through ShowRightBtn. Other panels call SwitchRightBtnPanel through Instance to slide
 * the column in or out.
 */
using System.Collections.Generic;
using UnityEngine;

public class RightBtnManager : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake is kept. Later instances do not replace it, although they still
    /// run Init.
    /// </summary>
    private static RightBtnManager instance;
    DoTweenClass doTweenClass;
    /// <summary>
    /// 当前按钮
    /// </summary>
    public GameObject TempBtn;
    public GameObject btnA, btnB, btnC, btnD, btnE, btnF;//按钮

    public GameObject btnT;

    /// <summary>
    /// The collider size InitBoxCollider gives every button.
    /// </summary>
    Vector3 BoxSize = new Vector3(65, 60, 0);

    public GameObject BtnBackGround;

    IconNameClass iconNameClass;
    /// <summary>
    /// Filled with btnT first and btnF last. This order, not the order of SorReceive, sets the
    /// top-to-bottom order in ShowRightBtn.
    /// </summary>
    public List<GameObject> btn;
    string strName;

    GameObject posOBJ;

    string strName1;

    GameObject PlaneClone;

    public static RightBtnManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Also forces the application into full screen.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Init();
        Screen.fullScreen = true;
    }

    void Init()
    {

        doTweenClass = new DoTweenClass();
        iconNameClass = new IconNameClass();

    }

    //生成按钮
    public void GetButtne()
    {
        BtnBackGround = transform.FindChild("BtnBackGround").gameObject;

        btn = new List<GameObject>();
        btnA = BtnBackGround.transform.Find("btnA").gameObject;
        btnB = BtnBackGround.transform.Find("btnB").gameObject;
        btnC = BtnBackGround.transform.Find("btnC").gameObject;
        btnD = BtnBackGround.transform.Find("btnD").gameObject;
        btnE = BtnBackGround.transform.Find("btnE").gameObject;
        btnF = BtnBackGround.transform.Find("btnF").gameObject;
        btnT = BtnBackGround.transform.Find("btnT").gameObject;

        // The buttons are renamed to category keys. Both the OnClickBut switch and the matching in
        // ShowRightBtn compare against these names.
        btnA.name = MyPreType.RiskPointInfo.ToString();
        btnB.name = MyPreType.HiddenDangerInfo.ToString();
        btnC.name = MyPreType.MajorHazardsInfo.ToString();
        btnD.name = MyPreType.MonitoringPointInfo.ToString();
        btnE.name = MyPreType.DangerOperAddressInfo.ToString();
        btnF.name = MyPreType.CameraInfo.ToString();
        btnT.name = MyPreType.DeviceInfo.ToString();
        btn.Add(btnT);
        btn.Add(btnA);
        btn.Add(btnB);
        btn.Add(btnC);
        btn.Add(btnD);
        btn.Add(btnE);
        btn.Add(btnF);

        Singleton.Instance.ResetBtn();//重置按钮的状态
        InitBoxCollider();
        UIEventListener.Get(btnA).onClick = OnClickBut;
        UIEventListener.Get(btnA).onHover = OnHover;
        UIEventListener.Get(btnB).onClick = OnClickBut;
        UIEventListener.Get(btnB).onHover = OnHover;
        UIEventListener.Get(btnC).onClick = OnClickBut;
        UIEventListener.Get(btnC).onHover = OnHover;
        UIEventListener.Get(btnD).onClick = OnClickBut;
        UIEventListener.Get(btnD).onHover = OnHover;
        UIEventListener.Get(btnE).onClick = OnClickBut;
        UIEventListener.Get(btnE).onHover = OnHover;
        UIEventListener.Get(btnF).onClick = OnClickBut;
        UIEventListener.Get(btnF).onHover = OnHover;
        UIEventListener.Get(btnT).onClick = OnClickBut;
        UIEventListener.Get(btnT).onHover = OnHover;
        ShowRightBtn();
    }

    void OnHover(GameObject go, bool isOver)
    {
        Singleton.Instance.InMouse(isOver);
    }
    //点击按钮委托
    void OnClickBut(GameObject go)
    {
        // In NGUI a touch id of -1 is the left mouse button, so right clicks, middle clicks and
        // touches are ignored.
        if (UICamera.currentTouchID == -1)
        {
            // Each category case shows its own panel, passes the button to Singleton's ResetBtn
            // and CloseBtn, and remembers it as TempBtn.
            switch (go.name)
            {
                case "CameraInfo":
                    ShowPanelManager.Instance.Show("panel02");
                    Singleton.Instance.ResetBtn(go);//点击哪个按钮选构建哪个按钮

                    Singleton.Instance.CloseBtn(go);
                    TempBtn = go;
                    break;
                case "HiddenDangerInfo":
                    ShowPanelManager.Instance.Show("panel03");
                    Singleton.Instance.ResetBtn(go);//点击哪个按钮选构建哪个按钮

                    Singleton.Instance.CloseBtn(go);
                    TempBtn = go;
                    break;
                case "MajorHazardsInfo":
                    ShowPanelManager.Instance.Show("panel04");
                    Singleton.Instance.ResetBtn(go);//点击哪个按钮选构建哪个按钮

                    Singleton.Instance.CloseBtn(go);
                    TempBtn = go;
                    break;
                case "MonitoringPointInfo":
                    ShowPanelManager.Instance.Show("panel05");
                    Singleton.Instance.ResetBtn(go);//点击哪个按钮选构建哪个按钮

                    Singleton.Instance.CloseBtn(go);
                    TempBtn = go;
                    break;
                case "DangerOperAddressInfo":
                    ShowPanelManager.Instance.Show("panel06");
                    Singleton.Instance.ResetBtn(go);//点击哪个按钮选构建哪个按钮

                    Singleton.Instance.CloseBtn(go);
                    TempBtn = go;
                    break;
                case "RiskPointInfo":
                    ShowPanelManager.Instance.Show("panel07");
                    Singleton.Instance.ResetBtn(go);//点击哪个按钮选构建哪个按钮

                    Singleton.Instance.CloseBtn(go);
                    TempBtn = go;
                    break;
                case "DeviceInfo":
                    ShowPanelManager.Instance.Show("panel01");
                    Singleton.Instance.ResetBtn(go);//点击哪个按钮选构建哪个按钮

                    Singleton.Instance.CloseBtn(go);
                    TempBtn = go;
                    break;
                default:
                    break;
            }
        }
    }

    void InitBoxCollider()
    {
        btnA.gameObject.GetComponent<BoxCollider>().size = BoxSize;
        btnB.gameObject.GetComponent<BoxCollider>().size = BoxSize;
        btnC.gameObject.GetComponent<BoxCollider>().size = BoxSize;
        btnD.gameObject.GetComponent<BoxCollider>().size = BoxSize;
        btnE.gameObject.GetComponent<BoxCollider>().size = BoxSize;
        btnF.gameObject.GetComponent<BoxCollider>().size = BoxSize;
        btnT.gameObject.GetComponent<BoxCollider>().size = BoxSize;
    }

    /// <summary>
    /// 显示按钮
    /// </summary>
    public void ShowRightBtn()
    {
        // The background height is count * 60 + 30, and buttons are placed at x = -35, y = height
        // / 2 - 30 - m * 62. With three keys, the height is 210 and the buttons sit at y = 75, 13
        // and -49.
        if (AllSpecial02.SorReceive != null && AllSpecial02.SorReceive.Count > 0)
        {
            int m = 0;
            BtnBackGround.transform.localPosition = Vector3.zero;
            BtnBackGround.GetComponent<UISprite>().height = AllSpecial02.SorReceive.Count * 60 + 30;
            for (int i = 0; i < btn.Count; i++)
            {
                // A button is hidden for each key it fails to match. When it finds its key, it is
                // shown, placed and the loop stops. A button that matches no key therefore ends up
                // hidden.
                foreach (string item in AllSpecial02.SorReceive)
                {
                    if (btn[i].name.Equals(item))
                    {
                        // The separator named "Line" is hidden on the button that matches the last
                        // SorReceive key. Nothing here turns it back on.
                        if (AllSpecial02.SorReceive[AllSpecial02.SorReceive.Count - 1].Equals(btn[i].name))
                        {
                            btn[i].transform.FindChild("Line").gameObject.SetActive(false);
                        }
                        btn[i].SetActive(true);
                        btn[i].transform.localPosition = new Vector3(-35, BtnBackGround.GetComponent<UISprite>().height / 2 - 30 - m * 62, 0);
                        m++;
                        break;
                    }
                    else
                    {
                        btn[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            // With no keys, the column slides out, the background moves 100 units right and every
            // button is hidden.
            SwitchRightBtnPanel(false);
            BtnBackGround.transform.localPosition = Vector3.right * 100;
            for (int i = 0; i < btn.Count; i++)
            {
                btn[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Showing tweens the background to the origin over 0.3 seconds. Hiding tweens it right by its
    /// own width, with SwitchObject as the completion callback.
    /// </summary>
    public void SwitchRightBtnPanel(bool Switch)
    {
        if (Switch)
        {
            doTweenClass.tweenPos(BtnBackGround, BtnBackGround.transform.localPosition,
                    Vector3.zero, 0.3f, null, Switch);
        }
        else
        {
            doTweenClass.tweenPos(BtnBackGround, BtnBackGround.transform.localPosition,
                Vector3.right * BtnBackGround.GetComponent<UISprite>().width, 0.3f, doTweenClass.SwitchObject, Switch);
        }
    }

}
