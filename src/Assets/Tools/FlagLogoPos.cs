/*
 * Keeps two NGUI sprites pinned each frame over the first and last nodes of
 * Singleton.Instance.CurrentLineNode. Start puts the StartFlag and EndFlag children into list_UI
 * in that order, and Follow relies on index 0 being the start and index 1 the end. LateUpdate
 * either calls Follow or makes both sprites fully transparent, so the flags are hidden only by
 * alpha and are never deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 交通标志放置于路线起点(放摄像机)！
/// </summary>
public class FlagLogoPos : MonoBehaviour {
    private List<GameObject> list_UI;                   //用于路线点起点，终点显示的交通标志UI资源列表！从Singleton罗列的资源中取！
    private Vector3 ModelPos;                           //物体绑定的UI标志显示的位置！
    private Vector3 vDir; //定义一个三维向量变量    
    private float Angles;     //定义一个浮点型变量存储标志判断后返回来的值    
    private GameObject StartFlag;                       //界面显示UI起点标志！
    private GameObject EndFlag;                         //界面显示UI终（播）点标志！

    void Start() {
        list_UI = new List<GameObject>();
        StartFlag = this.transform.FindChild("StartFlag").gameObject;
        EndFlag = this.transform.FindChild("EndFlag").gameObject;
        list_UI.Add(StartFlag);
        list_UI.Add(EndFlag);
    }

    void LateUpdate() {
        //当路线数据不为0 且 当前状态不为播放（其中播放时不生成线路点连线的交通标志！）时，动态更新起始终点的标志显示，反之隐藏！
        if ((Singleton.Instance.CurrentLineNode.Count > 0) && !LeftBtnManager.Instance.StateJudge.Equals("播放")) {
            Follow();
        }
        else {
            for (int i = 0; i < list_UI.Count; i++) {
                // Alpha 0 hides the sprite but leaves it active at its last position.
                list_UI[i].transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
            }
        }
    }

    /// <summary>
    /// 动态监听路线的起始终点点位置标志的显示！
    /// </summary>
    private void Follow() {
        for (int i = 0; i < list_UI.Count; i++) {
            switch (i) {
                //路线起点的标志显示 且 点位的后面只生成交通标志UI（实际目标），不生成摄像机（虚拟目标）作为点位的后面可见值！
                case 0: {
                        ModelPos = Camera.main.WorldToScreenPoint(Singleton.Instance.CurrentLineNode[0].transform.position);
                        // Dropping the depth leaves a plain screen-pixel position for the offset
                        // applied below.
                        ModelPos.z = 0; //不变！
                        vDir = Singleton.Instance.CurrentLineNode[0].transform.position - Camera.main.transform.position;
                        Angles = Vector3.Angle(Camera.main.transform.forward, vDir);
                        break;
                    }
                //路线终点的标志显示 且 点位的后面只生成交通标志UI（实际目标），不生成摄像机（虚拟目标）！作为点位的后面可见值！
                case 1: {
                        if (Singleton.Instance.CurrentLineNode.Count > 1) {
                            ModelPos = Camera.main.WorldToScreenPoint(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].transform.position);
                            ModelPos.z = 0; //不变！
                            vDir = Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].transform.position - Camera.main.transform.position;
                            Angles = Vector3.Angle(Camera.main.transform.forward, vDir);
                        }
                        else {
                            // A single node has no separate end, so the flag is parked far off
                            // screen; Angles still holds the value computed for the start point.
                            ModelPos = Vector3.one * 5000;
                        }
                        break;
                    }
                default: break;
            }
            // Within 80 degrees of the camera's forward direction the node is in front of the
            // camera; nodes behind it still get screen coordinates, so they are hidden here.
            if (Angles < 80) {
                list_UI[i].transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            }
            else {
                list_UI[i].transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
            }
            //通过物体的 WorldToScreenPoint 返回屏幕上x,y 坐标！
            list_UI[i].transform.localPosition = ModelPos - new Vector3(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2, 0) + Vector3.up * 50f;
        }
    }
}
