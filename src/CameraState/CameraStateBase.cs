/*
 * Gives every camera state the shared virtual hooks Init, OnEnter, OnExcute and OnExit. Init
 * caches the manager on the same object and looks up Factory and the two logo objects by name; the
 * logo fields stay null when their objects are absent. OnEnter resets time to zero, so a state
 * measures its duration from entry.
 */
using UnityEngine;

/// <summary>
/// 相机状态类型
/// </summary>
public enum StateType
{
    Idle,
    Operate,
    Lock,
    Patrol,
    Roaming,
    Dive
}

/// <summary>
/// 相机状态基类，由CameraStateManager添加到相机上
/// </summary>
public class CameraStateBase : MonoBehaviour
{
    public StateType state;
    protected CameraStateManager manager;
    //状态持续时间
    protected float time;
    protected GameObject FactoryModel;
    //井上、井下的名牌（字体）
    protected UpLogoPos upZiTi;
    protected DownLogoPos downZiTi;

    public virtual void Init()
    {
        manager = GetComponent<CameraStateManager>();
        FactoryModel = GameObject.Find("Factory");
        GameObject up = GameObject.Find("UpLogoPos");
        if (up != null)
        {
            upZiTi = up.GetComponent<UpLogoPos>();
        }
        GameObject down = GameObject.Find("DownLogoPos");
        if (down != null)
        {
            downZiTi = down.GetComponent<DownLogoPos>();
        }
    }

    public virtual void OnEnter()
    {
        time = 0;
    }

    public virtual void OnExcute()
    {
    }

    public virtual void OnExit()
    {
    }
}
