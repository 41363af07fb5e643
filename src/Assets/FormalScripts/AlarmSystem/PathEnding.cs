/*
 * Runs the panel that appears when a patrol route ends, offering continue and exit buttons that
 * Start wires to OnClick. Continue resets the waypoints in Singleton.Instance.CurrentLineNode and
 * places the worker "gongren" on the first one. It sets speeds and facing according to whether the
 * mine-name label reads "井   下", attaches a RoutePointDetection to the first waypoint, then hides
 * the panel. Exit ends the patrol through PathManager and shrinks the panel away.
 */
using UnityEngine;

public class PathEnding : MonoBehaviour {

    /// <summary>
    /// 工具方法类对象
    /// </summary>
    DoTweenClass doTweenClass;
    DrowLineClass drowLineClass;
    GameObject JiXu;                    //继续 按钮
    GameObject TuiChu;                  //退出 按钮
    GameObject People;
    string upOrDwon;
    // Use this for initialization
    void Start () {
        doTweenClass = new DoTweenClass();
        drowLineClass = new DrowLineClass();
        JiXu = transform.FindChild("JiXu").gameObject;
        TuiChu = transform.FindChild("TuiChu").gameObject;
        UIEventListener.Get(JiXu).onClick = OnClick;
        UIEventListener.Get(TuiChu).onClick = OnClick;
        UIEventListener.Get(JiXu).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(TuiChu).onHover = LeftBtnManager.Instance.ChangeIcon;
    }
    /// <summary>
    /// 按钮点击触发
    /// </summary>
    void OnClick(GameObject btn)
    {
        // In NGUI, touch ID -1 is the left mouse button, so right or middle clicks and screen
        // touches are ignored.
        if (UICamera.currentTouchID == -1)
        {
            switch (btn.name)
            {
                case "JiXu":
                    jiXu();
                    break;
                case "TuiChu":
                    PathManager.Instance.OutPatrol();
                    // Tweens the panel from its current scale to zero over 0.3 seconds.
                    doTweenClass.tweenLocal(this.gameObject, this.gameObject.transform.localScale, Vector3.zero, 0.3f, null, true);
                    break;
                default:
                    break;
            }
        }

    }
    /// <summary>
    /// 继续路线播放
    /// </summary>
    void jiXu()
    {
        for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count; i++)
        {
            // The waypoint scale comes from upHoleWaypoints when the label reads "井   下",
            // otherwise from DownholeWaypoints.
            Singleton.Instance.CurrentLineNode[i].transform.localScale =
                  RightUpManager.Instance.CoalMine_Name.text.Equals("井   下") ?
                   Vector3.one * PathManager.Instance.upHoleWaypoints : Vector3.one * PathManager.Instance.DownholeWaypoints;
            //如果该场景下的航点带有寻路组件则删除
            if (Singleton.Instance.CurrentLineNode[i].GetComponent<NavMeshAgent>())
            {
                Destroy(Singleton.Instance.CurrentLineNode[i].GetComponent<NavMeshAgent>());
            }

        }


        People = GameObject.Find("gongren");
        // Needs at least one waypoint; with an empty list or no object named "gongren" this line
        // throws.
        People.transform.position = Singleton.Instance.CurrentLineNode[0].transform.position;
        if (People.transform.FindChild("gongren1") != null)               //拿起灯光
        {

            People.transform.FindChild("gongren1").GetComponent<Animator>().SetInteger("Idle", 1);
        }
        PathManager.Instance.SetInfo();
        Detectioner.Instance.CurrentSpeed =
       RightUpManager.Instance.CoalMine_Name.text.Equals("井   下") ? 0.01f : 0.05f;   //设置工人移动速度 
        // The drag ball's speed is the worker speed divided by 0.005, which gives 2 when
        // underground (0.01) and 10 otherwise (0.05).
        LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(Detectioner.Instance.CurrentSpeed / 0.005f);  //拖动球的速度      
        if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   下"))
        {

            // Faces the second node of the first texture list, or else the first node of the
            // second list; if neither exists, the facing is left unchanged.
            if (Singleton.Instance.TextureNode[0].Count > 1)
            {
                People.transform.LookAt(Singleton.Instance.TextureNode[0][1].transform.position);    //根据井下head位置设置凿眼工人朝向
            }
            else if (Singleton.Instance.TextureNode.Count > 1)
            {
                People.transform.LookAt(Singleton.Instance.TextureNode[1][0].transform.position);  //根据井上head位置设置凿眼工人朝向
            }
            PathManager.Instance.HiddenPath(0);
        }
        People.GetComponent<Observer>().AddGetDistance();                                     //逐渐累加行走的距离

        // Holds the opposite side to the label: "井上" when the label reads "井   下", and "井下"
        // otherwise.
        upOrDwon = RightUpManager.Instance.CoalMine_Name.text.Equals("井   下") ? "井上" : "井下";   //下行线巡检找偏离点
        Singleton.Instance.CurrentLineNode[0].AddComponent<RoutePointDetection>().InitInfo(People, 0, upOrDwon);

        CenterPopupManager.Instance.SwitchPathEnding(false);         //不显示完成界面
    }

}
