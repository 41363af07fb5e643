/*
 * Watches one node of the current route for the walking person and handles arrival there. InitInfo
 * must be called before the first Update, because Update reads people and maxDis. When the person
 * comes within range, the node handles its info point, passes detection on by adding FlagShake and
 * this component to the next node in CurrentLineNode, shrinks itself away, hides that path segment
 * and removes its own scripts. Only one node is watched at a time: each detection adds the
 * component to the following node, and the chain stops at the last node.
 */
using DG.Tweening;
using UnityEngine;

public class RoutePointDetection : MonoBehaviour
{
    DoTweenClass doTweenClass;
    private GameObject people;
    private int index;
    private float dis;
    private float maxDis;
    private string upOrDwon;
    public void InitInfo(GameObject People,int Index,string UpOrDwon)
    {
        people = People;
        index = Index;
        upOrDwon = UpOrDwon;
        // The arrival radius is 0.5 units when the route is "井上" and 1 unit otherwise.
        maxDis = upOrDwon.Equals("井上") ? 0.5f : 1f;
        doTweenClass = new DoTweenClass();
    }
    void Update()
    {
        DetectionDis();
    }
    void DetectionDis()
    {
        dis = Vector3.Distance(people.transform.position, transform.position);
        if (dis < maxDis)
        {
            SeePoint(index);
            // For example, with 5 nodes an arrival at index 2 arms node 3, while index 4 is the
            // last node and arms nothing.
            if (index < Singleton.Instance.CurrentLineNode.Count - 1)//路径灯添加监测，保证与下一个灯接触时路径灯消失
            {
                // The existence checks keep a repeated arrival from adding duplicate components to
                // the next node.
                if (!Singleton.Instance.CurrentLineNode[index + 1].GetComponent<FlagShake>())
                {
                    Singleton.Instance.CurrentLineNode[index + 1].AddComponent<FlagShake>();
                }
                if (!Singleton.Instance.CurrentLineNode[index + 1].GetComponent<RoutePointDetection>())
                {
                    Singleton.Instance.CurrentLineNode[index + 1].AddComponent<RoutePointDetection>().InitInfo(people, index + 1, upOrDwon);
                }
            }
            // Switch is true, so the node is activated and shrinks to zero over 0.8 s with no
            // completion callback, which is why null is passed.
            doTweenClass.tweenLocal(gameObject, transform.localScale, Vector3.zero, 0.8f, null, true);
            PathManager.Instance.HiddenPath(index + 1);
            // Removing the component stops further Update calls, so arrival is handled once per
            // node.
            DeletScript();
        }
    }
    public void SeePoint(int num)
    {
        if (LeftBtnManager.Instance.routePoint[num].PointIsShowInfo.Equals("true"))
        {
            // If the background panel is already open, the request is handed to the person's
            // Observer with OpnePanel as the callback instead of opening a second panel on top.
            if (!Singleton.Instance.showBackGround.activeSelf)
            {
                OpnePanel(num);
            }
            else
            {
                people.GetComponent<Observer>().OpenPanel(OpnePanel, num);
            }
        }
        else
        {
            // Points that show no info only count as reached; the last node also shows the ending
            // popup and sets the worker's Idle parameter to 0.
            if (num == Singleton.Instance.CurrentLineNode.Count - 1)
            {
                CenterPopupManager.Instance.SwitchPathEnding(true);
                if (people.transform.FindChild("gongren1"))
                {
                    people.transform.FindChild("gongren1").GetComponent<Animator>().SetInteger("Idle", 0);
                }
            }
            PathManager.Instance.reachedPoints++;
        }
    }
    void OpnePanel(int num)
    {
        CenterPopupManager.Instance.SwitchDetectioner(true);
        // The speed is saved in TempSpeed before it is zeroed, so it can be restored when the
        // popup closes; the value passed to SetSpeed is 0 / 0.005, which is 0, so the walker
        // stops.
        Detectioner.Instance.TempSpeed = Detectioner.Instance.CurrentSpeed;
        Detectioner.Instance.CurrentSpeed = 0;
        LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(Detectioner.Instance.CurrentSpeed / 0.005f);
        if (people.transform.FindChild("gongren1"))
        {
            people.transform.FindChild("gongren1").GetComponent<Animator>().SetInteger("Idle", 0);
        }
        CenterPopupManager.Instance.Detectioner_ShowGroud.GetComponent<DetectionerManager>().InitInfo(num);
        PathManager.Instance.reachedPoints++;
    }
    void DeletScript()
    {
        // Destroy takes effect at the end of the frame, so the rest of the current Update still
        // runs.
        if (GetComponent<RoutePointDetection>())
        {
            Destroy(GetComponent<RoutePointDetection>());
        }
        if (GetComponent<FlagShake>())
        {
            Destroy(GetComponent<FlagShake>());
        }
    }
}
