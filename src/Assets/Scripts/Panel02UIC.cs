/*
 * Builds a two-column grid of camera cards in an NGUI scroll view from the CameraInfo records in
 * Singleton.Instance.allInfo. Awake wires the close button to close the parent group, and OnEnable
 * resets the scroll view to its start. Each card shows a running sequence number, the install
 * address and the manufacturer. It also has a pulsing video icon and a pulsing locate icon whose
 * names carry type|AutoId|. The video icon calls a JavaScript function in the hosting web page,
 * and the locate icon goes through Singleton.Instance.DWMiniModel.
 */
using UnityEngine;

public class Panel02UIC : MonoBehaviour {
    private CreateObject createObject;

    public GameObject itemParent;//items

    private GameObject closeBtn;//关闭按钮
    /// <summary>
    /// Parent object, closed as a whole by the close button and passed to DWMiniModel.
    /// </summary>
    private GameObject BigBG;
    void Awake()
    {
        Init();
    }
    void Init()
    {
        
        // No popups are looked up here, because video clicks leave the Unity scene through
        // Application.ExternalCall.
        BigBG = transform.parent.gameObject;
        closeBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeBtn).onClick = new UIEventListener.VoidDelegate(onClickBtn);//关闭界面事件
        UIEventListener.Get(closeBtn).onHover = new UIEventListener.BoolDelegate(OnHover);
    }
    void onClickBtn(GameObject go)
    {
        // -1 is NGUI's left mouse button; other buttons and touches are ignored.
        if (UICamera.currentTouchID == -1)
        {
            Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager>().Close(BigBG);
            Singleton.Instance.ResetBtn();
            
        }
    }
    void OnHover(GameObject go, bool isOver)
    {
        Singleton.Instance.InMouse(isOver);
    }
    void OnEnable()
    {
        if (itemParent == null)
        {
            itemParent = transform.FindChild("ScrollView").gameObject;
        }
        // ResetPosition runs first, then a fixed local position of (0, -23) and a zero clip offset
        // are set. The grid therefore reopens at its top each time the panel is enabled.
        itemParent.GetComponent<UIScrollView>().ResetPosition();
        itemParent.transform.localPosition = new Vector3(0f, -23f, 0);
        itemParent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }
    public void InitAllData()
    {
        
        // j counts CameraInfo records from 1 and serves as both the shown sequence number and the
        // column selector; k is the current grid row.
        int j = 0;
        int k = 0;
       
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        if (Singleton.Instance.allInfo != null)
        {
            foreach (var Item in Singleton.Instance.allInfo)
            {
                
                if (Item.type == MyPreType.CameraInfo)//摄像机信息
                {
                    j++;
                    // The card frame is made directly under itemParent, and its initial position
                    // is replaced just below.
                    GameObject items = createObject.CreateSprite("Prefabs/Details", itemParent.transform, "框", Vector3.one, new Vector3(183, 14f, 0), 290, 160, UIBasicSprite.Type.Sliced, false);
                    items.name = "camera";
                    // Odd j goes to the left column and even j to the right, and k advances after
                    // each right card. So j=1 sits at (-148, 88), j=2 at (148, 88), j=3 at (-148,
                    // -80) and j=4 at (148, -80).
                    if (j % 2 != 0)
                    {
                        items.GetComponent<Transform>().localPosition = new Vector3(-148f, 88 - k * 168f, 0);
                     
                    }
                    else
                    {
                        items.GetComponent<Transform>().localPosition = new Vector3(148, 88 - k * 168f, 0);
                        k++;
                    }
                    //序号标题
                    GameObject name = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 220, 48, Vector3.one * 0.4f, new Vector3(-85f, 50f, 1), 36, NGUIText.Alignment.Right);
                    // Caption labels are fixed text at x -85, and the matching values sit at x 60
                    // on the same y.
                    name.GetComponent<UILabel>().text = "序号";
                    //序号
                    GameObject sbbh = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 400, 60, Vector3.one * 0.35f, new Vector3(60f, 50f, 1), 36, NGUIText.Alignment.Center);
                    // The number shown is the card's position among the camera records, not a
                    // field of the record.
                    sbbh.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(j.ToString(), sbbh.GetComponent<UILabel>());
                    //安装位置
                    GameObject azwz = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 220, 60, Vector3.one * 0.4f, new Vector3(-85f, 20f, 1), 36, NGUIText.Alignment.Right);
                    azwz.GetComponent<UILabel>().text = "安装位置";
                    //地点
                    GameObject dd = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 400, 60, Vector3.one * 0.35f, new Vector3(60f, 20f, 1), 36, NGUIText.Alignment.Center);
                    dd.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Item.Address, dd.GetComponent<UILabel>());
                    //生产厂家
                    GameObject scsj = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 220, 60, Vector3.one * 0.4f, new Vector3(-85f, -10f, 1), 36, NGUIText.Alignment.Right);
                    scsj.GetComponent<UILabel>().text = "生产厂家";
                    //厂家名称
                    GameObject sccj = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 400, 60, Vector3.one * 0.35f, new Vector3(60f, -10f, 1), 36, NGUIText.Alignment.Center);
                    sccj.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Item.Manufactor, sccj.GetComponent<UILabel>());

                    //视频
                    GameObject sp = createObject.CreateSprite("Prefabs/Details", items.transform, "视频", Vector3.one, new Vector3(-60, -45f, 1), 25, 25, UIBasicSprite.Type.Simple, true);
                    // type|AutoId| is the string passed on when the icon is clicked.
                    sp.name = Item.type + "|" + Item.AutoId + "|";
                    UIEventListener.Get(sp).onClick = new UIEventListener.VoidDelegate(OnClickLabel);
                    UIEventListener.Get(sp).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);
                    // A TweenScale in PingPong style over 0.6 seconds makes the icon pulse back
                    // and forth toward 1.2 times its size.
                    sp.AddComponent<TweenScale>();
                    sp.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
                    sp.GetComponent<TweenScale>().duration = 0.6f;
                    sp.GetComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
                    //定位
                    GameObject dw = createObject.CreateSprite("Prefabs/Details", items.transform, "定位", Vector3.one, new Vector3(60, -45f, 1), 20, 20, UIBasicSprite.Type.Simple, true);
                    dw.name = Item.type + "|" + Item.AutoId + "|";
                    UIEventListener.Get(dw).onClick = new UIEventListener.VoidDelegate(OnClickDW);
                    UIEventListener.Get(dw).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);
                    dw.AddComponent<TweenScale>();
                    dw.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
                    dw.GetComponent<TweenScale>().duration = 0.6f;
                    dw.GetComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);

                    //横线
                    createObject.CreateSprite("Prefabs/Details", items.transform, "线", Vector3.one, new Vector3(-15f, 38, 1), 210, 31, UIBasicSprite.Type.Sliced, false);
                    createObject.CreateSprite("Prefabs/Details", items.transform, "线", Vector3.one, new Vector3(-15f, 8f, 1), 210, 31, UIBasicSprite.Type.Sliced, false);
                    createObject.CreateSprite("Prefabs/Details", items.transform, "线", Vector3.one, new Vector3(-15f, -23f, 1), 210, 31, UIBasicSprite.Type.Sliced, false);
                            
                }
               

            }
        }


    }
    void OnClickDW(GameObject go)//定位图标点击事件
    {
        if (UICamera.currentTouchID == -1)
        {
            // Gives the icon and the parent group to DWMiniModel, then reports the click to
            // ShowPanelManager.
            Singleton.Instance.DWMiniModel(go, BigBG);
            ShowPanelManager.Instance.ClickBtn(go);
        }
        
    }
    void OnClickLabel(GameObject go)//视频图标点击事件
    {
        if (UICamera.currentTouchID == -1)
        {
            // Application.ExternalCall runs the named JavaScript function in the page hosting the
            // Unity web build. It passes the camera type and the icon name with its AutoId.
            Application.ExternalCall("OpenWindow", MyPreType.CameraInfo, go.name);
            ShowPanelManager.Instance.ClickBtn(go);
            // Clears the pointer-over flag right after the click, without waiting for a hover
            // exit.
            Singleton.Instance.InMouse(false);
        }
        
    }
    void OnHoverBtn(GameObject go, bool Switch)
    {
        // Hover on a video or locate icon is forwarded to iconNameClass as enter or exit.
        if (Switch == true)
        {
            ShowPanelManager.Instance.iconNameClass.MouseEnter(go);
        }
        else
        {
            ShowPanelManager.Instance.iconNameClass.MouseExit(go);
        }
    }
}
