/*
 * Moves the camera from high above the player down to a point behind and above them, then hands
 * control to the patrol camera state. OnEnter takes the player from PathManager. If the child
 * "gongren1" has an Animator, it places the camera 200 units up, points it straight down and
 * tweens it over 2.5 seconds, calling ReadyToWalk when the tween ends; otherwise ReadyToWalk runs
 * at once.
 */
using UnityEngine;
using DG;
using DG.Tweening;

/// <summary>
/// 人物移动 跳转摄像机 切换摄像机状态
/// </summary>
public class CameraStateDive : CameraStateBase
{
    public GameObject m_player;                       //人物
    public Animator m_animator;                       //人物动画                      
    public Vector3 m_targetPos;                       //目标位置

    public override void Init()
    {
        base.Init();

        state = StateType.Dive;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        m_player = PathManager.Instance.people;

        if (m_player.transform.FindChild("gongren1") && m_player.transform.FindChild("gongren1").GetComponent<Animator>())
        {
            m_animator = m_player.transform.FindChild("gongren1").GetComponent<Animator>();

            // The target is 1.5 units behind the player and 2 units above them, in world space.
            m_targetPos = m_player.transform.position - m_player.transform.forward * 1.5f + m_player.transform.up * 2f;

            transform.position = m_player.transform.localPosition + Vector3.up * 200f - m_player.transform.forward * 1.5f;

            // A pitch of 90 degrees looks straight down, and the yaw matches the player's heading.
            Camera.main.transform.rotation = Quaternion.Euler(90, m_player.transform.localEulerAngles.y, 0);

            DoTweenClass doTween = new DoTweenClass();
            doTween.tweenPos(gameObject, transform.position, m_targetPos, 2.5f, ReadyToWalk);
        }
        else
        {
            ReadyToWalk();
        }
    }

    public override void OnExcute()
    {
        // The camera is kept aimed 2 units above the player, the same height as the tween target.
        transform.LookAt(m_player.transform.position + Vector3.up * 2);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public void ReadyToWalk()
    {
        // Only the branch where "gongren1" exists registers the route as "井上", sets the speed and
        // animator, and shows the camera toggle.
        if (m_player.transform.FindChild("gongren1"))
        {
            manager.ChangeState<CameraStatePatrol>();

            Singleton.Instance.CurrentLineNode[0].AddComponent<RoutePointDetection>().InitInfo(m_player, 0, "井上");

            Detectioner.Instance.CurrentSpeed = 0.01f;
            // The speed is passed as a ratio: 0.01 / 0.005 gives 2.
            LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(Detectioner.Instance.CurrentSpeed / 0.005f);

            if (m_animator != null)
            {
                m_animator.SetInteger("Idle", 1);
            }

            LeftDownManager.Instance.SwitchLeftDown(true);

            LeftBtnManager.Instance.CameraTog.SetActive(true);
            LeftBtnManager.Instance.CameraTog.transform.FindChild("Label").GetComponent<UILabel>().text = "全貌视角";
        }
        else
        {
            manager.ChangeState<CameraStatePatrol>();

            Singleton.Instance.CurrentLineNode[0].AddComponent<RoutePointDetection>().InitInfo(m_player, 0, "井下");

            LeftDownManager.Instance.SwitchLeftDown(true);

            LeftBtnManager.Instance.CameraTog.transform.FindChild("Label").GetComponent<UILabel>().text = "巡视视角";
        }
    }
}
