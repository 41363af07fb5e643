/*
 * Backs a confirm dialog with two child buttons, determine and cancel, whose clicks and hovers are
 * routed here in Awake. Callers set deleteType, and Routeid for a route, before opening the tip
 * through CenterPopupManager. Confirming either removes a route point and redraws the line, or
 * asks the page to delete the route and then to send the route list again. Either button then
 * closes the tip.
 */
using UnityEngine;

/// <summary>
/// 删除的类型
/// </summary>
public enum DeleteType
{
    RoutePoint,     //路线点
    Route           //路线
}

/// <summary>
/// 删除提示弹窗：确定后删除路线点或路线
/// </summary>
public class DeleteTipManager : MonoBehaviour
{
    private static DeleteTipManager instance;
    public static DeleteTipManager Instance
    {
        get
        {
            return instance;
        }
    }

    //deleteType唯一标识符，用于区分删除的类型
    public DeleteType deleteType;
    //要删除的路线
    public string Routeid;

    private GameObject determine;
    private GameObject cancel;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        determine = transform.FindChild("determine").gameObject;
        cancel = transform.FindChild("cancel").gameObject;
        UIEventListener.Get(determine).onClick = OnClick;
        UIEventListener.Get(determine).onHover = OnHover;
        UIEventListener.Get(cancel).onClick = OnClick;
        UIEventListener.Get(cancel).onHover = OnHover;
    }

    void OnClick(GameObject btn)
    {
        // Only currentTouchID -1 is acted on, which in NGUI is the left mouse button, so other
        // buttons and touches are ignored.
        if (UICamera.currentTouchID == -1)
        {
            // The switch keys on the button object's name. If determine or cancel is renamed in
            // the scene, its click does nothing but close the tip.
            switch (btn.name)
            {
                case "determine":
                    Delete();
                    break;
                case "cancel":
                    if (deleteType == DeleteType.RoutePoint)
                    {
                        //恢复右键删除时关闭的左下按钮
                        LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(true);
                    }
                    break;
                default:
                    break;
            }
            CenterPopupManager.Instance.SwitchDeleteTip(false);
        }
    }

    void Delete()
    {
        if (deleteType == DeleteType.RoutePoint)
        {
            //删除路线设计点并重画路线
            PathManager.Instance.ShanChu();
            PathManager.Instance.drowLineClass.DrowLine(PathManager.Instance.LineWidth, PathManager.Instance.RouterColors, Singleton.Instance.CurrentLineNode.Count);
            LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(true);
        }
        else
        {
            //通知前端删除路线，前端回复DelRoute(result)，再刷新路线列表
            LeftBtnManager.Instance.StateJudge = "删除";
            Application.ExternalCall("DelRoute", Routeid);
            // The old route list under ScrollView and the cached routeInfo are both cleared before
            // GetListRoute asks the page for a fresh list.
            Singleton.Instance.Destruction(LeftBtnManager.Instance.RouteManager.transform.FindChild("ScrollView"));
            if (Singleton.Instance.routeInfo != null && Singleton.Instance.routeInfo.Count > 0)
            {
                Singleton.Instance.routeInfo.Clear();
            }
            Application.ExternalCall("GetListRoute", string.Empty);
        }
    }

    void OnHover(GameObject go, bool isOver)
    {
        Singleton.Instance.InMouse(isOver);
    }
}
