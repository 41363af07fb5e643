/*
 * Builds a scrollable list of HiddenDangerInfo records in an NGUI panel. Each record gets one row
 * with content, level, state and inspection date, plus details, rectification and locate icons.
 * Awake caches the two sibling popups p3 and p3-1 and wires the close button, and OnEnable returns
 * the list to its start. The details and rectification icons fill their popup from the icon's
 * name, show it and hide this panel, while the locate icon goes through
 * Singleton.Instance.DWMiniModel. The rectification icon's name carries Item.id, while the other
 * two carry Item.AutoId.
 */
using UnityEngine;

public class Panel03UIC : MonoBehaviour {
    private CreateObject createObject;
    public GameObject itemParent;//items

    /// <summary>
    /// Details popup p3, filled through its MouseDown3 component.
    /// </summary>
    private GameObject Tanchuang;//弹窗
    /// <summary>
    /// Rectification popup p3-1, filled through its MouseDown3_1 component.
    /// </summary>
    private GameObject Tanchuang2;//弹窗2
    private GameObject closeBtn;//关闭按钮
    private GameObject BigBG;
    void Awake()
    {
        Init();
    }
    void Init()
    {
        BigBG = transform.parent.gameObject;
        // The popups are siblings of this panel. If either name is missing, .gameObject on the
        // null FindChild result throws during Awake.
        Tanchuang = transform.parent.FindChild("p3").gameObject;
        Tanchuang2 = transform.parent.FindChild("p3-1").gameObject;
        closeBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeBtn).onClick = new UIEventListener.VoidDelegate(onClickBtn);//关闭界面事件
        UIEventListener.Get(closeBtn).onHover = new UIEventListener.BoolDelegate(OnHover);
    }
    void onClickBtn(GameObject go)
    {
        // -1 is NGUI's left mouse button; anything else is ignored.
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
        // The list is reset first, then pinned at (-12, -40) with a zero clip offset, so each
        // enable shows it from the top.
        itemParent.GetComponent<UIScrollView>().ResetPosition();
        itemParent.transform.localPosition = new Vector3(-12f, -40f, 0);
        itemParent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }
    public void InitAllData()
    {
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        // Counts only HiddenDangerInfo rows and drives the row height and the separator check.
        int i = 0;
        if (Singleton.Instance.allInfo != null)
        {
            foreach (var Item in Singleton.Instance.allInfo)
            {
                if (Item.type == MyPreType.HiddenDangerInfo)//隐患信息
                {
                    GameObject items = new GameObject();
                    items.GetComponent<Transform>().SetParent(itemParent.GetComponent<Transform>());
                    items.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
                    items.name = "yhd";
                    // Rows run down from y 150 in steps of 30: 150, 120 and 90 for the first three
                    // records.
                    items.GetComponent<Transform>().localPosition = new Vector3(-150f, -30 * i++ + 150f, 0);

                    //内容
                    GameObject name = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 400, 60, Vector3.one * 0.35f, Vector3.left * 55f, 36, NGUIText.Alignment.Left);
                    name.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Item.name, name.GetComponent<UILabel>()); ;
                    //级别
                    GameObject sbbh = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 150, 60, Vector3.one * 0.35f, Vector3.right * 60f, 36, NGUIText.Alignment.Center);
                    // Only up to the first two characters of the level are shown. Mathf.Min keeps
                    // Substring in range, so a one-character level stays whole and an empty one
                    // gives an empty string.
                    sbbh.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Item.HiddenDangerLevel.Substring(0,Mathf.Min(2, Item.HiddenDangerLevel.Length)), sbbh.GetComponent<UILabel>());//取前两位
                    //状态
                    GameObject sbxh = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 220, 60, Vector3.one * 0.35f, Vector3.right * 144f, 36, NGUIText.Alignment.Center);
                    sbxh.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Item.HiddenDangerState, sbxh.GetComponent<UILabel>());
                    //时间
                    GameObject sbzt = createObject.CreateLabel("Prefabs/Mylabel", items.transform, 350, 60, Vector3.one * 0.35f, Vector3.right * 246f, 36, NGUIText.Alignment.Center);
                    // Split(' ')[0] keeps the text before the first space, which drops anything
                    // after a space; a value without spaces passes whole. The result then goes
                    // through JieDuan and DateTruncation.
                    sbzt.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(Item.InspectionDate.Split(' ')[0], sbzt.GetComponent<UILabel>()), "日期");
                    //详细说明
                    GameObject xxsm = createObject.CreateSprite("Prefabs/Details", items.transform, "详情", Vector3.one, Vector3.right * 358, 20, 20, UIBasicSprite.Type.Simple, true);
                    xxsm.name = Item.type + "|" + Item.AutoId + "|";
                    UIEventListener.Get(xxsm).onClick = new UIEventListener.VoidDelegate(OnClickLabel);
                    UIEventListener.Get(xxsm).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);
                    //整改
                    GameObject zg = createObject.CreateSprite("Prefabs/Details", items.transform, "整改", Vector3.one, Vector3.right * 388, 20, 20, UIBasicSprite.Type.Simple, true);
                    // This icon uses Item.id instead of AutoId, so MouseDown3_1 receives a
                    // different key from the other two icons.
                    zg.name = Item.type + "|" + Item.id + "|";
                    UIEventListener.Get(zg).onClick = new UIEventListener.VoidDelegate(OnClickzg);
                    UIEventListener.Get(zg).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);
                    //地图定位
                    GameObject dw = createObject.CreateSprite("Prefabs/Details", items.transform, "定位", Vector3.one, Vector3.right * 418, 20, 20, UIBasicSprite.Type.Simple, true);
                    dw.name = Item.type + "|" + Item.AutoId + "|";
                    UIEventListener.Get(dw).onClick = new UIEventListener.VoidDelegate(OnClickDW);
                    UIEventListener.Get(dw).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);
                    //分割线
                    if (i > 1)
                    {
                        createObject.CreateSprite("Prefabs/Details", items.transform, "线", Vector3.one, new Vector3(149f, 14f, 0), 560, 31, UIBasicSprite.Type.Sliced, false);
                    }

                }
                
            }
            
        }
        
        
    }
    void OnClickDW(GameObject go)//定位图标点击事件
    {
        if (UICamera.currentTouchID == -1)
        {
            Singleton.Instance.DWMiniModel(go, BigBG);
            ShowPanelManager.Instance.ClickBtn(go);
        }
        
    }
    void OnClickLabel(GameObject go)//详情点击跳转
    {
        if (UICamera.currentTouchID == -1)
        {
            // The popup is filled before it is activated, and this panel is hidden while it is
            // open. The component is looked up on every click rather than cached.
            Tanchuang.GetComponent<MouseDown3>().ShowItAll(go.name,gameObject);
            Tanchuang.SetActive(true);
            gameObject.SetActive(false);
            ShowPanelManager.Instance.ClickBtn(go);
            // The icon disappears under the pointer, so the over-flag is cleared directly.
            Singleton.Instance.InMouse(false);
        }
        
    }
    void OnClickzg(GameObject go)//整改图标点击事件
    {
        if (UICamera.currentTouchID == -1)
        {
            // Same flow as OnClickLabel, using the rectification popup and its MouseDown3_1.
            Tanchuang2.GetComponent<MouseDown3_1>().ShowItAll(go.name, gameObject);
            Tanchuang2.SetActive(true);
            gameObject.SetActive(false);
            ShowPanelManager.Instance.ClickBtn(go);
            Singleton.Instance.InMouse(false);
        }
        
    }
    void OnHoverBtn(GameObject go, bool Switch)
    {
        // Hover on any row icon is forwarded to iconNameClass as enter or exit.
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
