/*
 * Builds and runs a scrolling list of the MajorHazardsInfo records held in
 * Singleton.Instance.allInfo. Awake wires the close button and finds the parent BigBG and its
 * child "p4". OnEnable rewinds the scroll view. InitAllData, called from outside, adds one row per
 * record with four labels and two clickable sprites. Each sprite's name carries the record's type,
 * AutoId and level digit, so the click handlers can pass the record on: "详情" opens p4 through
 * MouseDown4 and hides this panel, and "定位" goes to DWMiniModel together with BigBG.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel04UIC : MonoBehaviour
{
    /// <summary>
    /// Fetched from "UI Root" at each InitAllData call, not in Awake, so it stays null until the
    /// first fill.
    /// </summary>
    CreateObject createObject;
    public GameObject itemParent;

    GameObject Tanchuang;
    GameObject closeBtn;
    GameObject BigBG;
    void Awake()
    {
        Init();
    }
    void Init()
    {
        // "p4" is looked up under this panel's parent; if it is missing, FindChild returns null
        // and .gameObject throws during Awake.
        Tanchuang = transform.parent.FindChild("p4").gameObject;
        BigBG = transform.parent.gameObject;
        closeBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeBtn).onClick = new UIEventListener.VoidDelegate(onClickBtn);
        UIEventListener.Get(closeBtn).onHover = new UIEventListener.BoolDelegate(OnHover);
    }

    void onClickBtn(GameObject go)
    {
        // NGUI reports the left mouse button as touch ID -1, so other buttons and touches are
        // ignored; every click handler here uses the same guard.
        if (UICamera.currentTouchID == -1)
        {
            // The whole parent BigBG is closed through ShowPanelManager, not just this panel, and
            // the Singleton buttons are reset afterwards.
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
        // itemParent may be assigned in the inspector; only when it is unset is the child
        // "ScrollView" looked up, so that child must exist.
        if (itemParent == null)
        {
            itemParent = transform.FindChild("ScrollView").gameObject;
        }
        // The scroll is reset, then the position is forced to (-12,-40) with a zero clip offset,
        // so a reopened list starts from the same place each time.
        itemParent.GetComponent<UIScrollView>().ResetPosition();
        itemParent.transform.localPosition = new Vector3(-12, -40, 0);
        itemParent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }

    public void InitAllData()
    {
        // Zero-based row counter; rows step down 30 units from y=150, so rows 0, 1 and 2 sit at
        // y=150, 120 and 90.
        int line = 0;
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        // A null allInfo builds nothing, and records of other types are skipped without taking a
        // row.
        if (Singleton.Instance.allInfo != null)
        {
            foreach (DatasInfo item in Singleton.Instance.allInfo)
            {
                if (item.type == MyPreType.MajorHazardsInfo)
                {
                    GameObject line1 = new GameObject();
                    // A new GameObject always has a Transform. The scale is set to 1 after
                    // parenting so the row keeps unit scale under the scroll view.
                    line1.GetComponent<Transform>().SetParent(itemParent.GetComponent<Transform>());
                    line1.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
                    line1.name = "wxy";
                    // line++ is a post-increment: this row uses the old value, and after it line
                    // equals the number of rows built so far.
                    line1.GetComponent<Transform>().localPosition = new Vector3(-150, -30 * line++ + 150, 0);

                    // The columns run left to right: name, ObjectLev, Address, report time. Each
                    // text is passed through JieDuan together with its own UILabel.
                    GameObject lableB = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 280, 60, Vector3.one * 0.35f, Vector3.left * 35, 36, NGUIText.Alignment.Left);
                    lableB.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.name, lableB.GetComponent<UILabel>());

                    GameObject lableA = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 150, 60, Vector3.one * 0.35f, Vector3.right * 74, 36, NGUIText.Alignment.Center);
                    lableA.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.ObjectLev, lableA.GetComponent<UILabel>());
                    
                    GameObject lableC = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 280, 60, Vector3.one * 0.35f, Vector3.right * 190, 36, NGUIText.Alignment.Center);
                    lableC.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.Address, lableC.GetComponent<UILabel>());
                    
                    GameObject lableD = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 280, 60, Vector3.one * 0.35f, Vector3.right * 326, 36, NGUIText.Alignment.Center);
                    // Split(' ')[0] keeps the text before the first space, so "a b" becomes "a"; a
                    // value with no space is kept whole.
                    lableD.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(item.ReportTime.Split(' ')[0], lableD.GetComponent<UILabel>()), "日期");

                    GameObject detailSprite = createObject.CreateSprite("Prefabs/Details", line1.transform, "详情", Vector3.one, Vector3.right * 397, 20, 20, UIBasicSprite.Type.Simple, true);
                    // For example, AutoId 7 with ObjectLev "二级" gives a name ending in "|7|2".
                    // Both sprites get the same name, so either handler receives the same key.
                    detailSprite.name = item.type + "|" + item.AutoId + "|" + GetLenel(item.ObjectLev);
                    UIEventListener.Get(detailSprite).onClick = new UIEventListener.VoidDelegate(OnClickLabel);
                    UIEventListener.Get(detailSprite).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);

                    GameObject detaiDw = createObject.CreateSprite("Prefabs/Details", line1.transform, "定位", Vector3.one, Vector3.right * 434, 20, 20, UIBasicSprite.Type.Simple, true);
                    detaiDw.name = item.type + "|" + item.AutoId + "|" + GetLenel(item.ObjectLev);
                    UIEventListener.Get(detaiDw).onClick = new UIEventListener.VoidDelegate(OnClickDW);
                    UIEventListener.Get(detaiDw).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);

                    // line was already incremented, so this is true from the second row on; every
                    // row except the first gets a "线" sprite.
                    if (line > 1)
                    {
                        createObject.CreateSprite("Prefabs/Details", line1.transform, "线", Vector3.one, new Vector3(175, 14, 0), 530, 31, UIBasicSprite.Type.Simple, true);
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
            // ShowItAll receives the sprite's name and this panel's GameObject. Tanchuang is then
            // shown and this panel hidden.
            Tanchuang.GetComponent<MouseDown4>().ShowItAll(go.name, gameObject);
            Tanchuang.SetActive(true);
            gameObject.SetActive(false);
            ShowPanelManager.Instance.ClickBtn(go);
            Singleton.Instance.InMouse(false);
        }
    }
    /// <summary>
    /// Maps "一级", "二级", "三级" and "四级" to "1" to "4". Any other value, null included, is returned
    /// unchanged.
    /// </summary>
    string GetLenel(string level)
    {
        switch (level)
        {
            case "一级": level = "1"; break;
            case "二级": level = "2"; break;
            case "三级": level = "3"; break;
            case "四级": level = "4"; break;
            default: break;
        }
        return level;
    }
    void OnHoverBtn(GameObject go, bool Switch)
    {
        // Enter and exit on either row sprite are forwarded to ShowPanelManager's iconNameClass.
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
