/*
 * Keeps a first-wins static instance and finds its child panels by name in Awake. It then opens or
 * closes each panel through one shared 0.3-second scale tween. Start collapses the three popups to
 * zero scale and deactivates them, so the first open starts its scale tween from zero. Callers
 * elsewhere reach it through Instance and the Switch methods, each of which only picks a panel and
 * forwards the flag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 中央弹窗管理：路线新增、编辑、详情面板，删除提示，巡检结束和路线点信息弹窗
/// </summary>
public class CenterPopupManager : MonoBehaviour
{
    private static CenterPopupManager instance;
    public static CenterPopupManager Instance
    {
        get
        {
            return instance;
        }
    }

    public GameObject AddPanel;
    public GameObject EditPanel;
    public GameObject DetailsPanel;
    //巡检结束弹窗
    public GameObject PathEnding;
    //路线点信息弹窗
    public GameObject Detectioner_ShowGroud;
    //删除提示
    private GameObject DeleteTip;
    //巡检时靠近的模型队列，依次弹出信息
    public List<GameObject> Queue = new List<GameObject>();

    private DoTweenClass doTweenClass;

    void Awake()
    {
        // Only the first instance to wake is kept. A later one still finds its own children but
        // cannot be reached through Instance.
        if (instance == null)
        {
            instance = this;
        }
        doTweenClass = new DoTweenClass();
        AddPanel = transform.FindChild("AddPanel").gameObject;
        EditPanel = transform.FindChild("EditPanel").gameObject;
        DetailsPanel = transform.FindChild("DetailsPanel").gameObject;
        PathEnding = transform.FindChild("PathEnding").gameObject;
        Detectioner_ShowGroud = transform.FindChild("Detectioner_ShowGroud").gameObject;
        DeleteTip = transform.FindChild("DeleteTip").gameObject;
    }

    void Start()
    {
        //路线面板在自己的Start里缩小；这三个弹窗关闭时必须是隐藏的
        Hide(PathEnding);
        Hide(Detectioner_ShowGroud);
        Hide(DeleteTip);
    }

    void Hide(GameObject panel)
    {
        panel.transform.localScale = Vector3.zero;
        panel.SetActive(false);
    }

    public void SwitchAddPanel(bool Switch)
    {
        SwitchPanel(AddPanel, Switch);
    }

    public void SwitchEditPanel(bool Switch)
    {
        SwitchPanel(EditPanel, Switch);
    }

    public void SwitchDetailsPanel(bool Switch)
    {
        SwitchPanel(DetailsPanel, Switch);
    }

    public void SwitchDeleteTip(bool Switch)
    {
        SwitchPanel(DeleteTip, Switch);
    }

    public void SwitchPathEnding(bool Switch)
    {
        SwitchPanel(PathEnding, Switch);
    }

    public void SwitchDetectioner(bool Switch)
    {
        SwitchPanel(Detectioner_ShowGroud, Switch);
    }

    /// <summary>
    /// 打开：显示并放大到1；关闭：缩小到0后隐藏
    /// </summary>
    void SwitchPanel(GameObject panel, bool Switch)
    {
        // The tween starts from the panel's current scale, so an open or close that is only half
        // done carries on from where it is. Only closing passes SwitchObject as the completion
        // callback.
        if (Switch)
            doTweenClass.tweenLocal(panel, panel.transform.localScale, Vector3.one, 0.3f, null, Switch);
        else
            doTweenClass.tweenLocal(panel, panel.transform.localScale, Vector3.zero, 0.3f, doTweenClass.SwitchObject, Switch);
    }
}
