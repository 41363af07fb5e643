/*
 * Fills a detail panel with the fields of one MyPreType.MajorHazardsInfo record and returns to the
 * calling panel when Close is clicked. Awake finds the Close button and the "Scroll View4"
 * container, wires the click and hover handlers, and Init caches each named label child under that
 * container. A caller then passes ShowItAll a name with a numeric id after '|', plus the panel to
 * return to. ShowItAll scans Singleton.Instance.allInfo for the matching record and writes each
 * field into its label. closeItSelf later reactivates that stored panel and hides this one, so
 * ShowItAll must run before Close can work.
 */
using UnityEngine;

public class MouseDown4 : MonoBehaviour
{

    /// <summary>
    /// 重大隐患
    /// </summary>
    private Transform itemParent;

    private GameObject mc;//名称
    private GameObject wxlx;//危险类型
    private GameObject tbr;//填报人
    private GameObject dh;//电话
    private GameObject tbsj;//填报时间
    private GameObject sbsj;//上报时间
    private GameObject dj;//等级
    private GameObject dz;//地址
    private GameObject gp;// 挂牌
    private GameObject sb;//上报
    private GameObject CloseBtn;//关闭按钮
    GameObject lastLevel;//上一个界面
    string str;
    int autoId; 


    void OnHover(GameObject go, bool Switch)
    {
        Singleton.Instance.InMouse(Switch);
    }

    void closeItSelf(GameObject go)
    {
        // UICamera reports the left mouse button as touch id -1, so other buttons and touches
        // leave the panel open. lastLevel is set only by ShowItAll, so closing before any
        // ShowItAll call fails on a null reference.
        if (UICamera.currentTouchID == -1)
        {
            //显示上一级
            lastLevel.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        itemParent = transform.FindChild("Scroll View4");
        CloseBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(CloseBtn).onClick = closeItSelf;
        UIEventListener.Get(CloseBtn).onHover = OnHover;
        // Init reads itemParent, so it must follow the lookup above; ShowItAll uses the cached
        // fields and fails if it runs before Awake.
        Init();

    }

    void Init()
    {
        mc = itemParent.FindChild("mc").gameObject;
        wxlx = itemParent.FindChild("wxlx").gameObject;
        tbr = itemParent.FindChild("tbr").gameObject;
        dh = itemParent.FindChild("dh").gameObject;
        tbsj = itemParent.FindChild("tbsj").gameObject;
        sbsj = itemParent.FindChild("sbsj").gameObject;
        dj = itemParent.FindChild("dj").gameObject;
        dz = itemParent.FindChild("dz").gameObject;
        gp = itemParent.FindChild("gp").gameObject;
        sb = itemParent.FindChild("sb").gameObject;

    }

    /// <summary>
    /// Takes a name such as "Hazard|42", keeps the text after the first '|' ("42") and parses it to
    /// autoId 42. A name without '|' throws on the index, and a non-numeric part throws in
    /// int.Parse.
    /// </summary>
    public void ShowItAll(string objectName, GameObject parent)
    {
        lastLevel = parent;
        str = objectName.Split('|')[1];
        autoId = int.Parse(str);
        // With a null allInfo, or no matching record, nothing is written and the labels keep their
        // previous text.
        if (Singleton.Instance.allInfo != null)
        {
            foreach (DatasInfo info in Singleton.Instance.allInfo)
            {
                // The loop does not stop at the first match, so if several records share this type
                // and id, the last one's values remain.
                if (info.type == MyPreType.MajorHazardsInfo && info.AutoId == autoId)
                {
                    // Switching off the label's collider, when it has one, keeps UICamera from
                    // hitting it; a label without a BoxCollider is filled all the same.
                    if (mc.GetComponent<BoxCollider>() != null)
                    {
                        mc.GetComponent<BoxCollider>().enabled = false;
                    }
                    mc.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.ObjectName, mc.gameObject.GetComponent<UILabel>());
                    if (wxlx.GetComponent<BoxCollider>() != null)
                    {
                        wxlx.GetComponent<BoxCollider>().enabled = false;
                    }
                    wxlx.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.MajorHazardsType, wxlx.GetComponent<UILabel>());
                    if (tbr.GetComponent<BoxCollider>() != null)
                    {
                        tbr.GetComponent<BoxCollider>().enabled = false;
                    }
                    tbr.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.Agent, tbr.GetComponent<UILabel>());
                    if (dh.GetComponent<BoxCollider>() != null)
                    {
                        dh.GetComponent<BoxCollider>().enabled = false;
                    }
                    dh.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.AgentTel.ToString(), dh.GetComponent<UILabel>());
                    if (tbsj.GetComponent<BoxCollider>() != null)
                    {
                        tbsj.GetComponent<BoxCollider>().enabled = false;
                    }
                    // Time fields pass through JieDuan first, and that result goes to
                    // DateTruncation with the "时间" tag.
                    tbsj.gameObject.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(info.AgentTime, tbsj.gameObject.GetComponent<UILabel>()), "时间");
                    if (sbsj.GetComponent<BoxCollider>() != null)
                    {
                        sbsj.GetComponent<BoxCollider>().enabled = false;
                    }
                    sbsj.gameObject.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(info.ReportTime, sbsj.gameObject.GetComponent<UILabel>()), "时间");
                    if (dj.GetComponent<BoxCollider>() != null)
                    {
                        dj.GetComponent<BoxCollider>().enabled = false;
                    }
                    dj.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.ObjectLev, dj.gameObject.GetComponent<UILabel>());
                    if (dz.GetComponent<BoxCollider>() != null)
                    {
                        dz.GetComponent<BoxCollider>().enabled = false;
                    }
                    dz.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.Address, dz.gameObject.GetComponent<UILabel>());
                    if (gp.GetComponent<BoxCollider>() != null)
                    {
                        gp.GetComponent<BoxCollider>().enabled = false;
                    }
                    // The match is case-sensitive: exactly "false" shows 否 (no), exactly "true"
                    // shows 是 (yes), and any other text, such as "True", goes through JieDuan. A
                    // null IsListing throws in Equals.
                    string gpinfo = info.IsListing;
                    if (gpinfo.Equals("false"))
                    {
                        gp.gameObject.GetComponent<UILabel>().text = "否";
                    }
                    else if (gpinfo.Equals("true"))
                    {
                        gp.gameObject.GetComponent<UILabel>().text = "是";
                    }
                    else
                    {
                        gp.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(gpinfo, gp.gameObject.GetComponent<UILabel>());
                    }
                    if (sb.GetComponent<BoxCollider>() != null)
                    {
                        sb.GetComponent<BoxCollider>().enabled = false;
                    }
                    // IsReport uses the same mapping and the same null behaviour as IsListing
                    // above.
                    string sbinfo = info.IsReport;
                    if (sbinfo.Equals("false"))
                    {
                        sb.gameObject.GetComponent<UILabel>().text = "否";
                    }
                    else if (sbinfo.Equals("true"))
                    {
                        sb.gameObject.GetComponent<UILabel>().text = "是";
                    }
                    else
                    {
                        sb.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(sbinfo, sb.gameObject.GetComponent<UILabel>());
                    }

                }
            }
        }
    }
}
