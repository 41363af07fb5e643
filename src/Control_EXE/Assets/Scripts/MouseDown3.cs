/*
 * Shows one hidden-danger record in a detail panel and shows the previous panel again on close.
 * Awake resolves "Scroll View3", wires the close button and has Init cache fifteen label objects.
 * ShowItAll parses the numeric id from the second '|'-separated part of its key and scans
 * Singleton.Instance.allInfo for HiddenDangerInfo entries with that id. It writes each field into
 * its label through Singleton.Instance.JieDuan. The inspection and rectification dates also pass
 * through DateTruncation, and one label combines Principal and PrincipalTel.
 */
using UnityEngine;
                 
public class MouseDown3 : MonoBehaviour
{
    /// <summary>
    /// The "Scroll View3" transform under which Init finds every label; Awake sets it before
    /// calling Init, so Init cannot run earlier.
    /// </summary>
    private Transform itemParent;
    private GameObject AllLevel;   //头文字

    /// <summary>
    /// Label objects named by the scene's children; ShowItAll pairs each with one record field, for
    /// example qtbm with LedSupervisionDep and wz with Address.
    /// </summary>
    private GameObject qtbm;
    private GameObject pcyj;
    private GameObject yhmc;
    private GameObject jljg;
    private GameObject wz;
    private GameObject jb;
    private GameObject zt;
    private GameObject jcrq;
    private GameObject zgqx;
    private GameObject fzr;
    private GameObject pcry;
    private GameObject jhzj;
    private GameObject lszj;
    private GameObject zglx;
    private GameObject yhly;
    private GameObject CloseBtn;  //关闭按钮
    
    /// <summary>
    /// Panel restored by closeItSelf; only ShowItAll sets it, so the close button needs an earlier
    /// ShowItAll call.
    /// </summary>
    GameObject lastLevel;
    string str;
    int autoId;

