/*
 * Builds and runs a scrolling list of the RiskPointInfo records in Singleton.Instance.allInfo.
 * Awake finds the parent BigBG, its child "p7" and the close button. OnEnable rewinds the scroll
 * view. InitAllData adds one row per record with five labels (name, RiskType, RiskItem, RiskLevel,
 * PointPosition) and the "详情" and "定位" sprites. The sprites are named with type, AutoId and a
 * level digit from GetLenel. "详情" passes that name to MouseDown7 on p7 and hides this panel, and
 * "定位" hands the sprite and BigBG to DWMiniModel.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel07UIC : MonoBehaviour
{
    /// <summary>
    /// Assigned from "UI Root" inside InitAllData, so it is null until the list is first filled.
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
        BigBG = transform.parent.gameObject;
        // "p7" is a child of BigBG; if it is missing, FindChild returns null and Awake throws.
        Tanchuang = BigBG.transform.FindChild("p7").gameObject;
        closeBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeBtn).onClick = new UIEventListener.VoidDelegate(onClickBtn);
        UIEventListener.Get(closeBtn).onHover = new UIEventListener.BoolDelegate(OnHover);
    }

    void onClickBtn(GameObject go)
    {
        // Touch ID -1 is NGUI's left mouse button; every click handler here ignores other input.
        if (UICamera.currentTouchID == -1)
        {
            // The whole BigBG is closed through ShowPanelManager, followed by a reset of the
            // Singleton buttons.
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
        // The child "ScrollView" is found only when no itemParent was set in the inspector.
        if (itemParent == null)
        {
            itemParent = transform.FindChild("ScrollView").gameObject;
        }
        // Scroll position, local position (-12,-40) and clip offset are reset on each enable, so
        // the list reopens at the same place.
        itemParent.GetComponent<UIScrollView>().ResetPosition();
        itemParent.transform.localPosition = new Vector3(-12, -40, 0);
        itemParent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
    }

    public void InitAllData()
    {
        // Row counter; each matching record moves the next row 30 units down from y=150.
        int line = 0;
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        // A null allInfo leaves the list empty, and non-matching records do not advance line.
        if (Singleton.Instance.allInfo != null)
        {
            foreach (DatasInfo item in Singleton.Instance.allInfo)
            {
                if (item.type == MyPreType.RiskPointInfo)
                {
                    GameObject line1 = new GameObject();
                    line1.GetComponent<Transform>().SetParent(itemParent.GetComponent<Transform>());
                    line1.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
                    line1.name = "fxd";
                    // Post-increment: the first row is at y=150, the second at 120, and afterwards
                    // line holds the number of rows built.
                    line1.GetComponent<Transform>().localPosition = new Vector3(-180, -30 * line++ + 150, 0);

                    // Columns from left: name, RiskType, RiskItem, RiskLevel, PointPosition. The
                    // label objects' names do not follow that column order.
                    GameObject lableC = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 250, 60, Vector3.one * 0.35f, Vector3.left * 60, 36, NGUIText.Alignment.Left);
                    lableC.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.name, lableC.GetComponent<UILabel>());

                    GameObject lableB = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 220, 60, Vector3.one * 0.35f, Vector3.right * 46, 36, NGUIText.Alignment.Center);
                    lableB.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.RiskType, lableB.GetComponent<UILabel>());

                    GameObject lableA = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 220, 60, Vector3.one * 0.35f, Vector3.right * 155, 36, NGUIText.Alignment.Left);
                    lableA.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.RiskItem, lableA.GetComponent<UILabel>());

                    GameObject lableD = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 150, 60, Vector3.one * 0.35f, Vector3.right * 250, 36, NGUIText.Alignment.Center);
                    lableD.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.RiskLevel, lableD.GetComponent<UILabel>());

                    GameObject lablea = createObject.CreateLabel("Prefabs/Mylabel", line1.transform, 220, 60, Vector3.one * 0.35f, Vector3.right * 365, 36, NGUIText.Alignment.Center);
                    lablea.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.PointPosition, lablea.GetComponent<UILabel>());

                    GameObject detailSprite = createObject.CreateSprite("Prefabs/Details", line1.transform, "详情", Vector3.one, Vector3.right * 438, 20, 20, UIBasicSprite.Type.Simple, true);
                    // For example, AutoId 3 with RiskLevel "三级" gives a name ending in "|3|3"; an
                    // unmapped level is copied as it is. Both sprites share the name.
                    detailSprite.name = item.type + "|" + item.AutoId + "|" + GetLenel(item.RiskLevel);
                    UIEventListener.Get(detailSprite).onClick = new UIEventListener.VoidDelegate(OnClickLabel);
                    UIEventListener.Get(detailSprite).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);

                    GameObject detaiDw = createObject.CreateSprite("Prefabs/Details", line1.transform, "定位", Vector3.one, Vector3.right * 474, 20, 20, UIBasicSprite.Type.Simple, true);
                    detaiDw.name = item.type + "|" + item.AutoId + "|" + GetLenel(item.RiskLevel);
                    UIEventListener.Get(detaiDw).onClick = new UIEventListener.VoidDelegate(OnClickDW);
                    UIEventListener.Get(detaiDw).onHover = new UIEventListener.BoolDelegate(OnHoverBtn);

                    // From the second row on (line is already incremented), a "线" sprite is added,
                    // so the first row has none.
                    if (line > 1)
                    {
                        createObject.CreateSprite("Prefabs/Details", line1.transform, "线", Vector3.one, new Vector3(183, 14, 0), 590, 31, UIBasicSprite.Type.Sliced, false);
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
            // ShowItAll receives the sprite's name and this panel's GameObject before p7 is shown
            // and this panel hidden.
            Tanchuang.GetComponent<MouseDown7>().ShowItAll(go.name, gameObject);
            Tanchuang.SetActive(true);
            gameObject.SetActive(false);
            ShowPanelManager.Instance.ClickBtn(go);
            Singleton.Instance.InMouse(false);
        }
    }
    /// <summary>
    /// Turns "一级", "二级", "三级" and "四级" into "1" to "4"; any other string, or null, comes back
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
        // Hover on either row sprite is forwarded as enter or exit to iconNameClass.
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
