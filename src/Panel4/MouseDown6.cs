/*
 * Fills a detail panel with one MyPreType.DangerOperAddressInfo record and returns to the calling
 * panel on Close. Awake finds "Scroll View6" and the Close button, wires click and hover, and Init
 * caches the nine labels by child name. ShowItAll stores the panel to return to and parses the
 * numeric id after '|' in the given name. It then writes the matching record's fields into the
 * labels through Singleton.Instance.JieDuan, also passing the two time fields through
 * DateTruncation. closeItSelf reactivates the stored panel and hides this one.
 */
using UnityEngine;

public class MouseDown6 : MonoBehaviour
{

    /// <summary>
    /// 危险作业地点
    /// </summary>
    private Transform itemParent;

    private GameObject wxpz;//危险品种
    private GameObject cznr;//操作内容
    private GameObject yfss;//可能事故
    private GameObject yfcs;//预防措施
    private GameObject fzr;//负责人
    private GameObject dz;//地址
    private GameObject nameL;//位置名称
    private GameObject xgsj;//修改时间
    private GameObject cjsj;//创建时间
    private GameObject CloseBtn;//关闭按钮
    GameObject lastLevel;//上一个界面
    string str;
    int autoId; 


    void OnHover(GameObject go, bool Switch)
    {
        // Only the hover state is passed on to Singleton.Instance.InMouse; the button object
        // itself is ignored.
        Singleton.Instance.InMouse(Switch);
    }

    void closeItSelf(GameObject go)
    {
        // Touch id -1 is UICamera's left mouse button. lastLevel must already be set by ShowItAll,
        // or the next line throws.
        if (UICamera.currentTouchID == -1)
        {
            //显示上一级
            lastLevel.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        itemParent = transform.FindChild("Scroll View6");
        CloseBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(CloseBtn).onClick = closeItSelf;
        UIEventListener.Get(CloseBtn).onHover = OnHover;
        // Init reads itemParent, so it must come after the lookup; ShowItAll fails on null fields
        // if called before Awake has run.
        Init();

    }

    /// <summary>
    /// If a child under "Scroll View6" is renamed or missing, FindChild returns null and the
    /// .gameObject access throws.
    /// </summary>
    void Init()
    {
        wxpz = itemParent.FindChild("wxpz").gameObject;
        cznr = itemParent.FindChild("cznr").gameObject;
        yfss = itemParent.FindChild("yfss").gameObject;
        yfcs = itemParent.FindChild("yfcs").gameObject;
        fzr = itemParent.FindChild("fzr").gameObject;
        dz = itemParent.FindChild("dz").gameObject;
        nameL = itemParent.FindChild("nameL").gameObject;
        xgsj = itemParent.FindChild("xgsj").gameObject;
        cjsj = itemParent.FindChild("cjsj").gameObject;
    }

    public void ShowItAll(string objectName, GameObject parent)
    {
        lastLevel = parent;
        // "Site|8" gives autoId 8. A name without '|' throws on the index, and a non-numeric part
        // throws in int.Parse; lastLevel is already stored by then.
        str = objectName.Split('|')[1];
        autoId = int.Parse(str);
        // A null allInfo or no matching record leaves every label with its previous text; several
        // matches leave the last one's values.
        if (Singleton.Instance.allInfo != null)
        {
            foreach (DatasInfo info in Singleton.Instance.allInfo)
            {
                if (info.type == MyPreType.DangerOperAddressInfo && info.AutoId == autoId)
                {
                    // The collider, when present, is turned off so UICamera no longer hits the
                    // label; missing colliders are skipped and the text is still written.
                    if (nameL.GetComponent<BoxCollider>() != null)
                    {
                        nameL.GetComponent<BoxCollider>().enabled = false;
                    }
                    nameL.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.OperationName, nameL.GetComponent<UILabel>());
                    if (wxpz.GetComponent<BoxCollider>() != null)
                    {
                        wxpz.GetComponent<BoxCollider>().enabled = false;
                    }
                    wxpz.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.DangerType, wxpz.gameObject.GetComponent<UILabel>());
                    if (dz.GetComponent<BoxCollider>() != null)
                    {
                        dz.GetComponent<BoxCollider>().enabled = false;
                    }
                    dz.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.OperationAddress, dz.GetComponent<UILabel>());
                    if (fzr.GetComponent<BoxCollider>() != null)
                    {
                        fzr.GetComponent<BoxCollider>().enabled = false;
                    }
                    fzr.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.ApprovalPerson, fzr.GetComponent<UILabel>());
                    if (cjsj.GetComponent<BoxCollider>() != null)
                    {
                        cjsj.GetComponent<BoxCollider>().enabled = false;
                    }
                    // DateTruncation receives the JieDuan result, not the raw AddTime, along with
                    // the "时间" tag.
                    cjsj.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(info.AddTime, cjsj.GetComponent<UILabel>()), "时间");
                    if (xgsj.GetComponent<BoxCollider>() != null)
                    {
                        xgsj.GetComponent<BoxCollider>().enabled = false;
                    }
                    xgsj.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(info.ModifyTime, xgsj.GetComponent<UILabel>()), "时间");
                    if (cznr.GetComponent<BoxCollider>() != null)
                    {
                        cznr.GetComponent<BoxCollider>().enabled = false;
                    }
                    cznr.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.OperationContent, cznr.GetComponent<UILabel>());
                    if (yfss.GetComponent<BoxCollider>() != null)
                    {
                        yfss.GetComponent<BoxCollider>().enabled = false;
                    }
                    yfss.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.MayDanger, yfss.GetComponent<UILabel>());
                    if (yfcs.GetComponent<BoxCollider>() != null)
                    {
                        yfcs.GetComponent<BoxCollider>().enabled = false;
                    }
                    yfcs.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.PreventionMeasure, yfcs.GetComponent<UILabel>());


                }
            }
        }
    }
}
