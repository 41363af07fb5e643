/*
 * Idle showcase view that slowly orbits a randomly chosen display board. Init collects the upper
 * and lower boards under FactoryModel and derives an orbit offset from the name label zoom range.
 * OnEnter picks the level from the camera height when a lower level exists, then picks a board or
 * falls back to the start view of CameraStateOperate. Any key or scroll input hands control back
 * to the operate state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 巡回视角   任意打开一个左击开关 相机视角就会环绕某个看板动
/// </summary>
public class CameraStateRoaming : CameraStateBase
{
    private List<GameObject> upGrounds = new List<GameObject>();//井上看板
    private List<GameObject> downGrounds = new List<GameObject>();//井下看板
    private GameObject dimian;

    private float upDistance;
    private float upHeight;
    private float downDistance;
    private float downHeight;

    private Vector3 AroundTarget;
    public float m_AroudSpeet;//旋转速度

    public override void Init()
    {
        base.Init();

        dimian = FactoryModel.transform.FindChild("dimian").gameObject;
        for (int i = 0; i < FactoryModel.transform.childCount; i++)
        {
            // Names are tested for the upper tag first, so a name containing both tags goes to the
            // upper list.
            if (FactoryModel.transform.GetChild(i).name.Contains("Uplumian"))
            {
                upGrounds.Add(FactoryModel.transform.GetChild(i).gameObject);
            }
            else if (FactoryModel.transform.GetChild(i).name.Contains("Downlumian"))
            {
                downGrounds.Add(FactoryModel.transform.GetChild(i).gameObject);
            }
        }
        if (upZiTi != null)
        {
            // The offset comes from the label zoom range, for example max 100 and min 20 give
            // distance 80 and height 48; without a label object it stays zero.
            upDistance = upZiTi.maxDis - upZiTi.minDis;
            upHeight = upDistance * 0.6f;
        }
        if (downZiTi != null)
        {
            downDistance = downZiTi.maxDis - downZiTi.minDis;
            downHeight = downDistance * 0.6f; 
        }
    }
    public override void OnEnter()
    {
        base.OnEnter();

        state = StateType.Roaming;

        // A lower level exists only when FactoryModel has a child named Down; otherwise the upper
        // level is always used.
        if (FactoryModel.transform.FindChild("Down"))
        {            
            // Camera height is compared with the sum of the model's and the ground's local y to
            // decide between upper and lower.
            if (transform.position.y > FactoryModel.transform.localPosition.y + dimian.transform.localPosition.y)
            {
                if (upGrounds.Count > 0)
                {
                    // Random.Range with ints excludes the maximum, so any board index from 0 to
                    // Count-1 can be chosen.
                    AroundTarget = upGrounds[Random.Range(0, upGrounds.Count)].transform.position;
                    transform.position = AroundTarget + Vector3.forward * upDistance + Vector3.up * upHeight;
                }
                else
                {
                    // With no boards, these fallbacks read the values that CameraStateOperate
                    // fills in during its Start.
                    AroundTarget = gameObject.GetComponent<CameraStateOperate>().upStartTarget;
                    transform.position = gameObject.GetComponent<CameraStateOperate>().upStartPos;
                }
            }
            else
            {
                if (downGrounds.Count > 0)
                {
                    AroundTarget = downGrounds[Random.Range(0, downGrounds.Count)].transform.position;
                    transform.position = AroundTarget + Vector3.forward * downDistance + Vector3.up *downHeight;
                }
                else
                {
                    AroundTarget = gameObject.GetComponent<CameraStateOperate>().downStartTarget;
                    transform.position = gameObject.GetComponent<CameraStateOperate>().downStartPos;
                }
            }
            return;
        }

        if (upGrounds.Count > 0)
        {
            AroundTarget= upGrounds[Random.Range(0, upGrounds.Count)].transform.position;
            transform.position = AroundTarget + Vector3.forward * upDistance + Vector3.up * upHeight;
        }
        else
        {
            AroundTarget = gameObject.GetComponent<CameraStateOperate>().upStartTarget;
            transform.position = gameObject.GetComponent<CameraStateOperate>().upStartPos;
        }      
      
    }

    public override void OnExcute()
    {
        if (Input.anyKey || Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            // After switching, the rest of this frame's orbit and label refresh still run.
            manager.ChangeState<CameraStateOperate>();
        }

        transform.LookAt(AroundTarget);
        // The camera turns 3 degrees per second about the vertical axis through the target, and
        // RotateAround turns its facing along with it.
        transform.RotateAround(AroundTarget, Vector3.up, -3 * Time.deltaTime);

        if (upZiTi != null)
        {
            upZiTi.ZoomName();
        }
        if (downZiTi != null)
        {
            downZiTi.ZoomName();
        }
    }


    public override void OnExit()
    {
        base.OnExit();
    }
}