    void closeItSelf(GameObject go)
    {
        // Only NGUI's left-mouse id closes the panel; other buttons and touches are ignored.
        if (UICamera.currentTouchID == -1)//鼠标左键点击
        {
            lastLevel.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hover on the close button goes to Singleton.Instance.InMouse, with true on enter and false
    /// on leave.
    /// </summary>
    void OnHover(GameObject go, bool Switch)
    {
        Singleton.Instance.InMouse(Switch);
    }

    /// <summary>
    /// Order matters: itemParent must be found before Init, because Init reads all labels from it.
    /// </summary>
    void Awake()
    {
        AllLevel = transform.parent.gameObject;
        itemParent = transform.FindChild("Scroll View3");
        CloseBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(CloseBtn).onClick = closeItSelf;
        UIEventListener.Get(CloseBtn).onHover = OnHover;//进入物体事件。。。
        Init();
    }

    /// <summary>
    /// A missing child name makes FindChild return null and .gameObject throw, which leaves the
    /// later fields unset.
    /// </summary>
    void Init()
    {
        qtbm = itemParent.FindChild("qtbm").gameObject;
        pcyj = itemParent.FindChild("pcyj").gameObject;
        yhmc = itemParent.FindChild("yhmc").gameObject;
        jljg = itemParent.FindChild("jljg").gameObject;
        wz = itemParent.FindChild("wz").gameObject;
        jb = itemParent.FindChild("jb").gameObject;
        zt = itemParent.FindChild("zt").gameObject;
        jcrq = itemParent.FindChild("jcrq").gameObject;
        zgqx = itemParent.FindChild("zgqx").gameObject;
        fzr = itemParent.FindChild("fzr").gameObject;
        pcry = itemParent.FindChild("pcry").gameObject;
        jhzj = itemParent.FindChild("jhzj").gameObject;
        lszj = itemParent.FindChild("lszj").gameObject;
        zglx = itemParent.FindChild("zglx").gameObject;
        yhly = itemParent.FindChild("yhly").gameObject;
 
    }

    public void ShowItAll(string objectName,GameObject parent)
    {
        lastLevel = parent;
        // The key "Danger|7" yields str "7" and autoId 7; a key without '|' throws
        // IndexOutOfRangeException, and a non-numeric part throws FormatException.
        str = objectName.Split(new char[] { '|' })[1];//获取数据库自动编号。。
        autoId = int.Parse(str);

        if (Singleton.Instance.allInfo != null)
        {
     
            // Every entry is checked with no early exit, so entries sharing the id overwrite each
            // other and the last one stays shown.
            foreach (var item in Singleton.Instance.allInfo)
            {
                // The type is checked as well as the id, so a DeviceInfo entry with the same
                // AutoId is not shown here.
                if (item.type == MyPreType.HiddenDangerInfo && item.AutoId == autoId)
                {
                    // Per field: disable the label's BoxCollider if it has one, then set the text
                    // from JieDuan, given the value and the label.
                    if (qtbm.GetComponent<BoxCollider>() != null)
                    {
                        qtbm.GetComponent<BoxCollider>().enabled = false;
                    }
                    qtbm.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.LedSupervisionDep, qtbm.gameObject.GetComponent<UILabel>());

                    if (pcyj.GetComponent<BoxCollider>() != null)
                    {
                        pcyj.GetComponent<BoxCollider>().enabled = false;
                    }
                    pcyj.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.Basis, pcyj.gameObject.GetComponent<UILabel>());
             
                    if (yhmc.GetComponent<BoxCollider>() != null)
                    {
                        yhmc.GetComponent<BoxCollider>().enabled = false;
                    }
                    yhmc.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.Name, yhmc.gameObject.GetComponent<UILabel>());
                 
                    if (jljg.GetComponent<BoxCollider>() != null)
                    {
                        jljg.GetComponent<BoxCollider>().enabled = false;
                    }
                    jljg.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.InvestigationDep, jljg.gameObject.GetComponent<UILabel>());

                    if (wz.GetComponent<BoxCollider>() != null)
                    {
                        wz.GetComponent<BoxCollider>().enabled = false;
                    }
                    wz.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.Address, wz.GetComponent<UILabel>());
                 
                    if (jb.GetComponent<BoxCollider>() != null)
                    {
                        jb.GetComponent<BoxCollider>().enabled = false;
                    }
                    jb.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.HiddenDangerLevel, jb.GetComponent<UILabel>());

                    
                    if (zt.GetComponent<BoxCollider>() != null)
                    {
                        zt.GetComponent<BoxCollider>().enabled = false;
                    }
                    zt.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.HiddenDangerState, zt.GetComponent<UILabel>());
                
                    
                    if (jcrq.GetComponent<BoxCollider>() != null)
                    {
                        jcrq.GetComponent<BoxCollider>().enabled = false;
                    }
                    // The two date fields pass the JieDuan result through DateTruncation with a
                    // fixed second argument.
                    jcrq.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(item.InspectionDate, jcrq.GetComponent<UILabel>()), "日期");
               
                    
                    if (zgqx.GetComponent<BoxCollider>() != null)
                    {
                        zgqx.GetComponent<BoxCollider>().enabled = false;
                    }
                    zgqx.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(item.RectificatioDate, zgqx.GetComponent<UILabel>()), "日期");
               
                   
                    if (fzr.GetComponent<BoxCollider>() != null)
                    {
                        fzr.GetComponent<BoxCollider>().enabled = false;
                    }
                    // The two values are joined before JieDuan sees them: Principal "A" and
                    // PrincipalTel "100" give "A(100)", and a null part concatenates as empty,
                    // giving for example "A()".
                    string principalAndTel = item.Principal + "(" + item.PrincipalTel + ")";
                    fzr.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(principalAndTel, fzr.GetComponent<UILabel>());
                  
                   
                    if (pcry.GetComponent<BoxCollider>() != null)
                    {
                        pcry.GetComponent<BoxCollider>().enabled = false;
                    }
                    pcry.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.PersonName, pcry.GetComponent<UILabel>());
                   
                    
                    if (jhzj.GetComponent<BoxCollider>() != null)
                    {
                        jhzj.GetComponent<BoxCollider>().enabled = false;
                    }
                    jhzj.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.PlanRectificationMoney, jhzj.GetComponent<UILabel>());
                
                   
                    if (lszj.GetComponent<BoxCollider>() != null)
                    {
                        lszj.GetComponent<BoxCollider>().enabled = false;
                    }
                    lszj.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.ImplementMoney, lszj.GetComponent<UILabel>());
                
                    
                    if (zglx.GetComponent<BoxCollider>() != null)
                    {
                        zglx.GetComponent<BoxCollider>().enabled = false;
                    }
                    zglx.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.ChangeType, zglx.GetComponent<UILabel>());
                
                    
                    if (yhly.GetComponent<BoxCollider>() != null)
                    {
                        yhly.GetComponent<BoxCollider>().enabled = false;
                    }
                    yhly.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.HiddendangerSources, yhly.GetComponent<UILabel>());
                }
            }
        }
     }    
}
