/*
 * Waits with a fixed view, switching to Operate on any key or scroll input, or to Roaming once
 * idle too long.
 */
using UnityEngine;

/// <summary>
/// 固定视角不动
/// </summary>
public class CameraStateIdle : CameraStateBase
{
    public override void Init()
    {
        base.Init();

        state = StateType.Idle;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        
    }

    public override void OnExcute()
    {
        // Input is checked first, so a key press at 7 seconds still leads to Operate; Roaming
        // needs more than 6 idle seconds.
        time += Time.deltaTime;
        if (Input.anyKey || Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            manager.ChangeState<CameraStateOperate>();
        }
        else if (time > 6)
        {
            manager.ChangeState<CameraStateRoaming>();
        }
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
