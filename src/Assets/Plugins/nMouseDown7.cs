/*
 * Fills a detail panel of labels with the fields of one risk-point record. Awake caches the parent
 * object, the Scroll View7 container and the Close button, and wires the button's click and hover
 * through NGUI. It then calls Init, which finds the fourteen field labels under the container, so
 * Init must run after itemParent is set. ShowItAll takes an object name carrying the record id,
 * looks that id up in Singleton.Instance.allInfo and writes each field into its label, and
 * clicking Close hands the parent object to ShowPanelManager.Close.
 */
using UnityEngine;

public class nMouseDown7 : MonoBehaviour
{
    private Transform itemParent;
    /// <summary>
    /// This object's parent is what closeItSelf closes, so the whole enclosing panel goes away and
    /// not only this object.
    /// </summary>
    private GameObject AllLevel;
    private GameObject nameL;       //风险点名称
    private GameObject cjsj;        //创建时间
    private GameObject xgsj;        //修改时间
    private GameObject dh;          //电话
    private GameObject fxtz;        //风险特征
    private GameObject jglx;        //机构类型
    private GameObject fxfl;        //风险分类
    private GameObject lxmc;        //类型名称
    private GameObject fxdj;        //风险点等级
    private GameObject wz;          //位置
    private GameObject sshy;        //所属行业
    private GameObject fxwp;        //风险物品id
    private GameObject fzr;         //负责人
    private GameObject djys;        //等级颜色

    private GameObject CloseBtn;
  
    /// <summary>
    /// Holds the text after the first '|' in the name passed to ShowItAll, and autoId holds that
    /// text parsed as the record id.
    /// </summary>
    private string str;
    private int autoId = 0;     //记录风险点第i个

    //鼠标进入退出关闭按钮
    void OnHover(GameObject go, bool Switch)
    {
        // Forwards the Close button's hover state to Singleton.Instance.InMouse: true on enter,
        // false on leave.
        Singleton.Instance.InMouse(Switch);
    }
    //返回按钮
    private void closeItSelf(GameObject go)
    {
        // NGUI reports the left mouse button as touch ID -1, so right or middle clicks and touches
        // leave the panel open.
        if (UICamera.currentTouchID == -1)
        {
            Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager>().Close(AllLevel);
        }
    }
    // Use this for initialization
    void Awake()
    {
        AllLevel = transform.parent.gameObject;
        // FindChild returns null when no child has that name, and Init then fails with a
        // NullReferenceException on its first lookup.
        itemParent = transform.FindChild("Scroll View7");
        CloseBtn = transform.FindChild("Close").gameObject;
        // Assigning onClick and onHover with '=' replaces any handler already on the button rather
        // than adding one.
        UIEventListener.Get(CloseBtn).onClick = this.closeItSelf;
        UIEventListener.Get(CloseBtn).onHover = this.OnHover;

        Init();
    }

    private void Init()
    {
       // Each name must match a direct child of itemParent exactly, or the .gameObject access
       // throws.
       nameL = itemParent.FindChild("nameL").gameObject;
       cjsj = itemParent.FindChild("cjsj").gameObject;
       xgsj = itemParent.FindChild("xgsj").gameObject;
       dh = itemParent.FindChild("dh").gameObject;
       fxtz = itemParent.FindChild("fxtz").gameObject;
       jglx = itemParent.FindChild("jglx").gameObject;
       fxfl = itemParent.FindChild("fxfl").gameObject;
       lxmc = itemParent.FindChild("lxmc").gameObject;
       fxdj = itemParent.FindChild("fxdj").gameObject;
       wz = itemParent.FindChild("wz").gameObject;
       sshy = itemParent.FindChild("sshy").gameObject;
       fxwp = itemParent.FindChild("fxwp").gameObject;
       fzr = itemParent.FindChild("fzr").gameObject;
       djys = itemParent.FindChild("djys").gameObject;
    }

