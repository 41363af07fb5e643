/*
 * Pauses the route walk while the entries queued in CenterPopupManager.Instance.Queue pop up one
 * after another, then resumes it. InitShowInfo saves the current speed, stops movement and opens
 * the first entry. A TimerClass callback on that entry calls ShowInfo, which closes it, removes it
 * and opens the next, until the empty queue slides the background away and ends in Closepanel.
 * Closepanel restores the saved speed and fires a panel callback armed earlier through OpenPanel.
 * Start also shrinks every child of PathManager.Parents to zero scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Observer : MonoBehaviour
{
    public delegate void VoidOpenPanel(int num);
    public VoidOpenPanel openPanel;
    Transform Observer_Panel;
    DoTweenClass doTweenClass;
    GameObject showBackGround;
    ShowInfoClass showInfoClass;
    /// <summary>
    /// Argument passed to openPanel when the popup sequence ends.
    /// </summary>
    int pointIndex;
    /// <summary>
    /// Set by OpenPanel and cleared in Closepanel, so an armed callback fires at most once.
    /// </summary>
    bool Switchs = false;

    void Start()
    {
        showBackGround = Singleton.Instance.showBackGround;
        Observer_Panel = GameObject.Find("Observer_Panel").transform;
        showBackGround.transform.SetParent(Observer_Panel);
        Singleton.Instance.InitObserver_Panel();
        // Needs PathManager.Start to have run, because that is where Parents is assigned. Both
        // branches scale the child to zero; a child with smallzoom also has it disabled, and
        // PathManager.OutPatrol enables it again.
        for(int i=0;i< PathManager.Instance.Parents.childCount;i++)
        {
            if(PathManager.Instance.Parents.GetChild(i).GetComponent<smallzoom>() != null)
            {
                PathManager.Instance.Parents.GetChild(i).GetComponent<smallzoom>().enabled = false;
                PathManager.Instance.Parents.GetChild(i).localScale = Vector3.zero;
            }
            else
            {
                PathManager.Instance.Parents.GetChild(i).localScale = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// 添加GetDistanceFromFinder到模型上
    /// </summary>
    public void AddGetDistance()
    {
        for (int i = 0; i < PathManager.Instance.Parents.childCount; i++)
        {
            // Children that already have the component are skipped, so repeated calls add no
            // duplicates; OutPatrol removes them again.
            if (!PathManager.Instance.Parents.GetChild(i).GetComponent<GetDistanceFromFinder>())
            {
                PathManager.Instance.Parents.GetChild(i).gameObject.AddComponent<GetDistanceFromFinder>();
            }
        }
    }
    public void InitShowInfo()
    {
        showBackGround = Singleton.Instance.showBackGround;
        showInfoClass = new ShowInfoClass();
        doTweenClass = new DoTweenClass();
        // The running speed is kept in TempSpeed so that Closepanel can restore it.
        Detectioner.Instance.TempSpeed = Detectioner.Instance.CurrentSpeed;
        Detectioner.Instance.CurrentSpeed = 0f;
        LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(Detectioner.Instance.CurrentSpeed / 0.005f);
        if (transform.FindChild("gongren1"))transform.FindChild("gongren1").GetComponent<Animator>().SetInteger("Idle", 0);
        if (CenterPopupManager.Instance.Queue.Count > 0)
        {
            doTweenClass.tweenLocal(CenterPopupManager.Instance.Queue[0],
                    Vector3.zero, Vector3.one * 0.8f, 0.5f,null,true);
            doTweenClass.tweenLocal(CenterPopupManager.Instance.Queue[0].transform.FindChild("LootShortBlue").gameObject,
                   Vector3.zero, Vector3.one * 1.5f, 0.5f, null, true);
            showInfoClass.ShowInfo(CenterPopupManager.Instance.Queue[0].name, false);
            // Each shown entry schedules ShowInfo through TimerClass, which is what moves the
            // queue along.
            TimerClass.Get(CenterPopupManager.Instance.Queue[0]).ShowModelInfo(3, 0, ShowInfo, FunctionType.ShowModelInfo);
            // Slides the background to half the sprite height plus 5 below zero. Height is an int,
            // so a height of 201 gives 100 + 5 = 105.
            doTweenClass.tweenPos(showBackGround, showBackGround.transform.localPosition, Vector3.down * (showBackGround.GetComponent<UISprite>().height / 2 + 5), 0.5f, null, true);
        }
    }
    /// <summary>
    /// Relies on InitShowInfo having created doTweenClass and showInfoClass.
    /// </summary>
    public void ShowInfo()
    {
        doTweenClass.tweenLocal(CenterPopupManager.Instance.Queue[0],
              Vector3.one * 0.8f, Vector3.zero, 0.5f, null, true);
        doTweenClass.tweenLocal(CenterPopupManager.Instance.Queue[0].transform.FindChild("LootShortBlue").gameObject,
                   Vector3.one * 1.5f, Vector3.zero, 0.5f, null, true);
        // Removing the front entry makes the next one index 0.
        CenterPopupManager.Instance.Queue.Remove(CenterPopupManager.Instance.Queue[0]);
        if (CenterPopupManager.Instance.Queue.Count>0)
        {
            doTweenClass.tweenLocal(CenterPopupManager.Instance.Queue[0],
                   Vector3.zero, Vector3.one * 0.8f, 0.5f, null, true);
            doTweenClass.tweenLocal(CenterPopupManager.Instance.Queue[0].transform.FindChild("LootShortBlue").gameObject,
                   Vector3.zero, Vector3.one * 1.5f, 0.5f, null, true);
            showInfoClass.ShowInfo(CenterPopupManager.Instance.Queue[0].name,false);
            TimerClass.Get(CenterPopupManager.Instance.Queue[0]).ShowModelInfo(3, 0, ShowInfo, FunctionType.ShowModelInfo);
        }
        else
        {
            // Queue empty: the background slides to y 250, and Closepanel is called on completion
            // with false.
            doTweenClass.tweenPos(showBackGround, showBackGround.transform.localPosition, Vector3.up * 250, 0.5f, Closepanel, false);
        }
    }
    private void Closepanel(GameObject obj, bool Switch)
    {
        obj.SetActive(Switch);
        //恢复移动
        Detectioner.Instance.CurrentSpeed = Detectioner.Instance.TempSpeed;
        LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(Detectioner.Instance.CurrentSpeed / 0.005f);
        if (transform.FindChild("gongren1")) transform.FindChild("gongren1").GetComponent<Animator>().SetInteger("Idle", 1);

        if (Switchs)
        {
            openPanel(pointIndex);
            Switchs = false;
        }

        CameraStateManager.Instance.ChangeState<CameraStatePatrol>();
    }
    /// <summary>
    /// Only stores the callback and index; they are used when the popups close.
    /// </summary>
    public void OpenPanel(VoidOpenPanel OpenPanel, int num)
    {
        Switchs = true;
        pointIndex = num;
        openPanel = OpenPanel;
    }
}
