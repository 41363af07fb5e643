/*
 * Builds and runs a scrolling list of the DangerOperAddressInfo records in
 * Singleton.Instance.allInfo. Awake finds the parent BigBG, its child "p6" and the close button.
 * OnEnable rewinds the scroll view. InitAllData adds one row per record with the name, DangerType,
 * address and ApprovalPerson, plus the "详情" and "定位" sprites. Each sprite's name carries type and
 * AutoId: "详情" hands it to MouseDown6 on p6 and hides this panel, and "定位" passes the sprite and
 * BigBG to DWMiniModel.
 */
using UnityEngine;

public class Panel06UIC : MonoBehaviour
{
    CreateObject createObject;
    public GameObject itemParent;

    GameObject Tanchuang;
    GameObject BigBG;
    GameObject closeBtn;
    void Awake()
    {
        Init();
    }
    void Init()
    {
        BigBG = transform.parent.gameObject;
        // "p6" is looked up under BigBG, so it is a sibling of this panel; if it is missing, Awake
        // throws on .gameObject.
        Tanchuang = BigBG.transform.FindChild("p6").gameObject;
        closeBtn = transform.FindChild("Close").gameObject;

        UIEventListener.Get(closeBtn).onClick = new UIEventListener.VoidDelegate(onClickBtn);
        UIEventListener.Get(closeBtn).onHover = new UIEventListener.BoolDelegate(OnHover);
    }

    void onClickBtn(GameObject go)
    {
        // NGUI uses touch ID -1 for the left mouse button, so only left clicks close the panel;
        // the other handlers use the same guard.
        if (UICamera.currentTouchID == -1)
        {
            // Closing targets the parent BigBG through ShowPanelManager, then the Singleton
            // buttons are reset.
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
        // An inspector-assigned itemParent is kept; otherwise the child "ScrollView" must exist.
        if (itemParent == null)
        {
            itemParent = transform.FindChild("ScrollView").gameObject;
        }
        // Each enable returns the scroll view to (-12,-40) with zero clip offset, so the list
        // always opens from the same place.
        itemParent.GetComponent<UIScrollView>().ResetPosition();
        itemParent.transform.localPosition = new Vector3(-12, -40, 0);
        itemParent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }

    public void InitAllData()
    {
        // Zero-based row index; rows sit 30 units apart starting at y=150.
        int line = 0;
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        // Nothing is built when allInfo is null, and records of any other type take no row.
        if (Singleton.Instance.allInfo != null)
        {
            foreach (DatasInfo item in Singleton.Instance.allInfo)
            {
                if (item.type == MyPreType.DangerOperAddressInfo)
                {
                    GameObject line1 = new GameObject();
                    line1.GetComponent<Transform>().SetParent(itemParent.GetComponent<Transform>());
                    // Scale is reset to 1 after SetParent so the row is not shrunk or stretched by
                    // the scroll view's scale.
                    line1.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
                    line1.name = "wxzy";
                    // line++ is a post-increment: rows 0, 1 and 2 land at y=150, 120 and 90, and
                    // line then equals the row count.
                    line1.GetComponent<Transform>().localPosition = new Vector3(-176, -30 * line++ + 150, 0);

                    // The name and DangerType columns are left-aligned and the address and
                    // ApprovalPerson columns centred; JieDuan gets each label's UILabel along with
                    // its text.
                    GameObject lableB = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 250, 60, Vector3.one * 0.35f, Vector3.left * 40, 36, NGUIText.Alignment.Left);
                    lableB.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.name, lableB.GetComponent<UILabel>());

                    GameObject lableA = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 280, 60, Vector3.one * 0.35f, Vector3.right * 90, 36, NGUIText.Alignment.Left);
                    lableA.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DangerType, lableA.GetComponent<UILabel>());
                    GameObject lableC = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 280, 60, Vector3.one * 0.35f, Vector3.right * 215, 36, NGUIText.Alignment.Center);
                    lableC.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.address, lableC.GetComponent<UILabel>());
                    GameObject lableD = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 280, 60, Vector3.one * 0.35f, Vector3.right * 340, 36, NGUIText.Alignment.Center);
                    lableD.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.ApprovalPerson, lableD.GetComponent<UILabel>());

                    GameObject detailSprite = createObject.CreateSprite("Prefabs/Details", line1.transform, "详情", Vector3.one, Vector3.right * 414, 20, 20, UIBasicSprite.Type.Simple, true);
                    // For example, AutoId 5 gives "type|5|" with an empty last part. The "定位"
                    // sprite gets the same name, so both handlers see the same key.
                    detailSprite.name = item.type + "|" + item.AutoId + "|";
                    UIEventListener.Get(detailSprite).onClick = new UIEventListener.VoidDelegate(OnClickLabel);
                    UIEventListener.Get(detailSprite).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);

                    GameObject detaiDw = createObject.CreateSprite("Prefabs/Details", line1.transform, "定位", Vector3.one, Vector3.right * 450, 20, 20, UIBasicSprite.Type.Simple, true);
                    detaiDw.name = item.type + "|" + item.AutoId + "|";
                    UIEventListener.Get(detaiDw).onClick = new UIEventListener.VoidDelegate(OnClickDW);
                    UIEventListener.Get(detaiDw).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);

                    // line was incremented above, so every row but the first gets a "线" sprite.
                    if (line > 1)
                    {
                        createObject.CreateSprite("Prefabs/Details", line1.transform, "线", Vector3.one, new Vector3(185, 14, 0), 540, 31, UIBasicSprite.Type.Sliced, true);
                    }
                }
            }
        }
    }
    void OnClickDW(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            Singleton.Instance.DWMiniModel(go, BigBG);
            ShowPanelManager.Instance.ClickBtn(go);
        }
    }
    void OnClickLabel(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            // ShowItAll receives the sprite's name and this panel's GameObject, then p6 is shown
            // and this panel hidden.
            Tanchuang.GetComponent<MouseDown6>().ShowItAll(go.name, gameObject);
            Tanchuang.SetActive(true);
            gameObject.SetActive(false);
            ShowPanelManager.Instance.ClickBtn(go);
            Singleton.Instance.InMouse(false);
        }
    }
    void OnHoverBtn(GameObject go, bool Switch)
    {
        // Enter and exit on either row sprite go to iconNameClass on ShowPanelManager.
        if (Switch)
        {
            ShowPanelManager.Instance.iconNameClass.MouseEnter(go);
        }
        else
        {
            ShowPanelManager.Instance.iconNameClass.MouseExit(go);
        }
    }
}