    public void ShowItAll(string objectName)
    {
        // Takes the text between the first and second '|', so "Point|12" gives autoId 12. A name
        // without '|' throws IndexOutOfRangeException, and non-numeric text makes int.Parse throw
        // FormatException.
        str = objectName.Split('|')[1];
        autoId = int.Parse(str);
        // When allInfo is null nothing is written and the labels keep the text they showed before.
        if (Singleton.Instance.allInfo != null)
        {
            // The loop does not stop at a match, so if two RiskPointInfo entries share this
            // AutoId, the last one's values remain. With no match, the labels are left unchanged.
            foreach (DatasInfo info in Singleton.Instance.allInfo)
            {
                if (info.type == MyPreType.RiskPointInfo && info.AutoId == autoId)
                {
                    // Each label's BoxCollider, when it has one, is disabled before its text is
                    // set, so NGUI raycasts no longer hit that label.
                    if (nameL.GetComponent<BoxCollider>() != null)
                    {
                        nameL.GetComponent<BoxCollider>().enabled = false;
                    }
                    // Each value is passed together with its own UILabel to
                    // Singleton.Instance.JieDuan, and the result becomes the label text.
                    nameL.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.RiskPointName, nameL.GetComponent<UILabel>());
                    if (cjsj.GetComponent<BoxCollider>() != null)
                    {
                        cjsj.GetComponent<BoxCollider>().enabled = false;
                    }
                    // Both time fields go through JieDuan first and then through DateTruncation
                    // with the "时间" argument.
                    cjsj.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(info.AddTime, cjsj.GetComponent<UILabel>()),"时间");
                    if (xgsj.GetComponent<BoxCollider>() != null)
                    {
                        xgsj.GetComponent<BoxCollider>().enabled = false;
                    }
                    xgsj.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(info.ModifyTime, xgsj.GetComponent<UILabel>()), "时间");
                    if (dh.GetComponent<BoxCollider>() != null)
                    {
                        dh.GetComponent<BoxCollider>().enabled = false;
                    }
                    dh.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.TelPhone, dh.GetComponent<UILabel>());
                    if (fxtz.GetComponent<BoxCollider>() != null)
                    {
                        fxtz.GetComponent<BoxCollider>().enabled = false;
                    }
                    fxtz.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.RisKeyWords,fxtz.GetComponent<UILabel>());
                    if (jglx.GetComponent<BoxCollider>() != null)
                    {
                        jglx.GetComponent<BoxCollider>().enabled = false;
                    }
                    // The codes "1" and "2" are replaced by fixed label text. Any other value,
                    // including null, goes through JieDuan like the other fields.
                    if (info.OrganizationType == "1")
                    {
                        jglx.GetComponent<UILabel>().text = "企业";
                    }
                    else if (info.OrganizationType == "2")
                    {
                        jglx.GetComponent<UILabel>().text = "政府有关部门";
                    }
                    else
                    {
                        jglx.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.OrganizationType, jglx.GetComponent<UILabel>());
                    }
                    if (fxfl.GetComponent<BoxCollider>() != null)
                    {
                        fxfl.GetComponent<BoxCollider>().enabled = false;
                    }
                    fxfl.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.RiskType, fxfl.GetComponent<UILabel>());
                    if (lxmc.GetComponent<BoxCollider>() != null)
                    {
                        lxmc.GetComponent<BoxCollider>().enabled = false;
                    }
                    lxmc.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.RiskItem, lxmc.GetComponent<UILabel>());
                    if (fxdj.GetComponent<BoxCollider>() != null)
                    {
                        fxdj.GetComponent<BoxCollider>().enabled = false;
                    }
                    fxdj.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.RiskLevel, fxdj.GetComponent<UILabel>());
                    if (wz.GetComponent<BoxCollider>() != null)
                    {
                        wz.GetComponent<BoxCollider>().enabled = false;
                    }
                    wz.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.PointPosition, wz.GetComponent<UILabel>());
                    if (sshy.GetComponent<BoxCollider>() != null)
                    {
                        sshy.GetComponent<BoxCollider>().enabled = false;
                    }
                    sshy.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.Industry, sshy.gameObject.GetComponent<UILabel>());
                    if (fxwp.GetComponent<BoxCollider>() != null)
                    {
                        fxwp.GetComponent<BoxCollider>().enabled = false;
                    }
                    fxwp.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.RiskItemId, fxwp.GetComponent<UILabel>());
                    if (fzr.GetComponent<BoxCollider>() != null)
                    {
                        fzr.GetComponent<BoxCollider>().enabled = false;
                    }
                    fzr.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.ReposibilityPersonId,fzr.GetComponent<UILabel>());
                    if (djys.GetComponent<BoxCollider>() != null)
                    {
                        djys.GetComponent<BoxCollider>().enabled = false;
                    }
                    djys.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(info.LevelColor,djys.GetComponent<UILabel>());
                }
            }
        }
    }
}
