/*
 * Fills and dismisses the point-info popup shown during a patrol. InitInfo takes a point index
 * into LeftBtnManager's routePoint list, writes that point's name and description, and remembers
 * the index. A click on either button then closes the popup and restores the saved speed. At the
 * route's last node it opens the patrol-ending popup; otherwise it sets the walker's Idle
 * animation value.
 */
using UnityEngine;

/// <summary>
/// 巡检到达路线点时弹出的路线点信息（Detectioner_ShowGroud），继续或关闭后恢复巡检
/// </summary>
public class DetectionerManager : MonoBehaviour
{
    private UILabel PointName;
    private UILabel Pointdescribe;
    private UIScrollView ScrollView;
    private UIScrollBar ScrollBar;
    private GameObject JiXu;
    private GameObject Close;
    //当前路线点序号
    private int index;

    void Awake()
    {
        PointName = transform.FindChild("PointName").GetComponent<UILabel>();
        ScrollView = transform.FindChild("ScrollView").GetComponent<UIScrollView>();
        Pointdescribe = ScrollView.transform.FindChild("Pointdescribe").GetComponent<UILabel>();
        ScrollBar = transform.FindChild("ScrollBar").GetComponent<UIScrollBar>();
        JiXu = transform.FindChild("JiXu").gameObject;
        Close = transform.FindChild("Close").gameObject;
        UIEventListener.Get(JiXu).onClick = OnClick;
        UIEventListener.Get(JiXu).onHover = OnHover;
        UIEventListener.Get(Close).onClick = OnClick;
        UIEventListener.Get(Close).onHover = OnHover;
    }

    /// <summary>
    /// 显示第index个路线点的信息
    /// </summary>
    public void InitInfo(int index)
    {
        this.index = index;
        PointName.text = Singleton.Instance.JieDuan(LeftBtnManager.Instance.routePoint[index].PointName, PointName);
        Pointdescribe.text = LeftBtnManager.Instance.routePoint[index].PointDescribe;
        ScrollView.ResetPosition();
        //描述达到55个字时由repairScroBar显示滚动条
        ScrollBar.alpha = 0;
        // Any earlier repairScroBar is destroyed and a new one is added, so a fresh instance
        // starts over for this description instead of carrying on from the previous point.
        if (Pointdescribe.GetComponent<repairScroBar>())
        {
            Destroy(Pointdescribe.GetComponent<repairScroBar>());
        }
        Pointdescribe.gameObject.AddComponent<repairScroBar>();
    }

    void OnClick(GameObject btn)
    {
        if (UICamera.currentTouchID == -1)
        {
            CenterPopupManager.Instance.SwitchDetectioner(false);
            //恢复移动
            Detectioner.Instance.CurrentSpeed = Detectioner.Instance.TempSpeed;
            // SetSpeed receives the speed divided by 0.005; for example, a CurrentSpeed of 0.01
            // becomes 2.
            LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(Detectioner.Instance.CurrentSpeed / 0.005f);
            // The index is compared with the last position in CurrentLineNode, so routePoint and
            // CurrentLineNode must be indexed alike. Both buttons take this same path.
            if (index == Singleton.Instance.CurrentLineNode.Count - 1)
            {
                //最后一个点：显示巡检结束界面
                CenterPopupManager.Instance.SwitchPathEnding(true);
            }
            else if (PathManager.Instance.people != null && PathManager.Instance.people.transform.FindChild("gongren1"))
            {
                PathManager.Instance.people.transform.FindChild("gongren1").GetComponent<Animator>().SetInteger("Idle", 1);
            }
        }
    }

    void OnHover(GameObject go, bool isOver)
    {
        Singleton.Instance.InMouse(isOver);
    }
}
