/*
 * Shows one MyPreType.MonitoringPointInfo record in a detail panel. From there the user can either
 * close back to the calling panel or open a further panel from the Thumbnail child. Awake wires
 * the Close button and caches the labels under "Scroll View5". ShowItAll parses the id after '|'
 * in the given name, finds the matching entry in Singleton.Instance.allInfo and fills the labels.
 * It also renames the thumbnail and hooks its click, which hands that name to
 * Panel4LevelUic.InitAllData on ShowPanelManager.Instance.Panel4Level and hides this panel.
 */
using UnityEngine;

public class MouseDown5 : MonoBehaviour
{

    /// <summary>
    /// 监控点
    /// </summary>
    private Transform itemParent;

    private GameObject jj;//描述
    private GameObject sfjc;//是否危险源监控点
    private GameObject wz;//位置
    private GameObject nameL;//名称
    private GameObject Thumbnail;//视频缩略图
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
        // Only touch id -1, UICamera's left mouse button, closes the panel. lastLevel comes from
        // ShowItAll, so a close before that call hits a null reference.
        if (UICamera.currentTouchID == -1)
        {
            //显示上一级
            lastLevel.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        itemParent = transform.FindChild("Scroll View5");
        CloseBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(CloseBtn).onClick = closeItSelf;
        UIEventListener.Get(CloseBtn).onHover = OnHover;
        Init();

    }

    void Init()
    {
        jj = itemParent.FindChild("jj").gameObject;
        sfjc = itemParent.FindChild("sfjc").gameObject;
        wz = itemParent.FindChild("wz").gameObject;
        nameL = itemParent.FindChild("nameL").gameObject;
        Thumbnail = itemParent.FindChild("Thumbnail").gameObject;

    }

    public void ShowItAll(string objectName, GameObject parent)
    {
        lastLevel = parent;
        // For a name like "Point|12" this yields autoId 12. A name without '|' throws on the
        // index, and a non-numeric part throws in int.Parse.
        str = objectName.Split('|')[1];
        autoId = int.Parse(str);
        if (Singleton.Instance.allInfo != null && Singleton.Instance.allInfo.Count > 0)
        {
            for (int i = 0; i < Singleton.Instance.allInfo.Count; i++)
            {
                // Every entry is checked; when several share this type and id, the labels end with
                // the last one's values.
                if (Singleton.Instance.allInfo[i].type == MyPreType.MonitoringPointInfo && Singleton.Instance.allInfo[i].AutoId == autoId)
                {
                    if (jj.GetComponent<BoxCollider>() != null)
                    {
                        jj.GetComponent<BoxCollider>().enabled = false;
                    }
                    jj.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Singleton.Instance.allInfo[i].MonitoringPointDescription, jj.GetComponent<UILabel>());
                    if (wz.GetComponent<BoxCollider>() != null)
                    {
                        wz.GetComponent<BoxCollider>().enabled = false;
                    }
                    wz.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Singleton.Instance.allInfo[i].MonitoringPointAddress, wz.GetComponent<UILabel>());
                    if (sfjc.GetComponent<BoxCollider>() != null)
                    {
                        sfjc.GetComponent<BoxCollider>().enabled = false;
                    }
                    // String == handles null, so a null value skips both branches and goes through
                    // JieDuan. Only exact lowercase "false" and "true" become 否 and 是.
                    if (Singleton.Instance.allInfo[i].MonitoringPointIsHazards == "false")
                    {
                        sfjc.GetComponent<UILabel>().text = "否";
                    }
                    else if (Singleton.Instance.allInfo[i].MonitoringPointIsHazards == "true")
                    {
                        sfjc.GetComponent<UILabel>().text = "是";
                    }
                    else
                    {
                        sfjc.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Singleton.Instance.allInfo[i].MonitoringPointIsHazards, sfjc.GetComponent<UILabel>());
                    }
                    if (nameL.GetComponent<BoxCollider>() != null)
                    {
                        nameL.GetComponent<BoxCollider>().enabled = false;
                    }
                    nameL.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Singleton.Instance.allInfo[i].MonitoringPointName, nameL.GetComponent<UILabel>());
                    // Drops the final character of objectName and adds the "Thumbnail|" prefix, so
                    // "Point|12x" becomes "Thumbnail|Point|12". OnClick later passes this name on
                    // unchanged.
                    Thumbnail.name = "Thumbnail|" + objectName.Remove(objectName.Length - 1);
                    // Plain assignment replaces any earlier handlers, so repeated ShowItAll calls
                    // do not stack callbacks on the thumbnail.
                    UIEventListener.Get(Thumbnail).onClick = OnClick;
                    UIEventListener.Get(Thumbnail).onHover = OnHoverBtn;
                  
                }
            }
        }
    }
    void OnClick(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            // The level panel receives this panel and the thumbnail's name before it is activated.
            // This panel is then hidden, and ClickBtn receives the thumbnail last.
            ShowPanelManager.Instance.Panel4Level.GetComponent<Panel4LevelUic>().InitAllData(this.gameObject, go.name);
            ShowPanelManager.Instance.Panel4Level.SetActive(true);
            this.gameObject.SetActive(false);
            ShowPanelManager.Instance.ClickBtn(go);
        }
    }
    /// <summary>
    /// 鼠标悬浮事件
    /// </summary>
    /// <param name="go"></param>
    /// <param name="Switch"></param>
    void OnHoverBtn(GameObject go, bool Switch)
    {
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
