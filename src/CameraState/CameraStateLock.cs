/*
 * Camera state tagged as Lock; it only sets its state type and leaves enter and exit to the base
 * class.
 */
using UnityEngine;

/// <summary>
/// 锁定移动 ，视角随人物移动而移动
/// </summary>
public class CameraStateLock : CameraStateBase
{
    void Start () {
	
	}

    public override void Init()
    {
        base.Init();

        state = StateType.Lock;
    }

    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
