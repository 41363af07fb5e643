/*
 * Handles a spinning marker point that shows a preview texture when hovered and an info panel when
 * clicked. The object's name must have the form "Type|id", because the hover logic splits on '|'
 * and reads both parts. JudgeType turns that into the key "SmallModel|Type|id" and looks it up in
 * the matching Singleton texture list. WhetherExist schedules each texture whose name ends with
 * that key through TimerClass, with ShowTexture as the callback that writes it to the shared
 * ShowTextuer UITexture. Hover preview is skipped while the Highlighter is flashing, and
 * OnMouseExit cancels the timer and clears the texture.
 */
using System.Collections.Generic;
using HighlightingSystem;
using UnityEngine;

public class PointPrefabs : MonoBehaviour {
    private GameObject showTextuer;
    public DatasInfo data { get; set; }
    private Transform m_Transform;
    private ShowPanelManager showPanelM;
    private ShowInfoClass showInfoClass;
    private DatasInfo _data; 
    private GameObject showPanel;
    private GameObject showBackGround;
    private GameObject pp;

    void Awake()
    {
        // FlashingController is added before Start, so the Highlighter checked in the mouse
        // handlers can already be present.
        gameObject.AddComponent<FlashingController>();
        showInfoClass = new ShowInfoClass();
    }
    void Start()
    {
        showTextuer = GameObject.Find("UIParentPanel").transform.FindChild("ShowTextuer").gameObject;
        m_Transform = gameObject.GetComponent<Transform>();
        showPanelM = GameObject.Find("ShowPanel_UI").GetComponent<ShowPanelManager>();
        showPanel = GameObject.Find("ShowPanel_UI");
        showBackGround = showPanel.transform.FindChild("ShowBackGround").gameObject;
        // A one-time tilt of -90 degrees about X; the spin in Update then turns the marker about
        // its local Z axis.
        m_Transform.Rotate(-90, 0, 0);
    }
    void Update()
    {
        // Frame-rate independent spin: 100 degrees per second, so at 50 fps each frame adds 2
        // degrees.
        m_Transform.Rotate(0, 0, 100 * Time.deltaTime);// 管理小圆球的自动旋转
    }
    void DontMove()
    {
        CameraStateManager.Instance.ChangeState<CameraStateLock>();
    }
    void OnMouseEnter()
    {
        if (Singleton.Instance.clickModelSwitch)
        {
            Cursor.SetCursor(Singleton.Instance.MouseTexture, new Vector2(15, 5), CursorMode.Auto);
            // No preview while the marker is flashing, so the hover texture does not compete with
            // the highlight.
            if (GetComponent<Highlighter>() && !GetComponent<Highlighter>().flashing)
            {
                JudgeType(name.Split('|')[0]);
            }
        }
    }
    void OnMouseExit()
    {
        // Exit handling is gated on the left-button state, not on clickModelSwitch, so the cursor
        // and preview stay as they are while that state equals "播放".
        if (!LeftBtnManager.Instance.StateJudge.Equals("播放"))
        {
            Cursor.SetCursor(Singleton.Instance.MouseTexture1, new Vector2(8, 2), CursorMode.Auto);
            if (GetComponent<Highlighter>() && !GetComponent<Highlighter>().flashing)
            {
                TimerClass.Get(gameObject).Exit();
                // Passing null clears the shared preview, so no texture lingers after the pointer
                // leaves.
                ShowTexture(null);
            }
        }
    }
    void OnMouseDown()
    {
        if (Singleton.Instance.clickModelSwitch)
        {
            showInfoClass.ShowInfo(name, true);
        }
    }
    void JudgeType(string type)
    {
        string name=string.Empty;
        switch (type)
        {
            case "MajorHazardsInfo":
                // Split('|')[1] throws if the object's name has no '|' separator.
                name = "SmallModel" + "|" + "MajorHazardsInfo"+"|"+gameObject.name.Split('|')[1];
                WhetherExist(Singleton.Instance.majorTextureList,name);
                break;
            case "MonitoringPointInfo":
                name = "SmallModel" + "|" + "MonitoringPointInfo" + "|" + gameObject.name.Split('|')[1];
                WhetherExist(Singleton.Instance.monitoringTextureList, name);
                break;
            default:
                break;
        }
    }
    void WhetherExist(List<Texture2D> list,string name)
    {
        // Every matching texture is scheduled, not just the first one, so several matches each
        // call ShowTexture.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].name.EndsWith(name))
            {
                TimerClass.Get(gameObject).ShowMonitoringTexture(0.8f, 0,list[i], ShowTexture, FunctionType.ShowMonitoringTexture);
            }
        }
    }
    void ShowTexture(Texture2D texture)
    {
        showTextuer.GetComponent<UITexture>().mainTexture = texture;
    }
}
