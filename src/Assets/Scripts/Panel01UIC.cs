/*
 * Builds and drives a scrollable device list inside an NGUI panel. Awake wires the close button
 * and caches two sibling popups under the parent. OnEnable scrolls the list back to its start.
 * InitAllData turns each DeviceInfo record in Singleton.Instance.allInfo into a row of labels and
 * three icons. Each icon's GameObject name carries the record's type and AutoId, so the click
 * handlers read the record from the clicked object alone. Opening the details or QR popup hides
 * this panel and hands the popup this panel's GameObject.
 */
using UnityEngine;

public class Panel01UIC : MonoBehaviour {
    private CreateObject createObject;
    private MouseDown1 mouseDown1;
    private MouseDown1_1 mouseDown1_1;
    public GameObject itemParent;//items

    /// <summary>
    /// Details popup, the sibling named p1 under the parent; OnClickLabel shows it.
    /// </summary>
    private GameObject Tanchuang;//弹窗
    /// <summary>
    /// QR-code popup, the sibling named p1-1; OnClickTexture shows it.
    /// </summary>
    private GameObject Tanchuang2;//弹窗2
    private GameObject closeBtn;//关闭按钮
    /// <summary>
    /// The parent object, passed on as the whole panel group by the close button and the locate
    /// icons.
    /// </summary>
    private GameObject BigBG;
    void Awake()
    {
        Init();
    }
    void Init()
    {
        // Both popups are found under the parent, so this panel, p1 and p1-1 must be siblings. If
        // a name is missing, FindChild returns null and the .gameObject access throws here in
        // Awake.
        BigBG = transform.parent.gameObject;
        Tanchuang = BigBG.transform.FindChild("p1").gameObject;
        Tanchuang2 = BigBG.transform.FindChild("p1-1").gameObject;
        closeBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeBtn).onClick = new UIEventListener.VoidDelegate(onClickBtn);//关闭界面事件
        UIEventListener.Get(closeBtn).onHover = new UIEventListener.BoolDelegate(OnHover);
    }
    void onClickBtn(GameObject go)
    {
        // In NGUI a touch ID of -1 is the left mouse button, so right or middle clicks and touches
        // do nothing.
        if (UICamera.currentTouchID == -1)
        {
            // Closes the whole parent group through ShowPanelManager, then runs ResetBtn.
            Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager>().Close(BigBG);
            Singleton.Instance.ResetBtn();
          
        }
        
    }
    void OnHover(GameObject go, bool isOver)
    {
        // Reports to the singleton whether the pointer is over the close button.
        Singleton.Instance.InMouse(isOver);
    }
    void OnEnable()
    {
        // Falls back to the child named ScrollView when nothing was assigned in the Inspector.
        if (itemParent == null)
        {
            itemParent = transform.FindChild("ScrollView").gameObject;
        }
        
        // ResetPosition runs first, and the fixed position and zero clip offset are set after it.
        // A list scrolled earlier therefore reopens at the same start each time the panel is
        // enabled.
        itemParent.GetComponent<UIScrollView>().ResetPosition();
        itemParent.transform.localPosition = new Vector3(-12f, -40f, 0);
        itemParent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }
    public void InitAllData()
    {
        // Row counter that grows only for DeviceInfo records; it sets both the row height and
        // whether a separator is drawn.
        int i = 0;
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        // With no data the list is left as it is.
        if (Singleton.Instance.allInfo != null)
        {
            foreach (var Item in Singleton.Instance.allInfo)
            {
                if (Item.type == MyPreType.DeviceInfo)
                {
                    // An empty GameObject acts as the row. SetParent keeps the world position, so
                    // scale and local position are set explicitly after it.
                    GameObject items = new GameObject();
                    items.GetComponent<Transform>().SetParent(itemParent.transform);
                    items.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
                    items.name = "sbd";
                    // Post-increment: the first row sits at y 150, the second at 120, the third at
                    // 90, 30 units apart going down.
                    items.GetComponent<Transform>().localPosition = new Vector3(-180f, -30 * i++ + 150f, 0);

                    //设备名字
                    GameObject name = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 250, 60, Vector3.one * 0.35f, Vector3.left * 68f, 36, NGUIText.Alignment.Left);
                    // Each text is passed through Singleton.Instance.JieDuan together with the
                    // label that will show it.
                    name.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Item.name, name.GetComponent<UILabel>());
                    //编号
                    GameObject sbbh = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 250, 60, Vector3.one * 0.35f, Vector3.right * 41f, 36, NGUIText.Alignment.Center);
                    sbbh.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Item.DeviceSysNum, sbbh.GetComponent<UILabel>());
                    //型号
                    GameObject sbxh = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 250, 60, Vector3.one * 0.35f, Vector3.right * 150f, 36, NGUIText.Alignment.Center);
                    sbxh.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Item.DeviceSpecifications, sbxh.GetComponent<UILabel>());
                    //状态
                    GameObject sbzt = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 216, 60, Vector3.one * 0.35f, Vector3.right * 236f, 36, NGUIText.Alignment.Center);
                    sbzt.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Item.DeviceState.ToString(), sbzt.GetComponent<UILabel>()); ;
                    //生产日期
                    GameObject scrq = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 250, 60, Vector3.one * 0.35f, Vector3.right * 331.5f, 36, NGUIText.Alignment.Center);
                    // The purchase date goes through JieDuan first, then through DateTruncation
                    // with the tag 日期.
                    scrq.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(Item.DevicePurchaseDate, scrq.GetComponent<UILabel>()),"日期");

                    //详细说明
                    GameObject xxsm = createObject.CreateSprite("Prefabs/Details", items.transform, "详情", Vector3.one, Vector3.right * 405, 20, 20, UIBasicSprite.Type.Simple, true);
                    // The name format type|AutoId| lets OnClickLabel, OnClickTexture and OnClickDW
                    // pass the record key on through go.name.
                    xxsm.name = Item.type + "|" + Item.AutoId + "|";
                    UIEventListener.Get(xxsm).onClick = new UIEventListener.VoidDelegate(OnClickLabel);
                    UIEventListener.Get(xxsm).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);

                    //二维码
                    GameObject erwm = createObject.CreateSprite("Prefabs/Details", items.transform, "二维码", Vector3.one, Vector3.right * 434, 20, 20, UIBasicSprite.Type.Simple, true);
                    erwm.name = Item.type + "|" + Item.AutoId + "|";
                    UIEventListener.Get(erwm).onClick = new UIEventListener.VoidDelegate(OnClickTexture);
                    UIEventListener.Get(erwm).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);

                    //定位
                    GameObject dw = createObject.CreateSprite("Prefabs/Details", items.transform, "定位", Vector3.one, Vector3.right * 463, 20, 20, UIBasicSprite.Type.Simple, true);
                    dw.name = Item.type + "|" + Item.AutoId + "|";
                    UIEventListener.Get(dw).onClick = new UIEventListener.VoidDelegate(OnClickDW);
                    UIEventListener.Get(dw).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);

                    //分割线
                    if (i > 1)
                    {
                        createObject.CreateSprite("Prefabs/Details", items.transform, "线", Vector3.one, new Vector3(183, 14f, 0), 590, 31, UIBasicSprite.Type.Sliced, false);
                    }

                }
            }

        }


    }
    void OnClickDW(GameObject go)//定位图标点击事件
    {
        // Hands the icon and the parent group to DWMiniModel, then tells ShowPanelManager which
        // icon was clicked.
        if (UICamera.currentTouchID == -1)
        {
            Singleton.Instance.DWMiniModel(go, BigBG);
            ShowPanelManager.Instance.ClickBtn(go);
        }
        
    }
    void OnClickLabel(GameObject go)//详情图标跳转
    {
        if (UICamera.currentTouchID == -1)
        {
            // The MouseDown1 component is looked up on first use and cached in the field.
            if (mouseDown1 == null)
            {
                mouseDown1 = transform.parent.FindChild("p1").GetComponent<MouseDown1>();
            }
            // The popup is filled before it is shown and receives this panel's GameObject.
            mouseDown1.ShowItAll(go.name, gameObject);
            Tanchuang.SetActive(true);
            // This panel is hidden while the popup is open. Enabling it again later re-runs
            // OnEnable and resets the scroll.
            gameObject.SetActive(false);
            ShowPanelManager.Instance.ClickBtn(go);
            // The icon is hidden under the pointer, so the over-flag is cleared here directly
            // rather than through a hover exit.
            Singleton.Instance.InMouse(false);
        }
    }
    void OnClickTexture(GameObject go)//二维码图标点击事件
    {
        if (UICamera.currentTouchID == -1)
        {
            if (mouseDown1_1 == null)
            {
                mouseDown1_1 = transform.parent.FindChild("p1-1").GetComponent<MouseDown1_1>();//二维码信息弹窗
            }
            // Same flow as OnClickLabel, using the MouseDown1_1 component on p1-1.
            mouseDown1_1.ShowItAll(go.name, gameObject);
            Tanchuang2.SetActive(true);
            gameObject.SetActive(false);
            ShowPanelManager.Instance.ClickBtn(go);
            Singleton.Instance.InMouse(false);
        }
    }
    void OnHoverBtn(GameObject go, bool Switch)
    {
        // Hover enter and exit on any row icon are forwarded to iconNameClass with the icon
        // object.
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
